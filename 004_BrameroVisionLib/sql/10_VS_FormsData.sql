-- Vision designer (004): the procedures that dtVS_Forms, dtVS_FormFields, dtSYS_Zones, dtVS_FormCmd,
-- dtVS_TLines, dtVS_FormProfiles and dtVS_FormFieldProfiles call to maintain form definitions, with the
-- parameters the callers send (a caller's null value is not sent, so every parameter has a default;
-- keys sent as InputOutput are OUTPUT). Save procedures insert or update by key; Search procedures use
-- only the criteria given (strings as LIKE patterns, 0/false/null meaning "any").
-- Generating a form and syncing its fields read the table's columns from INFORMATION_SCHEMA.

-- Commands of a form (VS_FormCmd): named Vision commands a form runs by code (RUNCMD <Code>).
CREATE TABLE VS_FormCmd (
    [ID] nvarchar(50) NOT NULL,
    [FormID] nvarchar(50) NULL,
    [FieldID] nvarchar(50) NULL,
    [Code] nvarchar(50) NULL,
    [Command] nvarchar(4000) NULL,
    [Description] nvarchar(1000) NULL,
    PRIMARY KEY (ID)
)
GO

-- Time-line definitions of a form (sizes as documented in dtVS_TLines.DB_Update).
CREATE TABLE VS_TLines (
    [TLineID] nvarchar(50) NOT NULL,
    [FormID] nvarchar(50) NULL,
    [Caption] nvarchar(100) NULL,
    [FieldGroup] nvarchar(100) NULL,
    [FieldStart] nvarchar(100) NULL,
    [FieldEnd] nvarchar(100) NULL,
    [FieldValue] nvarchar(100) NULL,
    [FieldValueType] nvarchar(50) NULL,
    [UnitTL1] nvarchar(50) NULL,
    [UnitTL2] nvarchar(50) NULL,
    [UnitTL3] nvarchar(50) NULL,
    [AllowResizeH] bit NULL,
    [ShowGroupField] bit NULL,
    [CustomColor] bit NULL,
    [BGColor] nvarchar(50) NULL,
    [BGColorStart] nvarchar(50) NULL,
    [BGColorEnd] nvarchar(50) NULL,
    PRIMARY KEY (TLineID)
)
GO

-- A user's layout of a form (grid, edit area, tree, pop-up and calendar sizes, order, default data spy).
CREATE TABLE VS_FormProfiles (
    [FormID] nvarchar(50) NOT NULL,
    [UserID] nvarchar(50) NOT NULL,
    [GridHeight] int NULL,
    [GridWidth] int NULL,
    [EditAreaWidth] int NULL,
    [EditAreaHeight] int NULL,
    [GridHeaderHeight] int NULL,
    [PageSize] int NULL,
    [RowHeight] int NULL,
    [TreeWidth] int NULL,
    [TreeHeight] int NULL,
    [CustOrder] nvarchar(100) NULL,
    [pHeight] int NULL,
    [pWidth] int NULL,
    [DayPilotWidth] int NULL,
    [DayPilotHeight] int NULL,
    [CurrentFilterCond] int NULL,
    [DefaultDataSpy] nvarchar(50) NULL,
    PRIMARY KEY (FormID, UserID)
)
GO

-- A user's grid column of a form. NoCustomize is not kept here: the reads give the field's own
-- VS_FormFields.NoCustomize (a column the designer locks cannot be customised).
CREATE TABLE VS_FormFieldProfiles (
    [FormID] nvarchar(50) NOT NULL,
    [FieldID] nvarchar(50) NOT NULL,
    [UserID] nvarchar(50) NOT NULL,
    [GridColIndex] int NULL,
    [GridColWidth] int NULL,
    [GridColCaption] nvarchar(4000) NULL,
    [GridColVisible] bit NULL,
    PRIMARY KEY (FormID, FieldID, UserID)
)
GO

-- A form: saved under @FormID (inserted when new).
CREATE PROCEDURE VS_Forms_Update
    @FormID nvarchar(50) = NULL OUTPUT,
    @QueryStringGridFieldID nvarchar(50) = NULL,
    @QueryStringFieldID nvarchar(50) = NULL,
    @QueryStringFieldUserID nvarchar(50) = NULL,
    @Title nvarchar(100) = NULL,
    @SQLSelect nvarchar(4000) = NULL,
    @SQLGridSelect nvarchar(4000) = NULL,
    @SQLUpdate nvarchar(4000) = NULL,
    @SQLDelete nvarchar(4000) = NULL,
    @IsVirtualTable bit = NULL,
    @InDebug bit = NULL,
    @ShowSaveButton bit = NULL,
    @ShowDeleteButton bit = NULL,
    @ShowNewButton bit = NULL,
    @PopupReturn nvarchar(100) = NULL,
    @GridHeight int = NULL,
    @GridWidth int = NULL,
    @EditAreaWidth int = NULL,
    @EditAreaHeight int = NULL,
    @GridHeaderHeight int = NULL,
    @ShowGrid bit = NULL,
    @ShowTree bit = NULL,
    @GTAutoSize bit = NULL,
    @TableName nvarchar(50) = NULL,
    @TablePrefix nvarchar(50) = NULL,
    @SQLTreeSelect nvarchar(4000) = NULL,
    @AllowExcelExport bit = NULL,
    @ButtonTextNew nvarchar(100) = NULL,
    @ButtonTextDelete nvarchar(100) = NULL,
    @ButtonTextSave nvarchar(100) = NULL,
    @FieldTreeDescription nvarchar(50) = NULL,
    @FieldTreeID nvarchar(50) = NULL,
    @FieldTreeParentID nvarchar(50) = NULL,
    @FormDescription nvarchar(4000) = NULL,
    @NoOverrideDefaulByLink bit = NULL,
    @PreLoadDefault nvarchar(4000) = NULL,
    @AdminWhere nvarchar(1000) = NULL,
    @UserWhere nvarchar(1000) = NULL,
    @PageSize int = NULL,
    @AllowSorting bit = NULL,
    @AllowPagging bit = NULL,
    @ShowFilter bit = NULL,
    @AddWhere nvarchar(100) = NULL,
    @RegisterVariable nvarchar(1000) = NULL,
    @UpdateObject nvarchar(100) = NULL,
    @UserID nvarchar(10) = NULL,
    @LangID nvarchar(10) = NULL,
    @ShowDataSpy bit = NULL,
    @AltSavePrompt nvarchar(100) = NULL,
    @AltRequirePrompt nvarchar(100) = NULL,
    @AltRecCountPrompt nvarchar(100) = NULL,
    @DisableSGWhere bit = NULL,
    @DisableSOWhere bit = NULL,
    @ObjType nvarchar(4) = NULL,
    @ShowTLine bit = NULL,
    @TLGroupWidth int = NULL,
    @RowHeight int = NULL,
    @RemHTMLTag bit = NULL,
    @MultiSelect bit = NULL,
    @AddNewIfEmpty bit = NULL,
    @StartupCmd nvarchar(4000) = NULL,
    @NoSOAW bit = NULL,
    @NoSSAW bit = NULL,
    @AllowQuickFilter bit = NULL,
    @TreeWidth int = NULL,
    @TreeHeight int = NULL,
    @CustOrder nvarchar(100) = NULL,
    @TreeNullValue nvarchar(100) = NULL,
    @LGT bit = NULL,
    @pHeight int = NULL,
    @pWidth int = NULL,
    @Child nvarchar(1000) = NULL,
    @DBTab int = NULL,
    @ShowHelp bit = NULL,
    @QSVariable nvarchar(1000) = NULL,
    @HideErr bit = NULL,
    @SectionName nvarchar(100) = NULL,
    @GroupID nvarchar(10) = NULL,
    @AutoPageOff bit = NULL,
    @p1 nvarchar(1000) = NULL,
    @p2 nvarchar(1000) = NULL,
    @b1 bit = NULL,
    @b2 bit = NULL,
    @ToTrans bit = NULL,
    @HideTitle bit = NULL,
    @DefFField nvarchar(100) = NULL,
    @DynamicTitle bit = NULL,
    @AllowEditGrid bit = NULL,
    @EditDataspy bit = NULL,
    @Customize bit = NULL,
    @CondFormatGrid nvarchar(1000) = NULL,
    @TryCatchSQL bit = NULL,
    @EnableSystemTran bit = NULL,
    @NoLoadList bit = NULL,
    @ShowDayPilot bit = NULL,
    @NoReset bit = NULL,
    @DayPilotWidth int = NULL,
    @DayPilotHeight int = NULL,
    @SQLTLine nvarchar(4000) = NULL,
    @TLinePostback bit = NULL,
    @AllowChangePK bit = NULL,
    @AllowNoLogin bit = NULL,
    @FilterOnChange nvarchar(4000) = NULL,
    @FieldTreeTooltipID nvarchar(4000) = NULL,
    @CurrentFilterCond int = NULL,
    @p3 nvarchar(4000) = NULL,
    @p4 nvarchar(4000) = NULL,
    @b3 bit = NULL,
    @b4 bit = NULL,
    @ConfirmChanges bit = NULL,
    @WorkflowID nvarchar(4000) = NULL,
    @Readonly bit = NULL,
    @_UserID nvarchar(50) = NULL,
    @ShowAudit bit = NULL,
    @AdvOptions nvarchar(4000) = NULL,
    @FormVersion nvarchar(4000) = NULL,
    @IsLocked bit = NULL,
    @LockedBy nvarchar(4000) = NULL,
    @LockedDate datetime = NULL,
    @jsDoReady nvarchar(4000) = NULL,
    @CustomFormValue1 nvarchar(4000) = NULL,
    @CustomFormValue2 nvarchar(4000) = NULL,
    @CustomFormValue3 nvarchar(4000) = NULL,
    @CustomFormValue4 nvarchar(4000) = NULL,
    @CustomFormValue5 nvarchar(4000) = NULL,
    @SpeedTest bit = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@FormID, '') = ''
    BEGIN
        RAISERROR('VS_Forms: brak klucza FormID.', 16, 1)
        RETURN
    END
    IF EXISTS (SELECT * FROM VS_Forms WHERE [FormID] = @FormID)
        UPDATE VS_Forms SET
            [QueryStringGridFieldID] = @QueryStringGridFieldID,
            [QueryStringFieldID] = @QueryStringFieldID,
            [QueryStringFieldUserID] = @QueryStringFieldUserID,
            [Title] = @Title,
            [SQLSelect] = @SQLSelect,
            [SQLGridSelect] = @SQLGridSelect,
            [SQLUpdate] = @SQLUpdate,
            [SQLDelete] = @SQLDelete,
            [IsVirtualTable] = @IsVirtualTable,
            [InDebug] = @InDebug,
            [ShowSaveButton] = @ShowSaveButton,
            [ShowDeleteButton] = @ShowDeleteButton,
            [ShowNewButton] = @ShowNewButton,
            [PopupReturn] = @PopupReturn,
            [GridHeight] = @GridHeight,
            [GridWidth] = @GridWidth,
            [EditAreaWidth] = @EditAreaWidth,
            [EditAreaHeight] = @EditAreaHeight,
            [GridHeaderHeight] = @GridHeaderHeight,
            [ShowGrid] = @ShowGrid,
            [ShowTree] = @ShowTree,
            [GTAutoSize] = @GTAutoSize,
            [TableName] = @TableName,
            [TablePrefix] = @TablePrefix,
            [SQLTreeSelect] = @SQLTreeSelect,
            [AllowExcelExport] = @AllowExcelExport,
            [ButtonTextNew] = @ButtonTextNew,
            [ButtonTextDelete] = @ButtonTextDelete,
            [ButtonTextSave] = @ButtonTextSave,
            [FieldTreeDescription] = @FieldTreeDescription,
            [FieldTreeID] = @FieldTreeID,
            [FieldTreeParentID] = @FieldTreeParentID,
            [FormDescription] = @FormDescription,
            [NoOverrideDefaulByLink] = @NoOverrideDefaulByLink,
            [PreLoadDefault] = @PreLoadDefault,
            [AdminWhere] = @AdminWhere,
            [UserWhere] = @UserWhere,
            [PageSize] = @PageSize,
            [AllowSorting] = @AllowSorting,
            [AllowPagging] = @AllowPagging,
            [ShowFilter] = @ShowFilter,
            [AddWhere] = @AddWhere,
            [RegisterVariable] = @RegisterVariable,
            [UpdateObject] = @UpdateObject,
            [UserID] = @UserID,
            [LangID] = @LangID,
            [ShowDataSpy] = @ShowDataSpy,
            [AltSavePrompt] = @AltSavePrompt,
            [AltRequirePrompt] = @AltRequirePrompt,
            [AltRecCountPrompt] = @AltRecCountPrompt,
            [DisableSGWhere] = @DisableSGWhere,
            [DisableSOWhere] = @DisableSOWhere,
            [ObjType] = @ObjType,
            [ShowTLine] = @ShowTLine,
            [TLGroupWidth] = @TLGroupWidth,
            [RowHeight] = @RowHeight,
            [RemHTMLTag] = @RemHTMLTag,
            [MultiSelect] = @MultiSelect,
            [AddNewIfEmpty] = @AddNewIfEmpty,
            [StartupCmd] = @StartupCmd,
            [NoSOAW] = @NoSOAW,
            [NoSSAW] = @NoSSAW,
            [AllowQuickFilter] = @AllowQuickFilter,
            [TreeWidth] = @TreeWidth,
            [TreeHeight] = @TreeHeight,
            [CustOrder] = @CustOrder,
            [TreeNullValue] = @TreeNullValue,
            [LGT] = @LGT,
            [pHeight] = @pHeight,
            [pWidth] = @pWidth,
            [Child] = @Child,
            [DBTab] = @DBTab,
            [ShowHelp] = @ShowHelp,
            [QSVariable] = @QSVariable,
            [HideErr] = @HideErr,
            [SectionName] = @SectionName,
            [GroupID] = @GroupID,
            [AutoPageOff] = @AutoPageOff,
            [p1] = @p1,
            [p2] = @p2,
            [b1] = @b1,
            [b2] = @b2,
            [ToTrans] = @ToTrans,
            [HideTitle] = @HideTitle,
            [DefFField] = @DefFField,
            [DynamicTitle] = @DynamicTitle,
            [AllowEditGrid] = @AllowEditGrid,
            [EditDataspy] = @EditDataspy,
            [Customize] = @Customize,
            [CondFormatGrid] = @CondFormatGrid,
            [TryCatchSQL] = @TryCatchSQL,
            [EnableSystemTran] = @EnableSystemTran,
            [NoLoadList] = @NoLoadList,
            [ShowDayPilot] = @ShowDayPilot,
            [NoReset] = @NoReset,
            [DayPilotWidth] = @DayPilotWidth,
            [DayPilotHeight] = @DayPilotHeight,
            [SQLTLine] = @SQLTLine,
            [TLinePostback] = @TLinePostback,
            [AllowChangePK] = @AllowChangePK,
            [AllowNoLogin] = @AllowNoLogin,
            [FilterOnChange] = @FilterOnChange,
            [FieldTreeTooltipID] = @FieldTreeTooltipID,
            [CurrentFilterCond] = @CurrentFilterCond,
            [p3] = @p3,
            [p4] = @p4,
            [b3] = @b3,
            [b4] = @b4,
            [ConfirmChanges] = @ConfirmChanges,
            [WorkflowID] = @WorkflowID,
            [Readonly] = @Readonly,
            [_UserID] = @_UserID,
            [ShowAudit] = @ShowAudit,
            [AdvOptions] = @AdvOptions,
            [FormVersion] = @FormVersion,
            [IsLocked] = @IsLocked,
            [LockedBy] = @LockedBy,
            [LockedDate] = @LockedDate,
            [jsDoReady] = @jsDoReady,
            [CustomFormValue1] = @CustomFormValue1,
            [CustomFormValue2] = @CustomFormValue2,
            [CustomFormValue3] = @CustomFormValue3,
            [CustomFormValue4] = @CustomFormValue4,
            [CustomFormValue5] = @CustomFormValue5,
            [SpeedTest] = @SpeedTest
        WHERE [FormID] = @FormID
    ELSE
        INSERT INTO VS_Forms ([FormID], [QueryStringGridFieldID], [QueryStringFieldID], [QueryStringFieldUserID], [Title],
            [SQLSelect], [SQLGridSelect], [SQLUpdate], [SQLDelete], [IsVirtualTable], [InDebug],
            [ShowSaveButton], [ShowDeleteButton], [ShowNewButton], [PopupReturn], [GridHeight], [GridWidth],
            [EditAreaWidth], [EditAreaHeight], [GridHeaderHeight], [ShowGrid], [ShowTree], [GTAutoSize],
            [TableName], [TablePrefix], [SQLTreeSelect], [AllowExcelExport], [ButtonTextNew],
            [ButtonTextDelete], [ButtonTextSave], [FieldTreeDescription], [FieldTreeID], [FieldTreeParentID],
            [FormDescription], [NoOverrideDefaulByLink], [PreLoadDefault], [AdminWhere], [UserWhere],
            [PageSize], [AllowSorting], [AllowPagging], [ShowFilter], [AddWhere], [RegisterVariable],
            [UpdateObject], [UserID], [LangID], [ShowDataSpy], [AltSavePrompt], [AltRequirePrompt],
            [AltRecCountPrompt], [DisableSGWhere], [DisableSOWhere], [ObjType], [ShowTLine], [TLGroupWidth],
            [RowHeight], [RemHTMLTag], [MultiSelect], [AddNewIfEmpty], [StartupCmd], [NoSOAW], [NoSSAW],
            [AllowQuickFilter], [TreeWidth], [TreeHeight], [CustOrder], [TreeNullValue], [LGT], [pHeight],
            [pWidth], [Child], [DBTab], [ShowHelp], [QSVariable], [HideErr], [SectionName], [GroupID],
            [AutoPageOff], [p1], [p2], [b1], [b2], [ToTrans], [HideTitle], [DefFField], [DynamicTitle],
            [AllowEditGrid], [EditDataspy], [Customize], [CondFormatGrid], [TryCatchSQL], [EnableSystemTran],
            [NoLoadList], [ShowDayPilot], [NoReset], [DayPilotWidth], [DayPilotHeight], [SQLTLine],
            [TLinePostback], [AllowChangePK], [AllowNoLogin], [FilterOnChange], [FieldTreeTooltipID],
            [CurrentFilterCond], [p3], [p4], [b3], [b4], [ConfirmChanges], [WorkflowID], [Readonly], [_UserID],
            [ShowAudit], [AdvOptions], [FormVersion], [IsLocked], [LockedBy], [LockedDate], [jsDoReady],
            [CustomFormValue1], [CustomFormValue2], [CustomFormValue3], [CustomFormValue4], [CustomFormValue5],
            [SpeedTest])
        VALUES (@FormID, @QueryStringGridFieldID, @QueryStringFieldID, @QueryStringFieldUserID, @Title, @SQLSelect,
            @SQLGridSelect, @SQLUpdate, @SQLDelete, @IsVirtualTable, @InDebug, @ShowSaveButton,
            @ShowDeleteButton, @ShowNewButton, @PopupReturn, @GridHeight, @GridWidth, @EditAreaWidth,
            @EditAreaHeight, @GridHeaderHeight, @ShowGrid, @ShowTree, @GTAutoSize, @TableName, @TablePrefix,
            @SQLTreeSelect, @AllowExcelExport, @ButtonTextNew, @ButtonTextDelete, @ButtonTextSave,
            @FieldTreeDescription, @FieldTreeID, @FieldTreeParentID, @FormDescription, @NoOverrideDefaulByLink,
            @PreLoadDefault, @AdminWhere, @UserWhere, @PageSize, @AllowSorting, @AllowPagging, @ShowFilter,
            @AddWhere, @RegisterVariable, @UpdateObject, @UserID, @LangID, @ShowDataSpy, @AltSavePrompt,
            @AltRequirePrompt, @AltRecCountPrompt, @DisableSGWhere, @DisableSOWhere, @ObjType, @ShowTLine,
            @TLGroupWidth, @RowHeight, @RemHTMLTag, @MultiSelect, @AddNewIfEmpty, @StartupCmd, @NoSOAW,
            @NoSSAW, @AllowQuickFilter, @TreeWidth, @TreeHeight, @CustOrder, @TreeNullValue, @LGT, @pHeight,
            @pWidth, @Child, @DBTab, @ShowHelp, @QSVariable, @HideErr, @SectionName, @GroupID, @AutoPageOff,
            @p1, @p2, @b1, @b2, @ToTrans, @HideTitle, @DefFField, @DynamicTitle, @AllowEditGrid, @EditDataspy,
            @Customize, @CondFormatGrid, @TryCatchSQL, @EnableSystemTran, @NoLoadList, @ShowDayPilot, @NoReset,
            @DayPilotWidth, @DayPilotHeight, @SQLTLine, @TLinePostback, @AllowChangePK, @AllowNoLogin,
            @FilterOnChange, @FieldTreeTooltipID, @CurrentFilterCond, @p3, @p4, @b3, @b4, @ConfirmChanges,
            @WorkflowID, @Readonly, @_UserID, @ShowAudit, @AdvOptions, @FormVersion, @IsLocked, @LockedBy,
            @LockedDate, @jsDoReady, @CustomFormValue1, @CustomFormValue2, @CustomFormValue3,
            @CustomFormValue4, @CustomFormValue5, @SpeedTest)
END
GO

-- A form with its definition: fields, zones, commands, time lines and the users' profiles of it.
CREATE PROCEDURE VS_Forms_Remove
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_FormFieldProfiles WHERE FormID = @FormID
    DELETE FROM VS_FormProfiles WHERE FormID = @FormID
    DELETE FROM VS_TLines WHERE FormID = @FormID
    DELETE FROM VS_FormCmd WHERE FormID = @FormID
    DELETE FROM SYS_Zones WHERE FormID = @FormID
    DELETE FROM VS_FormFields WHERE FormID = @FormID
    DELETE FROM VS_Forms WHERE FormID = @FormID
END
GO

CREATE PROCEDURE VS_Forms_GetByID
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_Forms WHERE FormID = @FormID
END
GO

CREATE PROCEDURE VS_Forms_Get
AS
BEGIN
    SELECT * FROM VS_Forms ORDER BY FormID
END
GO

CREATE PROCEDURE VS_Forms_Search
    @FormID nvarchar(50) = NULL,
    @QueryStringGridFieldID nvarchar(50) = NULL,
    @QueryStringFieldID nvarchar(50) = NULL,
    @QueryStringFieldUserID nvarchar(50) = NULL,
    @Title nvarchar(100) = NULL,
    @SQLSelect nvarchar(4000) = NULL,
    @SQLGridSelect nvarchar(4000) = NULL,
    @SQLUpdate nvarchar(4000) = NULL,
    @SQLDelete nvarchar(4000) = NULL,
    @IsVirtualTable bit = NULL,
    @InDebug bit = NULL,
    @ShowSaveButton bit = NULL,
    @ShowDeleteButton bit = NULL,
    @ShowNewButton bit = NULL,
    @PopupReturn nvarchar(100) = NULL,
    @GridHeight int = NULL,
    @GridWidth int = NULL,
    @EditAreaWidth int = NULL,
    @EditAreaHeight int = NULL,
    @GridHeaderHeight int = NULL,
    @ShowGrid bit = NULL,
    @ShowTree bit = NULL,
    @GTAutoSize bit = NULL,
    @TableName nvarchar(50) = NULL,
    @TablePrefix nvarchar(50) = NULL,
    @SQLTreeSelect nvarchar(4000) = NULL,
    @AllowExcelExport bit = NULL,
    @ButtonTextNew nvarchar(100) = NULL,
    @ButtonTextDelete nvarchar(100) = NULL,
    @ButtonTextSave nvarchar(100) = NULL,
    @FieldTreeDescription nvarchar(50) = NULL,
    @FieldTreeID nvarchar(50) = NULL,
    @FieldTreeParentID nvarchar(50) = NULL,
    @FormDescription nvarchar(4000) = NULL,
    @NoOverrideDefaulByLink bit = NULL,
    @PreLoadDefault nvarchar(4000) = NULL,
    @AdminWhere nvarchar(1000) = NULL,
    @UserWhere nvarchar(1000) = NULL,
    @PageSize int = NULL,
    @AllowSorting bit = NULL,
    @AllowPagging bit = NULL,
    @ShowFilter bit = NULL,
    @AddWhere nvarchar(100) = NULL,
    @RegisterVariable nvarchar(1000) = NULL,
    @UpdateObject nvarchar(100) = NULL,
    @UserID nvarchar(10) = NULL,
    @LangID nvarchar(10) = NULL,
    @ShowDataSpy bit = NULL,
    @AltSavePrompt nvarchar(100) = NULL,
    @AltRequirePrompt nvarchar(100) = NULL,
    @AltRecCountPrompt nvarchar(100) = NULL,
    @DisableSGWhere bit = NULL,
    @DisableSOWhere bit = NULL,
    @ObjType nvarchar(4) = NULL,
    @ShowTLine bit = NULL,
    @TLGroupWidth int = NULL,
    @RowHeight int = NULL,
    @RemHTMLTag bit = NULL,
    @MultiSelect bit = NULL,
    @AddNewIfEmpty bit = NULL,
    @StartupCmd nvarchar(4000) = NULL,
    @NoSOAW bit = NULL,
    @NoSSAW bit = NULL,
    @AllowQuickFilter bit = NULL,
    @TreeWidth int = NULL,
    @TreeHeight int = NULL,
    @CustOrder nvarchar(100) = NULL,
    @TreeNullValue nvarchar(100) = NULL,
    @LGT bit = NULL,
    @pHeight int = NULL,
    @pWidth int = NULL,
    @Child nvarchar(1000) = NULL,
    @DBTab int = NULL,
    @ShowHelp bit = NULL,
    @QSVariable nvarchar(1000) = NULL,
    @HideErr bit = NULL,
    @SectionName nvarchar(100) = NULL,
    @GroupID nvarchar(10) = NULL,
    @AutoPageOff bit = NULL,
    @p1 nvarchar(1000) = NULL,
    @p2 nvarchar(1000) = NULL,
    @b1 bit = NULL,
    @b2 bit = NULL,
    @ToTrans bit = NULL,
    @HideTitle bit = NULL,
    @DefFField nvarchar(100) = NULL,
    @DynamicTitle bit = NULL,
    @AllowEditGrid bit = NULL,
    @EditDataspy bit = NULL,
    @Customize bit = NULL,
    @CondFormatGrid nvarchar(1000) = NULL,
    @TryCatchSQL bit = NULL,
    @EnableSystemTran bit = NULL,
    @NoLoadList bit = NULL,
    @ShowDayPilot bit = NULL,
    @NoReset bit = NULL,
    @DayPilotWidth int = NULL,
    @DayPilotHeight int = NULL,
    @SQLTLine nvarchar(4000) = NULL,
    @TLinePostback bit = NULL,
    @AllowChangePK bit = NULL,
    @AllowNoLogin bit = NULL,
    @FilterOnChange nvarchar(4000) = NULL,
    @FieldTreeTooltipID nvarchar(4000) = NULL,
    @CurrentFilterCond int = NULL,
    @p3 nvarchar(4000) = NULL,
    @p4 nvarchar(4000) = NULL,
    @b3 bit = NULL,
    @b4 bit = NULL,
    @ConfirmChanges bit = NULL,
    @WorkflowID nvarchar(4000) = NULL,
    @ShowAudit bit = NULL,
    @AdvOptions nvarchar(4000) = NULL,
    @FormVersion nvarchar(4000) = NULL,
    @IsLocked bit = NULL,
    @LockedBy nvarchar(4000) = NULL,
    @LockedDate datetime = NULL,
    @jsDoReady nvarchar(4000) = NULL,
    @CustomFormValue1 nvarchar(4000) = NULL,
    @CustomFormValue2 nvarchar(4000) = NULL,
    @CustomFormValue3 nvarchar(4000) = NULL,
    @CustomFormValue4 nvarchar(4000) = NULL,
    @CustomFormValue5 nvarchar(4000) = NULL,
    @SpeedTest bit = NULL
AS
BEGIN
    SELECT * FROM VS_Forms
    WHERE (ISNULL(@FormID, '') = '' OR [FormID] LIKE @FormID)
      AND (ISNULL(@QueryStringGridFieldID, '') = '' OR [QueryStringGridFieldID] LIKE @QueryStringGridFieldID)
      AND (ISNULL(@QueryStringFieldID, '') = '' OR [QueryStringFieldID] LIKE @QueryStringFieldID)
      AND (ISNULL(@QueryStringFieldUserID, '') = '' OR [QueryStringFieldUserID] LIKE @QueryStringFieldUserID)
      AND (ISNULL(@Title, '') = '' OR [Title] LIKE @Title)
      AND (ISNULL(@SQLSelect, '') = '' OR [SQLSelect] LIKE @SQLSelect)
      AND (ISNULL(@SQLGridSelect, '') = '' OR [SQLGridSelect] LIKE @SQLGridSelect)
      AND (ISNULL(@SQLUpdate, '') = '' OR [SQLUpdate] LIKE @SQLUpdate)
      AND (ISNULL(@SQLDelete, '') = '' OR [SQLDelete] LIKE @SQLDelete)
      AND (ISNULL(@IsVirtualTable, 0) = 0 OR [IsVirtualTable] = 1)
      AND (ISNULL(@InDebug, 0) = 0 OR [InDebug] = 1)
      AND (ISNULL(@ShowSaveButton, 0) = 0 OR [ShowSaveButton] = 1)
      AND (ISNULL(@ShowDeleteButton, 0) = 0 OR [ShowDeleteButton] = 1)
      AND (ISNULL(@ShowNewButton, 0) = 0 OR [ShowNewButton] = 1)
      AND (ISNULL(@PopupReturn, '') = '' OR [PopupReturn] LIKE @PopupReturn)
      AND (ISNULL(@GridHeight, 0) = 0 OR [GridHeight] = @GridHeight)
      AND (ISNULL(@GridWidth, 0) = 0 OR [GridWidth] = @GridWidth)
      AND (ISNULL(@EditAreaWidth, 0) = 0 OR [EditAreaWidth] = @EditAreaWidth)
      AND (ISNULL(@EditAreaHeight, 0) = 0 OR [EditAreaHeight] = @EditAreaHeight)
      AND (ISNULL(@GridHeaderHeight, 0) = 0 OR [GridHeaderHeight] = @GridHeaderHeight)
      AND (ISNULL(@ShowGrid, 0) = 0 OR [ShowGrid] = 1)
      AND (ISNULL(@ShowTree, 0) = 0 OR [ShowTree] = 1)
      AND (ISNULL(@GTAutoSize, 0) = 0 OR [GTAutoSize] = 1)
      AND (ISNULL(@TableName, '') = '' OR [TableName] LIKE @TableName)
      AND (ISNULL(@TablePrefix, '') = '' OR [TablePrefix] LIKE @TablePrefix)
      AND (ISNULL(@SQLTreeSelect, '') = '' OR [SQLTreeSelect] LIKE @SQLTreeSelect)
      AND (ISNULL(@AllowExcelExport, 0) = 0 OR [AllowExcelExport] = 1)
      AND (ISNULL(@ButtonTextNew, '') = '' OR [ButtonTextNew] LIKE @ButtonTextNew)
      AND (ISNULL(@ButtonTextDelete, '') = '' OR [ButtonTextDelete] LIKE @ButtonTextDelete)
      AND (ISNULL(@ButtonTextSave, '') = '' OR [ButtonTextSave] LIKE @ButtonTextSave)
      AND (ISNULL(@FieldTreeDescription, '') = '' OR [FieldTreeDescription] LIKE @FieldTreeDescription)
      AND (ISNULL(@FieldTreeID, '') = '' OR [FieldTreeID] LIKE @FieldTreeID)
      AND (ISNULL(@FieldTreeParentID, '') = '' OR [FieldTreeParentID] LIKE @FieldTreeParentID)
      AND (ISNULL(@FormDescription, '') = '' OR [FormDescription] LIKE @FormDescription)
      AND (ISNULL(@NoOverrideDefaulByLink, 0) = 0 OR [NoOverrideDefaulByLink] = 1)
      AND (ISNULL(@PreLoadDefault, '') = '' OR [PreLoadDefault] LIKE @PreLoadDefault)
      AND (ISNULL(@AdminWhere, '') = '' OR [AdminWhere] LIKE @AdminWhere)
      AND (ISNULL(@UserWhere, '') = '' OR [UserWhere] LIKE @UserWhere)
      AND (ISNULL(@PageSize, 0) = 0 OR [PageSize] = @PageSize)
      AND (ISNULL(@AllowSorting, 0) = 0 OR [AllowSorting] = 1)
      AND (ISNULL(@AllowPagging, 0) = 0 OR [AllowPagging] = 1)
      AND (ISNULL(@ShowFilter, 0) = 0 OR [ShowFilter] = 1)
      AND (ISNULL(@AddWhere, '') = '' OR [AddWhere] LIKE @AddWhere)
      AND (ISNULL(@RegisterVariable, '') = '' OR [RegisterVariable] LIKE @RegisterVariable)
      AND (ISNULL(@UpdateObject, '') = '' OR [UpdateObject] LIKE @UpdateObject)
      AND (ISNULL(@UserID, '') = '' OR [UserID] LIKE @UserID)
      AND (ISNULL(@LangID, '') = '' OR [LangID] LIKE @LangID)
      AND (ISNULL(@ShowDataSpy, 0) = 0 OR [ShowDataSpy] = 1)
      AND (ISNULL(@AltSavePrompt, '') = '' OR [AltSavePrompt] LIKE @AltSavePrompt)
      AND (ISNULL(@AltRequirePrompt, '') = '' OR [AltRequirePrompt] LIKE @AltRequirePrompt)
      AND (ISNULL(@AltRecCountPrompt, '') = '' OR [AltRecCountPrompt] LIKE @AltRecCountPrompt)
      AND (ISNULL(@DisableSGWhere, 0) = 0 OR [DisableSGWhere] = 1)
      AND (ISNULL(@DisableSOWhere, 0) = 0 OR [DisableSOWhere] = 1)
      AND (ISNULL(@ObjType, '') = '' OR [ObjType] LIKE @ObjType)
      AND (ISNULL(@ShowTLine, 0) = 0 OR [ShowTLine] = 1)
      AND (ISNULL(@TLGroupWidth, 0) = 0 OR [TLGroupWidth] = @TLGroupWidth)
      AND (ISNULL(@RowHeight, 0) = 0 OR [RowHeight] = @RowHeight)
      AND (ISNULL(@RemHTMLTag, 0) = 0 OR [RemHTMLTag] = 1)
      AND (ISNULL(@MultiSelect, 0) = 0 OR [MultiSelect] = 1)
      AND (ISNULL(@AddNewIfEmpty, 0) = 0 OR [AddNewIfEmpty] = 1)
      AND (ISNULL(@StartupCmd, '') = '' OR [StartupCmd] LIKE @StartupCmd)
      AND (ISNULL(@NoSOAW, 0) = 0 OR [NoSOAW] = 1)
      AND (ISNULL(@NoSSAW, 0) = 0 OR [NoSSAW] = 1)
      AND (ISNULL(@AllowQuickFilter, 0) = 0 OR [AllowQuickFilter] = 1)
      AND (ISNULL(@TreeWidth, 0) = 0 OR [TreeWidth] = @TreeWidth)
      AND (ISNULL(@TreeHeight, 0) = 0 OR [TreeHeight] = @TreeHeight)
      AND (ISNULL(@CustOrder, '') = '' OR [CustOrder] LIKE @CustOrder)
      AND (ISNULL(@TreeNullValue, '') = '' OR [TreeNullValue] LIKE @TreeNullValue)
      AND (ISNULL(@LGT, 0) = 0 OR [LGT] = 1)
      AND (ISNULL(@pHeight, 0) = 0 OR [pHeight] = @pHeight)
      AND (ISNULL(@pWidth, 0) = 0 OR [pWidth] = @pWidth)
      AND (ISNULL(@Child, '') = '' OR [Child] LIKE @Child)
      AND (ISNULL(@DBTab, 0) = 0 OR [DBTab] = @DBTab)
      AND (ISNULL(@ShowHelp, 0) = 0 OR [ShowHelp] = 1)
      AND (ISNULL(@QSVariable, '') = '' OR [QSVariable] LIKE @QSVariable)
      AND (ISNULL(@HideErr, 0) = 0 OR [HideErr] = 1)
      AND (ISNULL(@SectionName, '') = '' OR [SectionName] LIKE @SectionName)
      AND (ISNULL(@GroupID, '') = '' OR [GroupID] LIKE @GroupID)
      AND (ISNULL(@AutoPageOff, 0) = 0 OR [AutoPageOff] = 1)
      AND (ISNULL(@p1, '') = '' OR [p1] LIKE @p1)
      AND (ISNULL(@p2, '') = '' OR [p2] LIKE @p2)
      AND (ISNULL(@b1, 0) = 0 OR [b1] = 1)
      AND (ISNULL(@b2, 0) = 0 OR [b2] = 1)
      AND (ISNULL(@ToTrans, 0) = 0 OR [ToTrans] = 1)
      AND (ISNULL(@HideTitle, 0) = 0 OR [HideTitle] = 1)
      AND (ISNULL(@DefFField, '') = '' OR [DefFField] LIKE @DefFField)
      AND (ISNULL(@DynamicTitle, 0) = 0 OR [DynamicTitle] = 1)
      AND (ISNULL(@AllowEditGrid, 0) = 0 OR [AllowEditGrid] = 1)
      AND (ISNULL(@EditDataspy, 0) = 0 OR [EditDataspy] = 1)
      AND (ISNULL(@Customize, 0) = 0 OR [Customize] = 1)
      AND (ISNULL(@CondFormatGrid, '') = '' OR [CondFormatGrid] LIKE @CondFormatGrid)
      AND (ISNULL(@TryCatchSQL, 0) = 0 OR [TryCatchSQL] = 1)
      AND (ISNULL(@EnableSystemTran, 0) = 0 OR [EnableSystemTran] = 1)
      AND (ISNULL(@NoLoadList, 0) = 0 OR [NoLoadList] = 1)
      AND (ISNULL(@ShowDayPilot, 0) = 0 OR [ShowDayPilot] = 1)
      AND (ISNULL(@NoReset, 0) = 0 OR [NoReset] = 1)
      AND (ISNULL(@DayPilotWidth, 0) = 0 OR [DayPilotWidth] = @DayPilotWidth)
      AND (ISNULL(@DayPilotHeight, 0) = 0 OR [DayPilotHeight] = @DayPilotHeight)
      AND (ISNULL(@SQLTLine, '') = '' OR [SQLTLine] LIKE @SQLTLine)
      AND (ISNULL(@TLinePostback, 0) = 0 OR [TLinePostback] = 1)
      AND (ISNULL(@AllowChangePK, 0) = 0 OR [AllowChangePK] = 1)
      AND (ISNULL(@AllowNoLogin, 0) = 0 OR [AllowNoLogin] = 1)
      AND (ISNULL(@FilterOnChange, '') = '' OR [FilterOnChange] LIKE @FilterOnChange)
      AND (ISNULL(@FieldTreeTooltipID, '') = '' OR [FieldTreeTooltipID] LIKE @FieldTreeTooltipID)
      AND (ISNULL(@CurrentFilterCond, 0) = 0 OR [CurrentFilterCond] = @CurrentFilterCond)
      AND (ISNULL(@p3, '') = '' OR [p3] LIKE @p3)
      AND (ISNULL(@p4, '') = '' OR [p4] LIKE @p4)
      AND (ISNULL(@b3, 0) = 0 OR [b3] = 1)
      AND (ISNULL(@b4, 0) = 0 OR [b4] = 1)
      AND (ISNULL(@ConfirmChanges, 0) = 0 OR [ConfirmChanges] = 1)
      AND (ISNULL(@WorkflowID, '') = '' OR [WorkflowID] LIKE @WorkflowID)
      AND (ISNULL(@ShowAudit, 0) = 0 OR [ShowAudit] = 1)
      AND (ISNULL(@AdvOptions, '') = '' OR [AdvOptions] LIKE @AdvOptions)
      AND (ISNULL(@FormVersion, '') = '' OR [FormVersion] LIKE @FormVersion)
      AND (ISNULL(@IsLocked, 0) = 0 OR [IsLocked] = 1)
      AND (ISNULL(@LockedBy, '') = '' OR [LockedBy] LIKE @LockedBy)
      AND (@LockedDate IS NULL OR [LockedDate] = @LockedDate)
      AND (ISNULL(@jsDoReady, '') = '' OR [jsDoReady] LIKE @jsDoReady)
      AND (ISNULL(@CustomFormValue1, '') = '' OR [CustomFormValue1] LIKE @CustomFormValue1)
      AND (ISNULL(@CustomFormValue2, '') = '' OR [CustomFormValue2] LIKE @CustomFormValue2)
      AND (ISNULL(@CustomFormValue3, '') = '' OR [CustomFormValue3] LIKE @CustomFormValue3)
      AND (ISNULL(@CustomFormValue4, '') = '' OR [CustomFormValue4] LIKE @CustomFormValue4)
      AND (ISNULL(@CustomFormValue5, '') = '' OR [CustomFormValue5] LIKE @CustomFormValue5)
      AND (ISNULL(@SpeedTest, 0) = 0 OR [SpeedTest] = 1)
    ORDER BY FormID
END
GO

-- A new form over table @TableName: one field per column (control from the column type, key, identity and
-- required flags from the table, a rowversion computed, a bit unchecked by default), laid out in
-- @ColumnCount columns in @PanelGroup; captions without the column prefix @TablePrefix + '_'.
-- @Type is the form type (LST, MST, DTL, TRE, ...).
CREATE PROCEDURE VS_Forms_Generate
    @FormID nvarchar(50) = NULL,
    @TableName nvarchar(128) = NULL,
    @Type nvarchar(4) = NULL,
    @ColumnCount int = NULL,
    @TablePrefix nvarchar(50) = NULL,
    @GroupID nvarchar(10) = NULL,
    @PanelGroup nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@FormID, '') = ''
    BEGIN
        RAISERROR('Nie podano identyfikatora formularza.', 16, 1)
        RETURN
    END
    IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName)
    BEGIN
        RAISERROR('Tabela %s nie istnieje.', 16, 1, @TableName)
        RETURN
    END
    IF EXISTS (SELECT * FROM VS_Forms WHERE FormID = @FormID)
    BEGIN
        RAISERROR('Formularz %s już istnieje.', 16, 1, @FormID)
        RETURN
    END
    DECLARE @ObjID int
    SET @ObjID = OBJECT_ID(@TableName)
    IF ISNULL(@ColumnCount, 0) < 1 SET @ColumnCount = 1
    SET @Type = ISNULL(NULLIF(@Type, ''), 'MST')
    SET @PanelGroup = ISNULL(NULLIF(@PanelGroup, ''), 'A')
    INSERT INTO VS_Forms (FormID, Title, TableName, TablePrefix, GroupID, ObjType, LangID, ShowGrid, ShowTree,
        ShowSaveButton, ShowDeleteButton, ShowNewButton, AllowSorting, AllowPagging, PageSize, ShowFilter, CurrentFilterCond)
    VALUES (@FormID, @TableName, @TableName, NULLIF(@TablePrefix, ''), @GroupID, @Type, 'PL',
        CASE WHEN @Type IN ('LST', 'MST', 'DTL', 'MIX') THEN 1 ELSE 0 END, CASE WHEN @Type = 'TRE' THEN 1 ELSE 0 END,
        1, 1, 1, 1, 1, 20, 1, 2)
    INSERT INTO VS_FormFields (FormID, FieldID, FieldName, TableName, Caption, ControlType, DataType, DataTypeSQL, [Length],
        IsPK, b1, Is2Dir, [Require], Visible, [ReadOnly], NotUse, GridColIndex, AllowSort, AllowFilter, PanelGroup,
        NoRow, NoColumn, NoColspan, TLType, IsComputed, DefaultValue)
    SELECT @FormID, c.COLUMN_NAME, c.COLUMN_NAME, @TableName,
        CASE WHEN ISNULL(@TablePrefix, '') <> '' AND SUBSTRING(c.COLUMN_NAME, 1, LEN(@TablePrefix) + 1) = @TablePrefix + '_'
            THEN SUBSTRING(c.COLUMN_NAME, LEN(@TablePrefix) + 2, 128) ELSE c.COLUMN_NAME END,
        CASE WHEN COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity') = 1 OR c.DATA_TYPE = 'timestamp' THEN 'LBL'
            WHEN c.DATA_TYPE = 'bit' THEN 'CHK'
            WHEN c.DATA_TYPE IN ('date', 'datetime', 'smalldatetime', 'datetime2') THEN 'DTX'
            WHEN c.DATA_TYPE IN ('tinyint', 'smallint', 'int', 'bigint', 'decimal', 'numeric', 'money', 'smallmoney', 'float', 'real') THEN 'NTX'
            WHEN c.DATA_TYPE IN ('text', 'ntext') OR c.CHARACTER_MAXIMUM_LENGTH = -1 OR c.CHARACTER_MAXIMUM_LENGTH > 255 THEN 'MTX'
            ELSE 'TXT' END,
        CASE WHEN c.DATA_TYPE = 'bit' THEN 'System.Boolean'
            WHEN c.DATA_TYPE = 'tinyint' THEN 'System.Byte'
            WHEN c.DATA_TYPE = 'smallint' THEN 'System.Int16'
            WHEN c.DATA_TYPE = 'int' THEN 'System.Int32'
            WHEN c.DATA_TYPE IN ('bigint', 'timestamp') THEN 'System.Int64'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric', 'money', 'smallmoney') THEN 'System.Decimal'
            WHEN c.DATA_TYPE = 'float' THEN 'System.Double'
            WHEN c.DATA_TYPE = 'real' THEN 'System.Single'
            WHEN c.DATA_TYPE IN ('date', 'datetime', 'smalldatetime', 'datetime2') THEN 'System.DateTime'
            WHEN c.DATA_TYPE = 'uniqueidentifier' THEN 'System.Guid'
            WHEN c.DATA_TYPE IN ('binary', 'varbinary', 'image') THEN 'System.Byte[]'
            ELSE 'System.String' END,
        CASE WHEN c.DATA_TYPE = 'timestamp' THEN 'bigint'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.NUMERIC_PRECISION) + ',' + CONVERT(nvarchar(10), c.NUMERIC_SCALE) + ')'
            WHEN c.CHARACTER_MAXIMUM_LENGTH = -1 THEN c.DATA_TYPE + '(max)'
            WHEN c.DATA_TYPE IN ('char', 'varchar', 'nchar', 'nvarchar', 'binary', 'varbinary') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.CHARACTER_MAXIMUM_LENGTH) + ')'
            ELSE c.DATA_TYPE END,
        ISNULL(c.CHARACTER_MAXIMUM_LENGTH, 0),
        CASE WHEN k.COLUMN_NAME IS NULL THEN 0 ELSE 1 END,
        ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0),
        ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0),
        CASE WHEN c.IS_NULLABLE = 'NO' AND c.DATA_TYPE NOT IN ('bit', 'timestamp') AND ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0) = 0 THEN 1 ELSE 0 END,
        CASE WHEN c.DATA_TYPE = 'timestamp' THEN 0 ELSE 1 END,
        0, 0,
        CASE WHEN c.DATA_TYPE NOT IN ('timestamp', 'text', 'ntext', 'image') AND ISNULL(c.CHARACTER_MAXIMUM_LENGTH, 0) <> -1 THEN c.ORDINAL_POSITION ELSE 0 END,
        1, 1, @PanelGroup,
        (c.ORDINAL_POSITION - 1) / @ColumnCount + 1,
        (c.ORDINAL_POSITION - 1) % @ColumnCount + 1,
        1, 0,
        CASE WHEN c.DATA_TYPE = 'timestamp' THEN 1 ELSE 0 END,
        CASE WHEN c.DATA_TYPE = 'bit' THEN '0' END
    FROM INFORMATION_SCHEMA.COLUMNS c
    LEFT JOIN (SELECT ku.COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc
        INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE ku ON ku.CONSTRAINT_NAME = tc.CONSTRAINT_NAME AND ku.TABLE_NAME = tc.TABLE_NAME
        WHERE tc.TABLE_NAME = @TableName AND tc.CONSTRAINT_TYPE = 'PRIMARY KEY') k ON k.COLUMN_NAME = c.COLUMN_NAME
    WHERE c.TABLE_NAME = @TableName
END
GO

-- A copy of form @FormID as @NewFormID (in group @GroupID when given): the form, its fields, zones,
-- commands and time lines.
CREATE PROCEDURE VS_Forms_CopyForm
    @FormID nvarchar(50) = NULL,
    @NewFormID nvarchar(50) = NULL,
    @GroupID nvarchar(10) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF NOT EXISTS (SELECT * FROM VS_Forms WHERE FormID = @FormID)
    BEGIN
        RAISERROR('Formularz %s nie istnieje.', 16, 1, @FormID)
        RETURN
    END
    IF ISNULL(@NewFormID, '') = '' OR EXISTS (SELECT * FROM VS_Forms WHERE FormID = @NewFormID)
    BEGIN
        RAISERROR('Formularz %s już istnieje.', 16, 1, @NewFormID)
        RETURN
    END
    INSERT INTO VS_Forms ([FormID], [QueryStringGridFieldID], [QueryStringFieldID], [QueryStringFieldUserID], [Title],
        [SQLSelect], [SQLGridSelect], [SQLUpdate], [SQLDelete], [IsVirtualTable], [InDebug], [ShowSaveButton],
        [ShowDeleteButton], [ShowNewButton], [PopupReturn], [GridHeight], [GridWidth], [EditAreaWidth],
        [EditAreaHeight], [GridHeaderHeight], [ShowGrid], [ShowTree], [GTAutoSize], [TableName], [TablePrefix],
        [SQLTreeSelect], [AllowExcelExport], [ButtonTextNew], [ButtonTextDelete], [ButtonTextSave],
        [FieldTreeDescription], [FieldTreeID], [FieldTreeParentID], [FormDescription],
        [NoOverrideDefaulByLink], [PreLoadDefault], [AdminWhere], [UserWhere], [PageSize], [AllowSorting],
        [AllowPagging], [ShowFilter], [AddWhere], [RegisterVariable], [UpdateObject], [UserID], [LangID],
        [ShowDataSpy], [AltSavePrompt], [AltRequirePrompt], [AltRecCountPrompt], [DisableSGWhere],
        [DisableSOWhere], [ObjType], [ShowTLine], [TLGroupWidth], [RowHeight], [RemHTMLTag], [MultiSelect],
        [AddNewIfEmpty], [StartupCmd], [NoSOAW], [NoSSAW], [AllowQuickFilter], [TreeWidth], [TreeHeight],
        [CustOrder], [TreeNullValue], [LGT], [pHeight], [pWidth], [Child], [DBTab], [ShowHelp], [QSVariable],
        [HideErr], [SectionName], [GroupID], [AutoPageOff], [p1], [p2], [b1], [b2], [ToTrans], [HideTitle],
        [DefFField], [DynamicTitle], [AllowEditGrid], [EditDataspy], [Customize], [CondFormatGrid],
        [TryCatchSQL], [EnableSystemTran], [NoLoadList], [ShowDayPilot], [NoReset], [DayPilotWidth],
        [DayPilotHeight], [SQLTLine], [TLinePostback], [AllowChangePK], [AllowNoLogin], [FilterOnChange],
        [FieldTreeTooltipID], [CurrentFilterCond], [p3], [p4], [b3], [b4], [ConfirmChanges], [WorkflowID],
        [Readonly], [_UserID], [ShowAudit], [AdvOptions], [FormVersion], [IsLocked], [LockedBy], [LockedDate],
        [DocReadyBlock], [GridWidthMin], [GridHeightMin], [FormWidthMin], [FormHeightMin], [IsAdminForm],
        [PostbackSQL], [PivotForm], [PivotSQL], [PivotGroupField], [PivotAgregateFunc], [PivotAgregateField],
        [GridMultiSelect], [GridDblClickCommandsEnabled], [GridDblClickCommands], [GridClickCommands],
        [GridClickCommandsEnabled], [jsDoReady], [CustomFormValue1], [CustomFormValue2], [CustomFormValue3],
        [CustomFormValue4], [CustomFormValue5], [SpeedTest])
    SELECT @NewFormID, s.[QueryStringGridFieldID], s.[QueryStringFieldID], s.[QueryStringFieldUserID], s.[Title],
        s.[SQLSelect], s.[SQLGridSelect], s.[SQLUpdate], s.[SQLDelete], s.[IsVirtualTable], s.[InDebug],
        s.[ShowSaveButton], s.[ShowDeleteButton], s.[ShowNewButton], s.[PopupReturn], s.[GridHeight],
        s.[GridWidth], s.[EditAreaWidth], s.[EditAreaHeight], s.[GridHeaderHeight], s.[ShowGrid], s.[ShowTree],
        s.[GTAutoSize], s.[TableName], s.[TablePrefix], s.[SQLTreeSelect], s.[AllowExcelExport],
        s.[ButtonTextNew], s.[ButtonTextDelete], s.[ButtonTextSave], s.[FieldTreeDescription], s.[FieldTreeID],
        s.[FieldTreeParentID], s.[FormDescription], s.[NoOverrideDefaulByLink], s.[PreLoadDefault],
        s.[AdminWhere], s.[UserWhere], s.[PageSize], s.[AllowSorting], s.[AllowPagging], s.[ShowFilter],
        s.[AddWhere], s.[RegisterVariable], s.[UpdateObject], s.[UserID], s.[LangID], s.[ShowDataSpy],
        s.[AltSavePrompt], s.[AltRequirePrompt], s.[AltRecCountPrompt], s.[DisableSGWhere], s.[DisableSOWhere],
        s.[ObjType], s.[ShowTLine], s.[TLGroupWidth], s.[RowHeight], s.[RemHTMLTag], s.[MultiSelect],
        s.[AddNewIfEmpty], s.[StartupCmd], s.[NoSOAW], s.[NoSSAW], s.[AllowQuickFilter], s.[TreeWidth],
        s.[TreeHeight], s.[CustOrder], s.[TreeNullValue], s.[LGT], s.[pHeight], s.[pWidth], s.[Child],
        s.[DBTab], s.[ShowHelp], s.[QSVariable], s.[HideErr], s.[SectionName], ISNULL(@GroupID, s.[GroupID]),
        s.[AutoPageOff], s.[p1], s.[p2], s.[b1], s.[b2], s.[ToTrans], s.[HideTitle], s.[DefFField],
        s.[DynamicTitle], s.[AllowEditGrid], s.[EditDataspy], s.[Customize], s.[CondFormatGrid],
        s.[TryCatchSQL], s.[EnableSystemTran], s.[NoLoadList], s.[ShowDayPilot], s.[NoReset],
        s.[DayPilotWidth], s.[DayPilotHeight], s.[SQLTLine], s.[TLinePostback], s.[AllowChangePK],
        s.[AllowNoLogin], s.[FilterOnChange], s.[FieldTreeTooltipID], s.[CurrentFilterCond], s.[p3], s.[p4],
        s.[b3], s.[b4], s.[ConfirmChanges], s.[WorkflowID], s.[Readonly], s.[_UserID], s.[ShowAudit],
        s.[AdvOptions], s.[FormVersion], s.[IsLocked], s.[LockedBy], s.[LockedDate], s.[DocReadyBlock],
        s.[GridWidthMin], s.[GridHeightMin], s.[FormWidthMin], s.[FormHeightMin], s.[IsAdminForm],
        s.[PostbackSQL], s.[PivotForm], s.[PivotSQL], s.[PivotGroupField], s.[PivotAgregateFunc],
        s.[PivotAgregateField], s.[GridMultiSelect], s.[GridDblClickCommandsEnabled], s.[GridDblClickCommands],
        s.[GridClickCommands], s.[GridClickCommandsEnabled], s.[jsDoReady], s.[CustomFormValue1],
        s.[CustomFormValue2], s.[CustomFormValue3], s.[CustomFormValue4], s.[CustomFormValue5], s.[SpeedTest]
    FROM VS_Forms s WHERE s.FormID = @FormID
    INSERT INTO VS_FormFields ([FieldID], [FormID], [Caption], [FieldName], [TableName], [IsPK], [ControlType], [CaptionWidth],
        [ControlWidth], [ControlMinWidth], [NoColumn], [NoRow], [NoColspan], [Require], [RequireQuery],
        [ControlSource], [Visible], [VisibleQuery], [ReadOnly], [ReadOnlyQuery], [DefaultValue], [DataType],
        [DataTypeSQL], [Length], [ValidateQuery], [TextRows], [TextColumns], [Tooltip], [GridPk],
        [GridColIndex], [GridColWidth], [NotUse], [AllowSort], [AllowFilter], [DisplayFieldFormat],
        [DisplayGridFormat], [ValidateErrMessage], [GridColCaption], [CallbackMessage], [CallbackQuery],
        [GridAllign], [CaptionAlign], [PanelGroup], [FieldDesc], [AllowReportParam], [TextTransform],
        [ControlHeight], [InputMask], [Autopostback], [UserID], [LangID], [RegisterInJS], [JSVariable],
        [TLType], [ExFromWhere], [TreePK], [IsFilter], [ACEnable], [ServicePath], [ServiceMethod],
        [MinimumPrefixLength], [CompletionSetCount], [ACSql], [OnChange], [Is2Dir], [phtml], [shtml], [p1],
        [p2], [b1], [b2], [EditOnGrid], [ShowTooltip], [NoCustomize], [IsComputed], [NoUseRSTATUS],
        [NoRowspan], [CtrlStyle], [CaptionVAlign], [DynTooltip], [DynCaption], [SrcTableName], [SrcFieldName],
        [p3], [p4], [JSOnClick], [JSOnBlur], [JSOnFocus], [JSOnKeyUp], [JSOnDblClick], [p5], [p6], [b3], [b4],
        [WorkflowType], [_UserID], [ToCompare], [HideInAutoHelp], [AdvOptions], [JSOnChange],
        [DynGridColCaption], [ValidatorPosition], [CustomClassName], [DocReadyBlock], [ExtenderPanel],
        [ExtenderQuery], [SrcControlID], [GridHeaderTextOrientation], [GridMultiselectActive],
        [SkipExcelExport], [ExcelSummary], [AddTags], [CustomFieldValue1], [CustomFieldValue2],
        [CustomFieldValue3], [CustomFieldValue4], [CustomFieldValue5], [ExAutoFit], [ExShrinkToFit],
        [ExWrapText], [NoUseRSTATUS999], [EnabledWhenRowIsntLoaded], [BSClassControl], [BSClassLabel],
        [BSClassEditor], [BSCustomStyle], [LabelClass], [LabelStyle], [ContainerClass], [ContainerStyle],
        [AdditionalTitle], [GridColWidthMin], [GridColWidthMax])
    SELECT s.[FieldID], @NewFormID, s.[Caption], s.[FieldName], s.[TableName], s.[IsPK], s.[ControlType],
        s.[CaptionWidth], s.[ControlWidth], s.[ControlMinWidth], s.[NoColumn], s.[NoRow], s.[NoColspan],
        s.[Require], s.[RequireQuery], s.[ControlSource], s.[Visible], s.[VisibleQuery], s.[ReadOnly],
        s.[ReadOnlyQuery], s.[DefaultValue], s.[DataType], s.[DataTypeSQL], s.[Length], s.[ValidateQuery],
        s.[TextRows], s.[TextColumns], s.[Tooltip], s.[GridPk], s.[GridColIndex], s.[GridColWidth], s.[NotUse],
        s.[AllowSort], s.[AllowFilter], s.[DisplayFieldFormat], s.[DisplayGridFormat], s.[ValidateErrMessage],
        s.[GridColCaption], s.[CallbackMessage], s.[CallbackQuery], s.[GridAllign], s.[CaptionAlign],
        s.[PanelGroup], s.[FieldDesc], s.[AllowReportParam], s.[TextTransform], s.[ControlHeight],
        s.[InputMask], s.[Autopostback], s.[UserID], s.[LangID], s.[RegisterInJS], s.[JSVariable], s.[TLType],
        s.[ExFromWhere], s.[TreePK], s.[IsFilter], s.[ACEnable], s.[ServicePath], s.[ServiceMethod],
        s.[MinimumPrefixLength], s.[CompletionSetCount], s.[ACSql], s.[OnChange], s.[Is2Dir], s.[phtml],
        s.[shtml], s.[p1], s.[p2], s.[b1], s.[b2], s.[EditOnGrid], s.[ShowTooltip], s.[NoCustomize],
        s.[IsComputed], s.[NoUseRSTATUS], s.[NoRowspan], s.[CtrlStyle], s.[CaptionVAlign], s.[DynTooltip],
        s.[DynCaption], s.[SrcTableName], s.[SrcFieldName], s.[p3], s.[p4], s.[JSOnClick], s.[JSOnBlur],
        s.[JSOnFocus], s.[JSOnKeyUp], s.[JSOnDblClick], s.[p5], s.[p6], s.[b3], s.[b4], s.[WorkflowType],
        s.[_UserID], s.[ToCompare], s.[HideInAutoHelp], s.[AdvOptions], s.[JSOnChange], s.[DynGridColCaption],
        s.[ValidatorPosition], s.[CustomClassName], s.[DocReadyBlock], s.[ExtenderPanel], s.[ExtenderQuery],
        s.[SrcControlID], s.[GridHeaderTextOrientation], s.[GridMultiselectActive], s.[SkipExcelExport],
        s.[ExcelSummary], s.[AddTags], s.[CustomFieldValue1], s.[CustomFieldValue2], s.[CustomFieldValue3],
        s.[CustomFieldValue4], s.[CustomFieldValue5], s.[ExAutoFit], s.[ExShrinkToFit], s.[ExWrapText],
        s.[NoUseRSTATUS999], s.[EnabledWhenRowIsntLoaded], s.[BSClassControl], s.[BSClassLabel],
        s.[BSClassEditor], s.[BSCustomStyle], s.[LabelClass], s.[LabelStyle], s.[ContainerClass],
        s.[ContainerStyle], s.[AdditionalTitle], s.[GridColWidthMin], s.[GridColWidthMax]
    FROM VS_FormFields s WHERE s.FormID = @FormID
    INSERT INTO SYS_Zones ([ZoneID], [FormID], [ZoneParentID], [Title], [Type], [RowNo], [ColNo], [Width], [Height], [Visible],
        [NoUse], [HTMLBody], [BestFitIfLast], [OrderInCol], [OptionalTabCaption], [Style], [StyleType],
        [CssClass], [StyleHeader], [StyleContent], [DefaultCondition], [ConditionChangeEffect], [DynTitle],
        [DynTabCaption], [MaxColumn], [MaxRow], [FieldsCount], [ReadOnly], [BSClass], [BSState],
        [BSCustomStyle], [HeightMin], [WidthMin], [HeightMax], [WidthMax], [HeaderClass], [HeaderStyle],
        [BodyClass], [BodyStyle], [FooterClass], [FooterStyle])
    SELECT s.[ZoneID], @NewFormID, s.[ZoneParentID], s.[Title], s.[Type], s.[RowNo], s.[ColNo], s.[Width],
        s.[Height], s.[Visible], s.[NoUse], s.[HTMLBody], s.[BestFitIfLast], s.[OrderInCol],
        s.[OptionalTabCaption], s.[Style], s.[StyleType], s.[CssClass], s.[StyleHeader], s.[StyleContent],
        s.[DefaultCondition], s.[ConditionChangeEffect], s.[DynTitle], s.[DynTabCaption], s.[MaxColumn],
        s.[MaxRow], s.[FieldsCount], s.[ReadOnly], s.[BSClass], s.[BSState], s.[BSCustomStyle], s.[HeightMin],
        s.[WidthMin], s.[HeightMax], s.[WidthMax], s.[HeaderClass], s.[HeaderStyle], s.[BodyClass],
        s.[BodyStyle], s.[FooterClass], s.[FooterStyle]
    FROM SYS_Zones s WHERE s.FormID = @FormID
    INSERT INTO VS_FormCmd ([ID], [FormID], [FieldID], [Code], [Command], [Description])
    SELECT CONVERT(nvarchar(50), NEWID()), @NewFormID, s.[FieldID], s.[Code], s.[Command], s.[Description]
    FROM VS_FormCmd s WHERE s.FormID = @FormID
    INSERT INTO VS_TLines ([TLineID], [FormID], [Caption], [FieldGroup], [FieldStart], [FieldEnd], [FieldValue], [FieldValueType],
        [UnitTL1], [UnitTL2], [UnitTL3], [AllowResizeH], [ShowGroupField], [CustomColor], [BGColor],
        [BGColorStart], [BGColorEnd])
    SELECT CONVERT(nvarchar(50), NEWID()), @NewFormID, s.[Caption], s.[FieldGroup], s.[FieldStart], s.[FieldEnd],
        s.[FieldValue], s.[FieldValueType], s.[UnitTL1], s.[UnitTL2], s.[UnitTL3], s.[AllowResizeH],
        s.[ShowGroupField], s.[CustomColor], s.[BGColor], s.[BGColorStart], s.[BGColorEnd]
    FROM VS_TLines s WHERE s.FormID = @FormID
END
GO

-- The text of a save procedure <table>_Update for a form, one line a row (the caller joins them): one
-- parameter per field that is a column of the form's table (p1, else TableName), in the order of the
-- form's fields, so that the form's SQLUpdate "EXEC dbo.[<table>_Update] [PARAMETRY]" (the runtime
-- replaces [PARAMETRY] with the same fields) calls it; it updates the row with the form's key or inserts it.
CREATE PROCEDURE VS_Forms_GenerateProcUpdate
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Table nvarchar(128), @ObjID int, @NL nvarchar(2)
    SELECT @Table = ISNULL(NULLIF(p1, ''), TableName) FROM VS_Forms WHERE FormID = @FormID
    IF ISNULL(@Table, '') = ''
    BEGIN
        RAISERROR('Formularz %s nie ma tabeli.', 16, 1, @FormID)
        RETURN
    END
    IF NOT EXISTS (SELECT * FROM VS_FormFields WHERE FormID = @FormID AND ISNULL(NotUse, 0) = 0 AND IsPK = 1)
    BEGIN
        RAISERROR('Formularz %s nie ma klucza.', 16, 1, @FormID)
        RETURN
    END
    SET @ObjID = OBJECT_ID(@Table)
    SET @NL = CHAR(13) + CHAR(10);
    WITH p AS (
        SELECT ROW_NUMBER() OVER (ORDER BY f.PanelGroup, f.NoRow, f.NoColumn, f.FieldID) AS Ord,
            ROW_NUMBER() OVER (ORDER BY f.PanelGroup DESC, f.NoRow DESC, f.NoColumn DESC, f.FieldID DESC) AS RevAll,
            ROW_NUMBER() OVER (PARTITION BY CASE WHEN ISNULL(f.IsPK, 0) = 0 AND ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0) = 0 THEN 1 ELSE 0 END
                ORDER BY f.PanelGroup DESC, f.NoRow DESC, f.NoColumn DESC, f.FieldID DESC) AS RevUpd,
            ROW_NUMBER() OVER (PARTITION BY ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0)
                ORDER BY f.PanelGroup DESC, f.NoRow DESC, f.NoColumn DESC, f.FieldID DESC) AS RevIns,
            c.COLUMN_NAME AS Col, ISNULL(f.IsPK, 0) AS IsPK, ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0) AS IsIdentity,
            CASE WHEN c.DATA_TYPE IN ('decimal', 'numeric') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.NUMERIC_PRECISION) + ',' + CONVERT(nvarchar(10), c.NUMERIC_SCALE) + ')'
                WHEN c.CHARACTER_MAXIMUM_LENGTH = -1 THEN c.DATA_TYPE + '(max)'
                WHEN c.DATA_TYPE IN ('char', 'varchar', 'nchar', 'nvarchar', 'binary', 'varbinary') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.CHARACTER_MAXIMUM_LENGTH) + ')'
                ELSE c.DATA_TYPE END AS SqlType
        FROM VS_FormFields f
        INNER JOIN INFORMATION_SCHEMA.COLUMNS c ON c.TABLE_NAME = @Table AND c.COLUMN_NAME = f.FieldName
        WHERE f.FormID = @FormID AND ISNULL(f.NotUse, 0) = 0 AND c.DATA_TYPE <> 'timestamp'
    )
    SELECT x.Line + @NL AS Line
    FROM (
        SELECT 1 AS Part, 0 AS Ord, 'CREATE PROCEDURE [dbo].[' + @Table + '_Update]' AS Line
        UNION ALL SELECT 2, p.Ord, '    @' + p.Col + ' ' + p.SqlType + CASE WHEN p.RevAll > 1 THEN ',' ELSE '' END FROM p
        UNION ALL SELECT 3, 0, 'AS'
        UNION ALL SELECT 3, 1, 'BEGIN'
        UNION ALL SELECT 3, 2, '    SET NOCOUNT ON'
        UNION ALL SELECT 3, 3, '    IF EXISTS (SELECT * FROM dbo.[' + @Table + '] WHERE 1 = 1'
        UNION ALL SELECT 4, p.Ord, '        AND [' + p.Col + '] = @' + p.Col FROM p WHERE p.IsPK = 1
        UNION ALL SELECT 5, 0, '    )'
        UNION ALL SELECT 5, 1, '        UPDATE dbo.[' + @Table + '] SET'
        UNION ALL SELECT 6, p.Ord, '            [' + p.Col + '] = @' + p.Col + CASE WHEN p.RevUpd > 1 THEN ',' ELSE '' END FROM p WHERE p.IsPK = 0 AND p.IsIdentity = 0
        UNION ALL SELECT 7, 0, '        WHERE 1 = 1'
        UNION ALL SELECT 8, p.Ord, '            AND [' + p.Col + '] = @' + p.Col FROM p WHERE p.IsPK = 1
        UNION ALL SELECT 9, 0, '    ELSE'
        UNION ALL SELECT 9, 1, '        INSERT INTO dbo.[' + @Table + '] ('
        UNION ALL SELECT 10, p.Ord, '            [' + p.Col + ']' + CASE WHEN p.RevIns > 1 THEN ',' ELSE '' END FROM p WHERE p.IsIdentity = 0
        UNION ALL SELECT 11, 0, '        ) VALUES ('
        UNION ALL SELECT 12, p.Ord, '            @' + p.Col + CASE WHEN p.RevIns > 1 THEN ',' ELSE '' END FROM p WHERE p.IsIdentity = 0
        UNION ALL SELECT 13, 0, '        )'
        UNION ALL SELECT 13, 1, 'END'
    ) x
    ORDER BY x.Part, x.Ord
END
GO

-- The SQLUpdate text of a form that saves through the procedure VS_Forms_GenerateProcUpdate writes.
CREATE PROCEDURE VS_Forms_GenerateUpdateProc
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT 'EXEC dbo.[' + ISNULL(NULLIF(p1, ''), TableName) + '_Update] [PARAMETRY]' AS SQLUpdate
    FROM VS_Forms WHERE FormID = @FormID AND ISNULL(ISNULL(NULLIF(p1, ''), TableName), '') <> ''
END
GO

-- Brings a form's fields in line with its table: a field for each column the form lacks (added below the
-- last row, in the panel of the last field), and the key flag and types of the fields that are columns.
CREATE PROCEDURE VS_Forms_UpdateStructure
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @TableName nvarchar(128), @TablePrefix nvarchar(50), @PanelGroup nvarchar(50), @Row int, @Grid int, @ObjID int
    SELECT @TableName = TableName, @TablePrefix = TablePrefix FROM VS_Forms WHERE FormID = @FormID
    IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName)
    BEGIN
        RAISERROR('Tabela formularza %s nie istnieje.', 16, 1, @FormID)
        RETURN
    END
    SET @ObjID = OBJECT_ID(@TableName)
    SELECT @Row = ISNULL(MAX(NoRow), 0), @Grid = ISNULL(MAX(GridColIndex), 0) FROM VS_FormFields WHERE FormID = @FormID
    SELECT TOP 1 @PanelGroup = PanelGroup FROM VS_FormFields
    WHERE FormID = @FormID AND ISNULL(PanelGroup, '') <> '' AND ISNULL(IsFilter, 0) = 0 ORDER BY NoRow DESC, NoColumn DESC
    SET @PanelGroup = ISNULL(@PanelGroup, 'A')
    INSERT INTO VS_FormFields (FormID, FieldID, FieldName, TableName, Caption, ControlType, DataType, DataTypeSQL, [Length],
        IsPK, b1, Is2Dir, [Require], Visible, [ReadOnly], NotUse, GridColIndex, AllowSort, AllowFilter, PanelGroup,
        NoRow, NoColumn, NoColspan, TLType, IsComputed, DefaultValue)
    SELECT @FormID, c.COLUMN_NAME, c.COLUMN_NAME, @TableName,
        CASE WHEN ISNULL(@TablePrefix, '') <> '' AND SUBSTRING(c.COLUMN_NAME, 1, LEN(@TablePrefix) + 1) = @TablePrefix + '_'
            THEN SUBSTRING(c.COLUMN_NAME, LEN(@TablePrefix) + 2, 128) ELSE c.COLUMN_NAME END,
        CASE WHEN COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity') = 1 OR c.DATA_TYPE = 'timestamp' THEN 'LBL'
            WHEN c.DATA_TYPE = 'bit' THEN 'CHK'
            WHEN c.DATA_TYPE IN ('date', 'datetime', 'smalldatetime', 'datetime2') THEN 'DTX'
            WHEN c.DATA_TYPE IN ('tinyint', 'smallint', 'int', 'bigint', 'decimal', 'numeric', 'money', 'smallmoney', 'float', 'real') THEN 'NTX'
            WHEN c.DATA_TYPE IN ('text', 'ntext') OR c.CHARACTER_MAXIMUM_LENGTH = -1 OR c.CHARACTER_MAXIMUM_LENGTH > 255 THEN 'MTX'
            ELSE 'TXT' END,
        CASE WHEN c.DATA_TYPE = 'bit' THEN 'System.Boolean'
            WHEN c.DATA_TYPE = 'tinyint' THEN 'System.Byte'
            WHEN c.DATA_TYPE = 'smallint' THEN 'System.Int16'
            WHEN c.DATA_TYPE = 'int' THEN 'System.Int32'
            WHEN c.DATA_TYPE IN ('bigint', 'timestamp') THEN 'System.Int64'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric', 'money', 'smallmoney') THEN 'System.Decimal'
            WHEN c.DATA_TYPE = 'float' THEN 'System.Double'
            WHEN c.DATA_TYPE = 'real' THEN 'System.Single'
            WHEN c.DATA_TYPE IN ('date', 'datetime', 'smalldatetime', 'datetime2') THEN 'System.DateTime'
            WHEN c.DATA_TYPE = 'uniqueidentifier' THEN 'System.Guid'
            WHEN c.DATA_TYPE IN ('binary', 'varbinary', 'image') THEN 'System.Byte[]'
            ELSE 'System.String' END,
        CASE WHEN c.DATA_TYPE = 'timestamp' THEN 'bigint'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.NUMERIC_PRECISION) + ',' + CONVERT(nvarchar(10), c.NUMERIC_SCALE) + ')'
            WHEN c.CHARACTER_MAXIMUM_LENGTH = -1 THEN c.DATA_TYPE + '(max)'
            WHEN c.DATA_TYPE IN ('char', 'varchar', 'nchar', 'nvarchar', 'binary', 'varbinary') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.CHARACTER_MAXIMUM_LENGTH) + ')'
            ELSE c.DATA_TYPE END,
        ISNULL(c.CHARACTER_MAXIMUM_LENGTH, 0),
        CASE WHEN k.COLUMN_NAME IS NULL THEN 0 ELSE 1 END,
        ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0),
        ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0),
        CASE WHEN c.IS_NULLABLE = 'NO' AND c.DATA_TYPE NOT IN ('bit', 'timestamp') AND ISNULL(COLUMNPROPERTY(@ObjID, c.COLUMN_NAME, 'IsIdentity'), 0) = 0 THEN 1 ELSE 0 END,
        CASE WHEN c.DATA_TYPE = 'timestamp' THEN 0 ELSE 1 END,
        0, 0,
        CASE WHEN c.DATA_TYPE NOT IN ('timestamp', 'text', 'ntext', 'image') AND ISNULL(c.CHARACTER_MAXIMUM_LENGTH, 0) <> -1 THEN @Grid + c.ORDINAL_POSITION ELSE 0 END,
        1, 1, @PanelGroup,
        @Row + ROW_NUMBER() OVER (ORDER BY c.ORDINAL_POSITION),
        1,
        1, 0,
        CASE WHEN c.DATA_TYPE = 'timestamp' THEN 1 ELSE 0 END,
        CASE WHEN c.DATA_TYPE = 'bit' THEN '0' END
    FROM INFORMATION_SCHEMA.COLUMNS c
    LEFT JOIN (SELECT ku.COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc
        INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE ku ON ku.CONSTRAINT_NAME = tc.CONSTRAINT_NAME AND ku.TABLE_NAME = tc.TABLE_NAME
        WHERE tc.TABLE_NAME = @TableName AND tc.CONSTRAINT_TYPE = 'PRIMARY KEY') k ON k.COLUMN_NAME = c.COLUMN_NAME
    WHERE c.TABLE_NAME = @TableName AND NOT EXISTS (SELECT * FROM VS_FormFields f WHERE f.FormID = @FormID AND f.FieldName = c.COLUMN_NAME)
    UPDATE f SET
        IsPK = CASE WHEN EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc
            INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE ku ON ku.CONSTRAINT_NAME = tc.CONSTRAINT_NAME AND ku.TABLE_NAME = tc.TABLE_NAME
            WHERE tc.TABLE_NAME = @TableName AND tc.CONSTRAINT_TYPE = 'PRIMARY KEY' AND ku.COLUMN_NAME = c.COLUMN_NAME) THEN 1 ELSE 0 END,
        DataTypeSQL = CASE WHEN c.DATA_TYPE = 'timestamp' THEN 'bigint'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.NUMERIC_PRECISION) + ',' + CONVERT(nvarchar(10), c.NUMERIC_SCALE) + ')'
            WHEN c.CHARACTER_MAXIMUM_LENGTH = -1 THEN c.DATA_TYPE + '(max)'
            WHEN c.DATA_TYPE IN ('char', 'varchar', 'nchar', 'nvarchar', 'binary', 'varbinary') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.CHARACTER_MAXIMUM_LENGTH) + ')'
            ELSE c.DATA_TYPE END,
        DataType = CASE WHEN c.DATA_TYPE = 'bit' THEN 'System.Boolean'
            WHEN c.DATA_TYPE = 'tinyint' THEN 'System.Byte'
            WHEN c.DATA_TYPE = 'smallint' THEN 'System.Int16'
            WHEN c.DATA_TYPE = 'int' THEN 'System.Int32'
            WHEN c.DATA_TYPE IN ('bigint', 'timestamp') THEN 'System.Int64'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric', 'money', 'smallmoney') THEN 'System.Decimal'
            WHEN c.DATA_TYPE = 'float' THEN 'System.Double'
            WHEN c.DATA_TYPE = 'real' THEN 'System.Single'
            WHEN c.DATA_TYPE IN ('date', 'datetime', 'smalldatetime', 'datetime2') THEN 'System.DateTime'
            WHEN c.DATA_TYPE = 'uniqueidentifier' THEN 'System.Guid'
            WHEN c.DATA_TYPE IN ('binary', 'varbinary', 'image') THEN 'System.Byte[]'
            ELSE 'System.String' END,
        [Length] = ISNULL(c.CHARACTER_MAXIMUM_LENGTH, 0)
    FROM VS_FormFields f
    INNER JOIN INFORMATION_SCHEMA.COLUMNS c ON c.TABLE_NAME = @TableName AND c.COLUMN_NAME = f.FieldName
    WHERE f.FormID = @FormID
END
GO

-- The types (DataTypeSQL, DataType, Length) of the form's fields that are columns of its table, from the table.
CREATE PROCEDURE VS_Forms_UpdateDBTypes
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @TableName nvarchar(128)
    SELECT @TableName = TableName FROM VS_Forms WHERE FormID = @FormID
    UPDATE f SET
        DataTypeSQL = CASE WHEN c.DATA_TYPE = 'timestamp' THEN 'bigint'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.NUMERIC_PRECISION) + ',' + CONVERT(nvarchar(10), c.NUMERIC_SCALE) + ')'
            WHEN c.CHARACTER_MAXIMUM_LENGTH = -1 THEN c.DATA_TYPE + '(max)'
            WHEN c.DATA_TYPE IN ('char', 'varchar', 'nchar', 'nvarchar', 'binary', 'varbinary') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.CHARACTER_MAXIMUM_LENGTH) + ')'
            ELSE c.DATA_TYPE END,
        DataType = CASE WHEN c.DATA_TYPE = 'bit' THEN 'System.Boolean'
            WHEN c.DATA_TYPE = 'tinyint' THEN 'System.Byte'
            WHEN c.DATA_TYPE = 'smallint' THEN 'System.Int16'
            WHEN c.DATA_TYPE = 'int' THEN 'System.Int32'
            WHEN c.DATA_TYPE IN ('bigint', 'timestamp') THEN 'System.Int64'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric', 'money', 'smallmoney') THEN 'System.Decimal'
            WHEN c.DATA_TYPE = 'float' THEN 'System.Double'
            WHEN c.DATA_TYPE = 'real' THEN 'System.Single'
            WHEN c.DATA_TYPE IN ('date', 'datetime', 'smalldatetime', 'datetime2') THEN 'System.DateTime'
            WHEN c.DATA_TYPE = 'uniqueidentifier' THEN 'System.Guid'
            WHEN c.DATA_TYPE IN ('binary', 'varbinary', 'image') THEN 'System.Byte[]'
            ELSE 'System.String' END,
        [Length] = ISNULL(c.CHARACTER_MAXIMUM_LENGTH, 0)
    FROM VS_FormFields f
    INNER JOIN INFORMATION_SCHEMA.COLUMNS c ON c.TABLE_NAME = @TableName AND c.COLUMN_NAME = f.FieldName
    WHERE f.FormID = @FormID
END
GO

-- The same for one field.
CREATE PROCEDURE VS_Forms_UpdateField
    @FormID nvarchar(50) = NULL,
    @FieldID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @TableName nvarchar(128)
    SELECT @TableName = TableName FROM VS_Forms WHERE FormID = @FormID
    UPDATE f SET
        DataTypeSQL = CASE WHEN c.DATA_TYPE = 'timestamp' THEN 'bigint'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.NUMERIC_PRECISION) + ',' + CONVERT(nvarchar(10), c.NUMERIC_SCALE) + ')'
            WHEN c.CHARACTER_MAXIMUM_LENGTH = -1 THEN c.DATA_TYPE + '(max)'
            WHEN c.DATA_TYPE IN ('char', 'varchar', 'nchar', 'nvarchar', 'binary', 'varbinary') THEN c.DATA_TYPE + '(' + CONVERT(nvarchar(10), c.CHARACTER_MAXIMUM_LENGTH) + ')'
            ELSE c.DATA_TYPE END,
        DataType = CASE WHEN c.DATA_TYPE = 'bit' THEN 'System.Boolean'
            WHEN c.DATA_TYPE = 'tinyint' THEN 'System.Byte'
            WHEN c.DATA_TYPE = 'smallint' THEN 'System.Int16'
            WHEN c.DATA_TYPE = 'int' THEN 'System.Int32'
            WHEN c.DATA_TYPE IN ('bigint', 'timestamp') THEN 'System.Int64'
            WHEN c.DATA_TYPE IN ('decimal', 'numeric', 'money', 'smallmoney') THEN 'System.Decimal'
            WHEN c.DATA_TYPE = 'float' THEN 'System.Double'
            WHEN c.DATA_TYPE = 'real' THEN 'System.Single'
            WHEN c.DATA_TYPE IN ('date', 'datetime', 'smalldatetime', 'datetime2') THEN 'System.DateTime'
            WHEN c.DATA_TYPE = 'uniqueidentifier' THEN 'System.Guid'
            WHEN c.DATA_TYPE IN ('binary', 'varbinary', 'image') THEN 'System.Byte[]'
            ELSE 'System.String' END,
        [Length] = ISNULL(c.CHARACTER_MAXIMUM_LENGTH, 0)
    FROM VS_FormFields f
    INNER JOIN INFORMATION_SCHEMA.COLUMNS c ON c.TABLE_NAME = @TableName AND c.COLUMN_NAME = f.FieldName
    WHERE f.FormID = @FormID AND f.FieldID = @FieldID
END
GO

-- Gives every form without an AddWhere whose table has a [<prefix>_]DELETED column that the form does not
-- show (so the runtime cannot leave deleted rows out by itself) the grid condition hiding deleted rows;
-- answers the number of forms changed.
CREATE PROCEDURE VS_Forms_GenerateAddWhere
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @n int
    UPDATE VS_Forms SET AddWhere = 'ISNULL([' + CASE WHEN ISNULL(TablePrefix, '') = '' THEN 'DELETED' ELSE TablePrefix + '_DELETED' END + '], 0) = 0'
    WHERE ISNULL(AddWhere, '') = ''
      AND EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS c WHERE c.TABLE_NAME = VS_Forms.TableName
            AND c.COLUMN_NAME = CASE WHEN ISNULL(VS_Forms.TablePrefix, '') = '' THEN 'DELETED' ELSE VS_Forms.TablePrefix + '_DELETED' END)
      AND NOT EXISTS (SELECT * FROM VS_FormFields f WHERE f.FormID = VS_Forms.FormID AND ISNULL(f.NotUse, 0) = 0
            AND f.FieldName = CASE WHEN ISNULL(VS_Forms.TablePrefix, '') = '' THEN 'DELETED' ELSE VS_Forms.TablePrefix + '_DELETED' END)
    SET @n = @@ROWCOUNT
    SELECT @n AS Forms
END
GO

-- Renames form @OLD_FormID to @FormID with everything kept under its ID; answers the new ID.
CREATE PROCEDURE VS_Forms_ChangeFormName
    @FormID nvarchar(50) = NULL,
    @OLD_FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF NOT EXISTS (SELECT * FROM VS_Forms WHERE FormID = @OLD_FormID)
    BEGIN
        RAISERROR('Formularz %s nie istnieje.', 16, 1, @OLD_FormID)
        RETURN
    END
    IF ISNULL(@FormID, '') = '' OR EXISTS (SELECT * FROM VS_Forms WHERE FormID = @FormID)
    BEGIN
        RAISERROR('Formularz %s już istnieje.', 16, 1, @FormID)
        RETURN
    END
    UPDATE VS_Forms SET FormID = @FormID WHERE FormID = @OLD_FormID
    UPDATE VS_FormFields SET FormID = @FormID WHERE FormID = @OLD_FormID
    UPDATE SYS_Zones SET FormID = @FormID WHERE FormID = @OLD_FormID
    UPDATE VS_FormCmd SET FormID = @FormID WHERE FormID = @OLD_FormID
    UPDATE VS_TLines SET FormID = @FormID WHERE FormID = @OLD_FormID
    UPDATE VS_FormProfiles SET FormID = @FormID WHERE FormID = @OLD_FormID
    UPDATE VS_FormFieldProfiles SET FormID = @FormID WHERE FormID = @OLD_FormID
    UPDATE VS_Rights SET FormID = @FormID WHERE FormID = @OLD_FormID
    SELECT @FormID AS FormID
END
GO

-- A toolbar of the standard buttons (new, save, delete, refresh; Vision commands) @Size wide, in panel TB
-- (a zone TB on a V2 form); buttons already there are kept.
CREATE PROCEDURE VS_Forms_AddToolbar
    @FormID nvarchar(50) = NULL,
    @Size int = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @NL nvarchar(2)
    SET @NL = CHAR(13) + CHAR(10)
    INSERT INTO VS_FormFields (FormID, FieldID, FieldName, Caption, ControlType, ControlWidth, ControlSource, Visible,
        NotUse, GridColIndex, PanelGroup, NoRow, NoColumn, NoColspan, TLType)
    SELECT @FormID, 'TB_' + b.Code, '', b.Caption, 'BTN', @Size, '#V2' + @NL + b.Code + ';', 1, 0, 0, 'TB', 1, b.Ord, 1, 0
    FROM (SELECT 1 AS Ord, 'ADDNEW' AS Code, 'Nowy' AS Caption
        UNION ALL SELECT 2, 'SAVE', 'Zapisz'
        UNION ALL SELECT 3, 'DELETE', N'Usuń'
        UNION ALL SELECT 4, 'REFRESH', N'Odśwież') b
    WHERE NOT EXISTS (SELECT * FROM VS_FormFields f WHERE f.FormID = @FormID AND f.FieldID = 'TB_' + b.Code)
    IF EXISTS (SELECT * FROM VS_Forms WHERE FormID = @FormID AND FormVersion = 'V2')
        AND NOT EXISTS (SELECT * FROM SYS_Zones WHERE FormID = @FormID AND ZoneID = 'TB')
        INSERT INTO SYS_Zones (FormID, ZoneID, Title, Type, RowNo, ColNo, Height, Visible, NoUse, OrderInCol, [ReadOnly], DefaultCondition)
        VALUES (@FormID, 'TB', '', 'TOOLBAR', 0, 1, @Size, 1, 0, 1, 0, 1)
END
GO

-- The forms of a group (all when no group), those whose ID or title contains @Filtr.
CREATE PROCEDURE VS_Forms_GetByGroupID
    @GroupID nvarchar(10) = NULL,
    @Filtr nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_Forms
    WHERE (ISNULL(@GroupID, '') = '' OR GroupID = @GroupID)
      AND (ISNULL(@Filtr, '') = '' OR FormID LIKE '%' + @Filtr + '%' OR Title LIKE '%' + @Filtr + '%')
    ORDER BY FormID
END
GO

-- The standard commands of a form (new, save, delete, refresh) as form commands, those it lacks.
CREATE PROCEDURE VS_Forms_AddStatements
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    INSERT INTO VS_FormCmd (ID, FormID, FieldID, Code, Command, Description)
    SELECT CONVERT(nvarchar(50), NEWID()), @FormID, NULL, s.Code, s.Code + ';', s.Description
    FROM (SELECT 'ADDNEW' AS Code, 'Nowy rekord' AS Description
        UNION ALL SELECT 'SAVE', 'Zapisanie rekordu'
        UNION ALL SELECT 'DELETE', N'Usunięcie rekordu'
        UNION ALL SELECT 'REFRESH', N'Odświeżenie') s
    WHERE NOT EXISTS (SELECT * FROM VS_FormCmd c WHERE c.FormID = @FormID AND c.Code = s.Code)
END
GO

-- The grid columns of a form set up for customising: numbered 1, 2, ... in their order, with a caption each.
CREATE PROCEDURE VS_Forms_SetGridColumns
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    UPDATE f SET GridColIndex = r.Ind
    FROM VS_FormFields f
    INNER JOIN (SELECT FieldID, ROW_NUMBER() OVER (ORDER BY GridColIndex, FieldID) AS Ind
        FROM VS_FormFields WHERE FormID = @FormID AND GridColIndex > 0) r ON r.FieldID = f.FieldID
    WHERE f.FormID = @FormID
    UPDATE VS_FormFields SET GridColCaption = Caption
    WHERE FormID = @FormID AND GridColIndex > 0 AND ISNULL(GridColCaption, '') = ''
END
GO

-- The layout of a form switched to @Version; for V2 each panel its fields use becomes a zone (one a row).
CREATE PROCEDURE VS_Forms_ChangeVersion
    @FormID nvarchar(50) = NULL,
    @Version nvarchar(10) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Row int
    UPDATE VS_Forms SET FormVersion = @Version WHERE FormID = @FormID
    IF @Version = 'V2'
    BEGIN
        SELECT @Row = ISNULL(MAX(RowNo), 0) FROM SYS_Zones WHERE FormID = @FormID
        INSERT INTO SYS_Zones (FormID, ZoneID, Title, Type, RowNo, ColNo, Visible, NoUse, OrderInCol, [ReadOnly], DefaultCondition)
        SELECT @FormID, g.PanelGroup, g.PanelGroup, 'PANEL', @Row + ROW_NUMBER() OVER (ORDER BY g.PanelGroup), 1, 1, 0, 1, 0, 1
        FROM (SELECT DISTINCT ISNULL(NULLIF(PanelGroup, ''), 'C') AS PanelGroup FROM VS_FormFields
            WHERE FormID = @FormID AND ISNULL(NotUse, 0) = 0 AND ISNULL(IsFilter, 0) = 0) g
        WHERE NOT EXISTS (SELECT * FROM SYS_Zones z WHERE z.FormID = @FormID AND z.ZoneID = g.PanelGroup)
    END
END
GO

-- A field of a form: saved under @FormID, @FieldID (inserted when new).
CREATE PROCEDURE VS_FormFields_Update
    @FieldID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL OUTPUT,
    @Caption nvarchar(4000) = NULL,
    @FieldName nvarchar(50) = NULL,
    @TableName nvarchar(50) = NULL,
    @IsPK bit = NULL,
    @ControlType nvarchar(3) = NULL,
    @CaptionWidth int = NULL,
    @ControlWidth int = NULL,
    @NoColumn int = NULL,
    @NoRow int = NULL,
    @NoColspan int = NULL,
    @Require bit = NULL,
    @RequireQuery nvarchar(4000) = NULL,
    @ControlSource nvarchar(4000) = NULL,
    @Visible bit = NULL,
    @VisibleQuery nvarchar(4000) = NULL,
    @ReadOnly bit = NULL,
    @ReadOnlyQuery nvarchar(4000) = NULL,
    @DefaultValue nvarchar(4000) = NULL,
    @DataType nvarchar(4000) = NULL,
    @DataTypeSQL nvarchar(4000) = NULL,
    @Length int = NULL,
    @ValidateQuery nvarchar(4000) = NULL,
    @TextRows int = NULL,
    @TextColumns int = NULL,
    @Tooltip nvarchar(4000) = NULL,
    @GridPk bit = NULL,
    @GridColIndex int = NULL,
    @GridColWidth int = NULL,
    @NotUse bit = NULL,
    @AllowSort bit = NULL,
    @AllowFilter bit = NULL,
    @DisplayFieldFormat nvarchar(4000) = NULL,
    @DisplayGridFormat nvarchar(4000) = NULL,
    @ValidateErrMessage nvarchar(4000) = NULL,
    @GridColCaption nvarchar(4000) = NULL,
    @CallbackMessage nvarchar(4000) = NULL,
    @CallbackQuery nvarchar(4000) = NULL,
    @GridAllign nvarchar(4000) = NULL,
    @CaptionAlign nvarchar(4000) = NULL,
    @PanelGroup nvarchar(50) = NULL,
    @FieldDesc nvarchar(4000) = NULL,
    @AllowReportParam bit = NULL,
    @TextTransform int = NULL,
    @ControlHeight int = NULL,
    @InputMask nvarchar(4000) = NULL,
    @Autopostback bit = NULL,
    @UserID nvarchar(50) = NULL,
    @LangID nvarchar(50) = NULL,
    @RegisterInJS bit = NULL,
    @JSVariable nvarchar(4000) = NULL,
    @TLType int = NULL,
    @ExFromWhere bit = NULL,
    @TreePK bit = NULL,
    @IsFilter bit = NULL,
    @ACEnable bit = NULL,
    @ServicePath nvarchar(4000) = NULL,
    @ServiceMethod nvarchar(4000) = NULL,
    @MinimumPrefixLength int = NULL,
    @CompletionSetCount int = NULL,
    @ACSql nvarchar(4000) = NULL,
    @OnChange nvarchar(4000) = NULL,
    @Is2Dir bit = NULL,
    @phtml nvarchar(4000) = NULL,
    @shtml nvarchar(4000) = NULL,
    @p1 nvarchar(4000) = NULL,
    @p2 nvarchar(4000) = NULL,
    @b1 bit = NULL,
    @b2 bit = NULL,
    @EditOnGrid bit = NULL,
    @ShowTooltip bit = NULL,
    @NoCustomize bit = NULL,
    @IsComputed bit = NULL,
    @NoUseRSTATUS bit = NULL,
    @NoRowspan int = NULL,
    @CtrlStyle nvarchar(4000) = NULL,
    @CaptionVAlign nvarchar(4000) = NULL,
    @DynTooltip int = NULL,
    @DynCaption int = NULL,
    @SrcTableName nvarchar(4000) = NULL,
    @SrcFieldName nvarchar(4000) = NULL,
    @p3 nvarchar(4000) = NULL,
    @p4 nvarchar(4000) = NULL,
    @JSOnClick nvarchar(4000) = NULL,
    @JSOnBlur nvarchar(4000) = NULL,
    @JSOnFocus nvarchar(4000) = NULL,
    @JSOnKeyUp nvarchar(4000) = NULL,
    @JSOnDblClick nvarchar(4000) = NULL,
    @p5 nvarchar(4000) = NULL,
    @p6 nvarchar(4000) = NULL,
    @b3 bit = NULL,
    @b4 bit = NULL,
    @WorkflowType nvarchar(4000) = NULL,
    @_UserID nvarchar(50) = NULL,
    @ToCompare bit = NULL,
    @HideInAutoHelp bit = NULL,
    @AdvOptions nvarchar(4000) = NULL,
    @JSOnChange nvarchar(4000) = NULL,
    @DynGridColCaption int = NULL,
    @SrcControlID nvarchar(4000) = NULL,
    @SkipExcelExport bit = NULL,
    @ExcelSummary nvarchar(4000) = NULL,
    @AddTags nvarchar(4000) = NULL,
    @CustomFieldValue1 nvarchar(4000) = NULL,
    @CustomFieldValue2 nvarchar(4000) = NULL,
    @CustomFieldValue3 nvarchar(4000) = NULL,
    @CustomFieldValue4 nvarchar(4000) = NULL,
    @CustomFieldValue5 nvarchar(4000) = NULL,
    @ExAutoFit bit = NULL,
    @ExShrinkToFit bit = NULL,
    @ExWrapText bit = NULL,
    @NoUseRSTATUS999 bit = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@FieldID, '') = ''
    BEGIN
        RAISERROR('VS_FormFields: brak klucza FieldID.', 16, 1)
        RETURN
    END
    IF ISNULL(@FormID, '') = ''
    BEGIN
        RAISERROR('VS_FormFields: brak klucza FormID.', 16, 1)
        RETURN
    END
    IF EXISTS (SELECT * FROM VS_FormFields WHERE [FieldID] = @FieldID AND [FormID] = @FormID)
        UPDATE VS_FormFields SET
            [Caption] = @Caption,
            [FieldName] = @FieldName,
            [TableName] = @TableName,
            [IsPK] = @IsPK,
            [ControlType] = @ControlType,
            [CaptionWidth] = @CaptionWidth,
            [ControlWidth] = @ControlWidth,
            [NoColumn] = @NoColumn,
            [NoRow] = @NoRow,
            [NoColspan] = @NoColspan,
            [Require] = @Require,
            [RequireQuery] = @RequireQuery,
            [ControlSource] = @ControlSource,
            [Visible] = @Visible,
            [VisibleQuery] = @VisibleQuery,
            [ReadOnly] = @ReadOnly,
            [ReadOnlyQuery] = @ReadOnlyQuery,
            [DefaultValue] = @DefaultValue,
            [DataType] = @DataType,
            [DataTypeSQL] = @DataTypeSQL,
            [Length] = @Length,
            [ValidateQuery] = @ValidateQuery,
            [TextRows] = @TextRows,
            [TextColumns] = @TextColumns,
            [Tooltip] = @Tooltip,
            [GridPk] = @GridPk,
            [GridColIndex] = @GridColIndex,
            [GridColWidth] = @GridColWidth,
            [NotUse] = @NotUse,
            [AllowSort] = @AllowSort,
            [AllowFilter] = @AllowFilter,
            [DisplayFieldFormat] = @DisplayFieldFormat,
            [DisplayGridFormat] = @DisplayGridFormat,
            [ValidateErrMessage] = @ValidateErrMessage,
            [GridColCaption] = @GridColCaption,
            [CallbackMessage] = @CallbackMessage,
            [CallbackQuery] = @CallbackQuery,
            [GridAllign] = @GridAllign,
            [CaptionAlign] = @CaptionAlign,
            [PanelGroup] = @PanelGroup,
            [FieldDesc] = @FieldDesc,
            [AllowReportParam] = @AllowReportParam,
            [TextTransform] = @TextTransform,
            [ControlHeight] = @ControlHeight,
            [InputMask] = @InputMask,
            [Autopostback] = @Autopostback,
            [UserID] = @UserID,
            [LangID] = @LangID,
            [RegisterInJS] = @RegisterInJS,
            [JSVariable] = @JSVariable,
            [TLType] = @TLType,
            [ExFromWhere] = @ExFromWhere,
            [TreePK] = @TreePK,
            [IsFilter] = @IsFilter,
            [ACEnable] = @ACEnable,
            [ServicePath] = @ServicePath,
            [ServiceMethod] = @ServiceMethod,
            [MinimumPrefixLength] = @MinimumPrefixLength,
            [CompletionSetCount] = @CompletionSetCount,
            [ACSql] = @ACSql,
            [OnChange] = @OnChange,
            [Is2Dir] = @Is2Dir,
            [phtml] = @phtml,
            [shtml] = @shtml,
            [p1] = @p1,
            [p2] = @p2,
            [b1] = @b1,
            [b2] = @b2,
            [EditOnGrid] = @EditOnGrid,
            [ShowTooltip] = @ShowTooltip,
            [NoCustomize] = @NoCustomize,
            [IsComputed] = @IsComputed,
            [NoUseRSTATUS] = @NoUseRSTATUS,
            [NoRowspan] = @NoRowspan,
            [CtrlStyle] = @CtrlStyle,
            [CaptionVAlign] = @CaptionVAlign,
            [DynTooltip] = @DynTooltip,
            [DynCaption] = @DynCaption,
            [SrcTableName] = @SrcTableName,
            [SrcFieldName] = @SrcFieldName,
            [p3] = @p3,
            [p4] = @p4,
            [JSOnClick] = @JSOnClick,
            [JSOnBlur] = @JSOnBlur,
            [JSOnFocus] = @JSOnFocus,
            [JSOnKeyUp] = @JSOnKeyUp,
            [JSOnDblClick] = @JSOnDblClick,
            [p5] = @p5,
            [p6] = @p6,
            [b3] = @b3,
            [b4] = @b4,
            [WorkflowType] = @WorkflowType,
            [_UserID] = @_UserID,
            [ToCompare] = @ToCompare,
            [HideInAutoHelp] = @HideInAutoHelp,
            [AdvOptions] = @AdvOptions,
            [JSOnChange] = @JSOnChange,
            [DynGridColCaption] = @DynGridColCaption,
            [SrcControlID] = @SrcControlID,
            [SkipExcelExport] = @SkipExcelExport,
            [ExcelSummary] = @ExcelSummary,
            [AddTags] = @AddTags,
            [CustomFieldValue1] = @CustomFieldValue1,
            [CustomFieldValue2] = @CustomFieldValue2,
            [CustomFieldValue3] = @CustomFieldValue3,
            [CustomFieldValue4] = @CustomFieldValue4,
            [CustomFieldValue5] = @CustomFieldValue5,
            [ExAutoFit] = @ExAutoFit,
            [ExShrinkToFit] = @ExShrinkToFit,
            [ExWrapText] = @ExWrapText,
            [NoUseRSTATUS999] = @NoUseRSTATUS999
        WHERE [FieldID] = @FieldID AND [FormID] = @FormID
    ELSE
        INSERT INTO VS_FormFields ([FieldID], [FormID], [Caption], [FieldName], [TableName], [IsPK], [ControlType], [CaptionWidth],
            [ControlWidth], [NoColumn], [NoRow], [NoColspan], [Require], [RequireQuery], [ControlSource],
            [Visible], [VisibleQuery], [ReadOnly], [ReadOnlyQuery], [DefaultValue], [DataType], [DataTypeSQL],
            [Length], [ValidateQuery], [TextRows], [TextColumns], [Tooltip], [GridPk], [GridColIndex],
            [GridColWidth], [NotUse], [AllowSort], [AllowFilter], [DisplayFieldFormat], [DisplayGridFormat],
            [ValidateErrMessage], [GridColCaption], [CallbackMessage], [CallbackQuery], [GridAllign],
            [CaptionAlign], [PanelGroup], [FieldDesc], [AllowReportParam], [TextTransform], [ControlHeight],
            [InputMask], [Autopostback], [UserID], [LangID], [RegisterInJS], [JSVariable], [TLType],
            [ExFromWhere], [TreePK], [IsFilter], [ACEnable], [ServicePath], [ServiceMethod],
            [MinimumPrefixLength], [CompletionSetCount], [ACSql], [OnChange], [Is2Dir], [phtml], [shtml], [p1],
            [p2], [b1], [b2], [EditOnGrid], [ShowTooltip], [NoCustomize], [IsComputed], [NoUseRSTATUS],
            [NoRowspan], [CtrlStyle], [CaptionVAlign], [DynTooltip], [DynCaption], [SrcTableName],
            [SrcFieldName], [p3], [p4], [JSOnClick], [JSOnBlur], [JSOnFocus], [JSOnKeyUp], [JSOnDblClick],
            [p5], [p6], [b3], [b4], [WorkflowType], [_UserID], [ToCompare], [HideInAutoHelp], [AdvOptions],
            [JSOnChange], [DynGridColCaption], [SrcControlID], [SkipExcelExport], [ExcelSummary], [AddTags],
            [CustomFieldValue1], [CustomFieldValue2], [CustomFieldValue3], [CustomFieldValue4],
            [CustomFieldValue5], [ExAutoFit], [ExShrinkToFit], [ExWrapText], [NoUseRSTATUS999])
        VALUES (@FieldID, @FormID, @Caption, @FieldName, @TableName, @IsPK, @ControlType, @CaptionWidth,
            @ControlWidth, @NoColumn, @NoRow, @NoColspan, @Require, @RequireQuery, @ControlSource, @Visible,
            @VisibleQuery, @ReadOnly, @ReadOnlyQuery, @DefaultValue, @DataType, @DataTypeSQL, @Length,
            @ValidateQuery, @TextRows, @TextColumns, @Tooltip, @GridPk, @GridColIndex, @GridColWidth, @NotUse,
            @AllowSort, @AllowFilter, @DisplayFieldFormat, @DisplayGridFormat, @ValidateErrMessage,
            @GridColCaption, @CallbackMessage, @CallbackQuery, @GridAllign, @CaptionAlign, @PanelGroup,
            @FieldDesc, @AllowReportParam, @TextTransform, @ControlHeight, @InputMask, @Autopostback, @UserID,
            @LangID, @RegisterInJS, @JSVariable, @TLType, @ExFromWhere, @TreePK, @IsFilter, @ACEnable,
            @ServicePath, @ServiceMethod, @MinimumPrefixLength, @CompletionSetCount, @ACSql, @OnChange,
            @Is2Dir, @phtml, @shtml, @p1, @p2, @b1, @b2, @EditOnGrid, @ShowTooltip, @NoCustomize, @IsComputed,
            @NoUseRSTATUS, @NoRowspan, @CtrlStyle, @CaptionVAlign, @DynTooltip, @DynCaption, @SrcTableName,
            @SrcFieldName, @p3, @p4, @JSOnClick, @JSOnBlur, @JSOnFocus, @JSOnKeyUp, @JSOnDblClick, @p5, @p6,
            @b3, @b4, @WorkflowType, @_UserID, @ToCompare, @HideInAutoHelp, @AdvOptions, @JSOnChange,
            @DynGridColCaption, @SrcControlID, @SkipExcelExport, @ExcelSummary, @AddTags, @CustomFieldValue1,
            @CustomFieldValue2, @CustomFieldValue3, @CustomFieldValue4, @CustomFieldValue5, @ExAutoFit,
            @ExShrinkToFit, @ExWrapText, @NoUseRSTATUS999)
END
GO

CREATE PROCEDURE VS_FormFields_Remove
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_FormFieldProfiles WHERE FormID = @FormID AND FieldID = @FieldID
    DELETE FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
END
GO

CREATE PROCEDURE VS_FormFields_GetByID
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
END
GO

CREATE PROCEDURE VS_FormFields_Get
AS
BEGIN
    SELECT * FROM VS_FormFields ORDER BY FormID, PanelGroup, NoRow, NoColumn, FieldID
END
GO

CREATE PROCEDURE VS_FormFields_Search
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @Caption nvarchar(4000) = NULL,
    @FieldName nvarchar(50) = NULL,
    @TableName nvarchar(50) = NULL,
    @IsPK bit = NULL,
    @ControlType nvarchar(3) = NULL,
    @CaptionWidth int = NULL,
    @ControlWidth int = NULL,
    @NoColumn int = NULL,
    @NoRow int = NULL,
    @NoColspan int = NULL,
    @Require bit = NULL,
    @RequireQuery nvarchar(4000) = NULL,
    @ControlSource nvarchar(4000) = NULL,
    @Visible bit = NULL,
    @VisibleQuery nvarchar(4000) = NULL,
    @ReadOnly bit = NULL,
    @ReadOnlyQuery nvarchar(4000) = NULL,
    @DefaultValue nvarchar(4000) = NULL,
    @DataType nvarchar(4000) = NULL,
    @DataTypeSQL nvarchar(4000) = NULL,
    @Length int = NULL,
    @ValidateQuery nvarchar(4000) = NULL,
    @TextRows int = NULL,
    @TextColumns int = NULL,
    @Tooltip nvarchar(4000) = NULL,
    @GridPk bit = NULL,
    @GridColIndex int = NULL,
    @GridColWidth int = NULL,
    @NotUse bit = NULL,
    @AllowSort bit = NULL,
    @AllowFilter bit = NULL,
    @DisplayFieldFormat nvarchar(4000) = NULL,
    @DisplayGridFormat nvarchar(4000) = NULL,
    @ValidateErrMessage nvarchar(4000) = NULL,
    @GridColCaption nvarchar(4000) = NULL,
    @CallbackMessage nvarchar(4000) = NULL,
    @CallbackQuery nvarchar(4000) = NULL,
    @GridAllign nvarchar(4000) = NULL,
    @CaptionAlign nvarchar(4000) = NULL,
    @PanelGroup nvarchar(50) = NULL,
    @FieldDesc nvarchar(4000) = NULL,
    @AllowReportParam bit = NULL,
    @TextTransform int = NULL,
    @ControlHeight int = NULL,
    @InputMask nvarchar(4000) = NULL,
    @Autopostback bit = NULL,
    @UserID nvarchar(50) = NULL,
    @LangID nvarchar(50) = NULL,
    @RegisterInJS bit = NULL,
    @JSVariable nvarchar(4000) = NULL,
    @TLType int = NULL,
    @ExFromWhere bit = NULL,
    @TreePK bit = NULL,
    @IsFilter bit = NULL,
    @ACEnable bit = NULL,
    @ServicePath nvarchar(4000) = NULL,
    @ServiceMethod nvarchar(4000) = NULL,
    @MinimumPrefixLength int = NULL,
    @CompletionSetCount int = NULL,
    @ACSql nvarchar(4000) = NULL,
    @OnChange nvarchar(4000) = NULL,
    @Is2Dir bit = NULL,
    @phtml nvarchar(4000) = NULL,
    @shtml nvarchar(4000) = NULL,
    @p1 nvarchar(4000) = NULL,
    @p2 nvarchar(4000) = NULL,
    @b1 bit = NULL,
    @b2 bit = NULL,
    @EditOnGrid bit = NULL,
    @ShowTooltip bit = NULL,
    @NoCustomize bit = NULL,
    @IsComputed bit = NULL,
    @NoUseRSTATUS bit = NULL,
    @NoRowspan int = NULL,
    @CtrlStyle nvarchar(4000) = NULL,
    @CaptionVAlign nvarchar(4000) = NULL,
    @DynTooltip int = NULL,
    @DynCaption int = NULL,
    @SrcTableName nvarchar(4000) = NULL,
    @SrcFieldName nvarchar(4000) = NULL,
    @p3 nvarchar(4000) = NULL,
    @p4 nvarchar(4000) = NULL,
    @JSOnClick nvarchar(4000) = NULL,
    @JSOnBlur nvarchar(4000) = NULL,
    @JSOnFocus nvarchar(4000) = NULL,
    @JSOnKeyUp nvarchar(4000) = NULL,
    @JSOnDblClick nvarchar(4000) = NULL,
    @p5 nvarchar(4000) = NULL,
    @p6 nvarchar(4000) = NULL,
    @b3 bit = NULL,
    @b4 bit = NULL,
    @WorkflowType nvarchar(4000) = NULL,
    @ToCompare bit = NULL,
    @HideInAutoHelp bit = NULL,
    @AdvOptions nvarchar(4000) = NULL,
    @JSOnChange nvarchar(4000) = NULL,
    @DynGridColCaption int = NULL,
    @SkipExcelExport bit = NULL,
    @ExcelSummary nvarchar(4000) = NULL,
    @AddTags nvarchar(4000) = NULL,
    @CustomFieldValue1 nvarchar(4000) = NULL,
    @CustomFieldValue2 nvarchar(4000) = NULL,
    @CustomFieldValue3 nvarchar(4000) = NULL,
    @CustomFieldValue4 nvarchar(4000) = NULL,
    @CustomFieldValue5 nvarchar(4000) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE (ISNULL(@FieldID, '') = '' OR [FieldID] LIKE @FieldID)
      AND (ISNULL(@FormID, '') = '' OR [FormID] LIKE @FormID)
      AND (ISNULL(@Caption, '') = '' OR [Caption] LIKE @Caption)
      AND (ISNULL(@FieldName, '') = '' OR [FieldName] LIKE @FieldName)
      AND (ISNULL(@TableName, '') = '' OR [TableName] LIKE @TableName)
      AND (ISNULL(@IsPK, 0) = 0 OR [IsPK] = 1)
      AND (ISNULL(@ControlType, '') = '' OR [ControlType] LIKE @ControlType)
      AND (ISNULL(@CaptionWidth, 0) = 0 OR [CaptionWidth] = @CaptionWidth)
      AND (ISNULL(@ControlWidth, 0) = 0 OR [ControlWidth] = @ControlWidth)
      AND (ISNULL(@NoColumn, 0) = 0 OR [NoColumn] = @NoColumn)
      AND (ISNULL(@NoRow, 0) = 0 OR [NoRow] = @NoRow)
      AND (ISNULL(@NoColspan, 0) = 0 OR [NoColspan] = @NoColspan)
      AND (ISNULL(@Require, 0) = 0 OR [Require] = 1)
      AND (ISNULL(@RequireQuery, '') = '' OR [RequireQuery] LIKE @RequireQuery)
      AND (ISNULL(@ControlSource, '') = '' OR [ControlSource] LIKE @ControlSource)
      AND (ISNULL(@Visible, 0) = 0 OR [Visible] = 1)
      AND (ISNULL(@VisibleQuery, '') = '' OR [VisibleQuery] LIKE @VisibleQuery)
      AND (ISNULL(@ReadOnly, 0) = 0 OR [ReadOnly] = 1)
      AND (ISNULL(@ReadOnlyQuery, '') = '' OR [ReadOnlyQuery] LIKE @ReadOnlyQuery)
      AND (ISNULL(@DefaultValue, '') = '' OR [DefaultValue] LIKE @DefaultValue)
      AND (ISNULL(@DataType, '') = '' OR [DataType] LIKE @DataType)
      AND (ISNULL(@DataTypeSQL, '') = '' OR [DataTypeSQL] LIKE @DataTypeSQL)
      AND (ISNULL(@Length, 0) = 0 OR [Length] = @Length)
      AND (ISNULL(@ValidateQuery, '') = '' OR [ValidateQuery] LIKE @ValidateQuery)
      AND (ISNULL(@TextRows, 0) = 0 OR [TextRows] = @TextRows)
      AND (ISNULL(@TextColumns, 0) = 0 OR [TextColumns] = @TextColumns)
      AND (ISNULL(@Tooltip, '') = '' OR [Tooltip] LIKE @Tooltip)
      AND (ISNULL(@GridPk, 0) = 0 OR [GridPk] = 1)
      AND (ISNULL(@GridColIndex, 0) = 0 OR [GridColIndex] = @GridColIndex)
      AND (ISNULL(@GridColWidth, 0) = 0 OR [GridColWidth] = @GridColWidth)
      AND (ISNULL(@NotUse, 0) = 0 OR [NotUse] = 1)
      AND (ISNULL(@AllowSort, 0) = 0 OR [AllowSort] = 1)
      AND (ISNULL(@AllowFilter, 0) = 0 OR [AllowFilter] = 1)
      AND (ISNULL(@DisplayFieldFormat, '') = '' OR [DisplayFieldFormat] LIKE @DisplayFieldFormat)
      AND (ISNULL(@DisplayGridFormat, '') = '' OR [DisplayGridFormat] LIKE @DisplayGridFormat)
      AND (ISNULL(@ValidateErrMessage, '') = '' OR [ValidateErrMessage] LIKE @ValidateErrMessage)
      AND (ISNULL(@GridColCaption, '') = '' OR [GridColCaption] LIKE @GridColCaption)
      AND (ISNULL(@CallbackMessage, '') = '' OR [CallbackMessage] LIKE @CallbackMessage)
      AND (ISNULL(@CallbackQuery, '') = '' OR [CallbackQuery] LIKE @CallbackQuery)
      AND (ISNULL(@GridAllign, '') = '' OR [GridAllign] LIKE @GridAllign)
      AND (ISNULL(@CaptionAlign, '') = '' OR [CaptionAlign] LIKE @CaptionAlign)
      AND (ISNULL(@PanelGroup, '') = '' OR [PanelGroup] LIKE @PanelGroup)
      AND (ISNULL(@FieldDesc, '') = '' OR [FieldDesc] LIKE @FieldDesc)
      AND (ISNULL(@AllowReportParam, 0) = 0 OR [AllowReportParam] = 1)
      AND (ISNULL(@TextTransform, 0) = 0 OR [TextTransform] = @TextTransform)
      AND (ISNULL(@ControlHeight, 0) = 0 OR [ControlHeight] = @ControlHeight)
      AND (ISNULL(@InputMask, '') = '' OR [InputMask] LIKE @InputMask)
      AND (ISNULL(@Autopostback, 0) = 0 OR [Autopostback] = 1)
      AND (ISNULL(@UserID, '') = '' OR [UserID] LIKE @UserID)
      AND (ISNULL(@LangID, '') = '' OR [LangID] LIKE @LangID)
      AND (ISNULL(@RegisterInJS, 0) = 0 OR [RegisterInJS] = 1)
      AND (ISNULL(@JSVariable, '') = '' OR [JSVariable] LIKE @JSVariable)
      AND (ISNULL(@TLType, 0) = 0 OR [TLType] = @TLType)
      AND (ISNULL(@ExFromWhere, 0) = 0 OR [ExFromWhere] = 1)
      AND (ISNULL(@TreePK, 0) = 0 OR [TreePK] = 1)
      AND (ISNULL(@IsFilter, 0) = 0 OR [IsFilter] = 1)
      AND (ISNULL(@ACEnable, 0) = 0 OR [ACEnable] = 1)
      AND (ISNULL(@ServicePath, '') = '' OR [ServicePath] LIKE @ServicePath)
      AND (ISNULL(@ServiceMethod, '') = '' OR [ServiceMethod] LIKE @ServiceMethod)
      AND (ISNULL(@MinimumPrefixLength, 0) = 0 OR [MinimumPrefixLength] = @MinimumPrefixLength)
      AND (ISNULL(@CompletionSetCount, 0) = 0 OR [CompletionSetCount] = @CompletionSetCount)
      AND (ISNULL(@ACSql, '') = '' OR [ACSql] LIKE @ACSql)
      AND (ISNULL(@OnChange, '') = '' OR [OnChange] LIKE @OnChange)
      AND (ISNULL(@Is2Dir, 0) = 0 OR [Is2Dir] = 1)
      AND (ISNULL(@phtml, '') = '' OR [phtml] LIKE @phtml)
      AND (ISNULL(@shtml, '') = '' OR [shtml] LIKE @shtml)
      AND (ISNULL(@p1, '') = '' OR [p1] LIKE @p1)
      AND (ISNULL(@p2, '') = '' OR [p2] LIKE @p2)
      AND (ISNULL(@b1, 0) = 0 OR [b1] = 1)
      AND (ISNULL(@b2, 0) = 0 OR [b2] = 1)
      AND (ISNULL(@EditOnGrid, 0) = 0 OR [EditOnGrid] = 1)
      AND (ISNULL(@ShowTooltip, 0) = 0 OR [ShowTooltip] = 1)
      AND (ISNULL(@NoCustomize, 0) = 0 OR [NoCustomize] = 1)
      AND (ISNULL(@IsComputed, 0) = 0 OR [IsComputed] = 1)
      AND (ISNULL(@NoUseRSTATUS, 0) = 0 OR [NoUseRSTATUS] = 1)
      AND (ISNULL(@NoRowspan, 0) = 0 OR [NoRowspan] = @NoRowspan)
      AND (ISNULL(@CtrlStyle, '') = '' OR [CtrlStyle] LIKE @CtrlStyle)
      AND (ISNULL(@CaptionVAlign, '') = '' OR [CaptionVAlign] LIKE @CaptionVAlign)
      AND (ISNULL(@DynTooltip, 0) = 0 OR [DynTooltip] = @DynTooltip)
      AND (ISNULL(@DynCaption, 0) = 0 OR [DynCaption] = @DynCaption)
      AND (ISNULL(@SrcTableName, '') = '' OR [SrcTableName] LIKE @SrcTableName)
      AND (ISNULL(@SrcFieldName, '') = '' OR [SrcFieldName] LIKE @SrcFieldName)
      AND (ISNULL(@p3, '') = '' OR [p3] LIKE @p3)
      AND (ISNULL(@p4, '') = '' OR [p4] LIKE @p4)
      AND (ISNULL(@JSOnClick, '') = '' OR [JSOnClick] LIKE @JSOnClick)
      AND (ISNULL(@JSOnBlur, '') = '' OR [JSOnBlur] LIKE @JSOnBlur)
      AND (ISNULL(@JSOnFocus, '') = '' OR [JSOnFocus] LIKE @JSOnFocus)
      AND (ISNULL(@JSOnKeyUp, '') = '' OR [JSOnKeyUp] LIKE @JSOnKeyUp)
      AND (ISNULL(@JSOnDblClick, '') = '' OR [JSOnDblClick] LIKE @JSOnDblClick)
      AND (ISNULL(@p5, '') = '' OR [p5] LIKE @p5)
      AND (ISNULL(@p6, '') = '' OR [p6] LIKE @p6)
      AND (ISNULL(@b3, 0) = 0 OR [b3] = 1)
      AND (ISNULL(@b4, 0) = 0 OR [b4] = 1)
      AND (ISNULL(@WorkflowType, '') = '' OR [WorkflowType] LIKE @WorkflowType)
      AND (ISNULL(@ToCompare, 0) = 0 OR [ToCompare] = 1)
      AND (ISNULL(@HideInAutoHelp, 0) = 0 OR [HideInAutoHelp] = 1)
      AND (ISNULL(@AdvOptions, '') = '' OR [AdvOptions] LIKE @AdvOptions)
      AND (ISNULL(@JSOnChange, '') = '' OR [JSOnChange] LIKE @JSOnChange)
      AND (ISNULL(@DynGridColCaption, 0) = 0 OR [DynGridColCaption] = @DynGridColCaption)
      AND (ISNULL(@SkipExcelExport, 0) = 0 OR [SkipExcelExport] = 1)
      AND (ISNULL(@ExcelSummary, '') = '' OR [ExcelSummary] LIKE @ExcelSummary)
      AND (ISNULL(@AddTags, '') = '' OR [AddTags] LIKE @AddTags)
      AND (ISNULL(@CustomFieldValue1, '') = '' OR [CustomFieldValue1] LIKE @CustomFieldValue1)
      AND (ISNULL(@CustomFieldValue2, '') = '' OR [CustomFieldValue2] LIKE @CustomFieldValue2)
      AND (ISNULL(@CustomFieldValue3, '') = '' OR [CustomFieldValue3] LIKE @CustomFieldValue3)
      AND (ISNULL(@CustomFieldValue4, '') = '' OR [CustomFieldValue4] LIKE @CustomFieldValue4)
      AND (ISNULL(@CustomFieldValue5, '') = '' OR [CustomFieldValue5] LIKE @CustomFieldValue5)
    ORDER BY FormID, PanelGroup, NoRow, NoColumn, FieldID
END
GO

-- The fields of a form in layout order, those whose ID, caption or column contains @Filtr.
CREATE PROCEDURE VS_FormFields_GetByFormID
    @FormID nvarchar(50) = NULL,
    @Filtr nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE FormID = @FormID AND (ISNULL(@Filtr, '') = '' OR FieldID LIKE '%' + @Filtr + '%' OR Caption LIKE '%' + @Filtr + '%' OR FieldName LIKE '%' + @Filtr + '%')
    ORDER BY PanelGroup, NoRow, NoColumn, FieldID
END
GO

-- Designer moves: a field one row up, down, or one column left, right in its panel; a field in the
-- cell it moves to takes its place.
CREATE PROCEDURE VS_FormFields_MoveTop
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Row int, @Col int, @Group nvarchar(50)
    SELECT @Row = ISNULL(NoRow, 1), @Col = ISNULL(NoColumn, 1), @Group = ISNULL(PanelGroup, '')
    FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
    IF @Row > 1
    BEGIN
        UPDATE VS_FormFields SET NoRow = @Row
        WHERE FormID = @FormID AND ISNULL(PanelGroup, '') = @Group AND NoRow = @Row - 1 AND NoColumn = @Col
        UPDATE VS_FormFields SET NoRow = @Row - 1 WHERE FormID = @FormID AND FieldID = @FieldID
    END
END
GO

CREATE PROCEDURE VS_FormFields_MoveBottom
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Row int, @Col int, @Group nvarchar(50)
    SELECT @Row = ISNULL(NoRow, 1), @Col = ISNULL(NoColumn, 1), @Group = ISNULL(PanelGroup, '')
    FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
    IF @Row IS NOT NULL
    BEGIN
        UPDATE VS_FormFields SET NoRow = @Row
        WHERE FormID = @FormID AND ISNULL(PanelGroup, '') = @Group AND NoRow = @Row + 1 AND NoColumn = @Col
        UPDATE VS_FormFields SET NoRow = @Row + 1 WHERE FormID = @FormID AND FieldID = @FieldID
    END
END
GO

CREATE PROCEDURE VS_FormFields_MoveLeft
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Row int, @Col int, @Group nvarchar(50)
    SELECT @Row = ISNULL(NoRow, 1), @Col = ISNULL(NoColumn, 1), @Group = ISNULL(PanelGroup, '')
    FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
    IF @Col > 1
    BEGIN
        UPDATE VS_FormFields SET NoColumn = @Col
        WHERE FormID = @FormID AND ISNULL(PanelGroup, '') = @Group AND NoColumn = @Col - 1 AND NoRow = @Row
        UPDATE VS_FormFields SET NoColumn = @Col - 1 WHERE FormID = @FormID AND FieldID = @FieldID
    END
END
GO

CREATE PROCEDURE VS_FormFields_MoveRight
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Row int, @Col int, @Group nvarchar(50)
    SELECT @Row = ISNULL(NoRow, 1), @Col = ISNULL(NoColumn, 1), @Group = ISNULL(PanelGroup, '')
    FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
    IF @Col IS NOT NULL
    BEGIN
        UPDATE VS_FormFields SET NoColumn = @Col
        WHERE FormID = @FormID AND ISNULL(PanelGroup, '') = @Group AND NoColumn = @Col + 1 AND NoRow = @Row
        UPDATE VS_FormFields SET NoColumn = @Col + 1 WHERE FormID = @FormID AND FieldID = @FieldID
    END
END
GO

-- Switches a field between used and not used.
CREATE PROCEDURE VS_FormFields_NoUsed
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    UPDATE VS_FormFields SET NotUse = CASE WHEN ISNULL(NotUse, 0) = 1 THEN 0 ELSE 1 END
    WHERE FormID = @FormID AND FieldID = @FieldID
END
GO

-- Switches a field between visible and hidden.
CREATE PROCEDURE VS_FormFields_NoVisible
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    UPDATE VS_FormFields SET Visible = CASE WHEN ISNULL(Visible, 0) = 1 THEN 0 ELSE 1 END
    WHERE FormID = @FormID AND FieldID = @FieldID
END
GO

-- A grid column one place to the front (it swaps places with the column before it) or to the back.
CREATE PROCEDURE VS_FormFields_GridColIndexTop
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Ind int, @Other nvarchar(50), @OtherInd int
    SELECT @Ind = GridColIndex FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
    IF ISNULL(@Ind, 0) <= 0 RETURN
    SELECT TOP 1 @Other = FieldID, @OtherInd = GridColIndex FROM VS_FormFields
    WHERE FormID = @FormID AND GridColIndex > 0 AND GridColIndex <= @Ind AND FieldID <> @FieldID
    ORDER BY GridColIndex DESC, FieldID DESC
    IF @Other IS NOT NULL
    BEGIN
        UPDATE VS_FormFields SET GridColIndex = @Ind WHERE FormID = @FormID AND FieldID = @Other
        UPDATE VS_FormFields SET GridColIndex = @OtherInd WHERE FormID = @FormID AND FieldID = @FieldID
    END
END
GO

CREATE PROCEDURE VS_FormFields_GridColIndexBottom
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Ind int, @Other nvarchar(50), @OtherInd int
    SELECT @Ind = GridColIndex FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID
    IF ISNULL(@Ind, 0) <= 0 RETURN
    SELECT TOP 1 @Other = FieldID, @OtherInd = GridColIndex FROM VS_FormFields
    WHERE FormID = @FormID AND GridColIndex > 0 AND GridColIndex >= @Ind AND FieldID <> @FieldID
    ORDER BY GridColIndex ASC, FieldID ASC
    IF @Other IS NOT NULL
    BEGIN
        UPDATE VS_FormFields SET GridColIndex = @Ind WHERE FormID = @FormID AND FieldID = @Other
        UPDATE VS_FormFields SET GridColIndex = @OtherInd WHERE FormID = @FormID AND FieldID = @FieldID
    END
END
GO

-- A field taken out of the grid, or put back as its last column.
CREATE PROCEDURE VS_FormFields_GridColIndexShowHide
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Last int
    SELECT @Last = ISNULL(MAX(GridColIndex), 0) FROM VS_FormFields WHERE FormID = @FormID
    UPDATE VS_FormFields SET GridColIndex = CASE WHEN ISNULL(GridColIndex, 0) > 0 THEN 0 ELSE @Last + 1 END
    WHERE FormID = @FormID AND FieldID = @FieldID
END
GO

-- The grid columns of a form (GridColIndex > 0), by @SortCol (FieldID, Caption, FieldName, ControlType,
-- PanelGroup, GridColIndex, NoRow), else in grid order.
CREATE PROCEDURE VS_FormFields_GetByFormIDGridInd
    @FormID nvarchar(50) = NULL,
    @Filtr nvarchar(100) = NULL,
    @SortCol nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE FormID = @FormID AND GridColIndex > 0 AND (ISNULL(@Filtr, '') = '' OR FieldID LIKE '%' + @Filtr + '%' OR Caption LIKE '%' + @Filtr + '%' OR FieldName LIKE '%' + @Filtr + '%')
    ORDER BY CASE WHEN @SortCol = 'FieldID' THEN FieldID WHEN @SortCol = 'Caption' THEN Caption WHEN @SortCol = 'FieldName' THEN FieldName
        WHEN @SortCol = 'ControlType' THEN ControlType WHEN @SortCol = 'PanelGroup' THEN PanelGroup END,
        CASE WHEN @SortCol = 'GridColIndex' THEN GridColIndex WHEN @SortCol = 'NoRow' THEN NoRow END,
        GridColIndex, FieldID
END
GO

-- The grid columns of a form in use, in grid order.
CREATE PROCEDURE VS_FormFields_GetByFormIDVisibleColumns
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE FormID = @FormID AND GridColIndex > 0 AND ISNULL(NotUse, 0) = 0
    ORDER BY GridColIndex, FieldID
END
GO

CREATE PROCEDURE VS_FormFields_GetByFormIDSortedByFieldID
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields WHERE FormID = @FormID ORDER BY FieldID
END
GO

-- The fields of a form by @SortCol, else in layout order.
CREATE PROCEDURE VS_FormFields_GetByFormIDSort
    @FormID nvarchar(50) = NULL,
    @SortCol nvarchar(50) = NULL,
    @Filtr nvarchar(100) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE FormID = @FormID AND (ISNULL(@Filtr, '') = '' OR FieldID LIKE '%' + @Filtr + '%' OR Caption LIKE '%' + @Filtr + '%' OR FieldName LIKE '%' + @Filtr + '%')
    ORDER BY CASE WHEN @SortCol = 'FieldID' THEN FieldID WHEN @SortCol = 'Caption' THEN Caption WHEN @SortCol = 'FieldName' THEN FieldName
        WHEN @SortCol = 'ControlType' THEN ControlType WHEN @SortCol = 'PanelGroup' THEN PanelGroup END,
        CASE WHEN @SortCol = 'GridColIndex' THEN GridColIndex WHEN @SortCol = 'NoRow' THEN NoRow END,
        PanelGroup, NoRow, NoColumn, FieldID
END
GO

-- The fields of a form that rights can be given on (those in use), in layout order, with their own captions.
CREATE PROCEDURE VS_FormFields_GetByFormIDToRights
    @FormID nvarchar(50) = NULL,
    @LangID nvarchar(10) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE FormID = @FormID AND ISNULL(NotUse, 0) = 0
    ORDER BY PanelGroup, NoRow, NoColumn, FieldID
END
GO

-- The fields of a form that hold a value of its table (not buttons, filters or unbound fields).
CREATE PROCEDURE VS_FormFields_GetByFormIDToSet
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT f.* FROM VS_FormFields f
    WHERE f.FormID = @FormID AND ISNULL(f.NotUse, 0) = 0 AND ISNULL(f.FieldName, '') <> '' AND ISNULL(f.IsFilter, 0) = 0 AND ISNULL(f.ExFromWhere, 0) = 0 AND ISNULL(f.ControlType, '') NOT IN ('BTN', 'BTH', 'BTR', 'BTF', 'BTC', 'BTM', 'IMN', 'IMH', 'IMR', 'IMF', 'IMC', 'IMM', 'IFF', 'BFF', 'BTI', 'BFI', 'IMI', 'IFI', 'BTL', 'BFL', 'IML', 'IFL')
    ORDER BY f.PanelGroup, f.NoRow, f.NoColumn, f.FieldID
END
GO

-- The autocomplete query of a field (parameter @prefixText, the typed text): its own ACSql, else the first
-- CompletionSetCount (10) values of SrcFieldName in SrcTableName (default: its column in the form's table).
CREATE PROCEDURE VS_FormFields_GetACSql
    @ACSql nvarchar(4000) = NULL OUTPUT,
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Src nvarchar(4000), @Table nvarchar(4000), @Col nvarchar(4000), @Count int
    SELECT @Src = f.ACSql,
        @Table = ISNULL(NULLIF(f.SrcTableName, ''), fo.TableName),
        @Col = ISNULL(NULLIF(f.SrcFieldName, ''), f.FieldName),
        @Count = ISNULL(NULLIF(f.CompletionSetCount, 0), 10)
    FROM VS_FormFields f LEFT JOIN VS_Forms fo ON fo.FormID = f.FormID
    WHERE f.FormID = @FormID AND f.FieldID = @FieldID
    IF ISNULL(@Src, '') <> ''
        SET @ACSql = @Src
    ELSE IF ISNULL(@Table, '') <> '' AND ISNULL(@Col, '') <> ''
        SET @ACSql = 'SELECT DISTINCT TOP ' + CONVERT(nvarchar(10), @Count) + ' [' + @Col + '] FROM dbo.[' + @Table + '] (NOLOCK) WHERE ['
            + @Col + '] LIKE @prefixText + ''%'' ORDER BY [' + @Col + ']'
    ELSE
        SET @ACSql = ''
END
GO

-- The columns a form's custom order (CustOrder) can use, by name.
CREATE PROCEDURE VS_FormFields_GetFieldNameToCustOrder
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT f.* FROM VS_FormFields f
    WHERE f.FormID = @FormID AND ISNULL(f.NotUse, 0) = 0 AND ISNULL(f.FieldName, '') <> '' AND ISNULL(f.IsFilter, 0) = 0 AND ISNULL(f.ExFromWhere, 0) = 0 AND ISNULL(f.ControlType, '') NOT IN ('BTN', 'BTH', 'BTR', 'BTF', 'BTC', 'BTM', 'IMN', 'IMH', 'IMR', 'IMF', 'IMC', 'IMM', 'IFF', 'BFF', 'BTI', 'BFI', 'IMI', 'IFI', 'BTL', 'BFL', 'IML', 'IFL')
    ORDER BY f.FieldName
END
GO

-- A copy of a field as @NewControlID in form @NewFormID (the same form when not given).
CREATE PROCEDURE VS_FormFields_CopyControl
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @NewControlID nvarchar(50) = NULL,
    @NewFormID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @To nvarchar(50)
    SET @To = ISNULL(NULLIF(@NewFormID, ''), @FormID)
    IF NOT EXISTS (SELECT * FROM VS_FormFields WHERE FormID = @FormID AND FieldID = @FieldID)
    BEGIN
        RAISERROR('Pole %s nie istnieje w formularzu %s.', 16, 1, @FieldID, @FormID)
        RETURN
    END
    IF ISNULL(@NewControlID, '') = '' OR EXISTS (SELECT * FROM VS_FormFields WHERE FormID = @To AND FieldID = @NewControlID)
    BEGIN
        RAISERROR('Pole %s już istnieje w formularzu %s.', 16, 1, @NewControlID, @To)
        RETURN
    END
    INSERT INTO VS_FormFields ([FieldID], [FormID], [Caption], [FieldName], [TableName], [IsPK], [ControlType], [CaptionWidth],
        [ControlWidth], [ControlMinWidth], [NoColumn], [NoRow], [NoColspan], [Require], [RequireQuery],
        [ControlSource], [Visible], [VisibleQuery], [ReadOnly], [ReadOnlyQuery], [DefaultValue], [DataType],
        [DataTypeSQL], [Length], [ValidateQuery], [TextRows], [TextColumns], [Tooltip], [GridPk],
        [GridColIndex], [GridColWidth], [NotUse], [AllowSort], [AllowFilter], [DisplayFieldFormat],
        [DisplayGridFormat], [ValidateErrMessage], [GridColCaption], [CallbackMessage], [CallbackQuery],
        [GridAllign], [CaptionAlign], [PanelGroup], [FieldDesc], [AllowReportParam], [TextTransform],
        [ControlHeight], [InputMask], [Autopostback], [UserID], [LangID], [RegisterInJS], [JSVariable],
        [TLType], [ExFromWhere], [TreePK], [IsFilter], [ACEnable], [ServicePath], [ServiceMethod],
        [MinimumPrefixLength], [CompletionSetCount], [ACSql], [OnChange], [Is2Dir], [phtml], [shtml], [p1],
        [p2], [b1], [b2], [EditOnGrid], [ShowTooltip], [NoCustomize], [IsComputed], [NoUseRSTATUS],
        [NoRowspan], [CtrlStyle], [CaptionVAlign], [DynTooltip], [DynCaption], [SrcTableName], [SrcFieldName],
        [p3], [p4], [JSOnClick], [JSOnBlur], [JSOnFocus], [JSOnKeyUp], [JSOnDblClick], [p5], [p6], [b3], [b4],
        [WorkflowType], [_UserID], [ToCompare], [HideInAutoHelp], [AdvOptions], [JSOnChange],
        [DynGridColCaption], [ValidatorPosition], [CustomClassName], [DocReadyBlock], [ExtenderPanel],
        [ExtenderQuery], [SrcControlID], [GridHeaderTextOrientation], [GridMultiselectActive],
        [SkipExcelExport], [ExcelSummary], [AddTags], [CustomFieldValue1], [CustomFieldValue2],
        [CustomFieldValue3], [CustomFieldValue4], [CustomFieldValue5], [ExAutoFit], [ExShrinkToFit],
        [ExWrapText], [NoUseRSTATUS999], [EnabledWhenRowIsntLoaded], [BSClassControl], [BSClassLabel],
        [BSClassEditor], [BSCustomStyle], [LabelClass], [LabelStyle], [ContainerClass], [ContainerStyle],
        [AdditionalTitle], [GridColWidthMin], [GridColWidthMax])
    SELECT @NewControlID, @To, s.[Caption], s.[FieldName], s.[TableName], s.[IsPK], s.[ControlType],
        s.[CaptionWidth], s.[ControlWidth], s.[ControlMinWidth], s.[NoColumn], s.[NoRow], s.[NoColspan],
        s.[Require], s.[RequireQuery], s.[ControlSource], s.[Visible], s.[VisibleQuery], s.[ReadOnly],
        s.[ReadOnlyQuery], s.[DefaultValue], s.[DataType], s.[DataTypeSQL], s.[Length], s.[ValidateQuery],
        s.[TextRows], s.[TextColumns], s.[Tooltip], s.[GridPk], s.[GridColIndex], s.[GridColWidth], s.[NotUse],
        s.[AllowSort], s.[AllowFilter], s.[DisplayFieldFormat], s.[DisplayGridFormat], s.[ValidateErrMessage],
        s.[GridColCaption], s.[CallbackMessage], s.[CallbackQuery], s.[GridAllign], s.[CaptionAlign],
        s.[PanelGroup], s.[FieldDesc], s.[AllowReportParam], s.[TextTransform], s.[ControlHeight],
        s.[InputMask], s.[Autopostback], s.[UserID], s.[LangID], s.[RegisterInJS], s.[JSVariable], s.[TLType],
        s.[ExFromWhere], s.[TreePK], s.[IsFilter], s.[ACEnable], s.[ServicePath], s.[ServiceMethod],
        s.[MinimumPrefixLength], s.[CompletionSetCount], s.[ACSql], s.[OnChange], s.[Is2Dir], s.[phtml],
        s.[shtml], s.[p1], s.[p2], s.[b1], s.[b2], s.[EditOnGrid], s.[ShowTooltip], s.[NoCustomize],
        s.[IsComputed], s.[NoUseRSTATUS], s.[NoRowspan], s.[CtrlStyle], s.[CaptionVAlign], s.[DynTooltip],
        s.[DynCaption], s.[SrcTableName], s.[SrcFieldName], s.[p3], s.[p4], s.[JSOnClick], s.[JSOnBlur],
        s.[JSOnFocus], s.[JSOnKeyUp], s.[JSOnDblClick], s.[p5], s.[p6], s.[b3], s.[b4], s.[WorkflowType],
        s.[_UserID], s.[ToCompare], s.[HideInAutoHelp], s.[AdvOptions], s.[JSOnChange], s.[DynGridColCaption],
        s.[ValidatorPosition], s.[CustomClassName], s.[DocReadyBlock], s.[ExtenderPanel], s.[ExtenderQuery],
        s.[SrcControlID], s.[GridHeaderTextOrientation], s.[GridMultiselectActive], s.[SkipExcelExport],
        s.[ExcelSummary], s.[AddTags], s.[CustomFieldValue1], s.[CustomFieldValue2], s.[CustomFieldValue3],
        s.[CustomFieldValue4], s.[CustomFieldValue5], s.[ExAutoFit], s.[ExShrinkToFit], s.[ExWrapText],
        s.[NoUseRSTATUS999], s.[EnabledWhenRowIsntLoaded], s.[BSClassControl], s.[BSClassLabel],
        s.[BSClassEditor], s.[BSCustomStyle], s.[LabelClass], s.[LabelStyle], s.[ContainerClass],
        s.[ContainerStyle], s.[AdditionalTitle], s.[GridColWidthMin], s.[GridColWidthMax]
    FROM VS_FormFields s WHERE s.FormID = @FormID AND s.FieldID = @FieldID
END
GO

-- The filter fields of a form in use, in layout order.
CREATE PROCEDURE VS_FormFields_GetByFormIDToDefFilter
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormFields
    WHERE FormID = @FormID AND ISNULL(IsFilter, 0) = 1 AND ISNULL(NotUse, 0) = 0
    ORDER BY NoRow, NoColumn, FieldID
END
GO

-- The designer's layout of a field: caption, cell, zone (PanelGroup) and order in it (kept in TextRows, the
-- column dtVS_FormFields.F_ControlOrder reads), and who changed it.
CREATE PROCEDURE VS_FormFields_UpdateDesign
    @FieldID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL OUTPUT,
    @Caption nvarchar(4000) = NULL,
    @NoColumn int = NULL,
    @NoRow int = NULL,
    @NoColspan int = NULL,
    @ZoneID nvarchar(50) = NULL,
    @ControlOrder int = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    UPDATE VS_FormFields SET Caption = @Caption, NoColumn = @NoColumn, NoRow = @NoRow, NoColspan = @NoColspan,
        PanelGroup = @ZoneID, TextRows = @ControlOrder, [_UserID] = @UserID
    WHERE FormID = @FormID AND FieldID = @FieldID
END
GO

-- A zone of a V2 form: saved under @FormID, @ZoneID (inserted when new).
CREATE PROCEDURE SYS_Zones_Update
    @FormID nvarchar(50) = NULL OUTPUT,
    @ZoneID nvarchar(50) = NULL OUTPUT,
    @ZoneParentID nvarchar(50) = NULL,
    @Title nvarchar(4000) = NULL,
    @Type nvarchar(50) = NULL,
    @RowNo int = NULL,
    @ColNo int = NULL,
    @Width int = NULL,
    @Height int = NULL,
    @Visible bit = NULL,
    @NoUse bit = NULL,
    @HTMLBody nvarchar(4000) = NULL,
    @BestFitIfLast bit = NULL,
    @OrderInCol int = NULL,
    @OptionalTabCaption nvarchar(4000) = NULL,
    @Style nvarchar(4000) = NULL,
    @StyleType nvarchar(4000) = NULL,
    @CssClass nvarchar(4000) = NULL,
    @StyleHeader nvarchar(4000) = NULL,
    @StyleContent nvarchar(4000) = NULL,
    @DefaultCondition int = NULL,
    @ConditionChangeEffect int = NULL,
    @DynTitle int = NULL,
    @DynTabCaption int = NULL,
    @ReadOnly bit = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@FormID, '') = ''
    BEGIN
        RAISERROR('SYS_Zones: brak klucza FormID.', 16, 1)
        RETURN
    END
    IF ISNULL(@ZoneID, '') = ''
    BEGIN
        RAISERROR('SYS_Zones: brak klucza ZoneID.', 16, 1)
        RETURN
    END
    IF EXISTS (SELECT * FROM SYS_Zones WHERE [FormID] = @FormID AND [ZoneID] = @ZoneID)
        UPDATE SYS_Zones SET
            [ZoneParentID] = @ZoneParentID,
            [Title] = @Title,
            [Type] = @Type,
            [RowNo] = @RowNo,
            [ColNo] = @ColNo,
            [Width] = @Width,
            [Height] = @Height,
            [Visible] = @Visible,
            [NoUse] = @NoUse,
            [HTMLBody] = @HTMLBody,
            [BestFitIfLast] = @BestFitIfLast,
            [OrderInCol] = @OrderInCol,
            [OptionalTabCaption] = @OptionalTabCaption,
            [Style] = @Style,
            [StyleType] = @StyleType,
            [CssClass] = @CssClass,
            [StyleHeader] = @StyleHeader,
            [StyleContent] = @StyleContent,
            [DefaultCondition] = @DefaultCondition,
            [ConditionChangeEffect] = @ConditionChangeEffect,
            [DynTitle] = @DynTitle,
            [DynTabCaption] = @DynTabCaption,
            [ReadOnly] = @ReadOnly
        WHERE [FormID] = @FormID AND [ZoneID] = @ZoneID
    ELSE
        INSERT INTO SYS_Zones ([FormID], [ZoneID], [ZoneParentID], [Title], [Type], [RowNo], [ColNo], [Width], [Height],
            [Visible], [NoUse], [HTMLBody], [BestFitIfLast], [OrderInCol], [OptionalTabCaption], [Style],
            [StyleType], [CssClass], [StyleHeader], [StyleContent], [DefaultCondition],
            [ConditionChangeEffect], [DynTitle], [DynTabCaption], [ReadOnly])
        VALUES (@FormID, @ZoneID, @ZoneParentID, @Title, @Type, @RowNo, @ColNo, @Width, @Height, @Visible, @NoUse,
            @HTMLBody, @BestFitIfLast, @OrderInCol, @OptionalTabCaption, @Style, @StyleType, @CssClass,
            @StyleHeader, @StyleContent, @DefaultCondition, @ConditionChangeEffect, @DynTitle, @DynTabCaption,
            @ReadOnly)
END
GO

CREATE PROCEDURE SYS_Zones_Remove
    @FormID nvarchar(50) = NULL,
    @ZoneID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM SYS_Zones WHERE FormID = @FormID AND ZoneID = @ZoneID
END
GO

CREATE PROCEDURE SYS_Zones_GetByID
    @FormID nvarchar(50) = NULL,
    @ZoneID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM SYS_Zones WHERE FormID = @FormID AND ZoneID = @ZoneID
END
GO

CREATE PROCEDURE SYS_Zones_Get
AS
BEGIN
    SELECT * FROM SYS_Zones ORDER BY FormID, RowNo, ColNo, OrderInCol, ZoneID
END
GO

CREATE PROCEDURE SYS_Zones_Search
    @ZoneID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @ZoneParentID nvarchar(50) = NULL,
    @Title nvarchar(4000) = NULL,
    @Type nvarchar(50) = NULL,
    @RowNo int = NULL,
    @ColNo int = NULL,
    @Width int = NULL,
    @Height int = NULL,
    @Visible bit = NULL,
    @NoUse bit = NULL,
    @HTMLBody nvarchar(4000) = NULL,
    @BestFitIfLast bit = NULL,
    @OrderInCol int = NULL,
    @OptionalTabCaption nvarchar(4000) = NULL,
    @Style nvarchar(4000) = NULL,
    @StyleType nvarchar(4000) = NULL,
    @CssClass nvarchar(4000) = NULL,
    @StyleHeader nvarchar(4000) = NULL,
    @StyleContent nvarchar(4000) = NULL,
    @DefaultCondition int = NULL,
    @ConditionChangeEffect int = NULL,
    @DynTitle int = NULL,
    @DynTabCaption int = NULL
AS
BEGIN
    SELECT * FROM SYS_Zones
    WHERE (ISNULL(@ZoneID, '') = '' OR [ZoneID] LIKE @ZoneID)
      AND (ISNULL(@FormID, '') = '' OR [FormID] LIKE @FormID)
      AND (ISNULL(@ZoneParentID, '') = '' OR [ZoneParentID] LIKE @ZoneParentID)
      AND (ISNULL(@Title, '') = '' OR [Title] LIKE @Title)
      AND (ISNULL(@Type, '') = '' OR [Type] LIKE @Type)
      AND (ISNULL(@RowNo, 0) = 0 OR [RowNo] = @RowNo)
      AND (ISNULL(@ColNo, 0) = 0 OR [ColNo] = @ColNo)
      AND (ISNULL(@Width, 0) = 0 OR [Width] = @Width)
      AND (ISNULL(@Height, 0) = 0 OR [Height] = @Height)
      AND (ISNULL(@Visible, 0) = 0 OR [Visible] = 1)
      AND (ISNULL(@NoUse, 0) = 0 OR [NoUse] = 1)
      AND (ISNULL(@HTMLBody, '') = '' OR [HTMLBody] LIKE @HTMLBody)
      AND (ISNULL(@BestFitIfLast, 0) = 0 OR [BestFitIfLast] = 1)
      AND (ISNULL(@OrderInCol, 0) = 0 OR [OrderInCol] = @OrderInCol)
      AND (ISNULL(@OptionalTabCaption, '') = '' OR [OptionalTabCaption] LIKE @OptionalTabCaption)
      AND (ISNULL(@Style, '') = '' OR [Style] LIKE @Style)
      AND (ISNULL(@StyleType, '') = '' OR [StyleType] LIKE @StyleType)
      AND (ISNULL(@CssClass, '') = '' OR [CssClass] LIKE @CssClass)
      AND (ISNULL(@StyleHeader, '') = '' OR [StyleHeader] LIKE @StyleHeader)
      AND (ISNULL(@StyleContent, '') = '' OR [StyleContent] LIKE @StyleContent)
      AND (ISNULL(@DefaultCondition, 0) = 0 OR [DefaultCondition] = @DefaultCondition)
      AND (ISNULL(@ConditionChangeEffect, 0) = 0 OR [ConditionChangeEffect] = @ConditionChangeEffect)
      AND (ISNULL(@DynTitle, 0) = 0 OR [DynTitle] = @DynTitle)
      AND (ISNULL(@DynTabCaption, 0) = 0 OR [DynTabCaption] = @DynTabCaption)
    ORDER BY FormID, RowNo, ColNo, OrderInCol, ZoneID
END
GO

-- A command of a form: saved under @ID (a new ID when none is given).
CREATE PROCEDURE VS_FormCmd_Update
    @ID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL,
    @FieldID nvarchar(50) = NULL,
    @Code nvarchar(50) = NULL,
    @Command nvarchar(4000) = NULL,
    @Description nvarchar(1000) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@ID, '') = '' SET @ID = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT * FROM VS_FormCmd WHERE [ID] = @ID)
        UPDATE VS_FormCmd SET
            [FormID] = @FormID,
            [FieldID] = @FieldID,
            [Code] = @Code,
            [Command] = @Command,
            [Description] = @Description
        WHERE [ID] = @ID
    ELSE
        INSERT INTO VS_FormCmd ([ID], [FormID], [FieldID], [Code], [Command], [Description])
        VALUES (@ID, @FormID, @FieldID, @Code, @Command, @Description)
END
GO

CREATE PROCEDURE VS_FormCmd_Remove
    @ID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_FormCmd WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_FormCmd_GetByID
    @ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormCmd WHERE ID = @ID
END
GO

CREATE PROCEDURE VS_FormCmd_Get
AS
BEGIN
    SELECT * FROM VS_FormCmd ORDER BY FormID, Code
END
GO

CREATE PROCEDURE VS_FormCmd_Search
    @ID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @FieldID nvarchar(50) = NULL,
    @Code nvarchar(50) = NULL,
    @Command nvarchar(4000) = NULL,
    @Description nvarchar(1000) = NULL
AS
BEGIN
    SELECT * FROM VS_FormCmd
    WHERE (ISNULL(@ID, '') = '' OR [ID] LIKE @ID)
      AND (ISNULL(@FormID, '') = '' OR [FormID] LIKE @FormID)
      AND (ISNULL(@FieldID, '') = '' OR [FieldID] LIKE @FieldID)
      AND (ISNULL(@Code, '') = '' OR [Code] LIKE @Code)
      AND (ISNULL(@Command, '') = '' OR [Command] LIKE @Command)
      AND (ISNULL(@Description, '') = '' OR [Description] LIKE @Description)
    ORDER BY FormID, Code
END
GO

CREATE PROCEDURE VS_FormCmd_GetByFormID
    @FormID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormCmd WHERE FormID = @FormID ORDER BY Code
END
GO

CREATE PROCEDURE VS_FormCmd_GetByCode
    @FormID nvarchar(50) = NULL,
    @Code nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormCmd WHERE FormID = @FormID AND Code = @Code
END
GO

-- A new command of a form (a code is used once in a form); the ID it got.
CREATE PROCEDURE VS_FormCmd_Add
    @ID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL,
    @FieldID nvarchar(50) = NULL,
    @Code nvarchar(50) = NULL,
    @Command nvarchar(4000) = NULL,
    @Description nvarchar(1000) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF EXISTS (SELECT * FROM VS_FormCmd WHERE FormID = @FormID AND Code = @Code)
    BEGIN
        RAISERROR('Polecenie %s już istnieje w formularzu %s.', 16, 1, @Code, @FormID)
        RETURN
    END
    IF ISNULL(@ID, '') = '' OR EXISTS (SELECT * FROM VS_FormCmd WHERE ID = @ID) SET @ID = CONVERT(nvarchar(50), NEWID())
    INSERT INTO VS_FormCmd (ID, FormID, FieldID, Code, Command, Description)
    VALUES (@ID, @FormID, @FieldID, @Code, @Command, @Description)
END
GO

-- A time line of a form: saved under @TLineID (a new ID when none is given).
CREATE PROCEDURE VS_TLines_Update
    @TLineID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL,
    @Caption nvarchar(100) = NULL,
    @FieldGroup nvarchar(100) = NULL,
    @FieldStart nvarchar(100) = NULL,
    @FieldEnd nvarchar(100) = NULL,
    @FieldValue nvarchar(100) = NULL,
    @FieldValueType nvarchar(50) = NULL,
    @UnitTL1 nvarchar(50) = NULL,
    @UnitTL2 nvarchar(50) = NULL,
    @UnitTL3 nvarchar(50) = NULL,
    @AllowResizeH bit = NULL,
    @ShowGroupField bit = NULL,
    @CustomColor bit = NULL,
    @BGColor nvarchar(50) = NULL,
    @BGColorStart nvarchar(50) = NULL,
    @BGColorEnd nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@TLineID, '') = '' SET @TLineID = CONVERT(nvarchar(50), NEWID())
    IF EXISTS (SELECT * FROM VS_TLines WHERE [TLineID] = @TLineID)
        UPDATE VS_TLines SET
            [FormID] = @FormID,
            [Caption] = @Caption,
            [FieldGroup] = @FieldGroup,
            [FieldStart] = @FieldStart,
            [FieldEnd] = @FieldEnd,
            [FieldValue] = @FieldValue,
            [FieldValueType] = @FieldValueType,
            [UnitTL1] = @UnitTL1,
            [UnitTL2] = @UnitTL2,
            [UnitTL3] = @UnitTL3,
            [AllowResizeH] = @AllowResizeH,
            [ShowGroupField] = @ShowGroupField,
            [CustomColor] = @CustomColor,
            [BGColor] = @BGColor,
            [BGColorStart] = @BGColorStart,
            [BGColorEnd] = @BGColorEnd
        WHERE [TLineID] = @TLineID
    ELSE
        INSERT INTO VS_TLines ([TLineID], [FormID], [Caption], [FieldGroup], [FieldStart], [FieldEnd], [FieldValue],
            [FieldValueType], [UnitTL1], [UnitTL2], [UnitTL3], [AllowResizeH], [ShowGroupField], [CustomColor],
            [BGColor], [BGColorStart], [BGColorEnd])
        VALUES (@TLineID, @FormID, @Caption, @FieldGroup, @FieldStart, @FieldEnd, @FieldValue, @FieldValueType,
            @UnitTL1, @UnitTL2, @UnitTL3, @AllowResizeH, @ShowGroupField, @CustomColor, @BGColor,
            @BGColorStart, @BGColorEnd)
END
GO

CREATE PROCEDURE VS_TLines_Remove
    @TLineID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_TLines WHERE TLineID = @TLineID
END
GO

CREATE PROCEDURE VS_TLines_GetByID
    @TLineID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_TLines WHERE TLineID = @TLineID
END
GO

CREATE PROCEDURE VS_TLines_Get
AS
BEGIN
    SELECT * FROM VS_TLines ORDER BY FormID, Caption
END
GO

CREATE PROCEDURE VS_TLines_Search
    @TLineID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @Caption nvarchar(100) = NULL,
    @FieldGroup nvarchar(100) = NULL,
    @FieldStart nvarchar(100) = NULL,
    @FieldEnd nvarchar(100) = NULL,
    @FieldValue nvarchar(100) = NULL,
    @FieldValueType nvarchar(50) = NULL,
    @UnitTL1 nvarchar(50) = NULL,
    @UnitTL2 nvarchar(50) = NULL,
    @UnitTL3 nvarchar(50) = NULL,
    @AllowResizeH bit = NULL,
    @ShowGroupField bit = NULL,
    @CustomColor bit = NULL,
    @BGColor nvarchar(50) = NULL,
    @BGColorStart nvarchar(50) = NULL,
    @BGColorEnd nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_TLines
    WHERE (ISNULL(@TLineID, '') = '' OR [TLineID] LIKE @TLineID)
      AND (ISNULL(@FormID, '') = '' OR [FormID] LIKE @FormID)
      AND (ISNULL(@Caption, '') = '' OR [Caption] LIKE @Caption)
      AND (ISNULL(@FieldGroup, '') = '' OR [FieldGroup] LIKE @FieldGroup)
      AND (ISNULL(@FieldStart, '') = '' OR [FieldStart] LIKE @FieldStart)
      AND (ISNULL(@FieldEnd, '') = '' OR [FieldEnd] LIKE @FieldEnd)
      AND (ISNULL(@FieldValue, '') = '' OR [FieldValue] LIKE @FieldValue)
      AND (ISNULL(@FieldValueType, '') = '' OR [FieldValueType] LIKE @FieldValueType)
      AND (ISNULL(@UnitTL1, '') = '' OR [UnitTL1] LIKE @UnitTL1)
      AND (ISNULL(@UnitTL2, '') = '' OR [UnitTL2] LIKE @UnitTL2)
      AND (ISNULL(@UnitTL3, '') = '' OR [UnitTL3] LIKE @UnitTL3)
      AND (ISNULL(@AllowResizeH, 0) = 0 OR [AllowResizeH] = 1)
      AND (ISNULL(@ShowGroupField, 0) = 0 OR [ShowGroupField] = 1)
      AND (ISNULL(@CustomColor, 0) = 0 OR [CustomColor] = 1)
      AND (ISNULL(@BGColor, '') = '' OR [BGColor] LIKE @BGColor)
      AND (ISNULL(@BGColorStart, '') = '' OR [BGColorStart] LIKE @BGColorStart)
      AND (ISNULL(@BGColorEnd, '') = '' OR [BGColorEnd] LIKE @BGColorEnd)
    ORDER BY FormID, Caption
END
GO

-- A user's profile of a form, inserted when new. The sizes are always sent by the full save; without them
-- (dtVS_FormProfiles.DB_Update(FormID, UserID, DefaultDataSpy)) only the default data spy changes.
CREATE PROCEDURE VS_FormProfiles_Update
    @FormID nvarchar(50) = NULL OUTPUT,
    @UserID nvarchar(50) = NULL OUTPUT,
    @GridHeight int = NULL,
    @GridWidth int = NULL,
    @EditAreaWidth int = NULL,
    @EditAreaHeight int = NULL,
    @GridHeaderHeight int = NULL,
    @PageSize int = NULL,
    @RowHeight int = NULL,
    @TreeWidth int = NULL,
    @TreeHeight int = NULL,
    @CustOrder nvarchar(100) = NULL,
    @pHeight int = NULL,
    @pWidth int = NULL,
    @DayPilotWidth int = NULL,
    @DayPilotHeight int = NULL,
    @CurrentFilterCond int = NULL,
    @DefaultDataSpy nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@FormID, '') = '' OR ISNULL(@UserID, '') = ''
    BEGIN
        RAISERROR('VS_FormProfiles: brak klucza.', 16, 1)
        RETURN
    END
    IF NOT EXISTS (SELECT * FROM VS_FormProfiles WHERE FormID = @FormID AND UserID = @UserID)
        INSERT INTO VS_FormProfiles (FormID, UserID) VALUES (@FormID, @UserID)
    IF @GridHeight IS NULL
        UPDATE VS_FormProfiles SET DefaultDataSpy = @DefaultDataSpy WHERE FormID = @FormID AND UserID = @UserID
    ELSE
        UPDATE VS_FormProfiles SET
            [GridHeight] = @GridHeight,
            [GridWidth] = @GridWidth,
            [EditAreaWidth] = @EditAreaWidth,
            [EditAreaHeight] = @EditAreaHeight,
            [GridHeaderHeight] = @GridHeaderHeight,
            [PageSize] = @PageSize,
            [RowHeight] = @RowHeight,
            [TreeWidth] = @TreeWidth,
            [TreeHeight] = @TreeHeight,
            [CustOrder] = @CustOrder,
            [pHeight] = @pHeight,
            [pWidth] = @pWidth,
            [DayPilotWidth] = @DayPilotWidth,
            [DayPilotHeight] = @DayPilotHeight,
            [CurrentFilterCond] = @CurrentFilterCond,
            [DefaultDataSpy] = @DefaultDataSpy
        WHERE FormID = @FormID AND UserID = @UserID
END
GO

CREATE PROCEDURE VS_FormProfiles_Remove
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_FormProfiles WHERE FormID = @FormID AND UserID = @UserID
END
GO

CREATE PROCEDURE VS_FormProfiles_GetByID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormProfiles WHERE FormID = @FormID AND UserID = @UserID
END
GO

CREATE PROCEDURE VS_FormProfiles_Get
AS
BEGIN
    SELECT * FROM VS_FormProfiles ORDER BY FormID, UserID
END
GO

CREATE PROCEDURE VS_FormProfiles_Search
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @GridHeight int = NULL,
    @GridWidth int = NULL,
    @EditAreaWidth int = NULL,
    @EditAreaHeight int = NULL,
    @GridHeaderHeight int = NULL,
    @PageSize int = NULL,
    @RowHeight int = NULL,
    @TreeWidth int = NULL,
    @TreeHeight int = NULL,
    @CustOrder nvarchar(100) = NULL,
    @pHeight int = NULL,
    @pWidth int = NULL,
    @DayPilotWidth int = NULL,
    @DayPilotHeight int = NULL,
    @CurrentFilterCond int = NULL,
    @DefaultDataSpy nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM VS_FormProfiles
    WHERE (ISNULL(@FormID, '') = '' OR [FormID] LIKE @FormID)
      AND (ISNULL(@UserID, '') = '' OR [UserID] LIKE @UserID)
      AND (ISNULL(@GridHeight, 0) = 0 OR [GridHeight] = @GridHeight)
      AND (ISNULL(@GridWidth, 0) = 0 OR [GridWidth] = @GridWidth)
      AND (ISNULL(@EditAreaWidth, 0) = 0 OR [EditAreaWidth] = @EditAreaWidth)
      AND (ISNULL(@EditAreaHeight, 0) = 0 OR [EditAreaHeight] = @EditAreaHeight)
      AND (ISNULL(@GridHeaderHeight, 0) = 0 OR [GridHeaderHeight] = @GridHeaderHeight)
      AND (ISNULL(@PageSize, 0) = 0 OR [PageSize] = @PageSize)
      AND (ISNULL(@RowHeight, 0) = 0 OR [RowHeight] = @RowHeight)
      AND (ISNULL(@TreeWidth, 0) = 0 OR [TreeWidth] = @TreeWidth)
      AND (ISNULL(@TreeHeight, 0) = 0 OR [TreeHeight] = @TreeHeight)
      AND (ISNULL(@CustOrder, '') = '' OR [CustOrder] LIKE @CustOrder)
      AND (ISNULL(@pHeight, 0) = 0 OR [pHeight] = @pHeight)
      AND (ISNULL(@pWidth, 0) = 0 OR [pWidth] = @pWidth)
      AND (ISNULL(@DayPilotWidth, 0) = 0 OR [DayPilotWidth] = @DayPilotWidth)
      AND (ISNULL(@DayPilotHeight, 0) = 0 OR [DayPilotHeight] = @DayPilotHeight)
      AND (ISNULL(@CurrentFilterCond, 0) = 0 OR [CurrentFilterCond] = @CurrentFilterCond)
      AND (ISNULL(@DefaultDataSpy, '') = '' OR [DefaultDataSpy] LIKE @DefaultDataSpy)
    ORDER BY FormID, UserID
END
GO

-- The profiles of a form: the user's, or every user's when no user is given.
CREATE PROCEDURE VS_FormProfiles_RemoveByFormID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_FormProfiles WHERE FormID = @FormID AND (ISNULL(@UserID, '') = '' OR UserID = @UserID)
END
GO

-- A user's grid column of a form: saved under @FormID, @FieldID, @UserID (inserted when new).
CREATE PROCEDURE VS_FormFieldProfiles_Update
    @FieldID nvarchar(50) = NULL OUTPUT,
    @FormID nvarchar(50) = NULL OUTPUT,
    @UserID nvarchar(50) = NULL OUTPUT,
    @GridColIndex int = NULL,
    @GridColWidth int = NULL,
    @GridColCaption nvarchar(4000) = NULL,
    @GridColVisible bit = NULL
AS
BEGIN
    SET NOCOUNT ON
    IF ISNULL(@FieldID, '') = ''
    BEGIN
        RAISERROR('VS_FormFieldProfiles: brak klucza FieldID.', 16, 1)
        RETURN
    END
    IF ISNULL(@FormID, '') = ''
    BEGIN
        RAISERROR('VS_FormFieldProfiles: brak klucza FormID.', 16, 1)
        RETURN
    END
    IF ISNULL(@UserID, '') = ''
    BEGIN
        RAISERROR('VS_FormFieldProfiles: brak klucza UserID.', 16, 1)
        RETURN
    END
    IF EXISTS (SELECT * FROM VS_FormFieldProfiles WHERE [FieldID] = @FieldID AND [FormID] = @FormID AND [UserID] = @UserID)
        UPDATE VS_FormFieldProfiles SET
            [GridColIndex] = @GridColIndex,
            [GridColWidth] = @GridColWidth,
            [GridColCaption] = @GridColCaption,
            [GridColVisible] = @GridColVisible
        WHERE [FieldID] = @FieldID AND [FormID] = @FormID AND [UserID] = @UserID
    ELSE
        INSERT INTO VS_FormFieldProfiles ([FieldID], [FormID], [UserID], [GridColIndex], [GridColWidth], [GridColCaption], [GridColVisible])
        VALUES (@FieldID, @FormID, @UserID, @GridColIndex, @GridColWidth, @GridColCaption, @GridColVisible)
END
GO

CREATE PROCEDURE VS_FormFieldProfiles_Remove
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_FormFieldProfiles WHERE FormID = @FormID AND FieldID = @FieldID AND UserID = @UserID
END
GO

-- The reads give the field's NoCustomize with the profile.
CREATE PROCEDURE VS_FormFieldProfiles_GetByID
    @FieldID nvarchar(50) = NULL,
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT p.*, f.NoCustomize FROM VS_FormFieldProfiles p
    LEFT JOIN VS_FormFields f ON f.FormID = p.FormID AND f.FieldID = p.FieldID
    WHERE p.FormID = @FormID AND p.FieldID = @FieldID AND p.UserID = @UserID
END
GO

CREATE PROCEDURE VS_FormFieldProfiles_Get
AS
BEGIN
    SELECT p.*, f.NoCustomize FROM VS_FormFieldProfiles p
    LEFT JOIN VS_FormFields f ON f.FormID = p.FormID AND f.FieldID = p.FieldID
    ORDER BY p.FormID, p.UserID, p.GridColIndex, p.FieldID
END
GO

CREATE PROCEDURE VS_FormFieldProfiles_Search
    @FormID nvarchar(50) = NULL,
    @FieldID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL,
    @GridColIndex int = NULL,
    @GridColWidth int = NULL,
    @GridColCaption nvarchar(4000) = NULL,
    @GridColVisible bit = NULL
AS
BEGIN
    SELECT * FROM VS_FormFieldProfiles
    WHERE (ISNULL(@FormID, '') = '' OR [FormID] LIKE @FormID)
      AND (ISNULL(@FieldID, '') = '' OR [FieldID] LIKE @FieldID)
      AND (ISNULL(@UserID, '') = '' OR [UserID] LIKE @UserID)
      AND (ISNULL(@GridColIndex, 0) = 0 OR [GridColIndex] = @GridColIndex)
      AND (ISNULL(@GridColWidth, 0) = 0 OR [GridColWidth] = @GridColWidth)
      AND (ISNULL(@GridColCaption, '') = '' OR [GridColCaption] LIKE @GridColCaption)
      AND (ISNULL(@GridColVisible, 0) = 0 OR [GridColVisible] = 1)
    ORDER BY FormID, UserID, GridColIndex, FieldID
END
GO

-- A user's grid columns of a form, in the user's order.
CREATE PROCEDURE VS_FormFieldProfiles_GetByFormID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SELECT p.*, f.NoCustomize FROM VS_FormFieldProfiles p
    LEFT JOIN VS_FormFields f ON f.FormID = p.FormID AND f.FieldID = p.FieldID
    WHERE p.FormID = @FormID AND p.UserID = @UserID
    ORDER BY p.GridColIndex, p.FieldID
END
GO

-- The grid columns of a form: the user's, or every user's when no user is given.
CREATE PROCEDURE VS_FormFieldProfiles_RemoveByFormID
    @FormID nvarchar(50) = NULL,
    @UserID nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM VS_FormFieldProfiles WHERE FormID = @FormID AND (ISNULL(@UserID, '') = '' OR UserID = @UserID)
END
GO
