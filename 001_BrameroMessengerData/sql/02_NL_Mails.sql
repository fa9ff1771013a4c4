-- Messenger (001): procedures of dtNL_Mails. Parameter names and directions are those the class
-- sends; every parameter has a default because the short DB_Update sends only 21 of them.
CREATE PROCEDURE NL_Mails_Update
    @MailID nvarchar(50) = NULL OUTPUT,
    @HtmlBody nvarchar(max) = NULL,
    @ErrorCount int = NULL,
    @isSMS bit = NULL,
    @ProfileID nvarchar(50) = NULL,
    @SendDate datetime = NULL,
    @ErrorMessage nvarchar(max) = NULL,
    @SendReport nvarchar(max) = NULL,
    @Options nvarchar(max) = NULL,
    @CREDATE datetime = NULL OUTPUT,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL OUTPUT,
    @UPDUSER nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @SendAfter datetime = NULL OUTPUT,
    @MessageID nvarchar(1000) = NULL,
    @ExpireDate datetime = NULL OUTPUT,
    @Source nvarchar(max) = NULL,
    @Priority nvarchar(50) = NULL,
    @Recipient nvarchar(max) = NULL,
    @CC nvarchar(max) = NULL,
    @BCC nvarchar(max) = NULL,
    @Subject nvarchar(1000) = NULL,
    @Status nvarchar(50) = NULL,
    @DeliveryReport nvarchar(max) = NULL,
    @ReplyTo nvarchar(1000) = NULL,
    @ReplyName nvarchar(1000) = NULL,
    @ServerMailID nvarchar(1000) = NULL,
    @IsRead bit = NULL,
    @ReturnReceipt bit = NULL,
    @DisplayName nvarchar(1000) = NULL,
    @ZipEngine nvarchar(50) = NULL,
    @ZipPassword nvarchar(200) = NULL,
    @ZipFileName nvarchar(1000) = NULL
AS
BEGIN
    -- An empty key means a new mail: it gets a new id, handed back through @MailID.
    IF ISNULL(@MailID, '') = ''
        SET @MailID = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT MailID FROM NL_Mails WHERE MailID = @MailID)
        UPDATE NL_Mails SET
            HtmlBody = @HtmlBody, ErrorCount = ISNULL(@ErrorCount, 0), isSMS = ISNULL(@isSMS, 0),
            ProfileID = @ProfileID, SendDate = @SendDate, ErrorMessage = @ErrorMessage,
            SendReport = @SendReport, Options = @Options, CREDATE = ISNULL(@CREDATE, CREDATE),
            CREUSER = @CREUSER, UPDDATE = @UPDDATE, UPDUSER = @UPDUSER, DepartmentID = @DepartmentID,
            SendAfter = @SendAfter, MessageID = @MessageID, ExpireDate = @ExpireDate, Source = @Source,
            Priority = @Priority, Recipient = @Recipient, CC = @CC, BCC = @BCC, Subject = @Subject,
            Status = @Status, DeliveryReport = @DeliveryReport, ReplyTo = @ReplyTo,
            ReplyName = @ReplyName, ServerMailID = @ServerMailID, IsRead = ISNULL(@IsRead, 0),
            ReturnReceipt = ISNULL(@ReturnReceipt, 0), DisplayName = @DisplayName,
            ZipEngine = @ZipEngine, ZipPassword = @ZipPassword, ZipFileName = @ZipFileName
        WHERE MailID = @MailID
    ELSE
        INSERT INTO NL_Mails (MailID, HtmlBody, ErrorCount, isSMS, ProfileID, SendDate, ErrorMessage,
            SendReport, Options, CREDATE, CREUSER, UPDDATE, UPDUSER, DepartmentID, SendAfter,
            MessageID, ExpireDate, Source, Priority, Recipient, CC, BCC, Subject, Status,
            DeliveryReport, ReplyTo, ReplyName, ServerMailID, IsRead, ReturnReceipt, DisplayName,
            ZipEngine, ZipPassword, ZipFileName)
        VALUES (@MailID, @HtmlBody, ISNULL(@ErrorCount, 0), ISNULL(@isSMS, 0), @ProfileID, @SendDate,
            @ErrorMessage, @SendReport, @Options, ISNULL(@CREDATE, GETDATE()), @CREUSER, @UPDDATE,
            @UPDUSER, @DepartmentID, @SendAfter, @MessageID, @ExpireDate, @Source, @Priority,
            @Recipient, @CC, @BCC, @Subject, @Status, @DeliveryReport, @ReplyTo, @ReplyName,
            @ServerMailID, ISNULL(@IsRead, 0), ISNULL(@ReturnReceipt, 0), @DisplayName, @ZipEngine,
            @ZipPassword, @ZipFileName)

    -- The dates the short DB_Update reads back are the stored ones.
    SELECT @CREDATE = CREDATE, @UPDDATE = UPDDATE, @SendAfter = SendAfter, @ExpireDate = ExpireDate
    FROM NL_Mails WHERE MailID = @MailID
END
GO

CREATE PROCEDURE NL_Mails_Remove
    @MailID nvarchar(50)
AS
BEGIN
    DELETE FROM NL_Mails WHERE MailID = @MailID
END
GO

CREATE PROCEDURE NL_Mails_GetByID
    @MailID nvarchar(50)
AS
BEGIN
    SELECT * FROM NL_Mails WHERE MailID = @MailID
END
GO

CREATE PROCEDURE NL_Mails_Get
AS
BEGIN
    SELECT * FROM NL_Mails ORDER BY CREDATE
END
GO

-- A parameter left NULL (not sent) matches any value.
CREATE PROCEDURE NL_Mails_Search
    @MailID nvarchar(50) = NULL,
    @HtmlBody nvarchar(max) = NULL,
    @ErrorCount int = NULL,
    @isSMS bit = NULL,
    @ProfileID nvarchar(50) = NULL,
    @SendDate datetime = NULL,
    @ErrorMessage nvarchar(max) = NULL,
    @SendReport nvarchar(max) = NULL,
    @Options nvarchar(max) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @SendAfter datetime = NULL,
    @MessageID nvarchar(1000) = NULL,
    @ExpireDate datetime = NULL,
    @Source nvarchar(max) = NULL,
    @Priority nvarchar(50) = NULL,
    @Recipient nvarchar(max) = NULL,
    @CC nvarchar(max) = NULL,
    @BCC nvarchar(max) = NULL,
    @Subject nvarchar(1000) = NULL,
    @Status nvarchar(50) = NULL,
    @DeliveryReport nvarchar(max) = NULL,
    @ReplyTo nvarchar(1000) = NULL,
    @ReplyName nvarchar(1000) = NULL,
    @ServerMailID nvarchar(1000) = NULL,
    @IsRead bit = NULL,
    @ReturnReceipt bit = NULL,
    @DisplayName nvarchar(1000) = NULL,
    @ZipEngine nvarchar(50) = NULL,
    @ZipPassword nvarchar(200) = NULL,
    @ZipFileName nvarchar(1000) = NULL
AS
BEGIN
    SELECT * FROM NL_Mails
    WHERE (@MailID IS NULL OR MailID = @MailID)
      AND (@HtmlBody IS NULL OR HtmlBody = @HtmlBody)
      AND (@ErrorCount IS NULL OR ErrorCount = @ErrorCount)
      AND (@isSMS IS NULL OR isSMS = @isSMS)
      AND (@ProfileID IS NULL OR ProfileID = @ProfileID)
      AND (@SendDate IS NULL OR SendDate = @SendDate)
      AND (@ErrorMessage IS NULL OR ErrorMessage = @ErrorMessage)
      AND (@SendReport IS NULL OR SendReport = @SendReport)
      AND (@Options IS NULL OR Options = @Options)
      AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
      AND (@CREUSER IS NULL OR CREUSER = @CREUSER)
      AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
      AND (@UPDUSER IS NULL OR UPDUSER = @UPDUSER)
      AND (@DepartmentID IS NULL OR DepartmentID = @DepartmentID)
      AND (@SendAfter IS NULL OR SendAfter = @SendAfter)
      AND (@MessageID IS NULL OR MessageID = @MessageID)
      AND (@ExpireDate IS NULL OR ExpireDate = @ExpireDate)
      AND (@Source IS NULL OR Source = @Source)
      AND (@Priority IS NULL OR Priority = @Priority)
      AND (@Recipient IS NULL OR Recipient = @Recipient)
      AND (@CC IS NULL OR CC = @CC)
      AND (@BCC IS NULL OR BCC = @BCC)
      AND (@Subject IS NULL OR Subject = @Subject)
      AND (@Status IS NULL OR Status = @Status)
      AND (@DeliveryReport IS NULL OR DeliveryReport = @DeliveryReport)
      AND (@ReplyTo IS NULL OR ReplyTo = @ReplyTo)
      AND (@ReplyName IS NULL OR ReplyName = @ReplyName)
      AND (@ServerMailID IS NULL OR ServerMailID = @ServerMailID)
      AND (@IsRead IS NULL OR IsRead = @IsRead)
      AND (@ReturnReceipt IS NULL OR ReturnReceipt = @ReturnReceipt)
      AND (@DisplayName IS NULL OR DisplayName = @DisplayName)
      AND (@ZipEngine IS NULL OR ZipEngine = @ZipEngine)
      AND (@ZipPassword IS NULL OR ZipPassword = @ZipPassword)
      AND (@ZipFileName IS NULL OR ZipFileName = @ZipFileName)
    ORDER BY CREDATE
END
GO

-- The queue read of every client: the mails of one profile in one status, oldest first.
CREATE PROCEDURE NL_Mails_GetByStatus
    @Status nvarchar(50) = NULL,
    @ProfileID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM NL_Mails
    WHERE (@Status IS NULL OR Status = @Status)
      AND (@ProfileID IS NULL OR ProfileID = @ProfileID)
    ORDER BY CREDATE
END
GO

CREATE PROCEDURE NL_Mails_UpdateBasic
    @MailID nvarchar(50),
    @Status nvarchar(50) = NULL,
    @SendDate datetime = NULL,
    @ErrorCount int = NULL,
    @ErrorMessage nvarchar(max) = NULL,
    @DeliveryReport nvarchar(max) = NULL
AS
BEGIN
    UPDATE NL_Mails SET Status = @Status, SendDate = @SendDate, ErrorCount = ISNULL(@ErrorCount, 0),
        ErrorMessage = @ErrorMessage, DeliveryReport = @DeliveryReport, UPDDATE = GETDATE()
    WHERE MailID = @MailID
END
GO

-- Mails past their ExpireDate go to the archive (MailID kept, so attachment links still match).
CREATE PROCEDURE NL_Mails_MoveToArchive
AS
BEGIN
    DECLARE @Now datetime
    SET @Now = GETDATE()

    INSERT INTO NL_MailsArchive (MailID, Recipient, CC, BCC, Subject, HtmlBody, ErrorCount, isSMS,
        DeliveryReport, ProfileID, SendDate, ErrorMessage, SendReport, Options, CREDATE, CREUSER,
        UPDDATE, UPDUSER, DepartmentID, SendAfter, MessageID, ExpireDate, Source, Priority,
        MailArchiveID, CreateDate, Status, ReplyTo, ReplyName, ServerMailID, IsRead, ReturnReceipt)
    SELECT MailID, Recipient, CC, BCC, Subject, HtmlBody, ErrorCount, isSMS,
        DeliveryReport, ProfileID, SendDate, ErrorMessage, SendReport, Options, CREDATE, CREUSER,
        UPDDATE, UPDUSER, DepartmentID, SendAfter, MessageID, ExpireDate, Source, Priority,
        CAST(NEWID() AS nvarchar(50)), @Now, Status, ReplyTo, ReplyName, ServerMailID, IsRead, ReturnReceipt
    FROM NL_Mails
    WHERE ExpireDate < @Now AND MailID NOT IN (SELECT MailID FROM NL_MailsArchive)

    DELETE FROM NL_Mails WHERE ExpireDate < @Now AND MailID IN (SELECT MailID FROM NL_MailsArchive)
END
GO

-- A delivery report names the recipient only: it goes to the latest mail sent to that recipient.
CREATE PROCEDURE NL_Mails_UpdateReport
    @Recipient nvarchar(max),
    @DeliveryReport nvarchar(max) = NULL
AS
BEGIN
    DECLARE @MailID nvarchar(50)
    SELECT TOP 1 @MailID = MailID FROM NL_Mails WHERE Recipient = @Recipient ORDER BY SendDate DESC

    UPDATE NL_Mails SET DeliveryReport = @DeliveryReport, UPDDATE = GETDATE() WHERE MailID = @MailID
END
GO

CREATE PROCEDURE NL_Mails_UpdateStatus
    @MailID nvarchar(50),
    @Status nvarchar(50) = NULL
AS
BEGIN
    UPDATE NL_Mails SET Status = @Status, UPDDATE = GETDATE() WHERE MailID = @MailID
END
GO

CREATE PROCEDURE NL_Mails_GetByServerID
    @ServerMailID nvarchar(1000),
    @ProfileID nvarchar(50)
AS
BEGIN
    SELECT * FROM NL_Mails WHERE ServerMailID = @ServerMailID AND ProfileID = @ProfileID
END
GO

CREATE PROCEDURE NL_Mails_GetByProfileID
    @ProfileID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM NL_Mails WHERE (@ProfileID IS NULL OR ProfileID = @ProfileID) ORDER BY CREDATE DESC
END
GO
