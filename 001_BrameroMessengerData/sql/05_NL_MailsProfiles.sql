-- Messenger (001): procedures of dtNL_MailsProfiles.
CREATE PROCEDURE NL_MailsProfiles_Update
    @ProfileID nvarchar(50) = NULL OUTPUT,
    @SMTPPort int = NULL,
    @POP3Port int = NULL,
    @UserName nvarchar(200) = NULL,
    @Password nvarchar(1000) = NULL,
    @SSL bit = NULL,
    @Authentication bit = NULL,
    @FromEmail nvarchar(1000) = NULL,
    @DisplayName nvarchar(1000) = NULL,
    @CheckPeriod nvarchar(1) = NULL,
    @CheckInterval int = NULL,
    @IsActive bit = NULL,
    @LeaveMsg bit = NULL,
    @POP3Enabled bit = NULL,
    @SMTPEnabled bit = NULL,
    @RPTEnabled bit = NULL,
    @ProfileType nvarchar(50) = NULL,
    @EnabLeSQLJOB bit = NULL,
    @SQLJOBQuery nvarchar(max) = NULL,
    @SMTPServer nvarchar(1000) = NULL,
    @POP3Server nvarchar(1000) = NULL,
    @GetLimit int = NULL,
    @HeaderText nvarchar(max) = NULL,
    @HeaderHtml nvarchar(max) = NULL,
    @FooterText nvarchar(max) = NULL,
    @FooterHtml nvarchar(max) = NULL,
    @UserNameSMTP nvarchar(200) = NULL,
    @PasswordSMTP nvarchar(1000) = NULL,
    @DKIMEnabled bit = NULL,
    @DKIMpem nvarchar(max) = NULL,
    @DKIMdomain nvarchar(200) = NULL,
    @DKIMselector nvarchar(200) = NULL,
    @SMIMECertyficateID nvarchar(50) = NULL
AS
BEGIN
    -- An empty key means a new profile: it gets a new id, handed back through @ProfileID.
    IF ISNULL(@ProfileID, '') = ''
        SET @ProfileID = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT ProfileID FROM NL_MailsProfiles WHERE ProfileID = @ProfileID)
        UPDATE NL_MailsProfiles SET
            SMTPPort = ISNULL(@SMTPPort, 0),
            POP3Port = ISNULL(@POP3Port, 0),
            UserName = @UserName,
            Password = @Password,
            SSL = ISNULL(@SSL, 0),
            Authentication = ISNULL(@Authentication, 0),
            FromEmail = @FromEmail,
            DisplayName = @DisplayName,
            CheckPeriod = @CheckPeriod,
            CheckInterval = ISNULL(@CheckInterval, 0),
            IsActive = ISNULL(@IsActive, 0),
            LeaveMsg = ISNULL(@LeaveMsg, 0),
            POP3Enabled = ISNULL(@POP3Enabled, 0),
            SMTPEnabled = ISNULL(@SMTPEnabled, 0),
            RPTEnabled = ISNULL(@RPTEnabled, 0),
            ProfileType = @ProfileType,
            EnabLeSQLJOB = ISNULL(@EnabLeSQLJOB, 0),
            SQLJOBQuery = @SQLJOBQuery,
            SMTPServer = @SMTPServer,
            POP3Server = @POP3Server,
            GetLimit = ISNULL(@GetLimit, 0),
            HeaderText = @HeaderText,
            HeaderHtml = @HeaderHtml,
            FooterText = @FooterText,
            FooterHtml = @FooterHtml,
            UserNameSMTP = @UserNameSMTP,
            PasswordSMTP = @PasswordSMTP,
            DKIMEnabled = ISNULL(@DKIMEnabled, 0),
            DKIMpem = @DKIMpem,
            DKIMdomain = @DKIMdomain,
            DKIMselector = @DKIMselector,
            SMIMECertyficateID = @SMIMECertyficateID
        WHERE ProfileID = @ProfileID
    ELSE
        INSERT INTO NL_MailsProfiles (ProfileID, SMTPPort, POP3Port, UserName, Password, SSL, Authentication, FromEmail, DisplayName, CheckPeriod, CheckInterval, IsActive, LeaveMsg, POP3Enabled, SMTPEnabled, RPTEnabled, ProfileType, EnabLeSQLJOB, SQLJOBQuery, SMTPServer, POP3Server, GetLimit, HeaderText, HeaderHtml, FooterText, FooterHtml, UserNameSMTP, PasswordSMTP, DKIMEnabled, DKIMpem, DKIMdomain, DKIMselector, SMIMECertyficateID)
        VALUES (@ProfileID, ISNULL(@SMTPPort, 0), ISNULL(@POP3Port, 0), @UserName, @Password, ISNULL(@SSL, 0), ISNULL(@Authentication, 0), @FromEmail, @DisplayName, @CheckPeriod, ISNULL(@CheckInterval, 0), ISNULL(@IsActive, 0), ISNULL(@LeaveMsg, 0), ISNULL(@POP3Enabled, 0), ISNULL(@SMTPEnabled, 0), ISNULL(@RPTEnabled, 0), @ProfileType, ISNULL(@EnabLeSQLJOB, 0), @SQLJOBQuery, @SMTPServer, @POP3Server, ISNULL(@GetLimit, 0), @HeaderText, @HeaderHtml, @FooterText, @FooterHtml, @UserNameSMTP, @PasswordSMTP, ISNULL(@DKIMEnabled, 0), @DKIMpem, @DKIMdomain, @DKIMselector, @SMIMECertyficateID)
END
GO

CREATE PROCEDURE NL_MailsProfiles_Remove
    @ProfileID nvarchar(50)
AS
BEGIN
    DELETE FROM NL_MailsProfiles WHERE ProfileID = @ProfileID
END
GO

CREATE PROCEDURE NL_MailsProfiles_GetByID
    @ProfileID nvarchar(50)
AS
BEGIN
    SELECT * FROM NL_MailsProfiles WHERE ProfileID = @ProfileID
END
GO

-- Without @CompName all profiles; with it, the profiles linked to that computer.
CREATE PROCEDURE NL_MailsProfiles_Get
    @CompName nvarchar(100) = NULL
AS
BEGIN
    IF @CompName IS NULL
        SELECT * FROM NL_MailsProfiles ORDER BY ProfileID
    ELSE
        SELECT * FROM NL_MailsProfiles
        WHERE ProfileID IN (SELECT ProfileID FROM NL_MailsProfilesComp WHERE CompName = @CompName)
        ORDER BY ProfileID
END
GO

-- A parameter left NULL (not sent) matches any value.
CREATE PROCEDURE NL_MailsProfiles_Search
    @ProfileID nvarchar(50) = NULL,
    @SMTPPort int = NULL,
    @POP3Port int = NULL,
    @UserName nvarchar(200) = NULL,
    @Password nvarchar(1000) = NULL,
    @SSL bit = NULL,
    @Authentication bit = NULL,
    @FromEmail nvarchar(1000) = NULL,
    @DisplayName nvarchar(1000) = NULL,
    @CheckPeriod nvarchar(1) = NULL,
    @CheckInterval int = NULL,
    @IsActive bit = NULL,
    @LeaveMsg bit = NULL,
    @POP3Enabled bit = NULL,
    @SMTPEnabled bit = NULL,
    @RPTEnabled bit = NULL,
    @ProfileType nvarchar(50) = NULL,
    @EnabLeSQLJOB bit = NULL,
    @SQLJOBQuery nvarchar(max) = NULL,
    @SMTPServer nvarchar(1000) = NULL,
    @POP3Server nvarchar(1000) = NULL,
    @GetLimit int = NULL,
    @HeaderText nvarchar(max) = NULL,
    @HeaderHtml nvarchar(max) = NULL,
    @FooterText nvarchar(max) = NULL,
    @FooterHtml nvarchar(max) = NULL,
    @UserNameSMTP nvarchar(200) = NULL,
    @PasswordSMTP nvarchar(1000) = NULL,
    @DKIMEnabled bit = NULL,
    @DKIMpem nvarchar(max) = NULL,
    @DKIMdomain nvarchar(200) = NULL,
    @DKIMselector nvarchar(200) = NULL,
    @SMIMECertyficateID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM NL_MailsProfiles
    WHERE (@ProfileID IS NULL OR ProfileID = @ProfileID)
      AND (@SMTPPort IS NULL OR SMTPPort = @SMTPPort)
      AND (@POP3Port IS NULL OR POP3Port = @POP3Port)
      AND (@UserName IS NULL OR UserName = @UserName)
      AND (@Password IS NULL OR Password = @Password)
      AND (@SSL IS NULL OR SSL = @SSL)
      AND (@Authentication IS NULL OR Authentication = @Authentication)
      AND (@FromEmail IS NULL OR FromEmail = @FromEmail)
      AND (@DisplayName IS NULL OR DisplayName = @DisplayName)
      AND (@CheckPeriod IS NULL OR CheckPeriod = @CheckPeriod)
      AND (@CheckInterval IS NULL OR CheckInterval = @CheckInterval)
      AND (@IsActive IS NULL OR IsActive = @IsActive)
      AND (@LeaveMsg IS NULL OR LeaveMsg = @LeaveMsg)
      AND (@POP3Enabled IS NULL OR POP3Enabled = @POP3Enabled)
      AND (@SMTPEnabled IS NULL OR SMTPEnabled = @SMTPEnabled)
      AND (@RPTEnabled IS NULL OR RPTEnabled = @RPTEnabled)
      AND (@ProfileType IS NULL OR ProfileType = @ProfileType)
      AND (@EnabLeSQLJOB IS NULL OR EnabLeSQLJOB = @EnabLeSQLJOB)
      AND (@SQLJOBQuery IS NULL OR SQLJOBQuery = @SQLJOBQuery)
      AND (@SMTPServer IS NULL OR SMTPServer = @SMTPServer)
      AND (@POP3Server IS NULL OR POP3Server = @POP3Server)
      AND (@GetLimit IS NULL OR GetLimit = @GetLimit)
      AND (@HeaderText IS NULL OR HeaderText = @HeaderText)
      AND (@HeaderHtml IS NULL OR HeaderHtml = @HeaderHtml)
      AND (@FooterText IS NULL OR FooterText = @FooterText)
      AND (@FooterHtml IS NULL OR FooterHtml = @FooterHtml)
      AND (@UserNameSMTP IS NULL OR UserNameSMTP = @UserNameSMTP)
      AND (@PasswordSMTP IS NULL OR PasswordSMTP = @PasswordSMTP)
      AND (@DKIMEnabled IS NULL OR DKIMEnabled = @DKIMEnabled)
      AND (@DKIMpem IS NULL OR DKIMpem = @DKIMpem)
      AND (@DKIMdomain IS NULL OR DKIMdomain = @DKIMdomain)
      AND (@DKIMselector IS NULL OR DKIMselector = @DKIMselector)
      AND (@SMIMECertyficateID IS NULL OR SMIMECertyficateID = @SMIMECertyficateID)
    ORDER BY ProfileID
END
GO

CREATE PROCEDURE NL_MailsProfiles_GetByUserID
    @UserID nvarchar(50)
AS
BEGIN
    SELECT * FROM NL_MailsProfiles
    WHERE ProfileID IN (SELECT ProfileID FROM NL_MailsProfilesUser WHERE UserID = @UserID)
    ORDER BY ProfileID
END
GO
