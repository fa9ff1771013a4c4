-- Vision data (004): payments (dtVS_PayService, dtVS_PayProfile, dtVS_PayStatus, dtVS_PayTran, dtVS_PayTran_LOG)
-- and the logs (dtVS_Audit, dtVS_AuditConfig, dtVS_History, dtVS_Tracer): the tables with the columns the
-- classes read and the procedures they call, with the parameters they send. VS_Errors/VS_Errors_Add are in
-- 01_VS_Tables.sql/02_VS_Procedures.sql.
-- Conventions (as in 02): a caller's null value is not sent, so every parameter has a default.
--   <T>_Update: insert or update by key; an empty string key gets a new NEWID() text, an int key 0 (or unknown)
--               a new identity; the key goes back through the OUTPUT parameter.
--   <T>_Search: a string or date filter that is NULL matches all, a string is matched with LIKE; an int or decimal
--               filter of 0 matches all; a bit filter (always sent by the callers) must match.

-- ---------------- payment services ----------------
CREATE TABLE VS_PayService (
    [ServiceID] nvarchar(50) NOT NULL PRIMARY KEY,
    [ServiceName] nvarchar(100) NULL,
    [Host] nvarchar(255) NULL
)
GO

CREATE PROCEDURE VS_PayService_Update
    @ServiceID nvarchar(50) = NULL OUTPUT,
    @ServiceName nvarchar(100) = NULL,
    @Host nvarchar(255) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@ServiceID, '') = '' SET @ServiceID = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT ServiceID FROM VS_PayService WHERE ServiceID = @ServiceID)
        UPDATE VS_PayService SET ServiceName = @ServiceName, Host = @Host WHERE ServiceID = @ServiceID
    ELSE
        INSERT INTO VS_PayService (ServiceID, ServiceName, Host) VALUES (@ServiceID, @ServiceName, @Host)
END
GO

CREATE PROCEDURE VS_PayService_Remove
    @ServiceID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_PayService WHERE ServiceID = @ServiceID
END
GO

CREATE PROCEDURE VS_PayService_GetByID
    @ServiceID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_PayService WHERE ServiceID = @ServiceID
END
GO

CREATE PROCEDURE VS_PayService_Get
AS
BEGIN
    SELECT * FROM VS_PayService ORDER BY ServiceName, ServiceID
END
GO

CREATE PROCEDURE VS_PayService_Search
    @ServiceID nvarchar(50) = NULL,
    @ServiceName nvarchar(100) = NULL,
    @Host nvarchar(255) = NULL
AS
BEGIN
    SELECT * FROM VS_PayService
    WHERE (@ServiceID IS NULL OR ServiceID LIKE @ServiceID)
        AND (@ServiceName IS NULL OR ServiceName LIKE @ServiceName)
        AND (@Host IS NULL OR Host LIKE @Host)
    ORDER BY ServiceName, ServiceID
END
GO

-- ---------------- department credentials for a service ----------------
CREATE TABLE VS_PayProfile (
    [ProfileID] nvarchar(50) NOT NULL PRIMARY KEY,
    [ServiceID] nvarchar(50) NULL,
    [DepartmentID] nvarchar(50) NULL,
    [ProfileName] nvarchar(100) NULL,
    [AccessID] nvarchar(100) NULL,
    [AccessName] nvarchar(100) NULL,
    [AccessPassword] nvarchar(255) NULL,
    [AccessPIN] nvarchar(100) NULL,
    [Email] nvarchar(255) NULL,
    [CREDATE] datetime NULL,
    [CREUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL
)
GO

-- A new profile gets CREDATE now when none is sent; a changed one keeps its creation stamps when none are sent.
CREATE PROCEDURE VS_PayProfile_Update
    @ProfileID nvarchar(50) = NULL OUTPUT,
    @ServiceID nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @ProfileName nvarchar(100) = NULL,
    @AccessID nvarchar(100) = NULL,
    @AccessName nvarchar(100) = NULL,
    @AccessPassword nvarchar(255) = NULL,
    @AccessPIN nvarchar(100) = NULL,
    @Email nvarchar(255) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@ProfileID, '') = '' SET @ProfileID = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT ProfileID FROM VS_PayProfile WHERE ProfileID = @ProfileID)
        UPDATE VS_PayProfile SET ServiceID = @ServiceID, DepartmentID = @DepartmentID, ProfileName = @ProfileName,
            AccessID = @AccessID, AccessName = @AccessName, AccessPassword = @AccessPassword, AccessPIN = @AccessPIN,
            Email = @Email, CREDATE = ISNULL(@CREDATE, CREDATE), CREUSER = ISNULL(@CREUSER, CREUSER),
            UPDDATE = ISNULL(@UPDDATE, GETDATE()), UPDUSER = @UPDUSER
        WHERE ProfileID = @ProfileID
    ELSE
        INSERT INTO VS_PayProfile (ProfileID, ServiceID, DepartmentID, ProfileName, AccessID, AccessName, AccessPassword,
            AccessPIN, Email, CREDATE, CREUSER, UPDDATE, UPDUSER)
        VALUES (@ProfileID, @ServiceID, @DepartmentID, @ProfileName, @AccessID, @AccessName, @AccessPassword,
            @AccessPIN, @Email, ISNULL(@CREDATE, GETDATE()), @CREUSER, @UPDDATE, @UPDUSER)
END
GO

CREATE PROCEDURE VS_PayProfile_Remove
    @ProfileID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_PayProfile WHERE ProfileID = @ProfileID
END
GO

CREATE PROCEDURE VS_PayProfile_GetByID
    @ProfileID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_PayProfile WHERE ProfileID = @ProfileID
END
GO

CREATE PROCEDURE VS_PayProfile_Get
AS
BEGIN
    SELECT * FROM VS_PayProfile ORDER BY ServiceID, DepartmentID, ProfileName
END
GO

CREATE PROCEDURE VS_PayProfile_Search
    @ProfileID nvarchar(50) = NULL,
    @ServiceID nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @ProfileName nvarchar(100) = NULL,
    @AccessID nvarchar(100) = NULL,
    @AccessName nvarchar(100) = NULL,
    @AccessPassword nvarchar(255) = NULL,
    @AccessPIN nvarchar(100) = NULL,
    @Email nvarchar(255) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_PayProfile
    WHERE (@ProfileID IS NULL OR ProfileID LIKE @ProfileID)
        AND (@ServiceID IS NULL OR ServiceID LIKE @ServiceID)
        AND (@DepartmentID IS NULL OR DepartmentID LIKE @DepartmentID)
        AND (@ProfileName IS NULL OR ProfileName LIKE @ProfileName)
        AND (@AccessID IS NULL OR AccessID LIKE @AccessID)
        AND (@AccessName IS NULL OR AccessName LIKE @AccessName)
        AND (@AccessPassword IS NULL OR AccessPassword LIKE @AccessPassword)
        AND (@AccessPIN IS NULL OR AccessPIN LIKE @AccessPIN)
        AND (@Email IS NULL OR Email LIKE @Email)
        AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
        AND (@CREUSER IS NULL OR CREUSER LIKE @CREUSER)
        AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
        AND (@UPDUSER IS NULL OR UPDUSER LIKE @UPDUSER)
    ORDER BY ServiceID, DepartmentID, ProfileName
END
GO

-- The profile a provider's answer belongs to: the service and the access ID the provider knows the department by.
CREATE PROCEDURE VS_PayProfile_GetByServiceIDAccessID
    @ServiceID nvarchar(50) = NULL,
    @AccessID nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_PayProfile WHERE ServiceID = @ServiceID AND AccessID = @AccessID ORDER BY ProfileID
END
GO

-- ---------------- provider status pair -> internal status ----------------
CREATE TABLE VS_PayStatus (
    [StatusID] nvarchar(50) NOT NULL PRIMARY KEY,
    [ServiceID] nvarchar(50) NULL,
    [ServiceStatus1] nvarchar(100) NULL,
    [ServiceStatus2] nvarchar(100) NULL,
    [Status] nvarchar(50) NULL,
    [Complete] bit NULL,
    [StatusDesc] nvarchar(255) NULL
)
GO

CREATE PROCEDURE VS_PayStatus_Update
    @StatusID nvarchar(50) = NULL OUTPUT,
    @ServiceID nvarchar(50) = NULL,
    @ServiceStatus1 nvarchar(100) = NULL,
    @ServiceStatus2 nvarchar(100) = NULL,
    @Status nvarchar(50) = NULL,
    @Complete bit = 0,
    @StatusDesc nvarchar(255) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@StatusID, '') = '' SET @StatusID = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT StatusID FROM VS_PayStatus WHERE StatusID = @StatusID)
        UPDATE VS_PayStatus SET ServiceID = @ServiceID, ServiceStatus1 = @ServiceStatus1, ServiceStatus2 = @ServiceStatus2,
            Status = @Status, Complete = @Complete, StatusDesc = @StatusDesc
        WHERE StatusID = @StatusID
    ELSE
        INSERT INTO VS_PayStatus (StatusID, ServiceID, ServiceStatus1, ServiceStatus2, Status, Complete, StatusDesc)
        VALUES (@StatusID, @ServiceID, @ServiceStatus1, @ServiceStatus2, @Status, @Complete, @StatusDesc)
END
GO

CREATE PROCEDURE VS_PayStatus_Remove
    @StatusID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_PayStatus WHERE StatusID = @StatusID
END
GO

CREATE PROCEDURE VS_PayStatus_GetByID
    @StatusID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_PayStatus WHERE StatusID = @StatusID
END
GO

CREATE PROCEDURE VS_PayStatus_Get
AS
BEGIN
    SELECT * FROM VS_PayStatus ORDER BY ServiceID, ServiceStatus1, ServiceStatus2
END
GO

CREATE PROCEDURE VS_PayStatus_Search
    @StatusID nvarchar(50) = NULL,
    @ServiceID nvarchar(50) = NULL,
    @ServiceStatus1 nvarchar(100) = NULL,
    @ServiceStatus2 nvarchar(100) = NULL,
    @Status nvarchar(50) = NULL,
    @Complete bit = 0,
    @StatusDesc nvarchar(255) = NULL
AS
BEGIN
    SELECT * FROM VS_PayStatus
    WHERE (@StatusID IS NULL OR StatusID LIKE @StatusID)
        AND (@ServiceID IS NULL OR ServiceID LIKE @ServiceID)
        AND (@ServiceStatus1 IS NULL OR ServiceStatus1 LIKE @ServiceStatus1)
        AND (@ServiceStatus2 IS NULL OR ServiceStatus2 LIKE @ServiceStatus2)
        AND (@Status IS NULL OR Status LIKE @Status)
        AND ISNULL(Complete, 0) = @Complete
        AND (@StatusDesc IS NULL OR StatusDesc LIKE @StatusDesc)
    ORDER BY ServiceID, ServiceStatus1, ServiceStatus2
END
GO

-- The mapping of the provider's pair; a missing second status matches a mapping without one (NULL or '').
CREATE PROCEDURE VS_PayStatus_GetByServiceStatus
    @ServiceID nvarchar(50) = NULL,
    @ServiceStatus1 nvarchar(100) = NULL,
    @ServiceStatus2 nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_PayStatus
    WHERE ServiceID = @ServiceID AND ISNULL(ServiceStatus1, '') = ISNULL(@ServiceStatus1, '')
        AND ISNULL(ServiceStatus2, '') = ISNULL(@ServiceStatus2, '')
    ORDER BY StatusID
END
GO

-- ---------------- transactions ----------------
CREATE TABLE VS_PayTran (
    [ID] nvarchar(50) NOT NULL PRIMARY KEY,
    [ProfileID] nvarchar(50) NULL,
    [TranID] nvarchar(100) NULL,
    [OrderID] nvarchar(100) NULL,
    [TranStatus1] nvarchar(100) NULL,
    [TranStatus2] nvarchar(100) NULL,
    [Status] nvarchar(50) NULL,
    [DocID] nvarchar(50) NULL,
    [DocItemID] nvarchar(50) NULL,
    [CREUSER] nvarchar(50) NULL,
    [CREDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [LastCheckDate] datetime NULL,
    [Complete] bit NULL,
    [ErrorCount] int NULL,
    [ErrorMessage] nvarchar(4000) NULL,
    [TranDesc] nvarchar(1000) NULL,
    [Amount] decimal(18, 2) NULL,
    [Currency] nvarchar(10) NULL,
    [AmountPaid] decimal(18, 2) NULL,
    [CurrencyPaid] nvarchar(10) NULL,
    [TranControl] nvarchar(255) NULL
)
GO

-- A new transaction gets CREDATE now when none is sent; a changed one keeps its creation stamps when none are sent.
CREATE PROCEDURE VS_PayTran_Update
    @ID nvarchar(50) = NULL OUTPUT,
    @ProfileID nvarchar(50) = NULL,
    @TranID nvarchar(100) = NULL,
    @OrderID nvarchar(100) = NULL,
    @TranStatus1 nvarchar(100) = NULL,
    @TranStatus2 nvarchar(100) = NULL,
    @Status nvarchar(50) = NULL,
    @DocID nvarchar(50) = NULL,
    @DocItemID nvarchar(50) = NULL,
    @CREUSER nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @LastCheckDate datetime = NULL,
    @Complete bit = 0,
    @ErrorCount int = 0,
    @ErrorMessage nvarchar(4000) = NULL,
    @TranDesc nvarchar(1000) = NULL,
    @Amount decimal(18, 2) = 0,
    @Currency nvarchar(10) = NULL,
    @AmountPaid decimal(18, 2) = 0,
    @CurrencyPaid nvarchar(10) = NULL,
    @TranControl nvarchar(255) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@ID, '') = '' SET @ID = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT ID FROM VS_PayTran WHERE ID = @ID)
        UPDATE VS_PayTran SET ProfileID = @ProfileID, TranID = @TranID, OrderID = @OrderID, TranStatus1 = @TranStatus1,
            TranStatus2 = @TranStatus2, Status = @Status, DocID = @DocID, DocItemID = @DocItemID,
            CREUSER = ISNULL(@CREUSER, CREUSER), CREDATE = ISNULL(@CREDATE, CREDATE), UPDUSER = @UPDUSER,
            UPDDATE = ISNULL(@UPDDATE, GETDATE()), LastCheckDate = @LastCheckDate, Complete = @Complete,
            ErrorCount = @ErrorCount, ErrorMessage = @ErrorMessage, TranDesc = @TranDesc, Amount = @Amount,
            Currency = @Currency, AmountPaid = @AmountPaid, CurrencyPaid = @CurrencyPaid, TranControl = @TranControl
        WHERE ID = @ID
    ELSE
        INSERT INTO VS_PayTran (ID, ProfileID, TranID, OrderID, TranStatus1, TranStatus2, Status, DocID, DocItemID,
            CREUSER, CREDATE, UPDUSER, UPDDATE, LastCheckDate, Complete, ErrorCount, ErrorMessage, TranDesc, Amount,
            Currency, AmountPaid, CurrencyPaid, TranControl)
        VALUES (@ID, @ProfileID, @TranID, @OrderID, @TranStatus1, @TranStatus2, @Status, @DocID, @DocItemID,
            @CREUSER, ISNULL(@CREDATE, GETDATE()), @UPDUSER, @UPDDATE, @LastCheckDate, @Complete, @ErrorCount,
            @ErrorMessage, @TranDesc, @Amount, @Currency, @AmountPaid, @CurrencyPaid, @TranControl)
END
GO

CREATE PROCEDURE VS_PayTran_Remove
    @ID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_PayTran WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_PayTran_GetByID
    @ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_PayTran WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_PayTran_Get
AS
BEGIN
    SELECT * FROM VS_PayTran ORDER BY CREDATE DESC, ID
END
GO

CREATE PROCEDURE VS_PayTran_Search
    @ID nvarchar(50) = NULL,
    @ProfileID nvarchar(50) = NULL,
    @TranID nvarchar(100) = NULL,
    @OrderID nvarchar(100) = NULL,
    @TranStatus1 nvarchar(100) = NULL,
    @TranStatus2 nvarchar(100) = NULL,
    @Status nvarchar(50) = NULL,
    @DocID nvarchar(50) = NULL,
    @DocItemID nvarchar(50) = NULL,
    @CREUSER nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @LastCheckDate datetime = NULL,
    @Complete bit = 0,
    @ErrorCount int = 0,
    @ErrorMessage nvarchar(4000) = NULL,
    @TranDesc nvarchar(1000) = NULL,
    @Amount decimal(18, 2) = 0,
    @Currency nvarchar(10) = NULL,
    @AmountPaid decimal(18, 2) = 0,
    @CurrencyPaid nvarchar(10) = NULL,
    @TranControl nvarchar(255) = NULL
AS
BEGIN
    SELECT * FROM VS_PayTran
    WHERE (@ID IS NULL OR ID LIKE @ID)
        AND (@ProfileID IS NULL OR ProfileID LIKE @ProfileID)
        AND (@TranID IS NULL OR TranID LIKE @TranID)
        AND (@OrderID IS NULL OR OrderID LIKE @OrderID)
        AND (@TranStatus1 IS NULL OR TranStatus1 LIKE @TranStatus1)
        AND (@TranStatus2 IS NULL OR TranStatus2 LIKE @TranStatus2)
        AND (@Status IS NULL OR Status LIKE @Status)
        AND (@DocID IS NULL OR DocID LIKE @DocID)
        AND (@DocItemID IS NULL OR DocItemID LIKE @DocItemID)
        AND (@CREUSER IS NULL OR CREUSER LIKE @CREUSER)
        AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
        AND (@UPDUSER IS NULL OR UPDUSER LIKE @UPDUSER)
        AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
        AND (@LastCheckDate IS NULL OR LastCheckDate = @LastCheckDate)
        AND ISNULL(Complete, 0) = @Complete
        AND (@ErrorCount = 0 OR ErrorCount = @ErrorCount)
        AND (@ErrorMessage IS NULL OR ErrorMessage LIKE @ErrorMessage)
        AND (@TranDesc IS NULL OR TranDesc LIKE @TranDesc)
        AND (@Amount = 0 OR Amount = @Amount)
        AND (@Currency IS NULL OR Currency LIKE @Currency)
        AND (@AmountPaid = 0 OR AmountPaid = @AmountPaid)
        AND (@CurrencyPaid IS NULL OR CurrencyPaid LIKE @CurrencyPaid)
        AND (@TranControl IS NULL OR TranControl LIKE @TranControl)
    ORDER BY CREDATE DESC, ID
END
GO

-- The transactions of a service still to ask the provider about (not Complete), least recently checked first,
-- with what the check needs: the department's credentials and the service host.
CREATE PROCEDURE VS_PayTran_GetCheckStatus
    @ServiceID nvarchar(50) = NULL
AS
BEGIN
    SELECT t.*, p.ServiceID, p.DepartmentID, p.AccessID, p.AccessName, p.AccessPassword, p.AccessPIN, s.Host
    FROM VS_PayTran t
    INNER JOIN VS_PayProfile p ON p.ProfileID = t.ProfileID
    LEFT JOIN VS_PayService s ON s.ServiceID = p.ServiceID
    WHERE p.ServiceID = @ServiceID AND ISNULL(t.Complete, 0) = 0
    ORDER BY t.LastCheckDate, t.CREDATE, t.ID
END
GO

-- A transaction by the provider's transaction ID within one service (through its profile).
CREATE PROCEDURE VS_PayTran_GetByServiceIDTranID
    @ServiceID nvarchar(50) = NULL,
    @TranID nvarchar(100) = NULL
AS
BEGIN
    SELECT t.* FROM VS_PayTran t
    INNER JOIN VS_PayProfile p ON p.ProfileID = t.ProfileID
    WHERE p.ServiceID = @ServiceID AND t.TranID = @TranID
    ORDER BY t.CREDATE DESC, t.ID
END
GO

-- ---------------- transaction history ----------------
CREATE TABLE VS_PayTran_LOG (
    [ID_LOG] nvarchar(50) NOT NULL PRIMARY KEY,
    [ID] nvarchar(50) NULL,
    [ProfileID] nvarchar(50) NULL,
    [TranID] nvarchar(100) NULL,
    [OrderID] nvarchar(100) NULL,
    [TranStatus1] nvarchar(100) NULL,
    [TranStatus2] nvarchar(100) NULL,
    [Status] nvarchar(50) NULL,
    [DocID] nvarchar(50) NULL,
    [DocItemID] nvarchar(50) NULL,
    [CREUSER] nvarchar(50) NULL,
    [CREDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [LastCheckDate] datetime NULL,
    [Complete] bit NULL,
    [CREUSER_LOG] nvarchar(50) NULL,
    [CREDATE_LOG] datetime NULL,
    [DESC_LOG] nvarchar(4000) NULL,
    [ErrorCount] int NULL,
    [ErrorMessage] nvarchar(4000) NULL,
    [TranDesc] nvarchar(1000) NULL,
    [Amount] decimal(18, 2) NULL,
    [Currency] nvarchar(10) NULL,
    [AmountPaid] decimal(18, 2) NULL,
    [CurrencyPaid] nvarchar(10) NULL,
    [TranControl] nvarchar(255) NULL
)
GO

CREATE PROCEDURE VS_PayTran_LOG_Update
    @ID_LOG nvarchar(50) = NULL OUTPUT,
    @ID nvarchar(50) = NULL,
    @ProfileID nvarchar(50) = NULL,
    @TranID nvarchar(100) = NULL,
    @OrderID nvarchar(100) = NULL,
    @TranStatus1 nvarchar(100) = NULL,
    @TranStatus2 nvarchar(100) = NULL,
    @Status nvarchar(50) = NULL,
    @DocID nvarchar(50) = NULL,
    @DocItemID nvarchar(50) = NULL,
    @CREUSER nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @LastCheckDate datetime = NULL,
    @Complete bit = 0,
    @CREUSER_LOG nvarchar(50) = NULL,
    @CREDATE_LOG datetime = NULL,
    @DESC_LOG nvarchar(4000) = NULL,
    @ErrorCount int = 0,
    @ErrorMessage nvarchar(4000) = NULL,
    @TranDesc nvarchar(1000) = NULL,
    @Amount decimal(18, 2) = 0,
    @Currency nvarchar(10) = NULL,
    @AmountPaid decimal(18, 2) = 0,
    @CurrencyPaid nvarchar(10) = NULL,
    @TranControl nvarchar(255) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@ID_LOG, '') = '' SET @ID_LOG = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT ID_LOG FROM VS_PayTran_LOG WHERE ID_LOG = @ID_LOG)
        UPDATE VS_PayTran_LOG SET ID = @ID, ProfileID = @ProfileID, TranID = @TranID, OrderID = @OrderID,
            TranStatus1 = @TranStatus1, TranStatus2 = @TranStatus2, Status = @Status, DocID = @DocID, DocItemID = @DocItemID,
            CREUSER = @CREUSER, CREDATE = @CREDATE, UPDUSER = @UPDUSER, UPDDATE = @UPDDATE, LastCheckDate = @LastCheckDate,
            Complete = @Complete, CREUSER_LOG = @CREUSER_LOG, CREDATE_LOG = ISNULL(@CREDATE_LOG, CREDATE_LOG),
            DESC_LOG = @DESC_LOG, ErrorCount = @ErrorCount, ErrorMessage = @ErrorMessage, TranDesc = @TranDesc,
            Amount = @Amount, Currency = @Currency, AmountPaid = @AmountPaid, CurrencyPaid = @CurrencyPaid,
            TranControl = @TranControl
        WHERE ID_LOG = @ID_LOG
    ELSE
        INSERT INTO VS_PayTran_LOG (ID_LOG, ID, ProfileID, TranID, OrderID, TranStatus1, TranStatus2, Status, DocID,
            DocItemID, CREUSER, CREDATE, UPDUSER, UPDDATE, LastCheckDate, Complete, CREUSER_LOG, CREDATE_LOG, DESC_LOG,
            ErrorCount, ErrorMessage, TranDesc, Amount, Currency, AmountPaid, CurrencyPaid, TranControl)
        VALUES (@ID_LOG, @ID, @ProfileID, @TranID, @OrderID, @TranStatus1, @TranStatus2, @Status, @DocID,
            @DocItemID, @CREUSER, @CREDATE, @UPDUSER, @UPDDATE, @LastCheckDate, @Complete, @CREUSER_LOG,
            ISNULL(@CREDATE_LOG, GETDATE()), @DESC_LOG, @ErrorCount, @ErrorMessage, @TranDesc, @Amount, @Currency,
            @AmountPaid, @CurrencyPaid, @TranControl)
END
GO

CREATE PROCEDURE VS_PayTran_LOG_Remove
    @ID_LOG nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_PayTran_LOG WHERE ID_LOG = @ID_LOG
END
GO

CREATE PROCEDURE VS_PayTran_LOG_GetByID
    @ID_LOG nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_PayTran_LOG WHERE ID_LOG = @ID_LOG
END
GO

CREATE PROCEDURE VS_PayTran_LOG_Get
AS
BEGIN
    SELECT * FROM VS_PayTran_LOG ORDER BY CREDATE_LOG DESC, ID_LOG
END
GO

CREATE PROCEDURE VS_PayTran_LOG_Search
    @ID_LOG nvarchar(50) = NULL,
    @ID nvarchar(50) = NULL,
    @ProfileID nvarchar(50) = NULL,
    @TranID nvarchar(100) = NULL,
    @OrderID nvarchar(100) = NULL,
    @TranStatus1 nvarchar(100) = NULL,
    @TranStatus2 nvarchar(100) = NULL,
    @Status nvarchar(50) = NULL,
    @DocID nvarchar(50) = NULL,
    @DocItemID nvarchar(50) = NULL,
    @CREUSER nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @LastCheckDate datetime = NULL,
    @Complete bit = 0,
    @CREUSER_LOG nvarchar(50) = NULL,
    @CREDATE_LOG datetime = NULL,
    @DESC_LOG nvarchar(4000) = NULL,
    @ErrorCount int = 0,
    @ErrorMessage nvarchar(4000) = NULL,
    @TranDesc nvarchar(1000) = NULL,
    @Amount decimal(18, 2) = 0,
    @Currency nvarchar(10) = NULL,
    @AmountPaid decimal(18, 2) = 0,
    @CurrencyPaid nvarchar(10) = NULL,
    @TranControl nvarchar(255) = NULL
AS
BEGIN
    SELECT * FROM VS_PayTran_LOG
    WHERE (@ID_LOG IS NULL OR ID_LOG LIKE @ID_LOG)
        AND (@ID IS NULL OR ID LIKE @ID)
        AND (@ProfileID IS NULL OR ProfileID LIKE @ProfileID)
        AND (@TranID IS NULL OR TranID LIKE @TranID)
        AND (@OrderID IS NULL OR OrderID LIKE @OrderID)
        AND (@TranStatus1 IS NULL OR TranStatus1 LIKE @TranStatus1)
        AND (@TranStatus2 IS NULL OR TranStatus2 LIKE @TranStatus2)
        AND (@Status IS NULL OR Status LIKE @Status)
        AND (@DocID IS NULL OR DocID LIKE @DocID)
        AND (@DocItemID IS NULL OR DocItemID LIKE @DocItemID)
        AND (@CREUSER IS NULL OR CREUSER LIKE @CREUSER)
        AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
        AND (@UPDUSER IS NULL OR UPDUSER LIKE @UPDUSER)
        AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
        AND (@LastCheckDate IS NULL OR LastCheckDate = @LastCheckDate)
        AND ISNULL(Complete, 0) = @Complete
        AND (@CREUSER_LOG IS NULL OR CREUSER_LOG LIKE @CREUSER_LOG)
        AND (@CREDATE_LOG IS NULL OR CREDATE_LOG = @CREDATE_LOG)
        AND (@DESC_LOG IS NULL OR DESC_LOG LIKE @DESC_LOG)
        AND (@ErrorCount = 0 OR ErrorCount = @ErrorCount)
        AND (@ErrorMessage IS NULL OR ErrorMessage LIKE @ErrorMessage)
        AND (@TranDesc IS NULL OR TranDesc LIKE @TranDesc)
        AND (@Amount = 0 OR Amount = @Amount)
        AND (@Currency IS NULL OR Currency LIKE @Currency)
        AND (@AmountPaid = 0 OR AmountPaid = @AmountPaid)
        AND (@CurrencyPaid IS NULL OR CurrencyPaid LIKE @CurrencyPaid)
        AND (@TranControl IS NULL OR TranControl LIKE @TranControl)
    ORDER BY CREDATE_LOG DESC, ID_LOG
END
GO

-- A snapshot of the transaction as it is now, stamped with who and why; answers the new log row
-- (no row when the transaction does not exist).
CREATE PROCEDURE VS_PayTran_LOG_Add
    @ID nvarchar(50) = NULL,
    @CREUSER_LOG nvarchar(50) = NULL,
    @DESC_LOG nvarchar(4000) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @ID_LOG nvarchar(50)
    SET @ID_LOG = CONVERT(nvarchar(50), NEWID())
    INSERT INTO VS_PayTran_LOG (ID_LOG, ID, ProfileID, TranID, OrderID, TranStatus1, TranStatus2, Status, DocID,
        DocItemID, CREUSER, CREDATE, UPDUSER, UPDDATE, LastCheckDate, Complete, CREUSER_LOG, CREDATE_LOG, DESC_LOG,
        ErrorCount, ErrorMessage, TranDesc, Amount, Currency, AmountPaid, CurrencyPaid, TranControl)
    SELECT @ID_LOG, ID, ProfileID, TranID, OrderID, TranStatus1, TranStatus2, Status, DocID,
        DocItemID, CREUSER, CREDATE, UPDUSER, UPDDATE, LastCheckDate, Complete, @CREUSER_LOG, GETDATE(), @DESC_LOG,
        ErrorCount, ErrorMessage, TranDesc, Amount, Currency, AmountPaid, CurrencyPaid, TranControl
    FROM VS_PayTran WHERE ID = @ID
    SELECT * FROM VS_PayTran_LOG WHERE ID_LOG = @ID_LOG
END
GO

-- ---------------- audit ----------------
CREATE TABLE VS_AuditConfig (
    [TableName] nvarchar(50) NOT NULL,
    [FieldName] nvarchar(50) NOT NULL,
    [EnableAudit] bit NULL,
    PRIMARY KEY (TableName, FieldName)
)
GO

CREATE PROCEDURE VS_AuditConfig_Update
    @FieldName nvarchar(50) = NULL OUTPUT,
    @TableName nvarchar(50) = NULL OUTPUT,
    @EnableAudit bit = 0
AS
BEGIN
    SET NOCOUNT ON
    IF EXISTS (SELECT TableName FROM VS_AuditConfig WHERE TableName = @TableName AND FieldName = @FieldName)
        UPDATE VS_AuditConfig SET EnableAudit = @EnableAudit WHERE TableName = @TableName AND FieldName = @FieldName
    ELSE
        INSERT INTO VS_AuditConfig (TableName, FieldName, EnableAudit) VALUES (@TableName, @FieldName, @EnableAudit)
END
GO

CREATE PROCEDURE VS_AuditConfig_Remove
    @FieldName nvarchar(50) = NULL,
    @TableName nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_AuditConfig WHERE TableName = @TableName AND FieldName = @FieldName
END
GO

CREATE PROCEDURE VS_AuditConfig_GetByID
    @FieldName nvarchar(50) = NULL,
    @TableName nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_AuditConfig WHERE TableName = @TableName AND FieldName = @FieldName
END
GO

CREATE PROCEDURE VS_AuditConfig_Get
AS
BEGIN
    SELECT * FROM VS_AuditConfig ORDER BY TableName, FieldName
END
GO

CREATE PROCEDURE VS_AuditConfig_Search
    @TableName nvarchar(50) = NULL,
    @FieldName nvarchar(50) = NULL,
    @EnableAudit bit = 0
AS
BEGIN
    SELECT * FROM VS_AuditConfig
    WHERE (@TableName IS NULL OR TableName LIKE @TableName)
        AND (@FieldName IS NULL OR FieldName LIKE @FieldName)
        AND ISNULL(EnableAudit, 0) = @EnableAudit
    ORDER BY TableName, FieldName
END
GO

CREATE PROCEDURE VS_AuditConfig_RemoveByTableName
    @TableName nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_AuditConfig WHERE TableName = @TableName
END
GO

-- The fields of a table whose changes are audited.
CREATE PROCEDURE VS_AuditConfig_GetEnableByTableName
    @TableName nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_AuditConfig WHERE TableName = @TableName AND ISNULL(EnableAudit, 0) = 1 ORDER BY FieldName
END
GO

CREATE TABLE VS_Audit (
    [AuditID] nvarchar(50) NOT NULL PRIMARY KEY,
    [TableName] nvarchar(50) NULL,
    [FieldName] nvarchar(50) NULL,
    [RowID] nvarchar(50) NULL,
    [UserID] nvarchar(50) NULL,
    [DateWhen] datetime NULL,
    [OldValue] nvarchar(max) NULL,
    [NewValue] nvarchar(max) NULL
)
GO

-- A new audit row without a date is dated now.
CREATE PROCEDURE VS_Audit_Update
    @AuditID nvarchar(50) = NULL OUTPUT,
    @TableName nvarchar(50) = NULL,
    @FieldName nvarchar(50) = NULL,
    @RowID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @DateWhen datetime = NULL,
    @OldValue nvarchar(max) = NULL,
    @NewValue nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@AuditID, '') = '' SET @AuditID = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT AuditID FROM VS_Audit WHERE AuditID = @AuditID)
        UPDATE VS_Audit SET TableName = @TableName, FieldName = @FieldName, RowID = @RowID, UserID = @UserID,
            DateWhen = @DateWhen, OldValue = @OldValue, NewValue = @NewValue
        WHERE AuditID = @AuditID
    ELSE
        INSERT INTO VS_Audit (AuditID, TableName, FieldName, RowID, UserID, DateWhen, OldValue, NewValue)
        VALUES (@AuditID, @TableName, @FieldName, @RowID, @UserID, ISNULL(@DateWhen, GETDATE()), @OldValue, @NewValue)
END
GO

CREATE PROCEDURE VS_Audit_Remove
    @AuditID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Audit WHERE AuditID = @AuditID
END
GO

CREATE PROCEDURE VS_Audit_GetByID
    @AuditID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Audit WHERE AuditID = @AuditID
END
GO

CREATE PROCEDURE VS_Audit_Get
AS
BEGIN
    SELECT * FROM VS_Audit ORDER BY DateWhen DESC, AuditID
END
GO

CREATE PROCEDURE VS_Audit_Search
    @AuditID nvarchar(50) = NULL,
    @TableName nvarchar(50) = NULL,
    @FieldName nvarchar(50) = NULL,
    @RowID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @DateWhen datetime = NULL,
    @OldValue nvarchar(max) = NULL,
    @NewValue nvarchar(max) = NULL
AS
BEGIN
    SELECT * FROM VS_Audit
    WHERE (@AuditID IS NULL OR AuditID LIKE @AuditID)
        AND (@TableName IS NULL OR TableName LIKE @TableName)
        AND (@FieldName IS NULL OR FieldName LIKE @FieldName)
        AND (@RowID IS NULL OR RowID LIKE @RowID)
        AND (@UserID IS NULL OR UserID LIKE @UserID)
        AND (@DateWhen IS NULL OR DateWhen = @DateWhen)
        AND (@OldValue IS NULL OR OldValue LIKE @OldValue)
        AND (@NewValue IS NULL OR NewValue LIKE @NewValue)
    ORDER BY DateWhen DESC, AuditID
END
GO

-- The audited changes of a table (of one field when given), newest first.
CREATE PROCEDURE VS_Audit_GetRows
    @TableName nvarchar(50) = NULL,
    @FieldName nvarchar(50) = NULL
AS
BEGIN
    SELECT AuditID, RowID, FieldName, UserID, DateWhen, OldValue, NewValue FROM VS_Audit
    WHERE TableName = @TableName AND (ISNULL(@FieldName, '') = '' OR FieldName = @FieldName)
    ORDER BY DateWhen DESC, AuditID
END
GO

-- The changes of one row of a table (of one field when given) between two dates given as text
-- ('yyyy-MM-dd' or 'yyyy-MM-dd HH:mm:ss'; an empty bound is open), newest first.
CREATE PROCEDURE VS_Audit_GetByRowID
    @TableName nvarchar(50) = NULL,
    @FieldName nvarchar(50) = NULL,
    @RowID nvarchar(50) = NULL,
    @DateFrom nvarchar(30) = NULL,
    @DateTo nvarchar(30) = NULL
AS
BEGIN
    SELECT * FROM VS_Audit
    WHERE TableName = @TableName AND RowID = @RowID
        AND (ISNULL(@FieldName, '') = '' OR FieldName = @FieldName)
        AND (ISNULL(@DateFrom, '') = '' OR DateWhen >= CONVERT(datetime, @DateFrom, 120))
        AND (ISNULL(@DateTo, '') = '' OR DateWhen <= CONVERT(datetime, @DateTo, 120))
    ORDER BY DateWhen DESC, AuditID
END
GO

-- ---------------- history of page visits ----------------
CREATE TABLE VS_History (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] nvarchar(50) NULL,
    [Url] nvarchar(4000) NULL,
    [Date] datetime NULL,
    [EventSource] nvarchar(255) NULL,
    [Method] nvarchar(50) NULL,
    [DepartmentID] nvarchar(50) NULL
)
GO

CREATE PROCEDURE VS_History_Update
    @ID int = 0 OUTPUT,
    @UserID nvarchar(50) = NULL,
    @Url nvarchar(4000) = NULL,
    @Date datetime = NULL,
    @EventSource nvarchar(255) = NULL,
    @Method nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF EXISTS (SELECT ID FROM VS_History WHERE ID = @ID)
        UPDATE VS_History SET UserID = @UserID, Url = @Url, [Date] = @Date, EventSource = @EventSource,
            Method = @Method, DepartmentID = @DepartmentID
        WHERE ID = @ID
    ELSE
    BEGIN
        INSERT INTO VS_History (UserID, Url, [Date], EventSource, Method, DepartmentID)
        VALUES (@UserID, @Url, ISNULL(@Date, GETDATE()), @EventSource, @Method, @DepartmentID)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO

CREATE PROCEDURE VS_History_Remove
    @ID int = 0
AS
BEGIN
    DELETE FROM VS_History WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_History_GetByID
    @ID int = 0
AS
BEGIN
    SELECT * FROM VS_History WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_History_Get
AS
BEGIN
    SELECT * FROM VS_History ORDER BY ID DESC
END
GO

CREATE PROCEDURE VS_History_Search
    @ID int = 0,
    @UserID nvarchar(50) = NULL,
    @Url nvarchar(4000) = NULL,
    @Date datetime = NULL,
    @EventSource nvarchar(255) = NULL,
    @Method nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_History
    WHERE (@ID = 0 OR ID = @ID)
        AND (@UserID IS NULL OR UserID LIKE @UserID)
        AND (@Url IS NULL OR Url LIKE @Url)
        AND (@Date IS NULL OR [Date] = @Date)
        AND (@EventSource IS NULL OR EventSource LIKE @EventSource)
        AND (@Method IS NULL OR Method LIKE @Method)
        AND (@DepartmentID IS NULL OR DepartmentID LIKE @DepartmentID)
    ORDER BY ID DESC
END
GO

-- One visit, dated now.
CREATE PROCEDURE VS_History_Add
    @UserID nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @Url nvarchar(4000) = NULL,
    @Method nvarchar(50) = NULL,
    @EventSource nvarchar(255) = NULL
AS
BEGIN
    SET NOCOUNT ON
    INSERT INTO VS_History (UserID, Url, [Date], EventSource, Method, DepartmentID)
    VALUES (@UserID, @Url, GETDATE(), @EventSource, @Method, @DepartmentID)
END
GO

-- The user's 10 latest visits, newest first. VS_History has no application column, so @AppCode (sent by the
-- caller) does not narrow the list.
CREATE PROCEDURE VS_History_GetLastForUserID
    @UserID nvarchar(50) = NULL,
    @AppCode nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 10 * FROM VS_History WHERE UserID = @UserID ORDER BY [Date] DESC, ID DESC
END
GO

-- ---------------- tracer ----------------
CREATE TABLE VS_Tracer (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TraceName] nvarchar(255) NULL,
    [UserID] nvarchar(50) NULL,
    [myObject] nvarchar(max) NULL,
    [CREDATE] datetime NULL
)
GO

CREATE PROCEDURE VS_Tracer_Update
    @ID int = 0 OUTPUT,
    @TraceName nvarchar(255) = NULL,
    @UserID nvarchar(50) = NULL,
    @myObject nvarchar(max) = NULL,
    @CREDATE datetime = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF EXISTS (SELECT ID FROM VS_Tracer WHERE ID = @ID)
        UPDATE VS_Tracer SET TraceName = @TraceName, UserID = @UserID, myObject = @myObject,
            CREDATE = ISNULL(@CREDATE, CREDATE)
        WHERE ID = @ID
    ELSE
    BEGIN
        INSERT INTO VS_Tracer (TraceName, UserID, myObject, CREDATE)
        VALUES (@TraceName, @UserID, @myObject, ISNULL(@CREDATE, GETDATE()))
        SET @ID = SCOPE_IDENTITY()
    END
END
GO

CREATE PROCEDURE VS_Tracer_Remove
    @ID int = 0
AS
BEGIN
    DELETE FROM VS_Tracer WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_Tracer_GetByID
    @ID int = 0
AS
BEGIN
    SELECT * FROM VS_Tracer WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_Tracer_Get
AS
BEGIN
    SELECT * FROM VS_Tracer ORDER BY ID DESC
END
GO

CREATE PROCEDURE VS_Tracer_Search
    @ID int = 0,
    @TraceName nvarchar(255) = NULL,
    @UserID nvarchar(50) = NULL,
    @myObject nvarchar(max) = NULL,
    @CREDATE datetime = NULL
AS
BEGIN
    SELECT * FROM VS_Tracer
    WHERE (@ID = 0 OR ID = @ID)
        AND (@TraceName IS NULL OR TraceName LIKE @TraceName)
        AND (@UserID IS NULL OR UserID LIKE @UserID)
        AND (@myObject IS NULL OR myObject LIKE @myObject)
        AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
    ORDER BY ID DESC
END
GO

-- One trace entry, dated now.
CREATE PROCEDURE VS_Tracer_Add
    @TraceName nvarchar(255) = NULL,
    @UserID nvarchar(50) = NULL,
    @myObject nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON
    INSERT INTO VS_Tracer (TraceName, UserID, myObject, CREDATE) VALUES (@TraceName, @UserID, @myObject, GETDATE())
END
GO
