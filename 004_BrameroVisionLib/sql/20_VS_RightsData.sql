-- Vision data (004), rights side: the procedures of dtVS_Rights, dtVS_Groups, dtVS_FormGroups,
-- dtVS_FormRights, dtVS_Tabs + dtVS_TabRights (Vision_dt.cs), dtVS_Departments, dtVS_Filters and
-- dtVS_DataSpy, with the parameters the classes send, and the tables 01_VS_Tables.sql does not hold.
-- A caller's null value is not sent at all, so every parameter has a default; in the _Search procedures
-- a parameter left NULL matches any value. The runtime's own procedures (VS_FormFields_GetRightsByFormID,
-- VS_Forms_GetButtonRights, VS_Tabs_GetRightsByTabGRP, VS_DataSpy_GetByID) are in 02_VS_Procedures.sql.
-- The UserID of VS_Rights, VS_FormRights and VS_TabRights names a user or a group (VS_Groups.GroupID);
-- the procedures that get both a @UserID and a @GroupID take the rows of either.

CREATE TABLE VS_Groups (
    [GroupID] nvarchar(50) NOT NULL,
    [GroupName] nvarchar(100) NULL,
    PRIMARY KEY (GroupID)
)
GO

-- The groups of forms, a tree: a group with no ParentID is a main group, the others are members of
-- their parent.
CREATE TABLE VS_FormGroups (
    [GroupID] nvarchar(50) NOT NULL,
    [ParentID] nvarchar(50) NULL,
    [GroupDesc] nvarchar(1000) NULL,
    PRIMARY KEY (GroupID)
)
GO

CREATE TABLE VS_FormRights (
    [UserID] nvarchar(50) NOT NULL,
    [FormID] nvarchar(50) NOT NULL,
    PRIMARY KEY (UserID, FormID)
)
GO

CREATE TABLE VS_Departments (
    [DepartmentID] nvarchar(50) NOT NULL,
    [DepartmentName] nvarchar(200) NULL,
    [DepartmentAddress] nvarchar(200) NULL,
    [DepartmentZipCode] nvarchar(20) NULL,
    [DepartmentCity] nvarchar(100) NULL,
    [DepartmentTRN] nvarchar(50) NULL,
    [DepartmentKRS] nvarchar(50) NULL,
    [DepartmentPhone] nvarchar(50) NULL,
    [DepartmentEmail] nvarchar(200) NULL,
    [AgentCode] nvarchar(50) NULL,
    [SkinID] nvarchar(50) NULL,
    [HeaderText] nvarchar(4000) NULL,
    [CompanyName] nvarchar(200) NULL,
    [BankName] nvarchar(200) NULL,
    [BankAccount] nvarchar(100) NULL,
    [File1] nvarchar(200) NULL,
    [File2] nvarchar(200) NULL,
    [File3] nvarchar(200) NULL,
    [DefaultSectionID] nvarchar(50) NULL,
    [HeaderTextSql] bit NULL,
    [BootstrapTheme] nvarchar(100) NULL,
    [BootstrapHeaderTextXS] nvarchar(4000) NULL,
    [BootstrapHeaderTextSM] nvarchar(4000) NULL,
    [BootstrapHeaderTextMD] nvarchar(4000) NULL,
    [BootstrapHeaderTextLG] nvarchar(4000) NULL,
    PRIMARY KEY (DepartmentID)
)
GO

-- Saved filters (a WHERE text) of a form, for a user (UserID) or a group (GroupID); the key part not
-- used is ''. A filter that is not private is seen by every user of the form.
CREATE TABLE VS_Filters (
    [FormID] nvarchar(50) NOT NULL,
    [TableName] nvarchar(100) NULL,
    [GroupID] nvarchar(50) NOT NULL DEFAULT '',
    [UserID] nvarchar(50) NOT NULL DEFAULT '',
    [IsPrivate] bit NULL,
    [SqlWhere] nvarchar(4000) NULL,
    PRIMARY KEY (FormID, GroupID, UserID)
)
GO

-- ---------------- VS_Rights (dtVS_Rights) ----------------
-- One row per user (or group), form, item (field, button or section) and condition; Cond NULL is ''.
CREATE PROCEDURE VS_Rights_Update
    @Cond nvarchar(1000) = NULL OUTPUT,
    @FieldID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL OUTPUT,
    @UserID nvarchar(50) = NULL OUTPUT,
    @Rights nvarchar(50) = NULL,
    @rReadOnly nvarchar(1000) = NULL,
    @rVisible nvarchar(1000) = NULL,
    @rVisibleCol nvarchar(1000) = NULL,
    @rRequire nvarchar(1000) = NULL
AS
BEGIN
    SET @Cond = ISNULL(@Cond, '')
    IF EXISTS (SELECT UserID FROM VS_Rights WHERE UserID = @UserID AND FormID = @FormID AND FieldID = @FieldID AND Cond = @Cond)
        UPDATE VS_Rights SET Rights = @Rights, rReadOnly = @rReadOnly, rVisible = @rVisible,
            rRequire = @rRequire, rVisibleCol = @rVisibleCol
        WHERE UserID = @UserID AND FormID = @FormID AND FieldID = @FieldID AND Cond = @Cond
    ELSE
        INSERT INTO VS_Rights (UserID, FormID, FieldID, Rights, Cond, rReadOnly, rVisible, rRequire, rVisibleCol)
        VALUES (@UserID, @FormID, @FieldID, @Rights, @Cond, @rReadOnly, @rVisible, @rRequire, @rVisibleCol)
END
GO

CREATE PROCEDURE VS_Rights_Remove
    @Cond nvarchar(1000) = NULL,
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Rights
    WHERE UserID = @UserID AND FormID = @FormID AND FieldID = @FieldID AND Cond = ISNULL(@Cond, '')
END
GO

CREATE PROCEDURE VS_Rights_GetByID
    @Cond nvarchar(1000) = NULL,
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Rights
    WHERE UserID = @UserID AND FormID = @FormID AND FieldID = @FieldID AND Cond = ISNULL(@Cond, '')
END
GO

CREATE PROCEDURE VS_Rights_Get
AS
BEGIN
    SELECT * FROM VS_Rights ORDER BY UserID, FormID, FieldID, Cond
END
GO

CREATE PROCEDURE VS_Rights_Search
    @UserID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @FieldID nvarchar(50) = NULL,
    @Rights nvarchar(50) = NULL,
    @Cond nvarchar(1000) = NULL,
    @rReadOnly nvarchar(1000) = NULL,
    @rVisible nvarchar(1000) = NULL,
    @rVisibleCol nvarchar(1000) = NULL,
    @rRequire nvarchar(1000) = NULL
AS
BEGIN
    SELECT * FROM VS_Rights
    WHERE (@UserID IS NULL OR UserID = @UserID)
      AND (@FormID IS NULL OR FormID = @FormID)
      AND (@FieldID IS NULL OR FieldID = @FieldID)
      AND (@Rights IS NULL OR Rights = @Rights)
      AND (@Cond IS NULL OR Cond = @Cond)
      AND (@rReadOnly IS NULL OR rReadOnly = @rReadOnly)
      AND (@rVisible IS NULL OR rVisible = @rVisible)
      AND (@rVisibleCol IS NULL OR rVisibleCol = @rVisibleCol)
      AND (@rRequire IS NULL OR rRequire = @rRequire)
    ORDER BY UserID, FormID, FieldID, Cond
END
GO

-- The rights of a user on one object (a form): every item of it.
CREATE PROCEDURE VS_Rights_GetByObjectIDForUser
    @UserID nvarchar(50) = NULL,
    @ObjectID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Rights WHERE UserID = @UserID AND FormID = @ObjectID ORDER BY FieldID, Cond
END
GO

CREATE PROCEDURE VS_Rights_RemoveByFormID
    @FormID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Rights WHERE FormID = @FormID
END
GO

-- One item of a form under one condition, for every user and group.
CREATE PROCEDURE VS_Rights_RemoveByControlID
    @FormID nvarchar(50) = NULL,
    @FieldID nvarchar(50) = NULL,
    @Cond nvarchar(1000) = NULL
AS
BEGIN
    DELETE FROM VS_Rights WHERE FormID = @FormID AND FieldID = @FieldID AND Cond = ISNULL(@Cond, '')
END
GO

-- ---------------- VS_Groups (dtVS_Groups) ----------------
-- An empty @GroupID makes a new group; its id comes back through @GroupID.
CREATE PROCEDURE VS_Groups_Update
    @GroupID nvarchar(50) = NULL OUTPUT,
    @GroupName nvarchar(100) = NULL
AS
BEGIN
    IF ISNULL(@GroupID, '') = ''
        SET @GroupID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT GroupID FROM VS_Groups WHERE GroupID = @GroupID)
        UPDATE VS_Groups SET GroupName = @GroupName WHERE GroupID = @GroupID
    ELSE
        INSERT INTO VS_Groups (GroupID, GroupName) VALUES (@GroupID, @GroupName)
END
GO

CREATE PROCEDURE VS_Groups_Remove
    @GroupID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Groups WHERE GroupID = @GroupID
END
GO

CREATE PROCEDURE VS_Groups_GetByID
    @GroupID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Groups WHERE GroupID = @GroupID
END
GO

CREATE PROCEDURE VS_Groups_Get
AS
BEGIN
    SELECT * FROM VS_Groups ORDER BY GroupID
END
GO

CREATE PROCEDURE VS_Groups_Search
    @GroupID nvarchar(50) = NULL,
    @GroupName nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_Groups
    WHERE (@GroupID IS NULL OR GroupID = @GroupID)
      AND (@GroupName IS NULL OR GroupName = @GroupName)
    ORDER BY GroupID
END
GO

CREATE PROCEDURE VS_Groups_GetSorted
AS
BEGIN
    SELECT * FROM VS_Groups ORDER BY GroupName, GroupID
END
GO

-- ---------------- VS_FormGroups (dtVS_FormGroups) ----------------
CREATE PROCEDURE VS_FormGroups_Update
    @GroupID nvarchar(50) = NULL OUTPUT,
    @ParentID nvarchar(50) = NULL,
    @GroupDesc nvarchar(1000) = NULL
AS
BEGIN
    IF ISNULL(@GroupID, '') = ''
        SET @GroupID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT GroupID FROM VS_FormGroups WHERE GroupID = @GroupID)
        UPDATE VS_FormGroups SET ParentID = @ParentID, GroupDesc = @GroupDesc WHERE GroupID = @GroupID
    ELSE
        INSERT INTO VS_FormGroups (GroupID, ParentID, GroupDesc) VALUES (@GroupID, @ParentID, @GroupDesc)
END
GO

-- The members of a removed group move up to the group's own parent.
CREATE PROCEDURE VS_FormGroups_Remove
    @GroupID nvarchar(50) = NULL
AS
BEGIN
    DECLARE @ParentID nvarchar(50)
    SELECT @ParentID = ParentID FROM VS_FormGroups WHERE GroupID = @GroupID
    UPDATE VS_FormGroups SET ParentID = @ParentID WHERE ParentID = @GroupID
    DELETE FROM VS_FormGroups WHERE GroupID = @GroupID
END
GO

CREATE PROCEDURE VS_FormGroups_GetByID
    @GroupID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormGroups WHERE GroupID = @GroupID
END
GO

CREATE PROCEDURE VS_FormGroups_Get
AS
BEGIN
    SELECT * FROM VS_FormGroups ORDER BY GroupID
END
GO

CREATE PROCEDURE VS_FormGroups_Search
    @GroupID nvarchar(50) = NULL,
    @ParentID nvarchar(50) = NULL,
    @GroupDesc nvarchar(1000) = NULL
AS
BEGIN
    SELECT * FROM VS_FormGroups
    WHERE (@GroupID IS NULL OR GroupID = @GroupID)
      AND (@ParentID IS NULL OR ParentID = @ParentID)
      AND (@GroupDesc IS NULL OR GroupDesc = @GroupDesc)
    ORDER BY GroupID
END
GO

-- The members (sub-groups) of a group.
CREATE PROCEDURE VS_FormGroups_GetByParentID
    @ParentID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormGroups WHERE ParentID = @ParentID ORDER BY GroupDesc, GroupID
END
GO

-- The main groups: those with no parent.
CREATE PROCEDURE VS_FormGroups_GetMain
AS
BEGIN
    SELECT * FROM VS_FormGroups WHERE ISNULL(ParentID, '') = '' ORDER BY GroupDesc, GroupID
END
GO

CREATE PROCEDURE VS_FormGroups_GetSorted
AS
BEGIN
    SELECT * FROM VS_FormGroups ORDER BY GroupDesc, GroupID
END
GO

-- ---------------- VS_FormRights (dtVS_FormRights) ----------------
CREATE PROCEDURE VS_FormRights_Update
    @FormID nvarchar(50) = NULL OUTPUT,
    @UserID nvarchar(50) = NULL OUTPUT
AS
BEGIN
    IF NOT EXISTS (SELECT UserID FROM VS_FormRights WHERE UserID = @UserID AND FormID = @FormID)
        INSERT INTO VS_FormRights (UserID, FormID) VALUES (@UserID, @FormID)
END
GO

CREATE PROCEDURE VS_FormRights_Remove
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_FormRights WHERE UserID = @UserID AND FormID = @FormID
END
GO

CREATE PROCEDURE VS_FormRights_GetByID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormRights WHERE UserID = @UserID AND FormID = @FormID
END
GO

CREATE PROCEDURE VS_FormRights_Get
AS
BEGIN
    SELECT * FROM VS_FormRights ORDER BY UserID, FormID
END
GO

CREATE PROCEDURE VS_FormRights_Search
    @UserID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormRights
    WHERE (@UserID IS NULL OR UserID = @UserID)
      AND (@FormID IS NULL OR FormID = @FormID)
    ORDER BY UserID, FormID
END
GO

CREATE PROCEDURE VS_FormRights_GetByUserID
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormRights WHERE UserID = @UserID ORDER BY FormID
END
GO

CREATE PROCEDURE VS_FormRights_RemoveByUserID
    @UserID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_FormRights WHERE UserID = @UserID
END
GO

-- ---------------- VS_TabRights (dtVS_TabRights) ----------------
-- A row gives a user (or group) the tab group (the tabs of menu TabGroup).
CREATE PROCEDURE VS_TabRights_Update
    @TabGroup nvarchar(50) = NULL OUTPUT,
    @UserID nvarchar(50) = NULL OUTPUT
AS
BEGIN
    IF NOT EXISTS (SELECT UserID FROM VS_TabRights WHERE UserID = @UserID AND TabGroup = @TabGroup)
        INSERT INTO VS_TabRights (UserID, TabGroup) VALUES (@UserID, @TabGroup)
END
GO

CREATE PROCEDURE VS_TabRights_Remove
    @TabGroup nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_TabRights WHERE UserID = @UserID AND TabGroup = @TabGroup
END
GO

CREATE PROCEDURE VS_TabRights_GetByID
    @TabGroup nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_TabRights WHERE UserID = @UserID AND TabGroup = @TabGroup
END
GO

CREATE PROCEDURE VS_TabRights_Get
AS
BEGIN
    SELECT * FROM VS_TabRights ORDER BY UserID, TabGroup
END
GO

CREATE PROCEDURE VS_TabRights_Search
    @UserID nvarchar(50) = NULL,
    @TabGroup nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_TabRights
    WHERE (@UserID IS NULL OR UserID = @UserID)
      AND (@TabGroup IS NULL OR TabGroup = @TabGroup)
    ORDER BY UserID, TabGroup
END
GO

CREATE PROCEDURE VS_TabRights_GetByUserID
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_TabRights WHERE UserID = @UserID ORDER BY TabGroup
END
GO

-- ---------------- VS_Tabs (dtVS_Tabs) ----------------
CREATE PROCEDURE VS_Tabs_Update
    @MenuID nvarchar(50) = NULL OUTPUT,
    @TabName nvarchar(50) = NULL OUTPUT,
    @TabCaption nvarchar(100) = NULL,
    @FormID nvarchar(50) = NULL,
    @TabTooltip nvarchar(1000) = NULL,
    @Visible int = NULL,
    @TabOrder int = NULL,
    @TabType nvarchar(50) = NULL,
    @NoUsed bit = NULL,
    @Shortcut nvarchar(50) = NULL,
    @TopFormID nvarchar(50) = NULL
AS
BEGIN
    IF EXISTS (SELECT TabName FROM VS_Tabs WHERE MenuID = @MenuID AND TabName = @TabName)
        UPDATE VS_Tabs SET TabCaption = @TabCaption, FormID = @FormID, TabTooltip = @TabTooltip,
            Visible = @Visible, TabOrder = @TabOrder, TabType = @TabType, NoUsed = ISNULL(@NoUsed, 0),
            Shortcut = @Shortcut, TopFormID = @TopFormID
        WHERE MenuID = @MenuID AND TabName = @TabName
    ELSE
        INSERT INTO VS_Tabs (MenuID, TabName, TabCaption, FormID, TabTooltip, Visible, TabOrder, TabType, NoUsed, Shortcut, TopFormID)
        VALUES (@MenuID, @TabName, @TabCaption, @FormID, @TabTooltip, @Visible, @TabOrder, @TabType, ISNULL(@NoUsed, 0), @Shortcut, @TopFormID)
END
GO

CREATE PROCEDURE VS_Tabs_Remove
    @MenuID nvarchar(50) = NULL,
    @TabName nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Tabs WHERE MenuID = @MenuID AND TabName = @TabName
END
GO

CREATE PROCEDURE VS_Tabs_GetByID
    @MenuID nvarchar(50) = NULL,
    @TabName nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Tabs WHERE MenuID = @MenuID AND TabName = @TabName
END
GO

CREATE PROCEDURE VS_Tabs_Get
AS
BEGIN
    SELECT * FROM VS_Tabs ORDER BY MenuID, TabOrder, TabName
END
GO

CREATE PROCEDURE VS_Tabs_Search
    @MenuID nvarchar(50) = NULL,
    @TabName nvarchar(50) = NULL,
    @TabCaption nvarchar(100) = NULL,
    @FormID nvarchar(50) = NULL,
    @TabTooltip nvarchar(1000) = NULL,
    @Visible int = NULL,
    @TabOrder int = NULL,
    @TabType nvarchar(50) = NULL,
    @NoUsed bit = NULL,
    @Shortcut nvarchar(50) = NULL,
    @TopFormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Tabs
    WHERE (@MenuID IS NULL OR MenuID = @MenuID)
      AND (@TabName IS NULL OR TabName = @TabName)
      AND (@TabCaption IS NULL OR TabCaption = @TabCaption)
      AND (@FormID IS NULL OR FormID = @FormID)
      AND (@TabTooltip IS NULL OR TabTooltip = @TabTooltip)
      AND (@Visible IS NULL OR Visible = @Visible)
      AND (@TabOrder IS NULL OR TabOrder = @TabOrder)
      AND (@TabType IS NULL OR TabType = @TabType)
      AND (@NoUsed IS NULL OR ISNULL(NoUsed, 0) = @NoUsed)
      AND (@Shortcut IS NULL OR Shortcut = @Shortcut)
      AND (@TopFormID IS NULL OR TopFormID = @TopFormID)
    ORDER BY MenuID, TabOrder, TabName
END
GO

CREATE PROCEDURE VS_Tabs_GetByMenuID
    @MenuID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Tabs WHERE MenuID = @MenuID ORDER BY TabOrder, TabName
END
GO

-- The visible tabs in use of a menu; with @GroupID, only when the tab group is given to that group.
CREATE PROCEDURE VS_Tabs_GetVisibleByMenuID
    @MenuID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @LangID nvarchar(10) = NULL
AS
BEGIN
    SELECT * FROM VS_Tabs
    WHERE MenuID = @MenuID AND ISNULL(Visible, 1) <> 0 AND ISNULL(NoUsed, 0) = 0
      AND (@GroupID IS NULL OR EXISTS (SELECT UserID FROM VS_TabRights WHERE TabGroup = @MenuID AND UserID = @GroupID))
    ORDER BY TabOrder, TabName
END
GO

CREATE PROCEDURE VS_Tabs_RemoveByMenuID
    @MenuID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Tabs WHERE MenuID = @MenuID
END
GO

CREATE PROCEDURE VS_Tabs_GetVisible
AS
BEGIN
    SELECT * FROM VS_Tabs WHERE ISNULL(Visible, 1) <> 0 AND ISNULL(NoUsed, 0) = 0 ORDER BY MenuID, TabOrder, TabName
END
GO

CREATE PROCEDURE VS_Tabs_GetSorted
AS
BEGIN
    SELECT * FROM VS_Tabs ORDER BY MenuID, TabOrder, TabName
END
GO

-- The tabs of the tab groups (menus) whose MenuID contains @Filtr (all of them for NULL or '').
CREATE PROCEDURE VS_Tabs_GetGroup
    @Filtr nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Tabs
    WHERE ISNULL(@Filtr, '') = '' OR MenuID LIKE '%' + @Filtr + '%'
    ORDER BY MenuID, TabOrder, TabName
END
GO

-- Copies every tab of @MenuID to @NewMenuID; a @TabCaption given is the caption of the copies.
CREATE PROCEDURE VS_Tabs_Copy
    @MenuID nvarchar(50) = NULL,
    @NewMenuID nvarchar(50) = NULL,
    @TabCaption nvarchar(100) = NULL
AS
BEGIN
    INSERT INTO VS_Tabs (MenuID, TabName, TabCaption, FormID, TabTooltip, Visible, TabOrder, TabType, NoUsed, Shortcut, TopFormID)
    SELECT @NewMenuID, TabName, ISNULL(NULLIF(@TabCaption, ''), TabCaption), FormID, TabTooltip, Visible, TabOrder, TabType, NoUsed, Shortcut, TopFormID
    FROM VS_Tabs WHERE MenuID = @MenuID
END
GO

CREATE PROCEDURE VS_Tabs_CopyTab
    @MenuID nvarchar(50) = NULL,
    @NewMenuID nvarchar(50) = NULL,
    @TabName nvarchar(50) = NULL,
    @NewTabName nvarchar(50) = NULL
AS
BEGIN
    INSERT INTO VS_Tabs (MenuID, TabName, TabCaption, FormID, TabTooltip, Visible, TabOrder, TabType, NoUsed, Shortcut, TopFormID)
    SELECT @NewMenuID, @NewTabName, TabCaption, FormID, TabTooltip, Visible, TabOrder, TabType, NoUsed, Shortcut, TopFormID
    FROM VS_Tabs WHERE MenuID = @MenuID AND TabName = @TabName
END
GO

-- The visible tabs in use of a menu, when its tab group is given to the user or to the user's group.
CREATE PROCEDURE VS_Tabs_GetToUseByMenuID
    @MenuID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @LangID nvarchar(10) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Tabs
    WHERE MenuID = @MenuID AND ISNULL(Visible, 1) <> 0 AND ISNULL(NoUsed, 0) = 0
      AND EXISTS (SELECT UserID FROM VS_TabRights WHERE TabGroup = @MenuID AND (UserID = @UserID OR UserID = @GroupID))
    ORDER BY TabOrder, TabName
END
GO

-- ---------------- VS_Departments (dtVS_Departments) ----------------
CREATE PROCEDURE VS_Departments_GetByID
    @DepartmentID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Departments WHERE DepartmentID = @DepartmentID
END
GO

CREATE PROCEDURE VS_Departments_Get
AS
BEGIN
    SELECT * FROM VS_Departments ORDER BY DepartmentID
END
GO

-- ---------------- VS_Filters (dtVS_Filters) ----------------
CREATE PROCEDURE VS_Filters_Update
    @FormID nvarchar(50) = NULL OUTPUT,
    @GroupID nvarchar(50) = NULL OUTPUT,
    @UserID nvarchar(50) = NULL OUTPUT,
    @TableName nvarchar(100) = NULL,
    @IsPrivate bit = NULL,
    @SqlWhere nvarchar(4000) = NULL
AS
BEGIN
    SET @GroupID = ISNULL(@GroupID, '')
    SET @UserID = ISNULL(@UserID, '')
    IF EXISTS (SELECT FormID FROM VS_Filters WHERE FormID = @FormID AND GroupID = @GroupID AND UserID = @UserID)
        UPDATE VS_Filters SET TableName = @TableName, IsPrivate = ISNULL(@IsPrivate, 0), SqlWhere = @SqlWhere
        WHERE FormID = @FormID AND GroupID = @GroupID AND UserID = @UserID
    ELSE
        INSERT INTO VS_Filters (FormID, TableName, GroupID, UserID, IsPrivate, SqlWhere)
        VALUES (@FormID, @TableName, @GroupID, @UserID, ISNULL(@IsPrivate, 0), @SqlWhere)
END
GO

CREATE PROCEDURE VS_Filters_Remove
    @FormID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Filters WHERE FormID = @FormID AND GroupID = ISNULL(@GroupID, '') AND UserID = ISNULL(@UserID, '')
END
GO

CREATE PROCEDURE VS_Filters_GetByID
    @FormID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Filters WHERE FormID = @FormID AND GroupID = ISNULL(@GroupID, '') AND UserID = ISNULL(@UserID, '')
END
GO

CREATE PROCEDURE VS_Filters_Get
AS
BEGIN
    SELECT * FROM VS_Filters ORDER BY FormID, GroupID, UserID
END
GO

CREATE PROCEDURE VS_Filters_Search
    @FormID nvarchar(50) = NULL,
    @TableName nvarchar(100) = NULL,
    @GroupID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @IsPrivate bit = NULL,
    @SqlWhere nvarchar(4000) = NULL
AS
BEGIN
    SELECT * FROM VS_Filters
    WHERE (@FormID IS NULL OR FormID = @FormID)
      AND (@TableName IS NULL OR TableName = @TableName)
      AND (@GroupID IS NULL OR GroupID = @GroupID)
      AND (@UserID IS NULL OR UserID = @UserID)
      AND (@IsPrivate IS NULL OR ISNULL(IsPrivate, 0) = @IsPrivate)
      AND (@SqlWhere IS NULL OR SqlWhere = @SqlWhere)
    ORDER BY FormID, GroupID, UserID
END
GO

CREATE PROCEDURE VS_Filters_GetByFormID
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Filters WHERE FormID = @FormID ORDER BY GroupID, UserID
END
GO

-- The filters of a form a user may use: the user's own and every filter that is not private.
CREATE PROCEDURE VS_Filters_GetByUserIDAndFormID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Filters
    WHERE FormID = @FormID AND (UserID = @UserID OR ISNULL(IsPrivate, 0) = 0)
    ORDER BY GroupID, UserID
END
GO

-- ---------------- VS_DataSpy (dtVS_DataSpy) ----------------
-- A data-spy view is a row with no ParentID; its condition rows have the view as ParentID. The runtime
-- appends a view's OutputWhere to the list's WHERE when it is not empty, so a view saved without one
-- keeps ''. An empty @DataSpyID makes a new row; its id comes back through @DataSpyID.
CREATE PROCEDURE VS_DataSpy_Update
    @DataSpyID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @ParentID nvarchar(50) = NULL,
    @SpyName nvarchar(4000) = NULL,
    @OutputWhere nvarchar(4000) = NULL,
    @BrackedLeft bit = NULL,
    @BrackedRight bit = NULL,
    @FilterField nvarchar(4000) = NULL,
    @FilterType int = NULL,
    @FilterValue nvarchar(4000) = NULL,
    @FilterOperator nvarchar(4000) = NULL,
    @SpyOrder int = NULL,
    @IsPublic bit = NULL
AS
BEGIN
    IF ISNULL(@DataSpyID, '') = ''
        SET @DataSpyID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT DataSpyID FROM VS_DataSpy WHERE DataSpyID = @DataSpyID)
        UPDATE VS_DataSpy SET FormID = @FormID, UserID = @UserID, ParentID = @ParentID, SpyName = @SpyName,
            OutputWhere = ISNULL(@OutputWhere, ''), BrackedLeft = ISNULL(@BrackedLeft, 0),
            BrackedRight = ISNULL(@BrackedRight, 0), FilterField = @FilterField, FilterType = @FilterType,
            FilterValue = @FilterValue, FilterOperator = @FilterOperator, SpyOrder = @SpyOrder,
            IsPublic = ISNULL(@IsPublic, 0)
        WHERE DataSpyID = @DataSpyID
    ELSE
        INSERT INTO VS_DataSpy (DataSpyID, FormID, UserID, ParentID, SpyName, OutputWhere, BrackedLeft, BrackedRight,
            FilterField, FilterType, FilterValue, FilterOperator, SpyOrder, IsPublic)
        VALUES (@DataSpyID, @FormID, @UserID, @ParentID, @SpyName, ISNULL(@OutputWhere, ''), ISNULL(@BrackedLeft, 0),
            ISNULL(@BrackedRight, 0), @FilterField, @FilterType, @FilterValue, @FilterOperator, @SpyOrder, ISNULL(@IsPublic, 0))
END
GO

CREATE PROCEDURE VS_DataSpy_Remove
    @DataSpyID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_DataSpy WHERE DataSpyID = @DataSpyID
END
GO

CREATE PROCEDURE VS_DataSpy_Get
AS
BEGIN
    SELECT * FROM VS_DataSpy ORDER BY FormID, SpyOrder, SpyName
END
GO

CREATE PROCEDURE VS_DataSpy_Search
    @DataSpyID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @ParentID nvarchar(50) = NULL,
    @SpyName nvarchar(4000) = NULL,
    @OutputWhere nvarchar(4000) = NULL,
    @BrackedLeft bit = NULL,
    @BrackedRight bit = NULL,
    @FilterField nvarchar(4000) = NULL,
    @FilterType int = NULL,
    @FilterValue nvarchar(4000) = NULL,
    @FilterOperator nvarchar(4000) = NULL,
    @SpyOrder int = NULL,
    @IsPublic bit = NULL
AS
BEGIN
    SELECT * FROM VS_DataSpy
    WHERE (@DataSpyID IS NULL OR DataSpyID = @DataSpyID)
      AND (@FormID IS NULL OR FormID = @FormID)
      AND (@UserID IS NULL OR UserID = @UserID)
      AND (@ParentID IS NULL OR ParentID = @ParentID)
      AND (@SpyName IS NULL OR SpyName = @SpyName)
      AND (@OutputWhere IS NULL OR OutputWhere = @OutputWhere)
      AND (@BrackedLeft IS NULL OR ISNULL(BrackedLeft, 0) = @BrackedLeft)
      AND (@BrackedRight IS NULL OR ISNULL(BrackedRight, 0) = @BrackedRight)
      AND (@FilterField IS NULL OR FilterField = @FilterField)
      AND (@FilterType IS NULL OR FilterType = @FilterType)
      AND (@FilterValue IS NULL OR FilterValue = @FilterValue)
      AND (@FilterOperator IS NULL OR FilterOperator = @FilterOperator)
      AND (@SpyOrder IS NULL OR SpyOrder = @SpyOrder)
      AND (@IsPublic IS NULL OR ISNULL(IsPublic, 0) = @IsPublic)
    ORDER BY FormID, SpyOrder, SpyName
END
GO

-- The views of a form a user may pick: the user's own and the public ones.
CREATE PROCEDURE VS_DataSpy_GetByUserIDAndFormID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_DataSpy
    WHERE FormID = @FormID AND ISNULL(ParentID, '') = '' AND (UserID = @UserID OR ISNULL(IsPublic, 0) = 1)
    ORDER BY SpyOrder, SpyName
END
GO

-- The condition rows of a view, for its owner (or of a public view).
CREATE PROCEDURE VS_DataSpy_GetByUserIDAndParentID
    @ParentID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_DataSpy
    WHERE ParentID = @ParentID AND (UserID = @UserID OR ISNULL(IsPublic, 0) = 1)
    ORDER BY SpyOrder, DataSpyID
END
GO

CREATE PROCEDURE VS_DataSpy_RemoveByParentID
    @ParentID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_DataSpy WHERE ParentID = @ParentID
END
GO
