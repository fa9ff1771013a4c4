-- Messenger (001): procedures of dtNL_MailsAttach (links of a mail to its files in SYFiles).
CREATE PROCEDURE NL_MailsAttach_Update
    @FileID2 nvarchar(50) = NULL OUTPUT,
    @MailID nvarchar(50) = NULL OUTPUT,
    @ContentId nvarchar(1000) = NULL
AS
BEGIN
    IF ISNULL(@FileID2, '') = ''
        SET @FileID2 = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT MailID FROM NL_MailsAttach WHERE MailID = @MailID AND FileID2 = @FileID2)
        UPDATE NL_MailsAttach SET ContentId = @ContentId WHERE MailID = @MailID AND FileID2 = @FileID2
    ELSE
        INSERT INTO NL_MailsAttach (MailID, FileID2, ContentId) VALUES (@MailID, @FileID2, @ContentId)
END
GO

CREATE PROCEDURE NL_MailsAttach_Remove
    @FileID2 nvarchar(50),
    @MailID nvarchar(50)
AS
BEGIN
    DELETE FROM NL_MailsAttach WHERE FileID2 = @FileID2 AND MailID = @MailID
END
GO

-- Called with both keys (one link) and, by DB_GetByMailID, with @MailID alone (all files of a mail).
CREATE PROCEDURE NL_MailsAttach_GetByID
    @FileID2 nvarchar(50) = NULL,
    @MailID nvarchar(50)
AS
BEGIN
    SELECT * FROM NL_MailsAttach
    WHERE MailID = @MailID AND (@FileID2 IS NULL OR FileID2 = @FileID2)
END
GO

CREATE PROCEDURE NL_MailsAttach_Get
AS
BEGIN
    SELECT * FROM NL_MailsAttach
END
GO

-- A parameter left NULL (not sent) matches any value.
CREATE PROCEDURE NL_MailsAttach_Search
    @MailID nvarchar(50) = NULL,
    @FileID2 nvarchar(50) = NULL,
    @ContentId nvarchar(1000) = NULL
AS
BEGIN
    SELECT * FROM NL_MailsAttach
    WHERE (@MailID IS NULL OR MailID = @MailID)
      AND (@FileID2 IS NULL OR FileID2 = @FileID2)
      AND (@ContentId IS NULL OR ContentId = @ContentId)
END
GO
