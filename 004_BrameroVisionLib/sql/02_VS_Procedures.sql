-- Vision runtime (004): the procedures a page's Configure/myObject calls, with the parameters the
-- callers send (dtVS_Forms, dtVS_FormFields, dtSYS_Zones, dtVS_Tabs, dtVS_DataSpy, dtVS_Errors, myObject).
-- A caller's null value is not sent at all, so every parameter has a default.

-- The form to show. @UserID is sent by the caller; the form is the same for every user.
CREATE PROCEDURE VS_Forms_GetByIDToUse
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Forms WHERE FormID = @FormID
END
GO

-- The fields in use (NotUse not set), in layout order.
CREATE PROCEDURE VS_FormFields_GetByFormIDToUse
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE FormID = @FormID AND ISNULL(NotUse, 0) = 0
    ORDER BY PanelGroup, NoRow, NoColumn, FieldID
END
GO

-- The zones in use (NoUse not set) of a V2 form, in layout order.
CREATE PROCEDURE SYS_Zones_GetByFormIDToUse
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM SYS_Zones
    WHERE FormID = @FormID AND ISNULL(NoUse, 0) = 0
    ORDER BY RowNo, ColNo, OrderInCol, ZoneID
END
GO

-- The rights procedures answer with fragments of one SELECT, one fragment a row, the first row starting
-- with "SELECT "; the caller joins them with "," and runs the statement with the form's values as
-- parameters. Each fragment is "(<expression>) AS [<RIGHT>_<item>]" giving 1, 0 or -1 (as configured).

-- Field rights of a user: READONLY_, VISIBLE_, REQUIRE_ and VISIBLEC_ (grid column) of every field.
CREATE PROCEDURE VS_FormFields_GetRightsByFormID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @LangID nvarchar(10) = NULL,
    @AppCode nvarchar(50) = NULL
AS
BEGIN
    WITH fr AS (
        SELECT f.FieldID, r.Cond, r.rReadOnly, r.rVisible, r.rRequire, r.rVisibleCol
        FROM VS_FormFields f
        LEFT JOIN VS_Rights r ON r.FormID = f.FormID AND r.FieldID = f.FieldID AND r.UserID = @UserID
        WHERE f.FormID = @FormID AND ISNULL(f.NotUse, 0) = 0
    )
    SELECT CASE WHEN ROW_NUMBER() OVER (ORDER BY x.FieldID, x.Kind) = 1 THEN 'SELECT ' ELSE '' END
        + '(' + CASE WHEN ISNULL(x.Cond, '') = '' THEN x.Expr ELSE 'CASE WHEN ' + x.Cond + ' THEN ' + x.Expr + ' ELSE -1 END' END
        + ') AS [' + x.RightName + '_' + x.FieldID + ']' AS Fragment
    FROM (
        SELECT FieldID, 1 AS Kind, 'READONLY' AS RightName, Cond, ISNULL(rReadOnly, '-1') AS Expr FROM fr
        UNION ALL SELECT FieldID, 2, 'VISIBLE', Cond, ISNULL(rVisible, '-1') FROM fr
        UNION ALL SELECT FieldID, 3, 'REQUIRE', Cond, ISNULL(rRequire, '-1') FROM fr
        UNION ALL SELECT FieldID, 4, 'VISIBLEC', Cond, ISNULL(rVisibleCol, '-1') FROM fr
    ) x
    ORDER BY x.FieldID, x.Kind
END
GO

-- Button and section rights of a user: the VS_Rights rows whose FieldID names the button or section.
CREATE PROCEDURE VS_Forms_GetButtonRights
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @LangID nvarchar(10) = NULL,
    @AppCode nvarchar(50) = NULL
AS
BEGIN
    SELECT CASE WHEN ROW_NUMBER() OVER (ORDER BY x.Ord) = 1 THEN 'SELECT ' ELSE '' END
        + '(' + CASE WHEN ISNULL(x.Cond, '') = '' THEN x.Expr ELSE 'CASE WHEN ' + x.Cond + ' THEN ' + x.Expr + ' ELSE -1 END' END
        + ') AS [' + x.RightName + '_' + x.ItemID + ']' AS Fragment
    FROM (
        SELECT i.Ord, i.RightName, i.ItemID, r.Cond,
            ISNULL(CASE i.RightName WHEN 'READONLY' THEN r.rReadOnly ELSE r.rVisible END, '-1') AS Expr
        FROM (
            SELECT 1 AS Ord, 'READONLY' AS RightName, 'NEW' AS ItemID
            UNION ALL SELECT 2, 'VISIBLE', 'NEW'
            UNION ALL SELECT 3, 'READONLY', 'DELETE'
            UNION ALL SELECT 4, 'VISIBLE', 'DELETE'
            UNION ALL SELECT 5, 'READONLY', 'SAVE'
            UNION ALL SELECT 6, 'VISIBLE', 'SAVE'
            UNION ALL SELECT 7, 'VISIBLE', 'TREE'
            UNION ALL SELECT 8, 'VISIBLE', 'GRID'
            UNION ALL SELECT 9, 'VISIBLE', 'TLINE'
            UNION ALL SELECT 10, 'VISIBLE', 'DPILOT'
            UNION ALL SELECT 11, 'VISIBLE', '0'
            UNION ALL SELECT 12, 'VISIBLE', '02'
            UNION ALL SELECT 13, 'VISIBLE', 'A'
            UNION ALL SELECT 14, 'VISIBLE', 'A1'
            UNION ALL SELECT 15, 'VISIBLE', 'A2'
            UNION ALL SELECT 16, 'VISIBLE', 'A3'
            UNION ALL SELECT 17, 'VISIBLE', 'B'
            UNION ALL SELECT 18, 'VISIBLE', 'C'
            UNION ALL SELECT 19, 'VISIBLE', 'C2'
            UNION ALL SELECT 20, 'VISIBLE', 'D'
            UNION ALL SELECT 21, 'VISIBLE', 'D2'
            UNION ALL SELECT 22, 'VISIBLE', 'E'
            UNION ALL SELECT 23, 'VISIBLE', 'E2'
            UNION ALL SELECT 24, 'VISIBLE', 'F'
        ) i
        LEFT JOIN VS_Rights r ON r.FormID = @FormID AND r.UserID = @UserID AND r.FieldID = i.ItemID
    ) x
    ORDER BY x.Ord
END
GO

-- Zone rights of a V2 form, from the zones' own settings: VISIBLE_, CONDITION_ and READONLY_ of every zone.
CREATE PROCEDURE VS_Forms_GetZoneRights
    @FormID nvarchar(50) = NULL,
    @LangID nvarchar(10) = NULL,
    @AppCode nvarchar(50) = NULL
AS
BEGIN
    SELECT CASE WHEN ROW_NUMBER() OVER (ORDER BY x.ZoneID, x.Kind) = 1 THEN 'SELECT ' ELSE '' END
        + '(' + CONVERT(nvarchar(10), x.Value) + ') AS [' + x.RightName + '_' + x.ZoneID + ']' AS Fragment
    FROM (
        SELECT ZoneID, 1 AS Kind, 'VISIBLE' AS RightName, ISNULL(CONVERT(int, Visible), -1) AS Value
        FROM SYS_Zones WHERE FormID = @FormID AND ISNULL(NoUse, 0) = 0
        UNION ALL SELECT ZoneID, 2, 'CONDITION', ISNULL(DefaultCondition, -1)
        FROM SYS_Zones WHERE FormID = @FormID AND ISNULL(NoUse, 0) = 0
        UNION ALL SELECT ZoneID, 3, 'READONLY', ISNULL(CONVERT(int, [ReadOnly]), -1)
        FROM SYS_Zones WHERE FormID = @FormID AND ISNULL(NoUse, 0) = 0
    ) x
    ORDER BY x.ZoneID, x.Kind
END
GO

-- Tab rights of a user in a tab group (the tabs of menu @TabGroup): VISIBLE_<tab> then READONLY_<tab>
-- for every tab. A user without a VS_TabRights row for the group sees no tab of it.
CREATE PROCEDURE VS_Tabs_GetRightsByTabGRP
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @TabGroup nvarchar(50) = NULL,
    @AppCode nvarchar(50) = NULL
AS
BEGIN
    SELECT CASE WHEN ROW_NUMBER() OVER (ORDER BY x.TabOrder, x.TabName, x.Kind) = 1 THEN 'SELECT ' ELSE '' END
        + '(' + CONVERT(nvarchar(10), x.Value) + ') AS [' + x.RightName + '_' + x.TabName + ']' AS Fragment
    FROM (
        SELECT t.TabOrder, t.TabName, 1 AS Kind, 'VISIBLE' AS RightName,
            CASE WHEN tr.UserID IS NULL OR ISNULL(t.NoUsed, 0) = 1 THEN 0 ELSE ISNULL(t.Visible, 1) END AS Value
        FROM VS_Tabs t LEFT JOIN VS_TabRights tr ON tr.TabGroup = t.MenuID AND tr.UserID = @UserID
        WHERE t.MenuID = @TabGroup
        UNION ALL SELECT t.TabOrder, t.TabName, 2, 'READONLY', CASE WHEN tr.UserID IS NULL THEN 1 ELSE 0 END
        FROM VS_Tabs t LEFT JOIN VS_TabRights tr ON tr.TabGroup = t.MenuID AND tr.UserID = @UserID
        WHERE t.MenuID = @TabGroup
    ) x
    ORDER BY x.TabOrder, x.TabName, x.Kind
END
GO

CREATE PROCEDURE VS_DataSpy_GetByID
    @DataSpyID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_DataSpy WHERE DataSpyID = @DataSpyID
END
GO

CREATE PROCEDURE VS_Errors_Add
    @Title nvarchar(1000) = NULL,
    @ErrSource nvarchar(4000) = NULL,
    @ErrMessage nvarchar(4000) = NULL,
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @DepID nvarchar(50) = NULL,
    @QS nvarchar(4000) = NULL
AS
BEGIN
    SET NOCOUNT ON
    INSERT INTO VS_Errors (Title, ErrSource, ErrMessage, FormID, UserID, DepID, QS, CREDATE)
    VALUES (@Title, @ErrSource, @ErrMessage, @FormID, @UserID, @DepID, @QS, GETDATE())
END
GO

-- The join text a pivot form adds after the alias "main" of its select: the form's PivotSQL.
CREATE PROCEDURE SYS_Forms_GetPivotFieldsByFormID
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT ISNULL(PivotSQL, '') FROM VS_Forms WHERE FormID = @FormID
END
GO
