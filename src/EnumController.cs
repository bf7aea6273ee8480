// The project's enums of the MVCS stack. A namespace, not a class: several files import it with
// `using EnumController;` or alias it (`using EnumType = EnumController;`).
// Values that reach the database, the server or a cast from int are written out; the rest follow
// declaration order.
namespace EnumController
{
    /// <summary>Theme filter of the asset lists. All is the default (first member).</summary>
    public enum AssetDownLoadType
    {
        All,
        Have,
        Not
    }

    /// <summary>res_tab smallClass column: First = 1 … SeventyTwo = 72, consecutive.</summary>
    public enum AssetSmallType
    {
        First = 1, Sec, Third, Fourth, Fiveth, Sixth, Seventh, Eighth, Nighth, Tenth,
        Eleven, Twelve, Thirteen, Fourteen, Fifteen, Sixteen, Seventeen, Eighteen, Nineteen, Twenty,
        TwentyOne, TwentyTwo, TwentyThree, TwentyFour, TwentyFive, TwentySix, TwentySeven, TwentyEight, TwentyNine, Thirty,
        ThirtyOne, ThirtyTwo, ThirtyThree, ThirtyFour, ThirtyFive, ThirtySix, ThirtySeven, ThirtyEight, ThirtyNine, Forty,
        FortyOne, FortyTwo, FortyThree, FortyFour, FortyFive, FortySix, FortySeven, FortyEight, FortyNine, Fifty,
        FiftyOne, FiftyTwo, FiftyThree, FiftyFour, FiftyFive, FiftySix, FiftySeven, FiftyEight, FiftyNine, Sixty,
        SixtyOne, SixtyTwo, SixtyThree, SixtyFour, SixtyFive, SixtySix, SixtySeven, SixtyEight, SixtyNine, Seventy,
        SeventyOne, SeventyTwo
    }

    /// <summary>res_tab assetTheme column; cast from 1..3.</summary>
    public enum AssetTheme
    {
        ClassRoom = 1,
        HosPital = 2,
        Coffee = 3
    }

    /// <summary>
    /// res_tab resourceType column (names also build tile names and match tags). Numbers follow the
    /// resourceType comment of QESqlit3Utils (3 character, 6 scene background, 8 map, 9 animation);
    /// categories the comment does not name count on from 10. Same numbers as the global AssetType.
    /// </summary>
    public enum AssetType
    {
        OutsideView = 2,
        Charactor = 3,
        InsideView = 5,
        Scene = 6,
        BGWall = 8,
        Action = 9,
        Effect = 10,
        Face = 11,
        Collect = 12,
        EditObj = 13,
        Like = 14,
        Research = 15
    }

    public enum BGState
    {
        BGExistAndActive,
        BGExistAndUnActive,
        BGUnExist
    }

    public enum CameraSiteType
    {
        Hair,
        Body,
        Hand,
        Leg,
        Foot,
        Player
    }

    /// <summary>
    /// The adult man is written five ways; all are 0 (callers test `(int)type == 0`). The number is
    /// also the clothes-picture folder under Constant.CATCHPATH_CLOTHINF.
    /// </summary>
    public enum CharacterType
    {
        MAN = 0,
        Man = 0,
        Nan = 0,
        Female = 0,
        Erwachsener = 0,
        Woman = 1,
        Boy = 2,
        Girl = 3,
        YoungMan = 4,
        YoungWoman = 5,
        OldMan = 6,
        OldWoman = 7,
        NewMan = 8,
        NewWoman = 9,
        Baby = 10,
        ViceMan = 11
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

    /// <summary>Server result code; an unparsable result stays 0, so YES is not 0.</summary>
    public enum Code
    {
        YES = 1
    }

    /// <summary>dataStore type of a user collection; same number as the global CollectType.People.</summary>
    public enum CollectType
    {
        Person = 2
    }

    public enum CopyOrShearType
    {
        None,
        StoryAltasLine,
        Content
    }

    /// <summary>
    /// sigPicture dimension column: ReadyCommon reads 1 as 3D and 2 as 2D, and every writer stores
    /// (int)mDimension, so TWO = 2 keeps saving and loading consistent (DB default 1 = 3D).
    /// </summary>
    public enum Dimension
    {
        THREE = 1,
        TWO = 2
    }

    public enum EditObjType
    {
        Bgboard,
        BGPanel
    }

    /// <summary>Server status meaning the account signed in elsewhere (distinct from Code.YES).</summary>
    public enum ExceptionCode
    {
        RELOGIN = 2
    }

    public enum ExportAllorRange
    {
        All,
        Range
    }

    public enum ExportPictureStyle
    {
        JPG,
        PNG
    }

    public enum ExportStyle
    {
        StoryBoard,
        MuchShot,
        SingleShot
    }

    public enum InitMarkDelta
    {
        ZoomBack,
        OriginalSize
    }

    public enum IntranetOutsideScreen
    {
        Intranet,
        Outside
    }

    public enum ItemOfShearType
    {
        None,
        StoryAltasLine,
        Content
    }

    public enum LoginPanel
    {
        login,
        Register,
        RegisterSucceed,
        Forget,
        ForgetSucceed,
        Update
    }

    public enum MarkZoomProportion
    {
        GeometricZoom,
        SameZoom
    }

    public enum ObjectType
    {
        Object,
        BG
    }

    /// <summary>Unsetectitem is 0, the default of PublicAttribute.mOperatingType.</summary>
    public enum OperatingType
    {
        Unsetectitem = 0,
        Item,
        Camera,
        UGUI,
        CustomAction,
        InInteractive,
        FocusMode,
        BrushMode,
        Null
    }

    public enum PageType
    {
        ThreeD,
        TwoD,
        PageThirdRole,
        SCEFileCompletePage
    }

    public enum PasteType
    {
        None,
        Copy,
        Sherar
    }

    /// <summary>action_table profession_type column.</summary>
    public enum ProfessionType
    {
        Commonly = 1
    }

    public enum QuickPictureCopyOrShear
    {
        None,
        Copy,
        Shear
    }

    public enum RightPanel
    {
        Model,
        Face,
        Action
    }

    /// <summary>res_tab sceneType column (the server's category codes 20–22 are mapped apart).</summary>
    public enum SceneType
    {
        OutSide = 0,
        Inside = 1,
        Specail = 2
    }

    public enum SingleOrAllDraw
    {
        Single,
        All,
        None
    }

    /// <summary>action_table action_type column; cast from 1..5, type 6 (faces) is left out of search.</summary>
    public enum SmallActionType
    {
        Walk = 1,
        Run = 2,
        Sit = 3,
        Stand = 4,
        Lie = 5,
        Face = 6
    }

    /// <summary>Clothing sub-class, in panel order; `(int)type + 1` is compared with clothing_table suitType.</summary>
    public enum SmallType
    {
        HairStyle,
        Cap,
        Makeup,
        Glasses,
        ShortSleeve,
        LongSleeve,
        Coat,
        ElseClothes,
        Shorts,
        Pants,
        LongDress,
        ElsePants,
        Glove,
        Ornament,
        StageProperty,
        Flats,
        HighShoes,
        Socks,
        Suit
    }

    /// <summary>
    /// Only StoryBoard and Shooting are ever assigned. The grid-page names tested elsewhere (Story,
    /// Sigboard, Altas, Image, Custom, Write, optimize) all mean the storyboard page, so they share
    /// StoryBoard's value.
    /// </summary>
    public enum StoryBoardType
    {
        StoryBoard = 0,
        Story = StoryBoard,
        Sigboard = StoryBoard,
        Altas = StoryBoard,
        Image = StoryBoard,
        Custom = StoryBoard,
        Write = StoryBoard,
        optimize = StoryBoard,
        Shooting = 1
    }

    /// <summary>sigPicture status column.</summary>
    public enum StoryStatus
    {
        Delete = 0,
        Save = 1,
        SceneSave = 10,
        DefaultStatus = 100
    }

    /// <summary>
    /// VIP_TIME: server result of a running trial (distinct from Code.YES). NO_LOGIN: the value of
    /// Constant.CURRENT_PROJECTID while no project is open.
    /// </summary>
    public enum TimeControl
    {
        NO_LOGIN = -1,
        VIP_TIME = 2
    }

    public enum TransformType
    {
        HORIZONTALROTATE,
        VERTICALROTATE,
        SCALE,
        POSITION,
        FLOOR
    }

    /// <summary>Key of ViewManager.mPanelDict.</summary>
    public enum UIPanelType
    {
        ReadyPanel,
        ProjectPanel,
        RightPanel,
        LeftPanel,
        StoryboardPanel,
        PeopleHousePanel,
        RecycleBinPanel,
        TwoDUIPanel,
        BottomBar,
        EasyTouch,
        NewPanel,
        Toolbar,
        TwoDBackGroundSetPanle,
        TwoDBrushPanel,
        TwoDPicturePanel,
        UserInfoPanel
    }

    public enum UseType
    {
        Online,
        StandaloneVersion
    }

    /// <summary>
    /// Shot aspect of the shooting board. Sixteen and SixteenNine are the 3:2 default (they pick the
    /// 3:2 prefab), so they share ThreeTwo's value.
    /// </summary>
    public enum mShootType
    {
        ThreeTwo = 0,
        Sixteen = ThreeTwo,
        SixteenNine = ThreeTwo,
        FourThree = 1,
        FiveFour = 2
    }

    public enum m_elementType
    {
        cameraStand,
        cameraShot,
        person
    }

    public enum m_elementstate
    {
        rotate
    }

    public enum ScaleMarkDelta
    {
        Left,
        Right,
        LeftCenter,
        RightCenter,
        UpCenter,
        DownCenter
    }
}
