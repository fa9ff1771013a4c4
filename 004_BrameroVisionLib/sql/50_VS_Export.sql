-- Vision export (004 ObjectExport): the database objects a form depends on, exported with the form's
-- definition. ObjectType names what ObjectName is: VIEW, PROCEDURE, FUNCTION, UD (the VS_UDictionary
-- entries whose Type is ObjectName) or TABLE; ObjectExport parses it as its eObjectType.
CREATE TABLE VS_FormLinkObj (
    [FormID] nvarchar(50) NOT NULL,
    [ObjectName] nvarchar(128) NOT NULL,
    [ObjectType] nvarchar(20) NOT NULL,
    PRIMARY KEY (FormID, ObjectName, ObjectType)
)
GO
