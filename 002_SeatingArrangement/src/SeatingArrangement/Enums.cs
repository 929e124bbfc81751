/*
 * Declares the enumerations shared across the program, covering guest and event categories, floor
 * object kinds, layers and hit-test regions, UI modes and toolbox tool codes. Several types give
 * each member its own power of two so values can be combined with bitwise OR, but only
 * StateButtonState carries the Flags attribute. ToolBoxTools puts tools, modes and fixed zoom
 * states in single bits and marks one-shot commands with the top bit. It then builds masks and
 * groups as sums of those bits.
 */
using System;

namespace SeatingArrangement
{
	public enum WindowsMessages
	{
		WM_SETFOCUS = 7,
		WM_KILLFOCUS = 8,
		WM_HSCROLL = 276,
		WM_VSCROLL = 277,
		WM_SCROLL_WHEEL = 522
	}

    /// <summary>
    /// Each age group is its own bit, so a set of groups fits in one int, e.g. YoungAdults | Adults
    /// = 12.
    /// </summary>
    public enum AgeGroup : int
    {
        Children = 1,
        ChildrenWithParents = 2,
        YoungAdults = 4,
        Adults = 8,
        Elderly = 16
    }

    /// <summary>
    /// After None = 0 the members count up by one, from Left = 1 to Bottom = 6, so they are
    /// distinct choices and not bits.
    /// </summary>
    public enum AlignType : int
    {
        None = 0,
        Left,
        Center,
        Right,
        Top,
        Middle,
        Bottom
    }

    /// <summary>
    /// Names the property or collection change a command carries; ICommand.Execute receives one of
    /// these together with a state object.
    /// </summary>
    public enum CommandType
    {
        FloorObjectAnchored,
        FloorObjectAngle,
        FloorObjectBackColor,
        FloorObjectBounds,
        FloorObjectPattColor,
        FloorObjectBrushPattern,
        FloorObjectLayer,
        FloorObjectLocation,
        FloorObjectName,
        FloorObjectShape,
        FloorObjectSize,
        FloorObjectStyle,
        FloorPlanAddObject,
        FloorPlanRemoveObject,
        MultiFloorObjectsRename,
    }

    /// <summary>
    /// Up, Down, Left and Right are separate bits and the diagonals are their sums, e.g. UpRight =
    /// 1 + 8 = 9. A diagonal therefore tests true for both of its parts under a bitwise AND.
    /// </summary>
    public enum Direction2D
    {
        None = 0,
        Up = 1 << 0,
        Down = 1 << 1,
        Left = 1 << 2,
        Right = 1 << 3,
        UpRight = Up + Right,
        DownRight = Down + Right,
        DownLeft = Down + Left,
        UpLeft = Up + Left
    }

    public enum DownloadSoftwareUpdateStep
    {
        CheckForUpdate,
        DownloadUpdate,
        Downloading,
        DownloadSuccess,
        DownloadFailed,
    }

    public enum EventPropertiesTabs
    {
        Event,
        Host,
        Meals,
        FloorPlan
    }

    public enum EventType
    {
        Event,
        BarMitzvah,
        BatMitzvah,
        CorporateEvent,
        FundRaiser,
        Party,
        Quinceanera,
        SpecialEvent,
        Wedding
    }

    public enum FloorDesignerMode
    {
        DesignFloorPlan,
        AssignSeating
    }

    public enum FloorObjectType
    {
        Generic,
        Bar,
        BuffetTable,
        Chair,
        DanceFloor,
        Exit,
        Prop,
        Stage,
        Table,
        TextLabel,
        Wall
    }

    public enum FloorObjectShape
    {
        Rectangle,
        Round
    }

    public enum FloorObjectHilightMode
    {
        None = 0,
        MouseOver = 1,
        SelectedPrimary = 2,
        SelectedSecondary = 4,
        HilightExternal = 8,
        HilightInternal = 16
    }

    /// <summary>
    /// HitMask is -1, with all bits set, so ANDing any region with it leaves the region unchanged.
    /// </summary>
    public enum FloorObjectHitTestRegion
    {
        None = 0,
        Body = 1,
        Label = 2,
        Lock = 4,
        ResizeRight = 16,
        ResizeLeft = 32,
        ResizeBottom = 48,
        ResizeTop = 64,
        ResizeBottomRight = ResizeBottom,
        HitMask = -1
    }

    /// <summary>
    /// Members are listed out of numeric order and None is -1, so each value is a fixed code rather
    /// than a position in the list.
    /// </summary>
    public enum FloorObjectPattern
    {
        None = -1,
        BackwardDiagonal = 3,
        ForwardDiagonal = 2,
        Cross = 4,
        DiagonalBrick = 38,
        DiagonalCross = 5,
        HorizontalBrick = 39,
        SmallCheckerBoard = 49,
        LargeCheckerBoard = 50,
        ZigZag = 36,
        DashedDownwardDiagonal = 30,
        DashedHorizontal = 32,
        DashedUpwardDiagonal = 31,
        DashedVertical = 33,
        Divot = 42,
        DottedDiamond = 44,
        Horizontal = 0,
        SmallConfetti = 34,
        LargeConfetti = 35,
        OutlinedDiamond = 51,
        SolidDiamond = 52,
        Plaid = 41,
        Sphere = 47,
        Trellis = 46,
        Vertical = 1,
        Wave = 37,
        Weave = 40,
        WideDownwardDiagonal = 22,
        WideUpwardDiagonal = 23
    }

    public enum FloorObjectPropertiesType
    {
        SingleStandard,
        MultiGeneral,
        MultiStyle
    }

    public enum FloorPlanLayer
    {
        Background,
        Static,
        Standard,
        Top
    }

    public enum FloorUnit
    {
        Inches,
        Feet,
        Centimeters,
        Meters
    }

    public enum FloorUnitType
    {
        Metric = 100,
        American = 12
    }

    public enum GrabHandlesType
    {
        None = 0,
        TwoPoint = 2,
        FourPoint = 4,
        EightPoint = 8
    }

    public enum GroupsTreeNodeType
    {
        PrimaryGroup,
        SocialGroup,
        GuestParty
    }


    public enum GuestType
    {
        BarMitzvahBoy,
        BatMitzvahGirl,
        MotherOfGuestOfHonor,
        FatherOfGuestOfHonor,
        Bride,
        BridesMaid,
        FatherOfBride,
        MotherOfBride,
        Groom,
        BestMan,
        FatherOfGroom,
        MotherOfGroom,
        GuestOfHonor
    }

    public enum ImportDuplicateHandling
    {
        CreateDuplicates,
        IgnoreDuplicates,
        OverwriteData
    }

    public enum ImportExportType
    {
        Import,
        Export
    }

    /// <summary>
    /// Both = 3 equals MailingLabels (1) | ReturnAddressLabels (2), so Both passes a bit test for
    /// either part.
    /// </summary>
    public enum PrintMailingLabelsOptions
    {
        None = 0,
        MailingLabels,
        ReturnAddressLabels,
        Both
    }

    public enum RubberBandType
    {
        Rect,
        Path
    }

    public enum SeatingArrangementMode
    {
        None,
        AssignSeating,
        DesignFloorPlan,
        EditGuests,
        HtmlViewerBridalShows,
        HtmlViewerFindVendors,
        ReportGuestList,
        Welcome
    }

    /// <summary>
    /// Preferences are separate bits, so a guest can hold several at once, e.g. NearStage |
    /// NearExit = 5.
    /// </summary>
    public enum SeatingPreferences
    {
        None = 0,
        NearStage = 1,
        NearDanceFloor = 2,
        NearExit = 4,
        NearBuffetTables = 8
    }

    /// <summary>
    /// The only enum here marked Flags, so ToString of a combination such as 3 gives "Pressed,
    /// MouseHover".
    /// </summary>
    [Flags]
    public enum StateButtonState
    {
        None = 0,
        Pressed = 1,
        MouseHover = 2,
        Default = 4,
        Disabled = 8
    }

    public enum TaskBarCommands
    {
        EditEventInfo,
        EditHostInfo,
        EditMealMenu,
        EditTableStyles,
        RegisterSoftware,
        EditFloorPlanInfo,
        DesignFloorPlan,
        AddTables,
        AddStage,
        AddDanceFloor,
        RenumberTables,
        AddNewGuests,
        EditGuests,
        AssignSeating,
        ShowGuestList,
        PrintFloorPlan,
        PrintGuestList,
        PrintMailingLabels,
        PrintPlaceCards,
        PrintRsvpCards,
        OnlineBridalShows,
        OnlineFindVendors,
        OnlineHelp,
        OnlineCheckForUpdates
    }

    /// <summary>
    /// Bits 0 to 12 and bit 15 are floor tools, bits 16 to 21 and bit 27 are modes and guest
    /// actions, and bits 29 and 30 are fixed zoom states. The groups below collect these into
    /// exclusive sets.
    /// </summary>
    public enum ToolBoxTools
    {
        None = 0,
        SelectionArrow = 1 << 0,
        SelectionPath = 1 << 1,
        SelectionRect = 1 << 2,

        AddBar = 1 << 3,
        AddBuffetTable = 1 << 4,
        AddDanceFloor = 1 << 5,
        AddExit = 1 << 6,
        AddStage = 1 << 7,
        AddTableOval = 1 << 8,
        AddTableRect = 1 << 9,
        AddTextLabel = 1 << 10,
        AddWall = 1 << 11,
        RemoveFloorObject = 1 << 12,
        LockFloorPlan = 1 << 15,

        TaskManager = 1 << 16,
        DesignFloorPlan = 1 << 17,
        AssignSeating = 1 << 18,
        EditGuests = 1 << 19,
        Reports = 1 << 20,
        AddGuestParty = 1 << 21,
        DeleteGuestParty = 1 << 27,

        Zoom100 = 1 << 29,
        ZoomFit = 1 << 30,

        /// <summary>
        /// NonExclusive is bit 31, the sign bit, so it equals int.MinValue and every command built
        /// on it is negative; Undo, for example, is int.MinValue + 1.
        /// </summary>
        NonExclusive = 1 << 31,
        /// <summary>
        /// The low bits of these commands reuse tool bits: Undo shares bit 0 with SelectionArrow,
        /// and ZoomIn shares bit 2 with SelectionRect. The NonExclusive bit must therefore be
        /// checked before the low bits are read as a tool.
        /// </summary>
        Undo = 1 + (1 << 31),
        Redo = 2 + (1 << 31),
        ZoomIn = 4 + (1 << 31),
        ZoomOut = 8 + (1 << 31),
        PrintPreview = 16 + (1 << 31),
        SaveToFile = 32 + (1 << 31),
        PropertiesEvent = 64 + (1 << 31),
        PropertiesHost = 128 + (1 << 31),
        PropertiesMeals = 256 + (1 << 31),
        PropertiesFloor = 512 + (1 << 31),
        OnlineFindVendors = 1024 + (1 << 31),
        OnlineBridalShows = 2048 + (1 << 31),
        ShowSpecialOffers = 4096 + (1 << 31),

        MaskSelectionRubberband = SelectionPath + SelectionRect,
        MaskSelectionTools = SelectionArrow + SelectionPath + SelectionRect,
        MaskAddFloorObject = AddBar + AddBuffetTable + AddDanceFloor + AddExit + AddStage + AddTableOval + AddTableRect + AddTextLabel + AddWall,
        /// <summary>
        /// ZoomIn | ZoomOut is 12 plus bit 31, so MaskZoom holds bits 2, 3, 29, 30 and 31, and bits
        /// 2 and 3 are also SelectionRect and AddBar.
        /// </summary>
        MaskZoom = Zoom100 + ZoomFit + (ZoomIn | ZoomOut),
        MaskTool = SelectionArrow + SelectionPath + SelectionRect +
                AddBar + AddBuffetTable + AddDanceFloor + AddExit + AddStage + AddTableOval + AddTableRect + AddTextLabel + AddWall +
                RemoveFloorObject,

        GroupExclusiveMode = DesignFloorPlan + AssignSeating + EditGuests + Reports,
        GroupExclusiveTool = SelectionArrow + SelectionPath + SelectionRect + AddBar + AddBuffetTable + AddDanceFloor + AddExit + 
                AddStage + AddTableOval + AddTableRect + AddTextLabel + AddWall + RemoveFloorObject,
        GroupExclusiveZoom = Zoom100 + ZoomFit + (ZoomIn | ZoomOut),

        /// <summary>
        /// Combines the mode group, the tool group and the two fixed zoom bits; ZoomIn and ZoomOut
        /// are left out.
        /// </summary>
        MaskToggleButtons = DesignFloorPlan + AssignSeating + EditGuests + Reports
            + SelectionArrow + SelectionPath + SelectionRect + AddBar + AddBuffetTable + AddDanceFloor + AddExit +
            AddStage + AddTableOval + AddTableRect + AddTextLabel + AddWall + RemoveFloorObject + Zoom100 + ZoomFit,

        /// <summary>
        /// The placing tools plus RemoveFloorObject; the selection tools are not part of this set.
        /// </summary>
        MaskSwitchToDefaultAfterUse = AddBar + AddBuffetTable + AddDanceFloor + AddExit + AddStage + AddTableOval +
                AddTableRect + AddTextLabel + AddWall + RemoveFloorObject
    }
}
