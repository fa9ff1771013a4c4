-- Messenger (001): the message queue, its archive, the attachment links and the dispatch
-- profiles, with the links saying which computer runs a profile and which user owns it.
-- Columns are those read by the (DataRow) constructors of the dtNL_* classes.
CREATE TABLE NL_Mails (
    MailID nvarchar(50) NOT NULL PRIMARY KEY,
    HtmlBody nvarchar(max) NULL,
    ErrorCount int NOT NULL DEFAULT 0,
    isSMS bit NOT NULL DEFAULT 0,
    ProfileID nvarchar(50) NULL,
    SendDate datetime NULL,
    ErrorMessage nvarchar(max) NULL,
    SendReport nvarchar(max) NULL,
    Options nvarchar(max) NULL,
    CREDATE datetime NULL,
    CREUSER nvarchar(50) NULL,
    UPDDATE datetime NULL,
    UPDUSER nvarchar(50) NULL,
    DepartmentID nvarchar(50) NULL,
    SendAfter datetime NULL,
    MessageID nvarchar(1000) NULL,
    ExpireDate datetime NULL,
    Source nvarchar(max) NULL,
    Priority nvarchar(50) NULL,
    Recipient nvarchar(max) NULL,
    CC nvarchar(max) NULL,
    BCC nvarchar(max) NULL,
    Subject nvarchar(1000) NULL,
    Status nvarchar(50) NULL,
    DeliveryReport nvarchar(max) NULL,
    ReplyTo nvarchar(1000) NULL,
    ReplyName nvarchar(1000) NULL,
    ServerMailID nvarchar(1000) NULL,
    IsRead bit NOT NULL DEFAULT 0,
    ReturnReceipt bit NOT NULL DEFAULT 0,
    DisplayName nvarchar(1000) NULL,
    ZipEngine nvarchar(50) NULL,
    ZipPassword nvarchar(200) NULL,
    ZipFileName nvarchar(1000) NULL
)
GO

CREATE TABLE NL_MailsArchive (
    MailID nvarchar(50) NOT NULL PRIMARY KEY,
    Recipient nvarchar(max) NULL,
    CC nvarchar(max) NULL,
    BCC nvarchar(max) NULL,
    Subject nvarchar(1000) NULL,
    HtmlBody nvarchar(max) NULL,
    ErrorCount int NOT NULL DEFAULT 0,
    isSMS bit NOT NULL DEFAULT 0,
    DeliveryReport nvarchar(max) NULL,
    ProfileID nvarchar(50) NULL,
    SendDate datetime NULL,
    ErrorMessage nvarchar(max) NULL,
    SendReport nvarchar(max) NULL,
    Options nvarchar(max) NULL,
    CREDATE datetime NULL,
    CREUSER nvarchar(50) NULL,
    UPDDATE datetime NULL,
    UPDUSER nvarchar(50) NULL,
    DepartmentID nvarchar(50) NULL,
    SendAfter datetime NULL,
    MessageID nvarchar(1000) NULL,
    ExpireDate datetime NULL,
    Source nvarchar(max) NULL,
    Priority nvarchar(50) NULL,
    MailArchiveID nvarchar(50) NULL,
    CreateDate datetime NULL,
    Status nvarchar(50) NULL,
    ReplyTo nvarchar(1000) NULL,
    ReplyName nvarchar(1000) NULL,
    ServerMailID nvarchar(1000) NULL,
    IsRead bit NOT NULL DEFAULT 0,
    ReturnReceipt bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE NL_MailsAttach (
    MailID nvarchar(50) NOT NULL,
    FileID2 nvarchar(50) NOT NULL,
    ContentId nvarchar(1000) NULL,
    PRIMARY KEY (MailID, FileID2)
)
GO

CREATE TABLE NL_MailsProfiles (
    ProfileID nvarchar(50) NOT NULL PRIMARY KEY,
    SMTPPort int NOT NULL DEFAULT 0,
    POP3Port int NOT NULL DEFAULT 0,
    UserName nvarchar(200) NULL,
    Password nvarchar(1000) NULL,
    SSL bit NOT NULL DEFAULT 0,
    Authentication bit NOT NULL DEFAULT 0,
    FromEmail nvarchar(1000) NULL,
    DisplayName nvarchar(1000) NULL,
    CheckPeriod nvarchar(1) NULL,
    CheckInterval int NOT NULL DEFAULT 0,
    IsActive bit NOT NULL DEFAULT 0,
    LeaveMsg bit NOT NULL DEFAULT 0,
    POP3Enabled bit NOT NULL DEFAULT 0,
    SMTPEnabled bit NOT NULL DEFAULT 0,
    RPTEnabled bit NOT NULL DEFAULT 0,
    ProfileType nvarchar(50) NULL,
    EnabLeSQLJOB bit NOT NULL DEFAULT 0,
    SQLJOBQuery nvarchar(max) NULL,
    SMTPServer nvarchar(1000) NULL,
    POP3Server nvarchar(1000) NULL,
    GetLimit int NOT NULL DEFAULT 0,
    HeaderText nvarchar(max) NULL,
    HeaderHtml nvarchar(max) NULL,
    FooterText nvarchar(max) NULL,
    FooterHtml nvarchar(max) NULL,
    UserNameSMTP nvarchar(200) NULL,
    PasswordSMTP nvarchar(1000) NULL,
    DKIMEnabled bit NOT NULL DEFAULT 0,
    DKIMpem nvarchar(max) NULL,
    DKIMdomain nvarchar(200) NULL,
    DKIMselector nvarchar(200) NULL,
    SMIMECertyficateID nvarchar(50) NULL
)
GO

-- Which computer (Environment.MachineName) runs which profile: NL_MailsProfiles_Get @CompName.
CREATE TABLE NL_MailsProfilesComp (
    ProfileID nvarchar(50) NOT NULL,
    CompName nvarchar(100) NOT NULL,
    PRIMARY KEY (ProfileID, CompName)
)
GO

-- Which user a profile belongs to: NL_MailsProfiles_GetByUserID @UserID.
CREATE TABLE NL_MailsProfilesUser (
    ProfileID nvarchar(50) NOT NULL,
    UserID nvarchar(50) NOT NULL,
    PRIMARY KEY (ProfileID, UserID)
)
GO
