-- Vision runtime (004): a sample table and two forms over it, for the README example and the tests.
-- DEMO_CONTACTS: one record (identity key, creation/update columns, rowversion TSTAMP; save and delete in
-- TRY/CATCH), a paged grid of 2 rows a page, a city filter, a button, an unbound field, V2 zones A and B (B read-only).
-- DEMO_CONTACTS_TL: the same rows as a tree (ParentID), a time line and calendar resources (DateFrom/DateTo).
CREATE TABLE VS_DemoContacts (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(100) NOT NULL,
    [City] nvarchar(100) NULL,
    [Born] datetime NULL,
    [Notes] ntext NULL,
    [ParentID] int NULL,
    [DateFrom] datetime NULL,
    [DateTo] datetime NULL,
    [RSTATUS] int NULL,
    [CREDATE] datetime NULL,
    [CREUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL,
    [TSTAMP] rowversion
)
GO

INSERT INTO VS_DemoContacts (Name, City, Born, ParentID, DateFrom, DateTo, CREDATE, CREUSER)
VALUES ('Bramero', N'Kraków', CONVERT(datetime, '1998-05-04 00:00:00', 120), NULL, CONVERT(datetime, '2026-03-02 08:00:00', 120), CONVERT(datetime, '2026-03-20 16:00:00', 120), GETDATE(), 'admin')
GO
INSERT INTO VS_DemoContacts (Name, City, Born, ParentID, DateFrom, DateTo, CREDATE, CREUSER)
VALUES ('Anna Nowak', 'Warszawa', CONVERT(datetime, '1985-11-23 00:00:00', 120), 1, CONVERT(datetime, '2026-03-05 09:00:00', 120), CONVERT(datetime, '2026-03-06 17:00:00', 120), GETDATE(), 'admin')
GO
INSERT INTO VS_DemoContacts (Name, City, Born, ParentID, DateFrom, DateTo, CREDATE, CREUSER)
VALUES ('Jan Kowalski', N'Kraków', CONVERT(datetime, '1979-02-14 00:00:00', 120), 1, CONVERT(datetime, '2026-04-10 09:00:00', 120), CONVERT(datetime, '2026-04-12 17:00:00', 120), GETDATE(), 'admin')
GO

INSERT INTO VS_Forms (FormID, Title, TableName, FormVersion, LangID, InDebug, ShowGrid, AllowPagging, PageSize,
    AllowSorting, ShowSaveButton, ShowDeleteButton, ShowNewButton, CurrentFilterCond, ObjType, TryCatchSQL)
VALUES ('DEMO_CONTACTS', 'Kontakty', 'VS_DemoContacts', 'V2', 'PL', 1, 1, 1, 2,
    1, 1, 1, 1, 2, 'MST', 1)
GO
INSERT INTO VS_Forms (FormID, Title, TableName, LangID, InDebug, ShowGrid, ShowTree, ShowTLine, ShowDayPilot,
    AllowPagging, SQLTreeSelect, CurrentFilterCond, ObjType, AdvOptions)
VALUES ('DEMO_CONTACTS_TL', 'Kontakty w czasie', 'VS_DemoContacts', 'PL', 1, 0, 1, 1, 1,
    0, 'SELECT [ID], [ParentID], [Name] FROM dbo.[VS_DemoContacts] (NOLOCK) WHERE 1 = 1', 2, 'MST',
    'SQLCalendarResourceAdv=SELECT [ID], [Name], [DateFrom], [DateTo] FROM dbo.[VS_DemoContacts] (NOLOCK) WHERE 1 = 1')
GO

INSERT INTO SYS_Zones (FormID, ZoneID, Title, Type, RowNo, ColNo, Visible, [ReadOnly], DefaultCondition)
VALUES ('DEMO_CONTACTS', 'A', 'Dane', 'PANEL', 1, 1, 1, 0, 1)
GO
INSERT INTO SYS_Zones (FormID, ZoneID, Title, Type, RowNo, ColNo, Visible, [ReadOnly], DefaultCondition)
VALUES ('DEMO_CONTACTS', 'B', 'Notatki', 'PANEL', 2, 1, 1, 1, 1)
GO

-- Fields of DEMO_CONTACTS. ID: identity (b1), read back after an insert (Is2Dir); Name required.
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'ID', 'ID', 'Id', 'LBL', 'int', 1, 1, 1, 0, 1, 1, 'A', 1, 1, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'Name', 'Name', 'Nazwa', 'TXT', 'nvarchar(100)', 0, 0, 0, 1, 1, 2, 'A', 2, 1, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'City', 'City', 'Miasto', 'TXT', 'nvarchar(100)', 0, 0, 0, 0, 1, 3, 'A', 3, 1, N'N''Kraków''', 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'Born', 'Born', 'Data urodzenia', 'DTX', 'datetime', 0, 0, 0, 0, 1, 4, 'A', 4, 1, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'Notes', 'Notes', 'Notatki', 'MTX', 'Text', 0, 0, 0, 0, 1, 0, 'B', 1, 1, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'RSTATUS', 'RSTATUS', 'Status', 'NTX', 'int', 0, 0, 0, 0, 0, 0, 'A', 5, 1, '0', 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'CREDATE', 'CREDATE', 'Utworzono', 'LBL', 'datetime', 0, 0, 0, 0, 1, 0, 'A', 6, 1, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'CREUSER', 'CREUSER', N'Utworzył', 'LBL', 'nvarchar(50)', 0, 0, 0, 0, 1, 0, 'A', 6, 2, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'UPDDATE', 'UPDDATE', 'Zmieniono', 'LBL', 'datetime', 0, 0, 0, 0, 1, 0, 'A', 7, 1, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'UPDUSER', 'UPDUSER', N'Zmienił', 'LBL', 'nvarchar(50)', 0, 0, 0, 0, 1, 0, 'A', 7, 2, NULL, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Require, Visible, GridColIndex, PanelGroup, NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'TSTAMP', 'TSTAMP', 'Wersja', 'LBL', 'bigint', 0, 0, 0, 0, 0, 0, 'A', 8, 1, NULL, 0)
GO
-- A filter on the city ({0} is the filter's parameter), an unbound text and a save button with its
-- VisionScript ("#V2" commands: save, a message for contacts from Kraków, refresh).
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsFilter,
    Visible, GridColIndex, PanelGroup, NoRow, NoColumn, TLType)
VALUES ('DEMO_CONTACTS', 'F_CITY', '[City] = {0}', 'Miasto', 'TXT', 'nvarchar(100)', 1, 1, 0, '0', 1, 1, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, Visible, GridColIndex, PanelGroup,
    NoRow, NoColumn, DefaultValue, TLType)
VALUES ('DEMO_CONTACTS', 'INFO', '', 'Informacja', 'LBL', 1, 0, 'A', 9, 1, '''Nowy kontakt''', 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, Visible, GridColIndex, PanelGroup,
    NoRow, NoColumn, TLType, ControlSource)
VALUES ('DEMO_CONTACTS', 'BTN_SAVE', '', 'Zapisz', 'BTN', 1, 0, 'A', 10, 1, 0, N'#V2
SAVE;
IF @City = ''Kraków''
{
MSG Zapisano kontakt z Krakowa;
}
REFRESH;')
GO
-- A field kept in the table but not used by the form.
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, NotUse, Visible, GridColIndex,
    PanelGroup, NoRow, NoColumn, TLType)
VALUES ('DEMO_CONTACTS', 'ParentID', 'ParentID', N'Nadrzędny', 'NTX', 1, 0, 0, 'A', 11, 1, 0)
GO

-- Fields of DEMO_CONTACTS_TL: the time line's from/to (TLType 1/2) and description (3).
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL, IsPK, b1, Is2Dir,
    Visible, GridColIndex, PanelGroup, NoRow, NoColumn, TLType)
VALUES ('DEMO_CONTACTS_TL', 'ID', 'ID', 'Id', 'LBL', 'int', 1, 1, 1, 1, 1, 'A', 1, 1, 0)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL,
    Visible, GridColIndex, PanelGroup, NoRow, NoColumn, TLType)
VALUES ('DEMO_CONTACTS_TL', 'Name', 'Name', 'Nazwa', 'TXT', 'nvarchar(100)', 1, 2, 'A', 2, 1, 3)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL,
    Visible, GridColIndex, PanelGroup, NoRow, NoColumn, TLType)
VALUES ('DEMO_CONTACTS_TL', 'DateFrom', 'DateFrom', 'Od', 'DTX', 'datetime', 1, 3, 'A', 3, 1, 1)
GO
INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, DataTypeSQL,
    Visible, GridColIndex, PanelGroup, NoRow, NoColumn, TLType)
VALUES ('DEMO_CONTACTS_TL', 'DateTo', 'DateTo', 'Do', 'DTX', 'datetime', 1, 4, 'A', 4, 1, 2)
GO

-- Rights: user "guest" may not change the city, does not see the notes and cannot delete;
-- tab group DEMO (two tabs) is given to "admin" only.
INSERT INTO VS_Rights (UserID, FormID, FieldID, Rights, Cond, rReadOnly, rVisible, rRequire, rVisibleCol)
VALUES ('guest', 'DEMO_CONTACTS', 'City', 'R', '', '1', NULL, NULL, NULL)
GO
INSERT INTO VS_Rights (UserID, FormID, FieldID, Rights, Cond, rReadOnly, rVisible, rRequire, rVisibleCol)
VALUES ('guest', 'DEMO_CONTACTS', 'Notes', 'H', '', NULL, '0', NULL, '0')
GO
INSERT INTO VS_Rights (UserID, FormID, FieldID, Rights, Cond, rReadOnly, rVisible, rRequire, rVisibleCol)
VALUES ('guest', 'DEMO_CONTACTS', 'DELETE', 'R', '', '1', '0', NULL, NULL)
GO
INSERT INTO VS_Tabs (MenuID, TabName, TabCaption, FormID, Visible, TabOrder, NoUsed)
VALUES ('DEMO', 'CONTACTS', 'Kontakty', 'DEMO_CONTACTS', 1, 1, 0)
GO
INSERT INTO VS_Tabs (MenuID, TabName, TabCaption, FormID, Visible, TabOrder, NoUsed)
VALUES ('DEMO', 'TIMELINE', N'Oś czasu', 'DEMO_CONTACTS_TL', 1, 2, 0)
GO
INSERT INTO VS_TabRights (UserID, TabGroup) VALUES ('admin', 'DEMO')
GO

-- Data spies of both forms: only the contacts from Kraków. The spy's WHERE reads its own filter value
-- through the spy's key (@_DATASPY).
INSERT INTO VS_DataSpy (DataSpyID, FormID, UserID, SpyName, FilterField, FilterType, FilterValue, FilterOperator, OutputWhere, IsPublic)
VALUES ('DEMO_KRAKOW', 'DEMO_CONTACTS', 'admin', N'Kraków', 'City', 0, N'Kraków', '=',
    '[City] = (SELECT FilterValue FROM VS_DataSpy WHERE DataSpyID = @_DATASPY)', 1)
GO
INSERT INTO VS_DataSpy (DataSpyID, FormID, UserID, SpyName, FilterField, FilterType, FilterValue, FilterOperator, OutputWhere, IsPublic)
VALUES ('DEMO_TL_KRAKOW', 'DEMO_CONTACTS_TL', 'admin', N'Kraków', 'City', 0, N'Kraków', '=',
    '[City] = (SELECT FilterValue FROM VS_DataSpy WHERE DataSpyID = @_DATASPY)', 1)
GO
