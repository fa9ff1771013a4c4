-- LibJPK (010): procedures of JPK_TaskItemFile (the encrypted parts of an item), as
-- dtJPK_TaskItemFile calls them.
-- Insert or update; a NULL @TaskItemFileID gets a new key, handed back through the OUTPUT parameter.
CREATE PROCEDURE JPK_TaskItemFile_Update
    @TaskItemFileID nvarchar(50) = NULL OUTPUT,
    @TaskID nvarchar(50),
    @TaskItemID nvarchar(50),
    @LP int,
    @FileID2 nvarchar(50),
    @CREDATE datetime,
    @CREUSER nvarchar(50)
AS
BEGIN
    IF @TaskItemFileID IS NULL
        SET @TaskItemFileID = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT TaskItemFileID FROM JPK_TaskItemFile WHERE TaskItemFileID = @TaskItemFileID)
        UPDATE JPK_TaskItemFile SET TaskID = @TaskID, TaskItemID = @TaskItemID, LP = @LP, FileID2 = @FileID2
        WHERE TaskItemFileID = @TaskItemFileID
    ELSE
        INSERT INTO JPK_TaskItemFile (TaskItemFileID, TaskID, TaskItemID, LP, FileID2, CREDATE, CREUSER)
        VALUES (@TaskItemFileID, @TaskID, @TaskItemID, @LP, @FileID2, ISNULL(@CREDATE, GETDATE()), @CREUSER)
END
GO

CREATE PROCEDURE JPK_TaskItemFile_Remove
    @TaskItemFileID nvarchar(50)
AS
BEGIN
    DELETE FROM JPK_TaskItemFile WHERE TaskItemFileID = @TaskItemFileID
END
GO

CREATE PROCEDURE JPK_TaskItemFile_GetByID
    @TaskItemFileID nvarchar(50)
AS
BEGIN
    SELECT * FROM JPK_TaskItemFile WHERE TaskItemFileID = @TaskItemFileID
END
GO

CREATE PROCEDURE JPK_TaskItemFile_Get
AS
BEGIN
    SELECT * FROM JPK_TaskItemFile ORDER BY TaskItemID, LP
END
GO

-- NULL criteria match any row; @LP = 0 matches any.
CREATE PROCEDURE JPK_TaskItemFile_Search
    @TaskItemFileID nvarchar(50) = NULL,
    @TaskID nvarchar(50) = NULL,
    @TaskItemID nvarchar(50) = NULL,
    @LP int = 0,
    @FileID2 nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM JPK_TaskItemFile
    WHERE (@TaskItemFileID IS NULL OR TaskItemFileID = @TaskItemFileID)
      AND (@TaskID IS NULL OR TaskID = @TaskID)
      AND (@TaskItemID IS NULL OR TaskItemID = @TaskItemID)
      AND (@LP = 0 OR LP = @LP)
      AND (@FileID2 IS NULL OR FileID2 = @FileID2)
      AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
      AND (@CREUSER IS NULL OR CREUSER = @CREUSER)
    ORDER BY TaskItemID, LP
END
GO

-- A part of a task by its file name (the name is kept in SYFiles).
CREATE PROCEDURE JPK_TaskItemFile_GetByTaskAndName
    @TaskID nvarchar(50),
    @FileName nvarchar(255)
AS
BEGIN
    SELECT TOP 1 f.TaskItemFileID, f.TaskID, f.TaskItemID, f.LP, f.FileID2, f.CREDATE, f.CREUSER
    FROM JPK_TaskItemFile f INNER JOIN SYFiles s ON s.FileID2 = f.FileID2
    WHERE f.TaskID = @TaskID AND s.FileName = @FileName
    ORDER BY f.CREDATE DESC
END
GO
