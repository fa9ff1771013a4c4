-- Base library (016): procedures of dtSYFiles, dtSYSettings and dtSYS_Certyficate.
CREATE PROCEDURE SYFiles_Update2
    @FileID2 nvarchar(50) = NULL OUTPUT,
    @FileName nvarchar(1000) = NULL,
    @FileSize int = NULL,
    @FileContentType nvarchar(200) = NULL,
    @img varbinary(max) = NULL,
    @TableName nvarchar(100) = NULL,
    @ID nvarchar(1000) = NULL,
    @Alt nvarchar(1000) = NULL,
    @FilePath nvarchar(2000) = NULL,
    @CreateDate datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL
AS
BEGIN
    -- An empty key means a new file: it gets a new id, handed back through @FileID2.
    IF ISNULL(@FileID2, '') = ''
        SET @FileID2 = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT FileID2 FROM SYFiles WHERE FileID2 = @FileID2)
        UPDATE SYFiles SET FileName = @FileName, FileSize = ISNULL(@FileSize, 0),
            FileContentType = @FileContentType, img = @img, TableName = @TableName, ID = @ID,
            Alt = @Alt, FilePath = @FilePath, CreateDate = ISNULL(@CreateDate, CreateDate),
            CREUSER = @CREUSER, UPDDATE = @UPDDATE, UPDUSER = @UPDUSER
        WHERE FileID2 = @FileID2
    ELSE
        INSERT INTO SYFiles (FileID2, FileName, FileSize, FileContentType, img, TableName, ID, Alt,
            FilePath, CreateDate, CREUSER, UPDDATE, UPDUSER)
        VALUES (@FileID2, @FileName, ISNULL(@FileSize, 0), @FileContentType, @img, @TableName, @ID, @Alt,
            @FilePath, ISNULL(@CreateDate, GETDATE()), @CREUSER, @UPDDATE, @UPDUSER)
END
GO

CREATE PROCEDURE SYFiles_GetByID2
    @FileID2 nvarchar(50)
AS
BEGIN
    SELECT * FROM SYFiles WHERE FileID2 = @FileID2
END
GO

CREATE PROCEDURE SYSettings_GetByID
    @KeyCode nvarchar(200),
    @ModuleCode nvarchar(100) = ''
AS
BEGIN
    SELECT * FROM SYSettings WHERE KeyCode = @KeyCode AND ModuleCode = ISNULL(@ModuleCode, '')
END
GO

CREATE PROCEDURE SYSettings_Update
    @ModuleCode nvarchar(100) = '',
    @KeyCode nvarchar(200),
    @SettingValue nvarchar(max) = NULL,
    @Type nvarchar(20) = NULL,
    @DataSource nvarchar(50) = NULL
AS
BEGIN
    SET @ModuleCode = ISNULL(@ModuleCode, '')

    IF EXISTS (SELECT KeyCode FROM SYSettings WHERE ModuleCode = @ModuleCode AND KeyCode = @KeyCode)
        UPDATE SYSettings SET SettingValue = @SettingValue, Type = @Type, DataSource = @DataSource
        WHERE ModuleCode = @ModuleCode AND KeyCode = @KeyCode
    ELSE
        INSERT INTO SYSettings (ModuleCode, KeyCode, SettingValue, Type, DataSource)
        VALUES (@ModuleCode, @KeyCode, @SettingValue, @Type, @DataSource)
END
GO

CREATE PROCEDURE SYS_Certyficate_GetByID
    @CertyficateID nvarchar(50)
AS
BEGIN
    SELECT * FROM SYS_Certyficate WHERE CertyficateID = @CertyficateID
END
GO
