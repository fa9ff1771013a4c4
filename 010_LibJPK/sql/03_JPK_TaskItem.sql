-- LibJPK (010): procedures of JPK_TaskItem, as dtJPK_TaskItem calls them.
-- Insert or update; a NULL @TaskItemID gets a new key, handed back through the OUTPUT parameter.
CREATE PROCEDURE JPK_TaskItem_Update
    @TaskItemID nvarchar(50) = NULL OUTPUT,
    @TaskID nvarchar(50),
    @TaskItemType nvarchar(50),
    @TaskItemTypeName nvarchar(255),
    @TaskItemParam nvarchar(1000),
    @TaskItemStatus nvarchar(50),
    @FileID2 nvarchar(50),
    @IsActive bit,
    @CREUSER nvarchar(50),
    @CREDATE datetime,
    @UPDUSER nvarchar(50),
    @UPDDATE datetime,
    @RSTATUS int,
    @OrderBy int,
    @VersionID nvarchar(50),
    @RequestFileID nvarchar(50),
    @RequestSignedFileID nvarchar(50),
    @ReceiptNumber nvarchar(100),
    @FormCodeType nvarchar(50),
    @UPO nvarchar(max),
    @UPOStatusCode nvarchar(20),
    @UPOStatusDesc nvarchar(1000)
AS
BEGIN
    IF @TaskItemID IS NULL
        SET @TaskItemID = CAST(NEWID() AS nvarchar(50))

    IF EXISTS (SELECT TaskItemID FROM JPK_TaskItem WHERE TaskItemID = @TaskItemID)
        UPDATE JPK_TaskItem SET
            TaskID = @TaskID, TaskItemType = @TaskItemType, TaskItemTypeName = @TaskItemTypeName,
            TaskItemParam = @TaskItemParam, TaskItemStatus = @TaskItemStatus, FileID2 = @FileID2,
            IsActive = @IsActive, UPDUSER = @UPDUSER, UPDDATE = GETDATE(), RSTATUS = @RSTATUS,
            OrderBy = @OrderBy, VersionID = @VersionID, RequestFileID = @RequestFileID,
            RequestSignedFileID = @RequestSignedFileID, ReceiptNumber = @ReceiptNumber,
            FormCodeType = @FormCodeType, UPO = @UPO, UPOStatusCode = @UPOStatusCode,
            UPOStatusDesc = @UPOStatusDesc
        WHERE TaskItemID = @TaskItemID
    ELSE
        INSERT INTO JPK_TaskItem (TaskItemID, TaskID, TaskItemType, TaskItemTypeName, TaskItemParam,
            TaskItemStatus, FileID2, IsActive, CREUSER, CREDATE, UPDUSER, UPDDATE, RSTATUS, OrderBy,
            VersionID, RequestFileID, RequestSignedFileID, ReceiptNumber, FormCodeType, UPO,
            UPOStatusCode, UPOStatusDesc)
        VALUES (@TaskItemID, @TaskID, @TaskItemType, @TaskItemTypeName, @TaskItemParam,
            @TaskItemStatus, @FileID2, @IsActive, @CREUSER, ISNULL(@CREDATE, GETDATE()), @UPDUSER, GETDATE(), @RSTATUS, @OrderBy,
            @VersionID, @RequestFileID, @RequestSignedFileID, @ReceiptNumber, @FormCodeType, @UPO,
            @UPOStatusCode, @UPOStatusDesc)
END
GO

CREATE PROCEDURE JPK_TaskItem_Remove
    @TaskItemID nvarchar(50)
AS
BEGIN
    DELETE FROM JPK_TaskItem WHERE TaskItemID = @TaskItemID
END
GO

CREATE PROCEDURE JPK_TaskItem_GetByID
    @TaskItemID nvarchar(50)
AS
BEGIN
    SELECT * FROM JPK_TaskItem WHERE TaskItemID = @TaskItemID
END
GO

CREATE PROCEDURE JPK_TaskItem_Get
AS
BEGIN
    SELECT * FROM JPK_TaskItem ORDER BY TaskID, OrderBy
END
GO

-- NULL criteria match any row; @IsActive and @RSTATUS always filter, @OrderBy = 0 matches any.
-- With @TStamp = 1 the audit dates select rows created/changed on or after them.
CREATE PROCEDURE JPK_TaskItem_Search
    @TaskItemID nvarchar(50) = NULL,
    @TaskID nvarchar(50) = NULL,
    @TaskItemType nvarchar(50) = NULL,
    @TaskItemTypeName nvarchar(255) = NULL,
    @TaskItemParam nvarchar(1000) = NULL,
    @TaskItemStatus nvarchar(50) = NULL,
    @FileID2 nvarchar(50) = NULL,
    @IsActive bit = 1,
    @CREUSER nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @TStamp bit = 0,
    @RSTATUS int = 0,
    @OrderBy int = 0,
    @VersionID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM JPK_TaskItem
    WHERE (@TaskItemID IS NULL OR TaskItemID = @TaskItemID)
      AND (@TaskID IS NULL OR TaskID = @TaskID)
      AND (@TaskItemType IS NULL OR TaskItemType = @TaskItemType)
      AND (@TaskItemTypeName IS NULL OR TaskItemTypeName = @TaskItemTypeName)
      AND (@TaskItemParam IS NULL OR TaskItemParam = @TaskItemParam)
      AND (@TaskItemStatus IS NULL OR TaskItemStatus = @TaskItemStatus)
      AND (@FileID2 IS NULL OR FileID2 = @FileID2)
      AND IsActive = @IsActive
      AND (@CREUSER IS NULL OR CREUSER = @CREUSER)
      AND (@CREDATE IS NULL OR CREDATE = @CREDATE OR (@TStamp = 1 AND CREDATE >= @CREDATE))
      AND (@UPDUSER IS NULL OR UPDUSER = @UPDUSER)
      AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE OR (@TStamp = 1 AND UPDDATE >= @UPDDATE))
      AND RSTATUS = @RSTATUS
      AND (@OrderBy = 0 OR OrderBy = @OrderBy)
      AND (@VersionID IS NULL OR VersionID = @VersionID)
    ORDER BY TaskID, OrderBy
END
GO

-- The active items of one task, in their order.
CREATE PROCEDURE JPK_TaskItem_GetByTaskID
    @TaskID nvarchar(50)
AS
BEGIN
    SELECT * FROM JPK_TaskItem WHERE TaskID = @TaskID AND IsActive = 1 ORDER BY OrderBy
END
GO

-- Drops the encrypted parts made by an earlier run for this item: their SYFiles rows and their
-- JPK_TaskItemFile rows.
CREATE PROCEDURE JPK_TaskItem_DeleteFiles
    @TaskItemID nvarchar(50)
AS
BEGIN
    DELETE FROM SYFiles WHERE FileID2 IN (SELECT FileID2 FROM JPK_TaskItemFile WHERE TaskItemID = @TaskItemID)
    DELETE FROM JPK_TaskItemFile WHERE TaskItemID = @TaskItemID
END
GO
