-- LibJPK (010): tables of the JPK batch (tasks, their items = JPK files, the encrypted parts of
-- each item, the task log) and the XSD of each JPK file type. Files themselves are in SYFiles.
CREATE TABLE JPK_Task (
    TaskID nvarchar(50) NOT NULL PRIMARY KEY,
    TaskName nvarchar(255) NULL,
    DateFrom datetime NULL,
    DateTo datetime NULL,
    ReferenceNumber nvarchar(100) NULL,
    DepartmentID nvarchar(50) NULL,
    TaskNumber nvarchar(50) NULL,
    CREUSER nvarchar(50) NULL,
    CREDATE datetime NULL,
    UPDUSER nvarchar(50) NULL,
    UPDDATE datetime NULL,
    RSTATUS int NOT NULL DEFAULT 0,
    Status nvarchar(50) NULL,
    VersionID nvarchar(50) NULL,
    CertPemID nvarchar(50) NULL,
    CertCRTID nvarchar(50) NULL,
    RequestFileID nvarchar(50) NULL,
    RequestSignedFileID nvarchar(50) NULL,
    TaskRunStatus nvarchar(20) NULL
)
GO

CREATE TABLE JPK_TaskItem (
    TaskItemID nvarchar(50) NOT NULL PRIMARY KEY,
    TaskID nvarchar(50) NOT NULL,
    TaskItemType nvarchar(50) NULL,
    TaskItemTypeName nvarchar(255) NULL,
    TaskItemParam nvarchar(1000) NULL,
    TaskItemStatus nvarchar(50) NULL,
    FileID2 nvarchar(50) NULL,
    IsActive bit NOT NULL DEFAULT 1,
    CREUSER nvarchar(50) NULL,
    CREDATE datetime NULL,
    UPDUSER nvarchar(50) NULL,
    UPDDATE datetime NULL,
    RSTATUS int NOT NULL DEFAULT 0,
    OrderBy int NOT NULL DEFAULT 0,
    VersionID nvarchar(50) NULL,
    RequestFileID nvarchar(50) NULL,
    RequestSignedFileID nvarchar(50) NULL,
    ReceiptNumber nvarchar(100) NULL,
    FormCodeType nvarchar(50) NULL,
    UPO nvarchar(max) NULL,
    UPOStatusCode nvarchar(20) NULL,
    UPOStatusDesc nvarchar(1000) NULL
)
GO

CREATE TABLE JPK_TaskItemFile (
    TaskItemFileID nvarchar(50) NOT NULL PRIMARY KEY,
    TaskID nvarchar(50) NOT NULL,
    TaskItemID nvarchar(50) NOT NULL,
    LP int NOT NULL DEFAULT 0,
    FileID2 nvarchar(50) NULL,
    CREDATE datetime NULL,
    CREUSER nvarchar(50) NULL
)
GO

CREATE TABLE JPK_TaskLog (
    TaskLogID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TaskID nvarchar(50) NULL,
    TaskItemID nvarchar(50) NULL,
    TaskLogKind nvarchar(20) NULL,
    LogMsg nvarchar(max) NULL,
    TaskStatus nvarchar(50) NULL,
    TaskItemStatus nvarchar(50) NULL,
    CREDATE datetime NOT NULL DEFAULT GETDATE()
)
GO

CREATE TABLE JPK_XSD (
    TaskItemType nvarchar(50) NOT NULL,
    VersionID nvarchar(20) NOT NULL,
    FileID2 nvarchar(50) NOT NULL,
    PRIMARY KEY (TaskItemType, VersionID)
)
GO
