-- Vision data (004), site part: languages and their messages (dtVS_Langs, dtVS_LangMsgs,
-- dtVS_LangMsgsAdmin), site content (dtVS_WebHeaders, dtVS_CustomCSS, dtVS_AdminDoc, dtVS_NoLoginInfo,
-- dtVS_Initialize), access tokens (dtVS_AccessTokens), remote scripts and requests (dtVS_RemoteScript,
-- dtVS_Requests), diagrams (dtPJ_Diagrams, dtPJ_DiagramsItem), reports (dtVS_Reports, dtVS_Reporttables)
-- and imports (dtVS_Imports, dtVS_ImportItems).
-- Tables: the columns the (DataRow) constructors read (FName_ constants). Procedures: the parameters the
-- callers send, each with a default (a caller's null value is not sent at all).
-- Conventions of every <T>_Update: an empty key means a new row, which gets a new id (NEWID) handed back
-- through the key's OUTPUT parameter; an existing key is updated. New rows get CREDATE = GETDATE() where
-- the caller sends none, changed rows UPDDATE = GETDATE().
-- Conventions of every <T>_Search: a string filter given is matched with LIKE (so '%' may be used), a date
-- filter given with =; int and bit arguments are always sent by the callers (0/false when not meant as a
-- filter), so they do not filter.
-- Scope columns ("*" or NULL = any): a row applies when each of its scope columns is "*"/NULL or equals
-- the caller's value; the row with the most specific columns wins.

-- ---------------------------------------------------------------- languages and messages

CREATE TABLE VS_Langs (
    [LangID] nvarchar(50) NOT NULL PRIMARY KEY,
    [LangName] nvarchar(100) NULL
)
GO

-- Translated texts: ObjectType MSG holds the interface messages (ObjectID = the eMsg name, ControlID '',
-- the text in Caption); other object types hold the texts of a form (ObjectID) control (ControlID).
-- PL is the default language, the one translations are made from.
CREATE TABLE VS_LangMsgs (
    [LangID] nvarchar(50) NOT NULL,
    [ObjectID] nvarchar(50) NOT NULL,
    [ControlID] nvarchar(50) NOT NULL DEFAULT '',
    [ObjectType] nvarchar(50) NOT NULL,
    [Caption] nvarchar(4000) NULL,
    [Tooltip] nvarchar(4000) NULL,
    [ValidateErrMessage] nvarchar(4000) NULL,
    [GridColCaption] nvarchar(4000) NULL,
    [CallbackMessage] nvarchar(4000) NULL,
    [ButtonTextNew] nvarchar(100) NULL,
    [ButtonTextDelete] nvarchar(100) NULL,
    [ButtonTextSave] nvarchar(100) NULL,
    [AltSavePrompt] nvarchar(100) NULL,
    [AltRequirePrompt] nvarchar(100) NULL,
    [AltRecCountPrompt] nvarchar(100) NULL,
    PRIMARY KEY (LangID, ObjectID, ControlID, ObjectType)
)
GO

CREATE PROCEDURE VS_Langs_Update
    @LangID nvarchar(50) = NULL OUTPUT,
    @LangName nvarchar(100) = NULL
AS
BEGIN
    IF EXISTS (SELECT LangID FROM VS_Langs WHERE LangID = @LangID)
        UPDATE VS_Langs SET LangName = @LangName WHERE LangID = @LangID
    ELSE
        INSERT INTO VS_Langs (LangID, LangName) VALUES (@LangID, @LangName)
END
GO

CREATE PROCEDURE VS_Langs_Remove
    @LangID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Langs WHERE LangID = @LangID
END
GO

CREATE PROCEDURE VS_Langs_GetByID
    @LangID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Langs WHERE LangID = @LangID
END
GO

CREATE PROCEDURE VS_Langs_Get
AS
BEGIN
    SELECT * FROM VS_Langs ORDER BY LangID
END
GO

CREATE PROCEDURE VS_Langs_Search
    @LangID nvarchar(50) = NULL,
    @LangName nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_Langs
    WHERE (@LangID IS NULL OR LangID LIKE @LangID) AND (@LangName IS NULL OR LangName LIKE @LangName)
    ORDER BY LangID
END
GO

CREATE PROCEDURE VS_LangMsgs_Update
    @ControlID nvarchar(50) = NULL OUTPUT,
    @LangID nvarchar(50) = NULL OUTPUT,
    @ObjectID nvarchar(50) = NULL OUTPUT,
    @ObjectType nvarchar(50) = NULL OUTPUT,
    @Caption nvarchar(4000) = NULL,
    @Tooltip nvarchar(4000) = NULL,
    @ValidateErrMessage nvarchar(4000) = NULL,
    @GridColCaption nvarchar(4000) = NULL,
    @CallbackMessage nvarchar(4000) = NULL,
    @ButtonTextNew nvarchar(100) = NULL,
    @ButtonTextDelete nvarchar(100) = NULL,
    @ButtonTextSave nvarchar(100) = NULL,
    @AltSavePrompt nvarchar(100) = NULL,
    @AltRequirePrompt nvarchar(100) = NULL,
    @AltRecCountPrompt nvarchar(100) = NULL
AS
BEGIN
    SET @ControlID = ISNULL(@ControlID, '')
    IF EXISTS (SELECT LangID FROM VS_LangMsgs
               WHERE LangID = @LangID AND ObjectID = @ObjectID AND ControlID = @ControlID AND ObjectType = @ObjectType)
        UPDATE VS_LangMsgs SET
            Caption = @Caption, Tooltip = @Tooltip, ValidateErrMessage = @ValidateErrMessage,
            GridColCaption = @GridColCaption, CallbackMessage = @CallbackMessage, ButtonTextNew = @ButtonTextNew,
            ButtonTextDelete = @ButtonTextDelete, ButtonTextSave = @ButtonTextSave, AltSavePrompt = @AltSavePrompt,
            AltRequirePrompt = @AltRequirePrompt, AltRecCountPrompt = @AltRecCountPrompt
        WHERE LangID = @LangID AND ObjectID = @ObjectID AND ControlID = @ControlID AND ObjectType = @ObjectType
    ELSE
        INSERT INTO VS_LangMsgs (LangID, ObjectID, ControlID, ObjectType, Caption, Tooltip, ValidateErrMessage,
            GridColCaption, CallbackMessage, ButtonTextNew, ButtonTextDelete, ButtonTextSave, AltSavePrompt,
            AltRequirePrompt, AltRecCountPrompt)
        VALUES (@LangID, @ObjectID, @ControlID, @ObjectType, @Caption, @Tooltip, @ValidateErrMessage,
            @GridColCaption, @CallbackMessage, @ButtonTextNew, @ButtonTextDelete, @ButtonTextSave, @AltSavePrompt,
            @AltRequirePrompt, @AltRecCountPrompt)
END
GO

CREATE PROCEDURE VS_LangMsgs_Remove
    @ControlID nvarchar(50) = NULL,
    @LangID nvarchar(50) = NULL,
    @ObjectID nvarchar(50) = NULL,
    @ObjectType nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_LangMsgs
    WHERE LangID = @LangID AND ObjectID = @ObjectID AND ControlID = ISNULL(@ControlID, '') AND ObjectType = @ObjectType
END
GO

CREATE PROCEDURE VS_LangMsgs_GetByID
    @ControlID nvarchar(50) = NULL,
    @LangID nvarchar(50) = NULL,
    @ObjectID nvarchar(50) = NULL,
    @ObjectType nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_LangMsgs
    WHERE LangID = @LangID AND ObjectID = @ObjectID AND ControlID = ISNULL(@ControlID, '') AND ObjectType = @ObjectType
END
GO

CREATE PROCEDURE VS_LangMsgs_Get
AS
BEGIN
    SELECT * FROM VS_LangMsgs ORDER BY LangID, ObjectType, ObjectID, ControlID
END
GO

CREATE PROCEDURE VS_LangMsgs_Search
    @LangID nvarchar(50) = NULL,
    @ObjectID nvarchar(50) = NULL,
    @ControlID nvarchar(50) = NULL,
    @ObjectType nvarchar(50) = NULL,
    @Caption nvarchar(4000) = NULL,
    @Tooltip nvarchar(4000) = NULL,
    @ValidateErrMessage nvarchar(4000) = NULL,
    @GridColCaption nvarchar(4000) = NULL,
    @CallbackMessage nvarchar(4000) = NULL,
    @ButtonTextNew nvarchar(100) = NULL,
    @ButtonTextDelete nvarchar(100) = NULL,
    @ButtonTextSave nvarchar(100) = NULL,
    @AltSavePrompt nvarchar(100) = NULL,
    @AltRequirePrompt nvarchar(100) = NULL,
    @AltRecCountPrompt nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_LangMsgs
    WHERE (@LangID IS NULL OR LangID LIKE @LangID) AND (@ObjectID IS NULL OR ObjectID LIKE @ObjectID)
      AND (@ControlID IS NULL OR ControlID LIKE @ControlID) AND (@ObjectType IS NULL OR ObjectType LIKE @ObjectType)
      AND (@Caption IS NULL OR Caption LIKE @Caption) AND (@Tooltip IS NULL OR Tooltip LIKE @Tooltip)
      AND (@ValidateErrMessage IS NULL OR ValidateErrMessage LIKE @ValidateErrMessage)
      AND (@GridColCaption IS NULL OR GridColCaption LIKE @GridColCaption)
      AND (@CallbackMessage IS NULL OR CallbackMessage LIKE @CallbackMessage)
      AND (@ButtonTextNew IS NULL OR ButtonTextNew LIKE @ButtonTextNew)
      AND (@ButtonTextDelete IS NULL OR ButtonTextDelete LIKE @ButtonTextDelete)
      AND (@ButtonTextSave IS NULL OR ButtonTextSave LIKE @ButtonTextSave)
      AND (@AltSavePrompt IS NULL OR AltSavePrompt LIKE @AltSavePrompt)
      AND (@AltRequirePrompt IS NULL OR AltRequirePrompt LIKE @AltRequirePrompt)
      AND (@AltRecCountPrompt IS NULL OR AltRecCountPrompt LIKE @AltRecCountPrompt)
    ORDER BY LangID, ObjectType, ObjectID, ControlID
END
GO

CREATE PROCEDURE VS_LangMsgs_GetByObjectType
    @LangID nvarchar(50) = NULL,
    @ObjectType nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_LangMsgs WHERE LangID = @LangID AND ObjectType = @ObjectType ORDER BY ObjectID, ControlID
END
GO

-- The text of message @ObjectID (an eMsg name) in language @LangID, through @Message; without a stored
-- text @Message keeps the caller's value ('').
CREATE PROCEDURE VS_LangMsgs_GetCustomMsg
    @LangID nvarchar(50) = NULL,
    @ObjectID nvarchar(50) = NULL,
    @ObjectType nvarchar(50) = NULL,
    @Message nvarchar(4000) = NULL OUTPUT
AS
BEGIN
    SELECT TOP 1 @Message = Caption FROM VS_LangMsgs
    WHERE LangID = @LangID AND ObjectID = @ObjectID AND ObjectType = @ObjectType AND Caption IS NOT NULL
    ORDER BY ControlID
END
GO

CREATE PROCEDURE VS_LangMsgs_GetObjectTypes
AS
BEGIN
    SELECT DISTINCT ObjectType FROM VS_LangMsgs ORDER BY ObjectType
END
GO

CREATE PROCEDURE VS_LangMsgs_RemoveByLangID
    @LangID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_LangMsgs WHERE LangID = @LangID
END
GO

-- 1 when language @LangID has a text for every text of the default language (PL), else 0.
CREATE PROCEDURE VS_LangMsgs_CheckDefTrans
    @LangID nvarchar(50) = NULL
AS
BEGIN
    SELECT CASE WHEN EXISTS (
        SELECT p.ObjectID FROM VS_LangMsgs p
        WHERE p.LangID = 'PL' AND NOT EXISTS (
            SELECT t.ObjectID FROM VS_LangMsgs t
            WHERE t.LangID = @LangID AND t.ObjectID = p.ObjectID AND t.ControlID = p.ControlID AND t.ObjectType = p.ObjectType))
        THEN 0 ELSE 1 END AS Complete
END
GO

-- The record to translate: the language's own one, or else the default language's (PL) texts under
-- @LangID, as the starting point of the translation.
CREATE PROCEDURE VS_LangMsgs_GetByIDToTrans
    @ControlID nvarchar(50) = NULL,
    @LangID nvarchar(50) = NULL,
    @ObjectID nvarchar(50) = NULL,
    @ObjectType nvarchar(50) = NULL
AS
BEGIN
    SET @ControlID = ISNULL(@ControlID, '')
    IF EXISTS (SELECT LangID FROM VS_LangMsgs
               WHERE LangID = @LangID AND ObjectID = @ObjectID AND ControlID = @ControlID AND ObjectType = @ObjectType)
        SELECT * FROM VS_LangMsgs
        WHERE LangID = @LangID AND ObjectID = @ObjectID AND ControlID = @ControlID AND ObjectType = @ObjectType
    ELSE
        SELECT @LangID AS LangID, ObjectID, ControlID, ObjectType, Caption, Tooltip, ValidateErrMessage, GridColCaption,
            CallbackMessage, ButtonTextNew, ButtonTextDelete, ButtonTextSave, AltSavePrompt, AltRequirePrompt, AltRecCountPrompt
        FROM VS_LangMsgs
        WHERE LangID = 'PL' AND ObjectID = @ObjectID AND ControlID = @ControlID AND ObjectType = @ObjectType
END
GO

-- ---------------------------------------------------------------- site content

-- The head of a site's pages per scope (see the scope columns at the top).
CREATE TABLE VS_WebHeaders (
    [ID] nvarchar(50) NOT NULL PRIMARY KEY,
    [IsEnabled] bit NULL,
    [Web] nvarchar(200) NULL,
    [DepartmentID] nvarchar(50) NULL,
    [AppCode] nvarchar(50) NULL,
    [SectionID] nvarchar(50) NULL,
    [UserID] nvarchar(50) NULL,
    [GroupID] nvarchar(50) NULL,
    [Title] nvarchar(1000) NULL,
    [MetaTags] nvarchar(max) NULL,
    [FavonIco] nvarchar(1000) NULL,
    [SchemaID] nvarchar(50) NULL,
    [HeaderText] nvarchar(max) NULL,
    [BootstrapTheme] nvarchar(100) NULL,
    [BootstrapHeaderTextXS] nvarchar(max) NULL,
    [BootstrapHeaderTextSM] nvarchar(max) NULL,
    [BootstrapHeaderTextMD] nvarchar(max) NULL,
    [BootstrapHeaderTextLG] nvarchar(max) NULL
)
GO

CREATE PROCEDURE VS_WebHeaders_Update
    @ID nvarchar(50) = NULL OUTPUT,
    @IsEnabled bit = NULL,
    @Web nvarchar(200) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @AppCode nvarchar(50) = NULL,
    @SectionID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @Title nvarchar(1000) = NULL,
    @MetaTags nvarchar(max) = NULL,
    @FavonIco nvarchar(1000) = NULL,
    @SchemaID nvarchar(50) = NULL,
    @HeaderText nvarchar(max) = NULL
AS
BEGIN
    IF ISNULL(@ID, '') = ''
        SET @ID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT ID FROM VS_WebHeaders WHERE ID = @ID)
        UPDATE VS_WebHeaders SET
            IsEnabled = ISNULL(@IsEnabled, 0), Web = @Web, DepartmentID = @DepartmentID, AppCode = @AppCode,
            SectionID = @SectionID, UserID = @UserID, GroupID = @GroupID, Title = @Title, MetaTags = @MetaTags,
            FavonIco = @FavonIco, SchemaID = @SchemaID, HeaderText = @HeaderText
        WHERE ID = @ID
    ELSE
        INSERT INTO VS_WebHeaders (ID, IsEnabled, Web, DepartmentID, AppCode, SectionID, UserID, GroupID, Title,
            MetaTags, FavonIco, SchemaID, HeaderText)
        VALUES (@ID, ISNULL(@IsEnabled, 0), @Web, @DepartmentID, @AppCode, @SectionID, @UserID, @GroupID, @Title,
            @MetaTags, @FavonIco, @SchemaID, @HeaderText)
END
GO

CREATE PROCEDURE VS_WebHeaders_Remove
    @ID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_WebHeaders WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_WebHeaders_GetByID
    @ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_WebHeaders WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_WebHeaders_Get
AS
BEGIN
    SELECT * FROM VS_WebHeaders ORDER BY Web, AppCode, ID
END
GO

-- The enabled header that applies to the caller's scope, the most specific one first.
CREATE PROCEDURE VS_WebHeaders_GetCustom
    @Web nvarchar(200) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @AppCode nvarchar(50) = NULL,
    @SectionID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 1 * FROM VS_WebHeaders h
    WHERE ISNULL(h.IsEnabled, 0) = 1
      AND (ISNULL(h.Web, '*') = '*' OR h.Web = @Web)
      AND (ISNULL(h.DepartmentID, '*') = '*' OR h.DepartmentID = @DepartmentID)
      AND (ISNULL(h.AppCode, '*') = '*' OR h.AppCode = @AppCode)
      AND (ISNULL(h.SectionID, '*') = '*' OR h.SectionID = @SectionID)
      AND (ISNULL(h.UserID, '*') = '*' OR h.UserID = @UserID)
      AND (ISNULL(h.GroupID, '*') = '*' OR h.GroupID = @GroupID)
    ORDER BY (CASE WHEN ISNULL(h.Web, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(h.DepartmentID, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(h.AppCode, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(h.SectionID, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(h.UserID, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(h.GroupID, '*') = '*' THEN 0 ELSE 1 END) DESC,
        h.ID
END
GO

-- Custom styles: one CSS property (CascadingStyleName: pValue) of a class.
CREATE TABLE VS_CustomCSS (
    [CustomCSSID] nvarchar(50) NOT NULL PRIMARY KEY,
    [Class] nvarchar(200) NULL,
    [CascadingStyleName] nvarchar(200) NULL,
    [pValue] nvarchar(1000) NULL,
    [CREDATE] datetime NULL,
    [CREUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL
)
GO

CREATE PROCEDURE VS_CustomCSS_Update
    @CustomCSSID nvarchar(50) = NULL OUTPUT,
    @Class nvarchar(200) = NULL,
    @CascadingStyleName nvarchar(200) = NULL,
    @pValue nvarchar(1000) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL
AS
BEGIN
    IF ISNULL(@CustomCSSID, '') = ''
        SET @CustomCSSID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT CustomCSSID FROM VS_CustomCSS WHERE CustomCSSID = @CustomCSSID)
        UPDATE VS_CustomCSS SET
            Class = @Class, CascadingStyleName = @CascadingStyleName, pValue = @pValue,
            CREDATE = ISNULL(@CREDATE, CREDATE), CREUSER = ISNULL(@CREUSER, CREUSER),
            UPDDATE = ISNULL(@UPDDATE, GETDATE()), UPDUSER = @UPDUSER
        WHERE CustomCSSID = @CustomCSSID
    ELSE
        INSERT INTO VS_CustomCSS (CustomCSSID, Class, CascadingStyleName, pValue, CREDATE, CREUSER, UPDDATE, UPDUSER)
        VALUES (@CustomCSSID, @Class, @CascadingStyleName, @pValue, ISNULL(@CREDATE, GETDATE()), @CREUSER, @UPDDATE, @UPDUSER)
END
GO

CREATE PROCEDURE VS_CustomCSS_Remove
    @CustomCSSID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_CustomCSS WHERE CustomCSSID = @CustomCSSID
END
GO

CREATE PROCEDURE VS_CustomCSS_GetByID
    @CustomCSSID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_CustomCSS WHERE CustomCSSID = @CustomCSSID
END
GO

CREATE PROCEDURE VS_CustomCSS_Get
AS
BEGIN
    SELECT * FROM VS_CustomCSS ORDER BY Class, CascadingStyleName
END
GO

CREATE PROCEDURE VS_CustomCSS_Search
    @CustomCSSID nvarchar(50) = NULL,
    @Class nvarchar(200) = NULL,
    @CascadingStyleName nvarchar(200) = NULL,
    @pValue nvarchar(1000) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_CustomCSS
    WHERE (@CustomCSSID IS NULL OR CustomCSSID LIKE @CustomCSSID) AND (@Class IS NULL OR Class LIKE @Class)
      AND (@CascadingStyleName IS NULL OR CascadingStyleName LIKE @CascadingStyleName)
      AND (@pValue IS NULL OR pValue LIKE @pValue) AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
      AND (@CREUSER IS NULL OR CREUSER LIKE @CREUSER) AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
      AND (@UPDUSER IS NULL OR UPDUSER LIKE @UPDUSER)
    ORDER BY Class, CascadingStyleName
END
GO

-- The styles of the classes a form's fields use (VS_FormFields.CustomClassName).
CREATE PROCEDURE VS_CustomCSS_GetClassByFormID
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT c.* FROM VS_CustomCSS c
    WHERE c.Class IN (SELECT f.CustomClassName FROM VS_FormFields f WHERE f.FormID = @FormID)
    ORDER BY c.Class, c.CascadingStyleName
END
GO

-- Help texts of the controls of a page (PageID, ControlID); the page's own entry has no ControlID.
CREATE TABLE VS_AdminDoc (
    [AdminDocID] nvarchar(50) NOT NULL PRIMARY KEY,
    [PageID] nvarchar(200) NULL,
    [ControlID] nvarchar(200) NULL,
    [ControlClientID] nvarchar(200) NULL,
    [Text] nvarchar(1000) NULL,
    [Tooltip] nvarchar(4000) NULL,
    [DescriptionPL] nvarchar(max) NULL,
    [DescriptionEN] nvarchar(max) NULL,
    [OrderBy] int NULL,
    [Version] nvarchar(50) NULL,
    [IsEnabled] bit NULL,
    [Date] datetime NULL,
    [Remarks] nvarchar(4000) NULL,
    [FileID] nvarchar(50) NULL
)
GO

CREATE PROCEDURE VS_AdminDoc_Update
    @AdminDocID nvarchar(50) = NULL OUTPUT,
    @PageID nvarchar(200) = NULL,
    @ControlID nvarchar(200) = NULL,
    @ControlClientID nvarchar(200) = NULL,
    @Text nvarchar(1000) = NULL,
    @Tooltip nvarchar(4000) = NULL,
    @DescriptionPL nvarchar(max) = NULL,
    @DescriptionEN nvarchar(max) = NULL,
    @OrderBy int = NULL,
    @Version nvarchar(50) = NULL,
    @IsEnabled bit = NULL,
    @Date datetime = NULL,
    @Remarks nvarchar(4000) = NULL,
    @FileID nvarchar(50) = NULL
AS
BEGIN
    IF ISNULL(@AdminDocID, '') = ''
        SET @AdminDocID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT AdminDocID FROM VS_AdminDoc WHERE AdminDocID = @AdminDocID)
        UPDATE VS_AdminDoc SET
            PageID = @PageID, ControlID = @ControlID, ControlClientID = @ControlClientID, [Text] = @Text,
            Tooltip = @Tooltip, DescriptionPL = @DescriptionPL, DescriptionEN = @DescriptionEN,
            OrderBy = ISNULL(@OrderBy, 0), [Version] = @Version, IsEnabled = ISNULL(@IsEnabled, 0),
            [Date] = ISNULL(@Date, GETDATE()), Remarks = @Remarks, FileID = @FileID
        WHERE AdminDocID = @AdminDocID
    ELSE
        INSERT INTO VS_AdminDoc (AdminDocID, PageID, ControlID, ControlClientID, [Text], Tooltip, DescriptionPL,
            DescriptionEN, OrderBy, [Version], IsEnabled, [Date], Remarks, FileID)
        VALUES (@AdminDocID, @PageID, @ControlID, @ControlClientID, @Text, @Tooltip, @DescriptionPL,
            @DescriptionEN, ISNULL(@OrderBy, 0), @Version, ISNULL(@IsEnabled, 0), ISNULL(@Date, GETDATE()), @Remarks, @FileID)
END
GO

CREATE PROCEDURE VS_AdminDoc_Remove
    @AdminDocID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_AdminDoc WHERE AdminDocID = @AdminDocID
END
GO

CREATE PROCEDURE VS_AdminDoc_GetByID
    @AdminDocID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_AdminDoc WHERE AdminDocID = @AdminDocID
END
GO

CREATE PROCEDURE VS_AdminDoc_Get
AS
BEGIN
    SELECT * FROM VS_AdminDoc ORDER BY PageID, OrderBy, ControlID
END
GO

CREATE PROCEDURE VS_AdminDoc_Search
    @AdminDocID nvarchar(50) = NULL,
    @PageID nvarchar(200) = NULL,
    @ControlID nvarchar(200) = NULL,
    @ControlClientID nvarchar(200) = NULL,
    @Text nvarchar(1000) = NULL,
    @Tooltip nvarchar(4000) = NULL,
    @DescriptionPL nvarchar(max) = NULL,
    @DescriptionEN nvarchar(max) = NULL,
    @OrderBy int = NULL,
    @Version nvarchar(50) = NULL,
    @IsEnabled bit = NULL,
    @Date datetime = NULL,
    @Remarks nvarchar(4000) = NULL,
    @FileID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_AdminDoc
    WHERE (@AdminDocID IS NULL OR AdminDocID LIKE @AdminDocID) AND (@PageID IS NULL OR PageID LIKE @PageID)
      AND (@ControlID IS NULL OR ControlID LIKE @ControlID) AND (@ControlClientID IS NULL OR ControlClientID LIKE @ControlClientID)
      AND (@Text IS NULL OR [Text] LIKE @Text) AND (@Tooltip IS NULL OR Tooltip LIKE @Tooltip)
      AND (@DescriptionPL IS NULL OR DescriptionPL LIKE @DescriptionPL) AND (@DescriptionEN IS NULL OR DescriptionEN LIKE @DescriptionEN)
      AND (@Version IS NULL OR [Version] LIKE @Version) AND (@Date IS NULL OR [Date] = @Date)
      AND (@Remarks IS NULL OR Remarks LIKE @Remarks) AND (@FileID IS NULL OR FileID LIKE @FileID)
    ORDER BY PageID, OrderBy, ControlID
END
GO

-- Label and tooltip of a page's control as the page reports them: the control's entry is updated, or
-- added (enabled) when the page has none for it yet.
CREATE PROCEDURE VS_AdminDoc_Update2
    @PageID nvarchar(200) = NULL,
    @ControlID nvarchar(200) = NULL,
    @ControlClientID nvarchar(200) = NULL,
    @Text nvarchar(1000) = NULL,
    @Tooltip nvarchar(4000) = NULL,
    @Version nvarchar(50) = NULL,
    @Date datetime = NULL
AS
BEGIN
    IF EXISTS (SELECT AdminDocID FROM VS_AdminDoc WHERE PageID = @PageID AND ControlID = @ControlID)
        UPDATE VS_AdminDoc SET
            ControlClientID = @ControlClientID, [Text] = @Text, Tooltip = @Tooltip, [Version] = @Version,
            [Date] = ISNULL(@Date, GETDATE())
        WHERE PageID = @PageID AND ControlID = @ControlID
    ELSE
        INSERT INTO VS_AdminDoc (AdminDocID, PageID, ControlID, ControlClientID, [Text], Tooltip, OrderBy, [Version], IsEnabled, [Date])
        VALUES (CAST(NEWID() AS nvarchar(50)), @PageID, @ControlID, @ControlClientID, @Text, @Tooltip,
            (SELECT COUNT(*) FROM VS_AdminDoc WHERE PageID = @PageID), @Version, 1, ISNULL(@Date, GETDATE()))
END
GO

CREATE PROCEDURE VS_AdminDoc_UpdateText
    @PageID nvarchar(200) = NULL,
    @ControlID nvarchar(200) = NULL,
    @Text nvarchar(1000) = NULL
AS
BEGIN
    UPDATE VS_AdminDoc SET [Text] = @Text WHERE PageID = @PageID AND ControlID = @ControlID
END
GO

-- The page's own entry (no ControlID), or else its first control's.
CREATE PROCEDURE VS_AdminDoc_GetPageByID
    @PageID nvarchar(200) = NULL
AS
BEGIN
    SELECT TOP 1 * FROM VS_AdminDoc WHERE PageID = @PageID
    ORDER BY CASE WHEN ISNULL(ControlID, '') = '' THEN 0 ELSE 1 END, OrderBy, ControlID
END
GO

-- The page shown to visitors who are not logged in, per site (WWW) and application (appCode).
CREATE TABLE VS_NoLoginInfo (
    [ID] nvarchar(50) NOT NULL PRIMARY KEY,
    [appCode] nvarchar(50) NULL,
    [WWW] nvarchar(200) NULL,
    [htmlBody] nvarchar(max) NULL,
    [htmlBodyTest] nvarchar(max) NULL,
    [Title] nvarchar(1000) NULL,
    [CREDATE] datetime NULL,
    [CREUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL
)
GO

-- The page that applies to the site and application (the most specific one), the newest first.
CREATE PROCEDURE VS_NoLoginInfo_GetCurrent
    @WWW nvarchar(200) = NULL,
    @AppCode nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 1 * FROM VS_NoLoginInfo
    WHERE (ISNULL(WWW, '*') = '*' OR WWW = @WWW) AND (ISNULL(appCode, '*') = '*' OR appCode = @AppCode)
    ORDER BY (CASE WHEN ISNULL(WWW, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(appCode, '*') = '*' THEN 0 ELSE 1 END) DESC,
        ISNULL(UPDDATE, CREDATE) DESC, ID
END
GO

-- Start settings per scope (see the scope columns at the top): Type START gives the start form
-- (StartFormID), NEWS the news to show, INFO a notice (its text in Notifity). A row applies while
-- IsActive and within StartDate..EndDate (NULL = open); Ordered breaks ties between equally specific rows.
CREATE TABLE VS_Initialize (
    [ID] nvarchar(50) NOT NULL PRIMARY KEY,
    [AppCode] nvarchar(50) NULL,
    [WWW] nvarchar(200) NULL,
    [UserID] nvarchar(50) NULL,
    [GroupID] nvarchar(50) NULL,
    [DepartmentID] nvarchar(50) NULL,
    [SectionID] nvarchar(50) NULL,
    [Type] nvarchar(50) NULL,
    [IsActive] bit NULL,
    [Ordered] int NULL,
    [StartFormID] nvarchar(50) NULL,
    [rID] nvarchar(50) NULL,
    [rUserID] nvarchar(50) NULL,
    [rDepartmentID] nvarchar(50) NULL,
    [rSectionID] nvarchar(50) NULL,
    [StartDate] datetime NULL,
    [EndDate] datetime NULL,
    [Notifity] nvarchar(max) NULL
)
GO

CREATE PROCEDURE VS_Initialize_GetActive
    @AppCode nvarchar(50) = NULL,
    @WWW nvarchar(200) = NULL,
    @UserID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @SectionID nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 1 * FROM VS_Initialize i
    WHERE i.[Type] = 'START' AND ISNULL(i.IsActive, 0) = 1
      AND (i.StartDate IS NULL OR i.StartDate <= GETDATE()) AND (i.EndDate IS NULL OR i.EndDate > GETDATE())
      AND (ISNULL(i.AppCode, '*') = '*' OR i.AppCode = @AppCode) AND (ISNULL(i.WWW, '*') = '*' OR i.WWW = @WWW)
      AND (ISNULL(i.UserID, '*') = '*' OR i.UserID = @UserID) AND (ISNULL(i.GroupID, '*') = '*' OR i.GroupID = @GroupID)
      AND (ISNULL(i.DepartmentID, '*') = '*' OR i.DepartmentID = @DepartmentID)
      AND (ISNULL(i.SectionID, '*') = '*' OR i.SectionID = @SectionID)
    ORDER BY (CASE WHEN ISNULL(i.AppCode, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.WWW, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(i.UserID, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.GroupID, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(i.DepartmentID, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.SectionID, '*') = '*' THEN 0 ELSE 1 END) DESC,
        ISNULL(i.Ordered, 0), i.ID
END
GO

CREATE PROCEDURE VS_Initialize_GetActiveNews
    @AppCode nvarchar(50) = NULL,
    @WWW nvarchar(200) = NULL,
    @UserID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @SectionID nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 1 * FROM VS_Initialize i
    WHERE i.[Type] = 'NEWS' AND ISNULL(i.IsActive, 0) = 1
      AND (i.StartDate IS NULL OR i.StartDate <= GETDATE()) AND (i.EndDate IS NULL OR i.EndDate > GETDATE())
      AND (ISNULL(i.AppCode, '*') = '*' OR i.AppCode = @AppCode) AND (ISNULL(i.WWW, '*') = '*' OR i.WWW = @WWW)
      AND (ISNULL(i.UserID, '*') = '*' OR i.UserID = @UserID) AND (ISNULL(i.GroupID, '*') = '*' OR i.GroupID = @GroupID)
      AND (ISNULL(i.DepartmentID, '*') = '*' OR i.DepartmentID = @DepartmentID)
      AND (ISNULL(i.SectionID, '*') = '*' OR i.SectionID = @SectionID)
    ORDER BY (CASE WHEN ISNULL(i.AppCode, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.WWW, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(i.UserID, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.GroupID, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(i.DepartmentID, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.SectionID, '*') = '*' THEN 0 ELSE 1 END) DESC,
        ISNULL(i.Ordered, 0), i.ID
END
GO

-- The text of the notice (INFO) that applies, through @Notifity; without one @Notifity keeps the
-- caller's value ('').
CREATE PROCEDURE VS_Initialize_GetActiveNotifityInfo
    @AppCode nvarchar(50) = NULL,
    @WWW nvarchar(200) = NULL,
    @UserID nvarchar(50) = NULL,
    @GroupID nvarchar(50) = NULL,
    @DepartmentID nvarchar(50) = NULL,
    @SectionID nvarchar(50) = NULL,
    @Notifity nvarchar(max) = NULL OUTPUT
AS
BEGIN
    SELECT TOP 1 @Notifity = ISNULL(i.Notifity, '') FROM VS_Initialize i
    WHERE i.[Type] = 'INFO' AND ISNULL(i.IsActive, 0) = 1
      AND (i.StartDate IS NULL OR i.StartDate <= GETDATE()) AND (i.EndDate IS NULL OR i.EndDate > GETDATE())
      AND (ISNULL(i.AppCode, '*') = '*' OR i.AppCode = @AppCode) AND (ISNULL(i.WWW, '*') = '*' OR i.WWW = @WWW)
      AND (ISNULL(i.UserID, '*') = '*' OR i.UserID = @UserID) AND (ISNULL(i.GroupID, '*') = '*' OR i.GroupID = @GroupID)
      AND (ISNULL(i.DepartmentID, '*') = '*' OR i.DepartmentID = @DepartmentID)
      AND (ISNULL(i.SectionID, '*') = '*' OR i.SectionID = @SectionID)
    ORDER BY (CASE WHEN ISNULL(i.AppCode, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.WWW, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(i.UserID, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.GroupID, '*') = '*' THEN 0 ELSE 1 END)
        + (CASE WHEN ISNULL(i.DepartmentID, '*') = '*' THEN 0 ELSE 1 END) + (CASE WHEN ISNULL(i.SectionID, '*') = '*' THEN 0 ELSE 1 END) DESC,
        ISNULL(i.Ordered, 0), i.ID
END
GO

-- ---------------------------------------------------------------- access tokens

-- Login, password and link tokens for a record (TableName + PrimaryKeyID); a token is valid until its
-- ExpirationDate (NULL = no expiry).
CREATE TABLE VS_AccessTokens (
    [ID] nvarchar(50) NOT NULL PRIMARY KEY,
    [Email] nvarchar(200) NULL,
    [Login] nvarchar(50) NULL,
    [Password] nvarchar(200) NULL,
    [UserName] nvarchar(200) NULL,
    [Link] nvarchar(1000) NULL,
    [GroupID] nvarchar(50) NULL,
    [ExpirationDate] datetime NULL,
    [Logged] bit NULL,
    [LastLoggedDate] datetime NULL,
    [TableName] nvarchar(100) NULL,
    [PrimaryKeyID] nvarchar(50) NULL,
    [AutorizeType] nvarchar(50) NULL,
    [CustomerID] nvarchar(50) NULL
)
GO

CREATE PROCEDURE VS_AccessTokens_Update
    @ID nvarchar(50) = NULL OUTPUT,
    @Email nvarchar(200) = NULL,
    @Login nvarchar(50) = NULL,
    @Password nvarchar(200) = NULL,
    @UserName nvarchar(200) = NULL,
    @Link nvarchar(1000) = NULL,
    @GroupID nvarchar(50) = NULL,
    @ExpirationDate datetime = NULL,
    @Logged bit = NULL,
    @LastLoggedDate datetime = NULL,
    @TableName nvarchar(100) = NULL,
    @PrimaryKeyID nvarchar(50) = NULL,
    @AutorizeType nvarchar(50) = NULL,
    @CustomerID nvarchar(50) = NULL
AS
BEGIN
    IF ISNULL(@ID, '') = ''
        SET @ID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT ID FROM VS_AccessTokens WHERE ID = @ID)
        UPDATE VS_AccessTokens SET
            Email = @Email, [Login] = @Login, [Password] = @Password, UserName = @UserName, Link = @Link,
            GroupID = @GroupID, ExpirationDate = @ExpirationDate, Logged = ISNULL(@Logged, 0),
            LastLoggedDate = @LastLoggedDate, TableName = @TableName, PrimaryKeyID = @PrimaryKeyID,
            AutorizeType = @AutorizeType, CustomerID = @CustomerID
        WHERE ID = @ID
    ELSE
        INSERT INTO VS_AccessTokens (ID, Email, [Login], [Password], UserName, Link, GroupID, ExpirationDate, Logged,
            LastLoggedDate, TableName, PrimaryKeyID, AutorizeType, CustomerID)
        VALUES (@ID, @Email, @Login, @Password, @UserName, @Link, @GroupID, @ExpirationDate, ISNULL(@Logged, 0),
            @LastLoggedDate, @TableName, @PrimaryKeyID, @AutorizeType, @CustomerID)
END
GO

CREATE PROCEDURE VS_AccessTokens_Remove
    @ID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_AccessTokens WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_AccessTokens_GetByID
    @ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_AccessTokens WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_AccessTokens_Get
AS
BEGIN
    SELECT * FROM VS_AccessTokens ORDER BY ExpirationDate, ID
END
GO

CREATE PROCEDURE VS_AccessTokens_Search
    @ID nvarchar(50) = NULL,
    @Email nvarchar(200) = NULL,
    @Login nvarchar(50) = NULL,
    @Password nvarchar(200) = NULL,
    @UserName nvarchar(200) = NULL,
    @Link nvarchar(1000) = NULL,
    @GroupID nvarchar(50) = NULL,
    @ExpirationDate datetime = NULL,
    @Logged bit = NULL,
    @LastLoggedDate datetime = NULL,
    @TableName nvarchar(100) = NULL,
    @PrimaryKeyID nvarchar(50) = NULL,
    @AutorizeType nvarchar(50) = NULL,
    @CustomerID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_AccessTokens
    WHERE (@ID IS NULL OR ID LIKE @ID) AND (@Email IS NULL OR Email LIKE @Email) AND (@Login IS NULL OR [Login] LIKE @Login)
      AND (@Password IS NULL OR [Password] LIKE @Password) AND (@UserName IS NULL OR UserName LIKE @UserName)
      AND (@Link IS NULL OR Link LIKE @Link) AND (@GroupID IS NULL OR GroupID LIKE @GroupID)
      AND (@ExpirationDate IS NULL OR ExpirationDate = @ExpirationDate) AND (@LastLoggedDate IS NULL OR LastLoggedDate = @LastLoggedDate)
      AND (@TableName IS NULL OR TableName LIKE @TableName) AND (@PrimaryKeyID IS NULL OR PrimaryKeyID LIKE @PrimaryKeyID)
      AND (@AutorizeType IS NULL OR AutorizeType LIKE @AutorizeType) AND (@CustomerID IS NULL OR CustomerID LIKE @CustomerID)
    ORDER BY ExpirationDate, ID
END
GO

-- Whether the password of token @ID may be sent: only while the token is valid (@Sended = 1, @UserID =
-- the token's login); an unknown or expired token gives @Sended = 0 and no @UserID. @AppCode is the
-- caller's application; tokens are not bound to one.
CREATE PROCEDURE VS_AccessTokens_SendPass
    @UserID nvarchar(50) = NULL OUTPUT,
    @ID nvarchar(50) = NULL,
    @AppCode nvarchar(50) = NULL,
    @Sended bit = NULL OUTPUT
AS
BEGIN
    SET @UserID = NULL
    SET @Sended = 0
    IF EXISTS (SELECT ID FROM VS_AccessTokens WHERE ID = @ID AND (ExpirationDate IS NULL OR ExpirationDate > GETDATE()))
    BEGIN
        SELECT @UserID = [Login] FROM VS_AccessTokens WHERE ID = @ID
        SET @Sended = 1
    END
END
GO

-- ---------------------------------------------------------------- remote scripts and requests

-- Scripts run on a remote call, found by Code; only active ones (IsActive) are run.
CREATE TABLE VS_RemoteScript (
    [ID] nvarchar(50) NOT NULL PRIMARY KEY,
    [Code] nvarchar(100) NULL,
    [ScriptCode] nvarchar(100) NULL,
    [ScriptBody] nvarchar(max) NULL,
    [CREDATE] datetime NULL,
    [CREUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL,
    [RSTATUS] int NULL,
    [IsActive] bit NULL,
    [type] nvarchar(50) NULL,
    [MultiRowInput] bit NULL,
    [MultiRowOutput] bit NULL,
    [Namespace] nvarchar(200) NULL,
    [Description] nvarchar(4000) NULL,
    [SkipInHistory] bit NULL,
    [SkipInWebDataLog] bit NULL
)
GO

CREATE PROCEDURE VS_RemoteScript_Update
    @ID nvarchar(50) = NULL OUTPUT,
    @Code nvarchar(100) = NULL,
    @ScriptCode nvarchar(100) = NULL,
    @ScriptBody nvarchar(max) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @RSTATUS int = NULL,
    @IsActive bit = NULL,
    @type nvarchar(50) = NULL,
    @MultiRowInput bit = NULL,
    @MultiRowOutput bit = NULL,
    @Namespace nvarchar(200) = NULL,
    @Description nvarchar(4000) = NULL,
    @SkipInHistory bit = NULL,
    @SkipInWebDataLog bit = NULL
AS
BEGIN
    IF ISNULL(@ID, '') = ''
        SET @ID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT ID FROM VS_RemoteScript WHERE ID = @ID)
        UPDATE VS_RemoteScript SET
            Code = @Code, ScriptCode = @ScriptCode, ScriptBody = @ScriptBody, CREDATE = ISNULL(@CREDATE, CREDATE),
            CREUSER = ISNULL(@CREUSER, CREUSER), UPDDATE = ISNULL(@UPDDATE, GETDATE()), UPDUSER = @UPDUSER,
            RSTATUS = ISNULL(@RSTATUS, 0), IsActive = ISNULL(@IsActive, 0), [type] = @type,
            MultiRowInput = ISNULL(@MultiRowInput, 0), MultiRowOutput = ISNULL(@MultiRowOutput, 0), [Namespace] = @Namespace,
            [Description] = @Description, SkipInHistory = ISNULL(@SkipInHistory, 0), SkipInWebDataLog = ISNULL(@SkipInWebDataLog, 0)
        WHERE ID = @ID
    ELSE
        INSERT INTO VS_RemoteScript (ID, Code, ScriptCode, ScriptBody, CREDATE, CREUSER, UPDDATE, UPDUSER, RSTATUS,
            IsActive, [type], MultiRowInput, MultiRowOutput, [Namespace], [Description], SkipInHistory, SkipInWebDataLog)
        VALUES (@ID, @Code, @ScriptCode, @ScriptBody, ISNULL(@CREDATE, GETDATE()), @CREUSER, @UPDDATE, @UPDUSER,
            ISNULL(@RSTATUS, 0), ISNULL(@IsActive, 0), @type, ISNULL(@MultiRowInput, 0), ISNULL(@MultiRowOutput, 0),
            @Namespace, @Description, ISNULL(@SkipInHistory, 0), ISNULL(@SkipInWebDataLog, 0))
END
GO

CREATE PROCEDURE VS_RemoteScript_Remove
    @ID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_RemoteScript WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_RemoteScript_GetByID
    @ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_RemoteScript WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_RemoteScript_Get
AS
BEGIN
    SELECT * FROM VS_RemoteScript ORDER BY Code, ID
END
GO

CREATE PROCEDURE VS_RemoteScript_Search
    @ID nvarchar(50) = NULL,
    @Code nvarchar(100) = NULL,
    @ScriptCode nvarchar(100) = NULL,
    @ScriptBody nvarchar(max) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @RSTATUS int = NULL,
    @IsActive bit = NULL,
    @type nvarchar(50) = NULL,
    @MultiRowInput bit = NULL,
    @MultiRowOutput bit = NULL,
    @Namespace nvarchar(200) = NULL,
    @Description nvarchar(4000) = NULL,
    @SkipInHistory bit = NULL,
    @SkipInWebDataLog bit = NULL
AS
BEGIN
    SELECT * FROM VS_RemoteScript
    WHERE (@ID IS NULL OR ID LIKE @ID) AND (@Code IS NULL OR Code LIKE @Code) AND (@ScriptCode IS NULL OR ScriptCode LIKE @ScriptCode)
      AND (@ScriptBody IS NULL OR ScriptBody LIKE @ScriptBody) AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
      AND (@CREUSER IS NULL OR CREUSER LIKE @CREUSER) AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
      AND (@UPDUSER IS NULL OR UPDUSER LIKE @UPDUSER) AND (@type IS NULL OR [type] LIKE @type)
      AND (@Namespace IS NULL OR [Namespace] LIKE @Namespace) AND (@Description IS NULL OR [Description] LIKE @Description)
    ORDER BY Code, ID
END
GO

CREATE PROCEDURE VS_RemoteScript_GetByCode
    @Code nvarchar(100) = NULL
AS
BEGIN
    SELECT TOP 1 * FROM VS_RemoteScript WHERE Code = @Code AND ISNULL(IsActive, 0) = 1 ORDER BY ISNULL(UPDDATE, CREDATE) DESC, ID
END
GO

-- Requests (query strings) made by users; ID is given by the database.
CREATE TABLE VS_Requests (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [QS] nvarchar(4000) NULL,
    [date] datetime NULL,
    [userid] nvarchar(50) NULL
)
GO

-- @ID 0 (or NULL) logs a new request and hands back its ID; another @ID updates that request.
CREATE PROCEDURE VS_Requests_Update
    @ID int = NULL OUTPUT,
    @QS nvarchar(4000) = NULL,
    @date datetime = NULL,
    @userid nvarchar(50) = NULL
AS
BEGIN
    IF ISNULL(@ID, 0) <> 0 AND EXISTS (SELECT ID FROM VS_Requests WHERE ID = @ID)
        UPDATE VS_Requests SET QS = @QS, [date] = ISNULL(@date, [date]), userid = @userid WHERE ID = @ID
    ELSE
    BEGIN
        INSERT INTO VS_Requests (QS, [date], userid) VALUES (@QS, ISNULL(@date, GETDATE()), @userid)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO

CREATE PROCEDURE VS_Requests_Remove
    @ID int = NULL
AS
BEGIN
    DELETE FROM VS_Requests WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_Requests_GetByID
    @ID int = NULL
AS
BEGIN
    SELECT * FROM VS_Requests WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_Requests_Get
AS
BEGIN
    SELECT * FROM VS_Requests ORDER BY ID
END
GO

-- @ID 0 does not filter (an int is always sent).
CREATE PROCEDURE VS_Requests_Search
    @ID int = NULL,
    @QS nvarchar(4000) = NULL,
    @date datetime = NULL,
    @userid nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Requests
    WHERE (ISNULL(@ID, 0) = 0 OR ID = @ID) AND (@QS IS NULL OR QS LIKE @QS)
      AND (@date IS NULL OR [date] = @date) AND (@userid IS NULL OR userid LIKE @userid)
    ORDER BY ID
END
GO

-- ---------------------------------------------------------------- diagrams

CREATE TABLE PJ_Diagrams (
    [DiagramID] nvarchar(50) NOT NULL PRIMARY KEY,
    [Name] nvarchar(200) NULL,
    [Description] nvarchar(4000) NULL,
    [IsActive] bit NULL,
    [CREDATE] datetime NULL,
    [CREUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL,
    [RSTATUS] int NULL,
    [DELETED] bit NULL,
    [DefConnColor] nvarchar(50) NULL,
    [DefConnector] nvarchar(50) NULL,
    [DefWidth] int NULL,
    [DefColor] nvarchar(50) NULL
)
GO

-- The nodes of a diagram and the connectors between them (SourceID -> TargetID, both DiagramItemIDs).
CREATE TABLE PJ_DiagramsItem (
    [DiagramItemID] nvarchar(50) NOT NULL,
    [DiagramID] nvarchar(50) NOT NULL,
    [Name] nvarchar(200) NULL,
    [Type] nvarchar(50) NULL,
    [X] int NULL,
    [Y] int NULL,
    [H] int NULL,
    [W] int NULL,
    [Color] nvarchar(50) NULL,
    [IsActive] bit NULL,
    [Description] nvarchar(4000) NULL,
    [Text] nvarchar(4000) NULL,
    [Kind] nvarchar(50) NULL,
    [ConnectorType] nvarchar(50) NULL,
    [ConnectorColor] nvarchar(50) NULL,
    [CREDATE] datetime NULL,
    [CREUSER] nvarchar(50) NULL,
    [UPDDATE] datetime NULL,
    [UPDUSER] nvarchar(50) NULL,
    [RSTATUS] int NULL,
    [TStamp] int NULL,
    [DELETED] bit NULL,
    [SourceID] nvarchar(50) NULL,
    [TargetID] nvarchar(50) NULL,
    [ChildDiagramID] nvarchar(50) NULL,
    [ChildDiagramDesc] nvarchar(4000) NULL,
    [GroupID] nvarchar(50) NULL,
    PRIMARY KEY (DiagramID, DiagramItemID)
)
GO

CREATE PROCEDURE PJ_Diagrams_Update
    @DiagramID nvarchar(50) = NULL OUTPUT,
    @Name nvarchar(200) = NULL,
    @Description nvarchar(4000) = NULL,
    @IsActive bit = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @RSTATUS int = NULL,
    @DELETED bit = NULL,
    @DefConnColor nvarchar(50) = NULL,
    @DefConnector nvarchar(50) = NULL,
    @DefWidth int = NULL,
    @DefColor nvarchar(50) = NULL
AS
BEGIN
    IF ISNULL(@DiagramID, '') = ''
        SET @DiagramID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT DiagramID FROM PJ_Diagrams WHERE DiagramID = @DiagramID)
        UPDATE PJ_Diagrams SET
            [Name] = @Name, [Description] = @Description, IsActive = ISNULL(@IsActive, 0), CREDATE = ISNULL(@CREDATE, CREDATE),
            CREUSER = ISNULL(@CREUSER, CREUSER), UPDDATE = ISNULL(@UPDDATE, GETDATE()), UPDUSER = @UPDUSER,
            RSTATUS = ISNULL(@RSTATUS, 0), DELETED = ISNULL(@DELETED, 0), DefConnColor = @DefConnColor,
            DefConnector = @DefConnector, DefWidth = ISNULL(@DefWidth, 0), DefColor = @DefColor
        WHERE DiagramID = @DiagramID
    ELSE
        INSERT INTO PJ_Diagrams (DiagramID, [Name], [Description], IsActive, CREDATE, CREUSER, UPDDATE, UPDUSER, RSTATUS,
            DELETED, DefConnColor, DefConnector, DefWidth, DefColor)
        VALUES (@DiagramID, @Name, @Description, ISNULL(@IsActive, 0), ISNULL(@CREDATE, GETDATE()), @CREUSER, @UPDDATE,
            @UPDUSER, ISNULL(@RSTATUS, 0), ISNULL(@DELETED, 0), @DefConnColor, @DefConnector, ISNULL(@DefWidth, 0), @DefColor)
END
GO

-- A diagram goes with its items.
CREATE PROCEDURE PJ_Diagrams_Remove
    @DiagramID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM PJ_DiagramsItem WHERE DiagramID = @DiagramID
    DELETE FROM PJ_Diagrams WHERE DiagramID = @DiagramID
END
GO

CREATE PROCEDURE PJ_Diagrams_GetByID
    @DiagramID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM PJ_Diagrams WHERE DiagramID = @DiagramID
END
GO

CREATE PROCEDURE PJ_Diagrams_Get
AS
BEGIN
    SELECT * FROM PJ_Diagrams ORDER BY [Name], DiagramID
END
GO

CREATE PROCEDURE PJ_Diagrams_Search
    @DiagramID nvarchar(50) = NULL,
    @Name nvarchar(200) = NULL,
    @Description nvarchar(4000) = NULL,
    @IsActive bit = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @RSTATUS int = NULL,
    @DELETED bit = NULL,
    @DefConnColor nvarchar(50) = NULL,
    @DefConnector nvarchar(50) = NULL,
    @DefWidth int = NULL,
    @DefColor nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM PJ_Diagrams
    WHERE (@DiagramID IS NULL OR DiagramID LIKE @DiagramID) AND (@Name IS NULL OR [Name] LIKE @Name)
      AND (@Description IS NULL OR [Description] LIKE @Description) AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
      AND (@CREUSER IS NULL OR CREUSER LIKE @CREUSER) AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
      AND (@UPDUSER IS NULL OR UPDUSER LIKE @UPDUSER) AND (@DefConnColor IS NULL OR DefConnColor LIKE @DefConnColor)
      AND (@DefConnector IS NULL OR DefConnector LIKE @DefConnector) AND (@DefColor IS NULL OR DefColor LIKE @DefColor)
    ORDER BY [Name], DiagramID
END
GO

CREATE PROCEDURE PJ_DiagramsItem_Update
    @DiagramID nvarchar(50) = NULL OUTPUT,
    @DiagramItemID nvarchar(50) = NULL OUTPUT,
    @Name nvarchar(200) = NULL,
    @Type nvarchar(50) = NULL,
    @X int = NULL,
    @Y int = NULL,
    @H int = NULL,
    @W int = NULL,
    @Color nvarchar(50) = NULL,
    @IsActive bit = NULL,
    @Description nvarchar(4000) = NULL,
    @Text nvarchar(4000) = NULL,
    @Kind nvarchar(50) = NULL,
    @ConnectorType nvarchar(50) = NULL,
    @ConnectorColor nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @RSTATUS int = NULL,
    @TStamp int = NULL,
    @DELETED bit = NULL,
    @SourceID nvarchar(50) = NULL,
    @TargetID nvarchar(50) = NULL,
    @ChildDiagramID nvarchar(50) = NULL,
    @ChildDiagramDesc nvarchar(4000) = NULL,
    @GroupID nvarchar(50) = NULL
AS
BEGIN
    IF ISNULL(@DiagramItemID, '') = ''
        SET @DiagramItemID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT DiagramItemID FROM PJ_DiagramsItem WHERE DiagramID = @DiagramID AND DiagramItemID = @DiagramItemID)
        UPDATE PJ_DiagramsItem SET
            [Name] = @Name, [Type] = @Type, X = ISNULL(@X, 0), Y = ISNULL(@Y, 0), H = ISNULL(@H, 0), W = ISNULL(@W, 0),
            Color = @Color, IsActive = ISNULL(@IsActive, 0), [Description] = @Description, [Text] = @Text, Kind = @Kind,
            ConnectorType = @ConnectorType, ConnectorColor = @ConnectorColor, CREDATE = ISNULL(@CREDATE, CREDATE),
            CREUSER = ISNULL(@CREUSER, CREUSER), UPDDATE = ISNULL(@UPDDATE, GETDATE()), UPDUSER = @UPDUSER,
            RSTATUS = ISNULL(@RSTATUS, 0), TStamp = ISNULL(@TStamp, 0), DELETED = ISNULL(@DELETED, 0), SourceID = @SourceID,
            TargetID = @TargetID, ChildDiagramID = @ChildDiagramID, ChildDiagramDesc = @ChildDiagramDesc, GroupID = @GroupID
        WHERE DiagramID = @DiagramID AND DiagramItemID = @DiagramItemID
    ELSE
        INSERT INTO PJ_DiagramsItem (DiagramItemID, DiagramID, [Name], [Type], X, Y, H, W, Color, IsActive, [Description],
            [Text], Kind, ConnectorType, ConnectorColor, CREDATE, CREUSER, UPDDATE, UPDUSER, RSTATUS, TStamp, DELETED,
            SourceID, TargetID, ChildDiagramID, ChildDiagramDesc, GroupID)
        VALUES (@DiagramItemID, @DiagramID, @Name, @Type, ISNULL(@X, 0), ISNULL(@Y, 0), ISNULL(@H, 0), ISNULL(@W, 0), @Color,
            ISNULL(@IsActive, 0), @Description, @Text, @Kind, @ConnectorType, @ConnectorColor, ISNULL(@CREDATE, GETDATE()),
            @CREUSER, @UPDDATE, @UPDUSER, ISNULL(@RSTATUS, 0), ISNULL(@TStamp, 0), ISNULL(@DELETED, 0), @SourceID, @TargetID,
            @ChildDiagramID, @ChildDiagramDesc, @GroupID)
END
GO

CREATE PROCEDURE PJ_DiagramsItem_Remove
    @DiagramID nvarchar(50) = NULL,
    @DiagramItemID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM PJ_DiagramsItem WHERE DiagramID = @DiagramID AND DiagramItemID = @DiagramItemID
END
GO

CREATE PROCEDURE PJ_DiagramsItem_GetByID
    @DiagramID nvarchar(50) = NULL,
    @DiagramItemID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM PJ_DiagramsItem WHERE DiagramID = @DiagramID AND DiagramItemID = @DiagramItemID
END
GO

CREATE PROCEDURE PJ_DiagramsItem_Get
AS
BEGIN
    SELECT * FROM PJ_DiagramsItem ORDER BY DiagramID, DiagramItemID
END
GO

CREATE PROCEDURE PJ_DiagramsItem_Search
    @DiagramItemID nvarchar(50) = NULL,
    @DiagramID nvarchar(50) = NULL,
    @Name nvarchar(200) = NULL,
    @Type nvarchar(50) = NULL,
    @X int = NULL,
    @Y int = NULL,
    @H int = NULL,
    @W int = NULL,
    @Color nvarchar(50) = NULL,
    @IsActive bit = NULL,
    @Description nvarchar(4000) = NULL,
    @Text nvarchar(4000) = NULL,
    @Kind nvarchar(50) = NULL,
    @ConnectorType nvarchar(50) = NULL,
    @ConnectorColor nvarchar(50) = NULL,
    @CREDATE datetime = NULL,
    @CREUSER nvarchar(50) = NULL,
    @UPDDATE datetime = NULL,
    @UPDUSER nvarchar(50) = NULL,
    @RSTATUS int = NULL,
    @TStamp int = NULL,
    @DELETED bit = NULL,
    @SourceID nvarchar(50) = NULL,
    @TargetID nvarchar(50) = NULL,
    @ChildDiagramID nvarchar(50) = NULL,
    @ChildDiagramDesc nvarchar(4000) = NULL,
    @GroupID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM PJ_DiagramsItem
    WHERE (@DiagramItemID IS NULL OR DiagramItemID LIKE @DiagramItemID) AND (@DiagramID IS NULL OR DiagramID LIKE @DiagramID)
      AND (@Name IS NULL OR [Name] LIKE @Name) AND (@Type IS NULL OR [Type] LIKE @Type) AND (@Color IS NULL OR Color LIKE @Color)
      AND (@Description IS NULL OR [Description] LIKE @Description) AND (@Text IS NULL OR [Text] LIKE @Text)
      AND (@Kind IS NULL OR Kind LIKE @Kind) AND (@ConnectorType IS NULL OR ConnectorType LIKE @ConnectorType)
      AND (@ConnectorColor IS NULL OR ConnectorColor LIKE @ConnectorColor) AND (@CREDATE IS NULL OR CREDATE = @CREDATE)
      AND (@CREUSER IS NULL OR CREUSER LIKE @CREUSER) AND (@UPDDATE IS NULL OR UPDDATE = @UPDDATE)
      AND (@UPDUSER IS NULL OR UPDUSER LIKE @UPDUSER) AND (@SourceID IS NULL OR SourceID LIKE @SourceID)
      AND (@TargetID IS NULL OR TargetID LIKE @TargetID) AND (@ChildDiagramID IS NULL OR ChildDiagramID LIKE @ChildDiagramID)
      AND (@ChildDiagramDesc IS NULL OR ChildDiagramDesc LIKE @ChildDiagramDesc) AND (@GroupID IS NULL OR GroupID LIKE @GroupID)
    ORDER BY DiagramID, DiagramItemID
END
GO

-- The items of a diagram: nodes first, then the connectors (items with a SourceID).
CREATE PROCEDURE PJ_DiagramsItem_GetByDiagramID
    @DiagramID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM PJ_DiagramsItem WHERE DiagramID = @DiagramID
    ORDER BY CASE WHEN ISNULL(SourceID, '') = '' THEN 0 ELSE 1 END, DiagramItemID
END
GO

-- ---------------------------------------------------------------- reports

-- User reports as the parts of one SELECT; a public report is offered to every user.
CREATE TABLE VS_Reports (
    [ReportID] nvarchar(50) NOT NULL PRIMARY KEY,
    [ReportName] nvarchar(200) NULL,
    [SQLSelect] nvarchar(max) NULL,
    [SQLFrom] nvarchar(max) NULL,
    [SQLWhere] nvarchar(max) NULL,
    [SQLOrderBy] nvarchar(4000) NULL,
    [UserID] nvarchar(50) NULL,
    [IsPublic] bit NULL
)
GO

-- The catalogue of the fields reports may use.
CREATE TABLE VS_Reporttables (
    [TableName] nvarchar(50) NOT NULL,
    [FieldName] nvarchar(50) NOT NULL,
    [Description] nvarchar(1000) NULL,
    PRIMARY KEY (TableName, FieldName)
)
GO

CREATE PROCEDURE VS_Reports_Update
    @ReportID nvarchar(50) = NULL OUTPUT,
    @ReportName nvarchar(200) = NULL,
    @SQLSelect nvarchar(max) = NULL,
    @SQLFrom nvarchar(max) = NULL,
    @SQLWhere nvarchar(max) = NULL,
    @SQLOrderBy nvarchar(4000) = NULL,
    @UserID nvarchar(50) = NULL,
    @IsPublic bit = NULL
AS
BEGIN
    IF ISNULL(@ReportID, '') = ''
        SET @ReportID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT ReportID FROM VS_Reports WHERE ReportID = @ReportID)
        UPDATE VS_Reports SET
            ReportName = @ReportName, SQLSelect = @SQLSelect, SQLFrom = @SQLFrom, SQLWhere = @SQLWhere,
            SQLOrderBy = @SQLOrderBy, UserID = @UserID, IsPublic = ISNULL(@IsPublic, 0)
        WHERE ReportID = @ReportID
    ELSE
        INSERT INTO VS_Reports (ReportID, ReportName, SQLSelect, SQLFrom, SQLWhere, SQLOrderBy, UserID, IsPublic)
        VALUES (@ReportID, @ReportName, @SQLSelect, @SQLFrom, @SQLWhere, @SQLOrderBy, @UserID, ISNULL(@IsPublic, 0))
END
GO

CREATE PROCEDURE VS_Reports_Remove
    @ReportID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Reports WHERE ReportID = @ReportID
END
GO

CREATE PROCEDURE VS_Reports_GetByID
    @ReportID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Reports WHERE ReportID = @ReportID
END
GO

CREATE PROCEDURE VS_Reports_Get
AS
BEGIN
    SELECT * FROM VS_Reports ORDER BY ReportName, ReportID
END
GO

CREATE PROCEDURE VS_Reports_Search
    @ReportID nvarchar(50) = NULL,
    @ReportName nvarchar(200) = NULL,
    @SQLSelect nvarchar(max) = NULL,
    @SQLFrom nvarchar(max) = NULL,
    @SQLWhere nvarchar(max) = NULL,
    @SQLOrderBy nvarchar(4000) = NULL,
    @UserID nvarchar(50) = NULL,
    @IsPublic bit = NULL
AS
BEGIN
    SELECT * FROM VS_Reports
    WHERE (@ReportID IS NULL OR ReportID LIKE @ReportID) AND (@ReportName IS NULL OR ReportName LIKE @ReportName)
      AND (@SQLSelect IS NULL OR SQLSelect LIKE @SQLSelect) AND (@SQLFrom IS NULL OR SQLFrom LIKE @SQLFrom)
      AND (@SQLWhere IS NULL OR SQLWhere LIKE @SQLWhere) AND (@SQLOrderBy IS NULL OR SQLOrderBy LIKE @SQLOrderBy)
      AND (@UserID IS NULL OR UserID LIKE @UserID)
    ORDER BY ReportName, ReportID
END
GO

-- The reports a user may run: the user's own and the public ones.
CREATE PROCEDURE VS_Reports_GetByUserID
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Reports WHERE UserID = @UserID OR ISNULL(IsPublic, 0) = 1 ORDER BY ReportName, ReportID
END
GO

CREATE PROCEDURE VS_Reporttables_Update
    @FieldName nvarchar(50) = NULL OUTPUT,
    @TableName nvarchar(50) = NULL OUTPUT,
    @Description nvarchar(1000) = NULL
AS
BEGIN
    IF EXISTS (SELECT TableName FROM VS_Reporttables WHERE TableName = @TableName AND FieldName = @FieldName)
        UPDATE VS_Reporttables SET [Description] = @Description WHERE TableName = @TableName AND FieldName = @FieldName
    ELSE
        INSERT INTO VS_Reporttables (TableName, FieldName, [Description]) VALUES (@TableName, @FieldName, @Description)
END
GO

CREATE PROCEDURE VS_Reporttables_Remove
    @FieldName nvarchar(50) = NULL,
    @TableName nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_Reporttables WHERE TableName = @TableName AND FieldName = @FieldName
END
GO

CREATE PROCEDURE VS_Reporttables_GetByID
    @FieldName nvarchar(50) = NULL,
    @TableName nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Reporttables WHERE TableName = @TableName AND FieldName = @FieldName
END
GO

CREATE PROCEDURE VS_Reporttables_Get
AS
BEGIN
    SELECT * FROM VS_Reporttables ORDER BY TableName, FieldName
END
GO

CREATE PROCEDURE VS_Reporttables_Search
    @TableName nvarchar(50) = NULL,
    @FieldName nvarchar(50) = NULL,
    @Description nvarchar(1000) = NULL
AS
BEGIN
    SELECT * FROM VS_Reporttables
    WHERE (@TableName IS NULL OR TableName LIKE @TableName) AND (@FieldName IS NULL OR FieldName LIKE @FieldName)
      AND (@Description IS NULL OR [Description] LIKE @Description)
    ORDER BY TableName, FieldName
END
GO

-- The tables of the catalogue, one row each.
CREATE PROCEDURE VS_Reporttables_GetTables
AS
BEGIN
    SELECT DISTINCT TableName FROM VS_Reporttables ORDER BY TableName
END
GO

CREATE PROCEDURE VS_Reporttables_GetByTableName
    @TableName nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Reporttables WHERE TableName = @TableName ORDER BY FieldName
END
GO

-- ---------------------------------------------------------------- imports

-- Import definitions (of a user, or public) and their items: one file or sheet each, read from StartRow,
-- run through PreQuery / Query (per row) / CommitQuery, in item Order; NoUsed items are skipped.
CREATE TABLE VS_Imports (
    [ImportID] nvarchar(50) NOT NULL PRIMARY KEY,
    [Name] nvarchar(200) NULL,
    [UserID] nvarchar(50) NULL,
    [Description] nvarchar(4000) NULL,
    [IsPublic] bit NULL,
    [FileID] nvarchar(50) NULL,
    [NoUsed] bit NULL,
    [UserDescription] nvarchar(4000) NULL,
    [AdvOptions] nvarchar(4000) NULL
)
GO

CREATE TABLE VS_ImportItems (
    [ImportItemID] nvarchar(50) NOT NULL,
    [ImportID] nvarchar(50) NOT NULL,
    [Name] nvarchar(200) NULL,
    [Description] nvarchar(4000) NULL,
    [Query] nvarchar(max) NULL,
    [FileType] nvarchar(50) NULL,
    [CommitQuery] nvarchar(max) NULL,
    [Separator] nvarchar(10) NULL,
    [StartRow] int NULL,
    [Order] int NULL,
    [SheetName] nvarchar(200) NULL,
    [PreQuery] nvarchar(max) NULL,
    [ErrEvent] int NULL,
    [NoUsed] bit NULL,
    [AdvOptions] nvarchar(4000) NULL,
    [TextQuantifier] nvarchar(10) NULL,
    [NewLine] nvarchar(10) NULL,
    [ParameterQuery] bit NULL,
    PRIMARY KEY (ImportID, ImportItemID)
)
GO

CREATE PROCEDURE VS_Imports_Update
    @ImportID nvarchar(50) = NULL OUTPUT,
    @Name nvarchar(200) = NULL,
    @UserID nvarchar(50) = NULL,
    @Description nvarchar(4000) = NULL,
    @IsPublic bit = NULL,
    @FileID nvarchar(50) = NULL,
    @NoUsed bit = NULL,
    @UserDescription nvarchar(4000) = NULL,
    @AdvOptions nvarchar(4000) = NULL
AS
BEGIN
    IF ISNULL(@ImportID, '') = ''
        SET @ImportID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT ImportID FROM VS_Imports WHERE ImportID = @ImportID)
        UPDATE VS_Imports SET
            [Name] = @Name, UserID = @UserID, [Description] = @Description, IsPublic = ISNULL(@IsPublic, 0), FileID = @FileID,
            NoUsed = ISNULL(@NoUsed, 0), UserDescription = @UserDescription, AdvOptions = @AdvOptions
        WHERE ImportID = @ImportID
    ELSE
        INSERT INTO VS_Imports (ImportID, [Name], UserID, [Description], IsPublic, FileID, NoUsed, UserDescription, AdvOptions)
        VALUES (@ImportID, @Name, @UserID, @Description, ISNULL(@IsPublic, 0), @FileID, ISNULL(@NoUsed, 0), @UserDescription, @AdvOptions)
END
GO

-- An import goes with its items.
CREATE PROCEDURE VS_Imports_Remove
    @ImportID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_ImportItems WHERE ImportID = @ImportID
    DELETE FROM VS_Imports WHERE ImportID = @ImportID
END
GO

CREATE PROCEDURE VS_Imports_GetByID
    @ImportID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Imports WHERE ImportID = @ImportID
END
GO

CREATE PROCEDURE VS_Imports_Get
AS
BEGIN
    SELECT * FROM VS_Imports ORDER BY [Name], ImportID
END
GO

CREATE PROCEDURE VS_Imports_Search
    @ImportID nvarchar(50) = NULL,
    @Name nvarchar(200) = NULL,
    @UserID nvarchar(50) = NULL,
    @Description nvarchar(4000) = NULL,
    @IsPublic bit = NULL,
    @FileID nvarchar(50) = NULL,
    @NoUsed bit = NULL,
    @UserDescription nvarchar(4000) = NULL,
    @AdvOptions nvarchar(4000) = NULL
AS
BEGIN
    SELECT * FROM VS_Imports
    WHERE (@ImportID IS NULL OR ImportID LIKE @ImportID) AND (@Name IS NULL OR [Name] LIKE @Name)
      AND (@UserID IS NULL OR UserID LIKE @UserID) AND (@Description IS NULL OR [Description] LIKE @Description)
      AND (@FileID IS NULL OR FileID LIKE @FileID) AND (@UserDescription IS NULL OR UserDescription LIKE @UserDescription)
      AND (@AdvOptions IS NULL OR AdvOptions LIKE @AdvOptions)
    ORDER BY [Name], ImportID
END
GO

-- The imports in use a user may run: the user's own, the user group's and the public ones.
CREATE PROCEDURE VS_Imports_GetByUserID
    @UserID nvarchar(50) = NULL,
    @UserGroupID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Imports
    WHERE ISNULL(NoUsed, 0) = 0 AND (UserID = @UserID OR UserID = @UserGroupID OR ISNULL(IsPublic, 0) = 1)
    ORDER BY [Name], ImportID
END
GO

-- A copy of import @ImportID with its items, under @NewImportID (a new id when empty) and @NewImportName.
CREATE PROCEDURE VS_Imports_Copy
    @ImportID nvarchar(50) = NULL,
    @NewImportID nvarchar(50) = NULL,
    @NewImportName nvarchar(200) = NULL
AS
BEGIN
    IF ISNULL(@NewImportID, '') = ''
        SET @NewImportID = CAST(NEWID() AS nvarchar(50))
    INSERT INTO VS_Imports (ImportID, [Name], UserID, [Description], IsPublic, FileID, NoUsed, UserDescription, AdvOptions)
    SELECT @NewImportID, ISNULL(@NewImportName, [Name]), UserID, [Description], IsPublic, FileID, NoUsed, UserDescription, AdvOptions
    FROM VS_Imports WHERE ImportID = @ImportID
    INSERT INTO VS_ImportItems (ImportItemID, ImportID, [Name], [Description], Query, FileType, CommitQuery, Separator, StartRow,
        [Order], SheetName, PreQuery, ErrEvent, NoUsed, AdvOptions, TextQuantifier, NewLine, ParameterQuery)
    SELECT ImportItemID, @NewImportID, [Name], [Description], Query, FileType, CommitQuery, Separator, StartRow,
        [Order], SheetName, PreQuery, ErrEvent, NoUsed, AdvOptions, TextQuantifier, NewLine, ParameterQuery
    FROM VS_ImportItems WHERE ImportID = @ImportID
END
GO

CREATE PROCEDURE VS_ImportItems_Update
    @ImportID nvarchar(50) = NULL OUTPUT,
    @ImportItemID nvarchar(50) = NULL OUTPUT,
    @Name nvarchar(200) = NULL,
    @Description nvarchar(4000) = NULL,
    @Query nvarchar(max) = NULL,
    @FileType nvarchar(50) = NULL,
    @CommitQuery nvarchar(max) = NULL,
    @Separator nvarchar(10) = NULL,
    @StartRow int = NULL,
    @Order int = NULL,
    @SheetName nvarchar(200) = NULL,
    @PreQuery nvarchar(max) = NULL,
    @ErrEvent int = NULL,
    @NoUsed bit = NULL,
    @AdvOptions nvarchar(4000) = NULL,
    @TextQuantifier nvarchar(10) = NULL,
    @NewLine nvarchar(10) = NULL,
    @ParameterQuery bit = NULL
AS
BEGIN
    IF ISNULL(@ImportItemID, '') = ''
        SET @ImportItemID = CAST(NEWID() AS nvarchar(50))
    IF EXISTS (SELECT ImportItemID FROM VS_ImportItems WHERE ImportID = @ImportID AND ImportItemID = @ImportItemID)
        UPDATE VS_ImportItems SET
            [Name] = @Name, [Description] = @Description, Query = @Query, FileType = @FileType, CommitQuery = @CommitQuery,
            Separator = @Separator, StartRow = ISNULL(@StartRow, 0), [Order] = ISNULL(@Order, 0), SheetName = @SheetName,
            PreQuery = @PreQuery, ErrEvent = ISNULL(@ErrEvent, 0), NoUsed = ISNULL(@NoUsed, 0), AdvOptions = @AdvOptions,
            TextQuantifier = @TextQuantifier, NewLine = @NewLine, ParameterQuery = ISNULL(@ParameterQuery, 0)
        WHERE ImportID = @ImportID AND ImportItemID = @ImportItemID
    ELSE
        INSERT INTO VS_ImportItems (ImportItemID, ImportID, [Name], [Description], Query, FileType, CommitQuery, Separator,
            StartRow, [Order], SheetName, PreQuery, ErrEvent, NoUsed, AdvOptions, TextQuantifier, NewLine, ParameterQuery)
        VALUES (@ImportItemID, @ImportID, @Name, @Description, @Query, @FileType, @CommitQuery, @Separator,
            ISNULL(@StartRow, 0), ISNULL(@Order, 0), @SheetName, @PreQuery, ISNULL(@ErrEvent, 0), ISNULL(@NoUsed, 0), @AdvOptions,
            @TextQuantifier, @NewLine, ISNULL(@ParameterQuery, 0))
END
GO

CREATE PROCEDURE VS_ImportItems_Remove
    @ImportID nvarchar(50) = NULL,
    @ImportItemID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM VS_ImportItems WHERE ImportID = @ImportID AND ImportItemID = @ImportItemID
END
GO

CREATE PROCEDURE VS_ImportItems_GetByID
    @ImportID nvarchar(50) = NULL,
    @ImportItemID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_ImportItems WHERE ImportID = @ImportID AND ImportItemID = @ImportItemID
END
GO

CREATE PROCEDURE VS_ImportItems_Get
AS
BEGIN
    SELECT * FROM VS_ImportItems ORDER BY ImportID, [Order], ImportItemID
END
GO

CREATE PROCEDURE VS_ImportItems_Search
    @ImportItemID nvarchar(50) = NULL,
    @ImportID nvarchar(50) = NULL,
    @Name nvarchar(200) = NULL,
    @Description nvarchar(4000) = NULL,
    @Query nvarchar(max) = NULL,
    @FileType nvarchar(50) = NULL,
    @CommitQuery nvarchar(max) = NULL,
    @Separator nvarchar(10) = NULL,
    @StartRow int = NULL,
    @Order int = NULL,
    @SheetName nvarchar(200) = NULL,
    @PreQuery nvarchar(max) = NULL,
    @ErrEvent int = NULL,
    @NoUsed bit = NULL,
    @AdvOptions nvarchar(4000) = NULL
AS
BEGIN
    SELECT * FROM VS_ImportItems
    WHERE (@ImportItemID IS NULL OR ImportItemID LIKE @ImportItemID) AND (@ImportID IS NULL OR ImportID LIKE @ImportID)
      AND (@Name IS NULL OR [Name] LIKE @Name) AND (@Description IS NULL OR [Description] LIKE @Description)
      AND (@Query IS NULL OR Query LIKE @Query) AND (@FileType IS NULL OR FileType LIKE @FileType)
      AND (@CommitQuery IS NULL OR CommitQuery LIKE @CommitQuery) AND (@Separator IS NULL OR Separator LIKE @Separator)
      AND (@SheetName IS NULL OR SheetName LIKE @SheetName) AND (@PreQuery IS NULL OR PreQuery LIKE @PreQuery)
      AND (@AdvOptions IS NULL OR AdvOptions LIKE @AdvOptions)
    ORDER BY ImportID, [Order], ImportItemID
END
GO

CREATE PROCEDURE VS_ImportItems_GetByImportID
    @ImportID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_ImportItems WHERE ImportID = @ImportID ORDER BY [Order], ImportItemID
END
GO

-- The items to run: those in use, in their order.
CREATE PROCEDURE VS_ImportItems_GetByImportIDToUse
    @ImportID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_ImportItems WHERE ImportID = @ImportID AND ISNULL(NoUsed, 0) = 0 ORDER BY [Order], ImportItemID
END
GO
