-- Base library (016): stored files (content included), system settings and signing certificates.
-- Columns are those read by the (DataRow) constructors of dtSYFiles, dtSYSettings, dtSYS_Certyficate.
CREATE TABLE SYFiles (
    FileID2 nvarchar(50) NOT NULL PRIMARY KEY,
    FileName nvarchar(1000) NULL,
    FileSize int NOT NULL DEFAULT 0,
    FileContentType nvarchar(200) NULL,
    img varbinary(max) NULL,
    TableName nvarchar(100) NULL,
    ID nvarchar(1000) NULL,
    Alt nvarchar(1000) NULL,
    FilePath nvarchar(2000) NULL,
    CreateDate datetime NULL,
    CREUSER nvarchar(50) NULL,
    UPDDATE datetime NULL,
    UPDUSER nvarchar(50) NULL
)
GO

-- Vision (004) reports and menus, as ObjectExport reads them: a report's file is SYFiles.FileID2 = RptFileID2;
-- its selects, fields and export maps hang on ReportID; a sub-menu's MenuKey starts with its menu's MenuKey.
CREATE TABLE SYReports (
    ReportID nvarchar(50) NOT NULL PRIMARY KEY,
    RptFileID2 nvarchar(50) NULL
)
GO

CREATE TABLE SYReportSelects (
    ReportID nvarchar(50) NOT NULL,
    SelectID nvarchar(50) NOT NULL,
    PRIMARY KEY (ReportID, SelectID)
)
GO

CREATE TABLE SYReportFields (
    ReportID nvarchar(50) NOT NULL,
    FieldID nvarchar(50) NOT NULL,
    PRIMARY KEY (ReportID, FieldID)
)
GO

CREATE TABLE SYExMaps (
    ReportID nvarchar(50) NOT NULL,
    MapID nvarchar(50) NOT NULL,
    PRIMARY KEY (ReportID, MapID)
)
GO

CREATE TABLE SYMenus (
    MenuKey nvarchar(50) NOT NULL PRIMARY KEY
)
GO

-- ModuleCode is a module ("JPK", "FENROREX") or an owner ("VC.{ProfileID}"); '' holds global settings.
CREATE TABLE SYSettings (
    ModuleCode nvarchar(100) NOT NULL,
    KeyCode nvarchar(200) NOT NULL,
    SettingValue nvarchar(max) NULL,
    Type nvarchar(20) NULL,
    DataSource nvarchar(50) NULL,
    PRIMARY KEY (ModuleCode, KeyCode)
)
GO

-- StoreType is an eCertificateStore name: pfxFile (CertFileID = SYFiles.FileID2), localUser, localMachine.
CREATE TABLE SYS_Certyficate (
    CertyficateID nvarchar(50) NOT NULL PRIMARY KEY,
    StoreType nvarchar(20) NOT NULL,
    CertFileID nvarchar(50) NULL,
    pwd nvarchar(200) NULL,
    CAName nvarchar(1000) NULL
)
GO
