-- LibJPK (010): the task log (Communication.SendLog) and the XSD lookup (dtJPK_XSD).
CREATE PROCEDURE JPK_AddTaskLog
    @TaskID nvarchar(50),
    @TaskItemID nvarchar(50),
    @TaskLogKind nvarchar(20),
    @LogMsg nvarchar(max),
    @TaskStatus nvarchar(50),
    @TaskItemStatus nvarchar(50)
AS
BEGIN
    INSERT INTO JPK_TaskLog (TaskID, TaskItemID, TaskLogKind, LogMsg, TaskStatus, TaskItemStatus, CREDATE)
    VALUES (@TaskID, @TaskItemID, @TaskLogKind, @LogMsg, @TaskStatus, @TaskItemStatus, GETDATE())
END
GO

CREATE PROCEDURE JPK_XSD_GetByID
    @TaskItemType nvarchar(50),
    @VersionID nvarchar(20)
AS
BEGIN
    SELECT TaskItemType, VersionID, FileID2 FROM JPK_XSD
    WHERE TaskItemType = @TaskItemType AND VersionID = @VersionID
END
GO
