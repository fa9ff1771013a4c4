-- Messenger (001): procedures of dtNL_MailsArchive.
CREATE PROCEDURE NL_MailsArchive_Update
    @MailID nvarchar(50) = NULL OUTPUT,
    @Recipient nvarchar(max) = NULL,
    @CC nvarchar(max) = NULL,
    @BCC nvarchar(max) = NULL,
    @Subject nvarchar(1000) = NULL,
    @HtmlBody nvarchar(max) = NULL,
    @ErrorCount int = NULL,
    @isSMS bit = NULL,
    @DeliveryReport nvarchar(max) = NULL,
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
    @MailArchiveID nvarchar(50) = NULL,
    @CreateDate datetime = NULL,
    @Status nvarchar(50) = NULL,
    @ReplyTo nvarchar(1000) = NULL,
    @ReplyName nvarchar(1000) = NULL,
    @ServerMailID nvarchar(1000) = NULL,
    @IsRead bit = NULL,
    @ReturnReceipt bit = NULL
AS
BEGIN
    -- An empty key means a new archive row: it gets a new id, handed back through @MailID.
    IF ISNULL(@MailID, '') = ''
        SET @MailID = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT MailID FROM NL_MailsArchive WHERE MailID = @MailID)
        UPDATE NL_MailsArchive SET
            Recipient = @Recipient, CC = @CC, BCC = @BCC, Subject = @Subject, HtmlBody = @HtmlBody,
            ErrorCount = ISNULL(@ErrorCount, 0), isSMS = ISNULL(@isSMS, 0),
            DeliveryReport = @DeliveryReport, ProfileID = @ProfileID, SendDate = @SendDate,
            ErrorMessage = @ErrorMessage, SendReport = @SendReport, Options = @Options,
            CREDATE = @CREDATE, CREUSER = @CREUSER, UPDDATE = @UPDDATE, UPDUSER = @UPDUSER,
            DepartmentID = @DepartmentID, SendAfter = @SendAfter, MessageID = @MessageID,
            ExpireDate = @ExpireDate, Source = @Source, Priority = @Priority,
            MailArchiveID = ISNULL(@MailArchiveID, MailArchiveID), CreateDate = ISNULL(@CreateDate, CreateDate),
            Status = @Status, ReplyTo = @ReplyTo, ReplyName = @ReplyName, ServerMailID = @ServerMailID,
            IsRead = ISNULL(@IsRead, 0), ReturnReceipt = ISNULL(@ReturnReceipt, 0)
        WHERE MailID = @MailID
    ELSE
        INSERT INTO NL_MailsArchive (MailID, Recipient, CC, BCC, Subject, HtmlBody, ErrorCount, isSMS,
            DeliveryReport, ProfileID, SendDate, ErrorMessage, SendReport, Options, CREDATE, CREUSER,
            UPDDATE, UPDUSER, DepartmentID, SendAfter, MessageID, ExpireDate, Source, Priority,
            MailArchiveID, CreateDate, Status, ReplyTo, ReplyName, ServerMailID, IsRead, ReturnReceipt)
        VALUES (@MailID, @Recipient, @CC, @BCC, @Subject, @HtmlBody, ISNULL(@ErrorCount, 0), ISNULL(@isSMS, 0),
            @DeliveryReport, @ProfileID, @SendDate, @ErrorMessage, @SendReport, @Options, @CREDATE, @CREUSER,
            @UPDDATE, @UPDUSER, @DepartmentID, @SendAfter, @MessageID, @ExpireDate, @Source, @Priority,
            ISNULL(@MailArchiveID, CAST(NEWID() AS nvarchar(50))), ISNULL(@CreateDate, GETDATE()), @Status,
            @ReplyTo, @ReplyName, @ServerMailID, ISNULL(@IsRead, 0), ISNULL(@ReturnReceipt, 0))
END
GO

CREATE PROCEDURE NL_MailsArchive_Remove
    @MailID nvarchar(50)
AS
BEGIN
    DELETE FROM NL_MailsArchive WHERE MailID = @MailID
END
GO

CREATE PROCEDURE NL_MailsArchive_GetByID
    @MailID nvarchar(50)
AS
BEGIN
    SELECT * FROM NL_MailsArchive WHERE MailID = @MailID
END
GO

CREATE PROCEDURE NL_MailsArchive_Get
AS
BEGIN
    SELECT * FROM NL_MailsArchive ORDER BY CreateDate
END
GO

-- A parameter left NULL (not sent) matches any value.
CREATE PROCEDURE NL_MailsArchive_Search
    @MailID nvarchar(50) = NULL,
    @Recipient nvarchar(max) = NULL,
    @CC nvarchar(max) = NULL,
    @BCC nvarchar(max) = NULL,
    @Subject nvarchar(1000) = NULL,
    @HtmlBody nvarchar(max) = NULL,
    @ErrorCount int = NULL,
    @isSMS bit = NULL,
    @DeliveryReport nvarchar(max) = NULL,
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
    @MailArchiveID nvarchar(50) = NULL,
    @CreateDate datetime = NULL,
    @Status nvarchar(50) = NULL,
    @ReplyTo nvarchar(1000) = NULL,
    @ReplyName nvarchar(1000) = NULL,
    @ServerMailID nvarchar(1000) = NULL,
    @IsRead bit = NULL,
    @ReturnReceipt bit = NULL
AS
BEGIN
    SELECT * FROM NL_MailsArchive
    WHERE (@MailID IS NULL OR MailID = @MailID)
      AND (@Recipient IS NULL OR Recipient = @Recipient)
      AND (@CC IS NULL OR CC = @CC)
      AND (@BCC IS NULL OR BCC = @BCC)
      AND (@Subject IS NULL OR Subject = @Subject)
      AND (@HtmlBody IS NULL OR HtmlBody = @HtmlBody)
      AND (@ErrorCount IS NULL OR ErrorCount = @ErrorCount)
      AND (@isSMS IS NULL OR isSMS = @isSMS)
      AND (@DeliveryReport IS NULL OR DeliveryReport = @DeliveryReport)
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
      AND (@MailArchiveID IS NULL OR MailArchiveID = @MailArchiveID)
      AND (@CreateDate IS NULL OR CreateDate = @CreateDate)
      AND (@Status IS NULL OR Status = @Status)
      AND (@ReplyTo IS NULL OR ReplyTo = @ReplyTo)
      AND (@ReplyName IS NULL OR ReplyName = @ReplyName)
      AND (@ServerMailID IS NULL OR ServerMailID = @ServerMailID)
      AND (@IsRead IS NULL OR IsRead = @IsRead)
      AND (@ReturnReceipt IS NULL OR ReturnReceipt = @ReturnReceipt)
    ORDER BY CreateDate
END
GO

CREATE PROCEDURE NL_MailsArchive_GetByServerID
    @ServerMailID nvarchar(1000),
    @ProfileID nvarchar(50)
AS
BEGIN
    SELECT * FROM NL_MailsArchive WHERE ServerMailID = @ServerMailID AND ProfileID = @ProfileID
END
GO
