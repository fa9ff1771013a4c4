-- LibJPK (010): procedures of JPK_Task, as dtJPK_Task calls them.
-- Insert or update; a NULL @TaskID gets a new key, handed back through the OUTPUT parameter.
CREATE PROCEDURE JPK_Task_Update
    @TaskID nvarchar(50) = NULL OUTPUT,
    @TaskName nvarchar(255),
    @DateFrom datetime,
    @DateTo datetime,
    @ReferenceNumber nvarchar(100),
    @DepartmentID nvarchar(50),
    @TaskNumber nvarchar(50),
    @CREUSER nvarchar(50),
    @CREDATE datetime,
    @UPDUSER nvarchar(50),
    @UPDDATE datetime,
    @RSTATUS int,
    @Status nvarchar(50),
    @VersionID nvarchar(50),
    @CertPemID nvarchar(50),
    @CertCRTID nvarchar(50),
    @RequestFileID nvarchar(50),
    @RequestSignedFileID nvarchar(50),
    @TaskRunStatus nvarchar(20)
AS
BEGIN
    IF @TaskID IS NULL
        SET @TaskID = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT TaskID FROM JPK_Task WHERE TaskID = @TaskID)
        UPDATE JPK_Task SET
            TaskName = @TaskName, DateFrom = @DateFrom, DateTo = @DateTo,
            ReferenceNumber = @ReferenceNumber, DepartmentID = @DepartmentID, TaskNumber = @TaskNumber,
            UPDUSER = @UPDUSER, UPDDATE = GETDATE(), RSTATUS = @RSTATUS, Status = @Status,
            VersionID = @VersionID, CertPemID = @CertPemID, CertCRTID = @CertCRTID,
            RequestFileID = @RequestFileID, RequestSignedFileID = @RequestSignedFileID,
            TaskRunStatus = @TaskRunStatus
        WHERE TaskID = @TaskID
    ELSE
        INSERT INTO JPK_Task (TaskID, TaskName, DateFrom, DateTo, ReferenceNumber, DepartmentID, TaskNumber,
            CREUSER, CREDATE, UPDUSER, UPDDATE, RSTATUS, Status, VersionID, CertPemID, CertCRTID,
            RequestFileID, RequestSignedFileID, TaskRunStatus)
        VALUES (@TaskID, @TaskName, @DateFrom, @DateTo, @ReferenceNumber, @DepartmentID, @TaskNumber,
            @CREUSER, ISNULL(@CREDATE, GETDATE()), @UPDUSER, GETDATE(), @RSTATUS, @Status, @VersionID, @CertPemID, @CertCRTID,
            @RequestFileID, @RequestSignedFileID, @TaskRunStatus)
END
GO

CREATE PROCEDURE JPK_Task_Remove
    @TaskID nvarchar(50)
AS
BEGIN
    DELETE FROM JPK_Task WHERE TaskID = @TaskID
END
GO

CREATE PROCEDURE JPK_Task_GetByID
    @TaskID nvarchar(50)
AS
BEGIN
    SELECT * FROM JPK_Task WHERE TaskID = @TaskID
END
GO

CREATE PROCEDURE JPK_Task_Get
AS
BEGIN
    SELECT * FROM JPK_Task ORDER BY CREDATE
END
GO

-- NULL criteria match any row; @RSTATUS always filters. With @TStamp = 1 the audit dates
-- (@CREDATE, @UPDDATE) select rows created/changed on or after them, otherwise they match exactly.
-- @DateFrom/@DateTo select tasks whose period lies within them.
CREATE PROCEDURE JPK_Task_Search
    @TaskID nvarchar(50) = NULL,
    @TaskName nvarchar(255) = NULL,
    @DateFrom datetime = NULL,
    @DateTo datetime = NULL,
    @ReferenceNumber nvarchar(100) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @TaskNumber nvarchar(50) = NULL,
    @CREUSER nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @TStamp bit = 0,
    @RSTATUS int = 0,
    @Status nvarchar(50) = NULL,
    @VersionID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM JPK_Task
    WHERE (@TaskID IS NULL OR TaskID = @TaskID)
      AND (@TaskName IS NULL OR TaskName = @TaskName)
      AND (@DateFrom IS NULL OR DateFrom >= @DateFrom)
      AND (@DateTo IS NULL OR DateTo <= @DateTo)
      AND (@ReferenceNumber IS NULL OR ReferenceNumber = @ReferenceNumber)
      AND (@DepartmentID IS NULL OR DepartmentID = @DepartmentID)
      AND (@TaskNumber IS NULL OR TaskNumber = @TaskNumber)
      AND (@CREUSER IS NULL OR CREUSER = @CREUSER)
      AND (@CREDATE IS NULL OR CREDATE = @CREDATE OR (@TStamp = 1 AND CREDATE >= @CREDATE))
      AND (@UPDUSER IS NULL OR UPDUSER = @UPDUSER)
      AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE OR (@TStamp = 1 AND UPDDATE >= @UPDDATE))
      AND RSTATUS = @RSTATUS
      AND (@Status IS NULL OR Status = @Status)
      AND (@VersionID IS NULL OR VersionID = @VersionID)
    ORDER BY CREDATE
END
GO

-- @Status is a dtJPK_Task.TaskStatus member name (ToControl, ToSend, SendedNotConfirmed).
CREATE PROCEDURE JPK_Task_GetByStatus
    @Status nvarchar(50)
AS
BEGIN
    SELECT * FROM JPK_Task WHERE Status = @Status AND RSTATUS = 0 ORDER BY CREDATE
END
GO
