// The project's global enums: the twins of EnumController enums used by the legacy
// Manager.GameManager / Manager.UIRootManager stack (they must be global: files with no `using`
// name them), and the other enums that have no namespace. Twins number alike with their
// EnumController counterparts wherever the value reaches the database.

/// <summary>sigPicture dimension column: 1 is 3D, 2 is 2D (as EnumController.Dimension).</summary>
public enum Dimension
{
    THREE = 1,
    TWO = 2
}

public enum OperatingType
{
    Unsetectitem = 0,
    Item,
    Camera,
    UGUI,
    CustomAction
}

public enum PageType
{
    ThreeD,
    TwoD,
    StoryBoard,
    StoryboardPage,
    None
}

/// <summary>Key of Manager.UIRootManager.mPanelDict.</summary>
public enum UIPanelType
{
    Toolbar,
    RightPanel,
    ReadyPanel,
    ProjectPanel,
    NewPanel,
    WarnningPanel,
    IsSavePanel,
    DeleteScenePanel,
    LeftPanel,
    RecycleBinPanel,
    UserInfoPanel
}

/// <summary>res_tab resourceType column, numbered as EnumController.AssetType.</summary>
public enum AssetType
{
    OutsideView = 2,
    Charactor = 3,
    InsideView = 5,
    Scene = 6,
    BGWall = 8,
    Research = 15,
    Like = 14,
    Item = 16
}

/// <summary>res_tab smallClass column: First = 1 … SeventyTwo = 72, as EnumController.AssetSmallType.</summary>
public enum AssetSmallType
{
    First = 1, Sec, Third, Fourth, Fiveth, Sixth, Seventh, Eighth, Nighth, Tenth,
    Eleven, Twelve, Thirteen, Fourteen, Fifteen, Sixteen, Seventeen, Eighteen, Nineteen, Twenty,
    TwentyOne, TwentyTwo, TwentyThree, TwentyFour, TwentyFive, TwentySix, TwentySeven, TwentyEight, TwentyNine, Thirty,
    ThirtyOne, ThirtyTwo, ThirtyThree, ThirtyFour, ThirtyFive, ThirtySix, ThirtySeven, ThirtyEight, ThirtyNine, Forty,
    FortyOne, FortyTwo, FortyThree, FortyFour, FortyFive, FortySix, FortySeven, FortyEight, FortyNine, Fifty,
    FiftyOne, FiftyTwo, FiftyThree, FiftyFour, FiftyFive, FiftySix, FiftySeven, FiftyEight, FiftyNine, Sixty,
    SixtyOne, SixtyTwo, SixtyThree, SixtyFour, SixtyFive, SixtySix, SixtySeven, SixtyEight, SixtyNine, Seventy,
    SeventyOne, SeventyTwo,
    // The legacy tool bar spells 19 this way (ModelItemTool.cs).
    Eineteen = Nineteen
}

public enum AssetTheme
{
    ClassRoom = 1,
    HosPital = 2,
    Coffee = 3
}

public enum SceneType
{
    OutSide = 0,
    Inside = 1
}

/// <summary>res_tab smallSceneType column; no member is named by the code.</summary>
public enum SmallSceneType
{
    None = 0
}

public enum ProfessionType
{
    Commonly = 1
}

/// <summary>action_table action_type column, as EnumController.SmallActionType.</summary>
public enum SmallActionType
{
    Walk = 1,
    Run = 2,
    Sit = 3,
    Stand = 4,
    Lie = 5,
    Face = 6
}

/// <summary>`(int)type + 1` is the clothing_table suitBingType (1 hair, 2 top, 3 trousers, 4 shoes).</summary>
public enum ClothesType
{
    Hair = 0,
    Cloth = 1,
    Pant = 2,
    Shoes = 3,
    Jewelry = 4,
    Suit = 5
}

/// <summary>Key of Manager.RightPanel.mItemDict.</summary>
public enum OtherUIType
{
    Frame,
    Face,
    Action,
    Filter,
    Model,
    CustomAction
}

/// <summary>Cast from the index of frameList {"1.37:1", "1.85:1", "2.35:1", "9:16"}: order matters.</summary>
public enum FrameType
{
    Small = 0,
    Middle = 1,
    Big = 2,
    Phone = 3
}

public enum NewType
{
    Scene,
    Project
}

public enum LoginUIPanelType
{
    LoginPanel,
    RegisterPanel,
    ForgetPasswordPanel
}

public enum QuickMode
{
    None
}

/// <summary>
/// Cast from the index of filterList {"三维", "素描", "描边"}: None is the plain 3D view, Aberration
/// the sketch filter (NprEffects), BluePrint the outline filter (RENMEREN.Outline).
/// </summary>
public enum CameraFilterType
{
    None = 0,
    Aberration = 1,
    BluePrint = 2
}

/// <summary>
/// dataStore type of a collection, sent to the server and used as the record name of its tree.
/// All (0) lists every type. The action tree hard-codes record "1", so Action = 1. Character is the
/// people category under another name ("人物" caption), BgEdit the background-board one.
/// </summary>
public enum CollectType
{
    All = 0,
    Action = 1,
    People = 2,
    Character = People,
    BGPanel = 3,
    BgEdit = BGPanel
}

public enum CollectOptionType
{
    Add,
    Move
}

/// <summary>
/// clothing_table charactorType column (also a serialized field of BaseClothes). The two free-item
/// lists are for types 1 and 2, the adult woman and man.
/// </summary>
public enum MenType
{
    Women = 1,
    Men = 2,
    Girl = 3,
    Boy = 4,
    Man1 = 5,
    Women1 = 6,
    OldMan = 7,
    OldWoman = 8,
    ViceMan = 9,
    Baby = 10
}

/// <summary>Mouse button of a UIClickEvent, numbered as Unity's buttons.</summary>
public enum MouseType
{
    Left = 0,
    Right = 1,
    Middel = 2
}

/// <summary>Sent to OrderPay; the server's payType 0 is WeChat and 1 Alipay.</summary>
public enum PayType
{
    WEICHAR = 0,
    ALIPAY = 1
}

public enum ExportStyle
{
    StoryBoard,
    SingleShot,
    MuchShot
}

public enum ExportPictureStyle
{
    JPG,
    PNG
}

public enum ExportAllorRange
{
    All,
    Range
}

public enum StoryBoardPreViewShow
{
    StoryBoard,
    PreMuch
}

/// <summary>res_tab resourceType of a scene background ("6-场景背景").</summary>
public enum AssetResourceType
{
    scene = 6
}

public enum ResourceType
{
    Scene = 6
}

public enum MathType
{
    Int,
    Float
}

public enum UpOrDown
{
    up,
    down
}

/// <summary>The lower-cased names are the asset bundle file extensions.</summary>
public enum PlatformName
{
    StandaloneWindows,
    iOS,
    Android
}
