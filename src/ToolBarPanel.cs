/*
 * Runs the editor's top toolbar: it finds its buttons, dropdowns, overlay images and user-info
 * widgets by hierarchy path, wires each button to the shared ControllerManager, and keeps button
 * states in step with the scene every frame. Awake fetches the ControllerManager singleton. Start
 * then runs InitViews, which fills the fields, before InitListener, which attaches handlers that
 * read those fields. Most handlers forward to controller subsystems (tool, rightPanel,
 * rightClickCommon, allCameraControl, Help and view), passing a category key or a target panel,
 * and several also write shared static flags on PublicAttribute. Each frame Update closes the
 * dropdown held in lastUI when a click lands outside it, shows or hides the overlay images, and
 * enables or greys the delete, copy, undo and paste buttons from the selection, the command
 * history and the copy buffer.
 */
using MVCS;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEventSystems = UnityEngine.EventSystems;

/// <summary>
/// Derives from UIPanel and overrides Start, InitViews and InitListener. Nearly every private field
/// below is filled only inside InitViews, so they all stay null until Start has run.
/// </summary>
public class ToolBarPanel : UIPanel
{
    #region 组件

    /// <summary>
    /// Set once in Awake and read by every handler and per-frame check. Awake runs before Start, so
    /// the reference is in place before InitListener wires handlers that call into it.
    /// </summary>
    private ControllerManager controller;

    /// <summary>
    /// Top-level toolbar buttons. Editor, Character, Camera, Asset and Help hand their dropdown
    /// container, held in the GameObject fields below, to controller.tool.NavigationBar together
    /// with the button itself.
    /// </summary>
    private Button btn_File;
    private Button btn_Project;
    private Button btn_Editor;
    private Button btn_Camera;
    private Button btn_Character;
    private Button btn_Asset;
    private Button btn_Setting;
    private Button btn_Help;
    /// <summary>
    /// Dropdown containers, each one the Img_*BG child of its toolbar button. btn_CameraOn also
    /// hides mCamera directly, after it switches to camera mode.
    /// </summary>
    private GameObject mEditorGo;
    private GameObject mCharacter;
    private GameObject mCamera;
    private GameObject mAssetGo;
    private GameObject mHelp;

    /// <summary>
    /// Pose shortcuts that sit under the character dropdown's Btn_Action/Content. Each one picks an
    /// action category key that matches the current character type.
    /// </summary>
    private Button btn_Walk;
    private Button btn_Run;
    private Button btn_Sit;
    private Button btn_Stand;
    private Button btn_Lie;

    /// <summary>
    /// Opens the light panel. It is found directly under the toolbar root, not inside a dropdown.
    /// </summary>
    private Button btn_Light;

    /// <summary>
    /// Editing tools inside the editor dropdown. ShowCharActer recomputes the interactable state,
    /// label colour and ButtonColor of Delete, Copy, Paste and btn_ctrl_z on every frame.
    /// </summary>
    private Button btn_ToolDelete;
    private Button btn_ToolCopy;
    private Button btn_ToolShear;
    private Button btn_ToolPaste;
    private Button btn_ctrl_z;

    private Button btn_Lock;
    private Button btn_Bind;
    private Button btn_UnLock;
    private Button btn_UnBind;
    private Text btn_LockAndUnLock_Text;
    private Text btn_BindAndUnBind_Text;

    /// <summary>
    /// Camera dropdown controls. Img_BG_Camera is a separate panel at the toolbar root that holds
    /// its own close button and the speed and focal sliders. btn_CameraSpeed shows it and
    /// btn_CloseCamera hides it.
    /// </summary>
    private Button btn_CameraOn;
    private Button btn_TakePhoto;
    private Button btn_CameraSpeed;
    private GameObject Img_BG_Camera;
    private Button btn_CloseCamera;
    private Slider CameraSpeedSlider;
    private Slider CameraFocalSlider;
    private Button btn_CameraView;
    private Button btn_Filter;

    /// <summary>
    /// Character dropdown buttons. btn_CharacterPool is the dropdown's own Btn_Character child,
    /// which is a different object from the top-level btn_Character even though both carry that
    /// child name.
    /// </summary>
    private Button btn_CharacterHome;
    private Button btn_CharacterCustom;
    private Button btn_CharacterPool;
    private Button btn_Collect;
    private Button btn_Action;
    private Button btn_Face;

    private Button btn_OutSide;
    /// <summary>
    /// btn_InSide's Content child holds the whole asset category tree that InitViews walks to find
    /// the category buttons.
    /// </summary>
    private Button btn_InSide;
    private Button btn_SetRoot;

    public GameObject RootPanel;

    /// <summary>
    /// Day and night skybox buttons under Btn_Scene. Both call the same ChangeButton method and
    /// differ only in the bool they pass.
    /// </summary>
    private Button btn_Skybox_Day;
    private Button btn_Skybox_Night;

    /// <summary>
    /// Help dropdown buttons. btn_VideoPlayer and btn_FAQ are public, but InitViews reassigns them,
    /// so any reference set in the inspector is replaced at Start.
    /// </summary>
    private Button btn_Online;
    private Button btn_SendBug;
    private Button btn_Hotkeys;
    private Button btn_HintPanel;
    public Button btn_VideoPlayer;
    public Button btn_FAQ;
    private Button btn_About;
    private Button btn_Update;
    /// <summary>
    /// SuggestPanel lives outside this panel, under hintCanvas two levels up the hierarchy.
    /// HintPanel is this panel's HintPlane child. Both are passed to Help methods rather than
    /// toggled here.
    /// </summary>
    private GameObject SuggestPanel;
    private GameObject HintPanel;

    /// <summary>
    /// Shown or hidden by OnSetSkyTxt, which writes a number into sky_txt whenever the value is
    /// non-zero.
    /// </summary>
    GameObject tryout;
    Text sky_txt;


    /// <summary>
    /// Top-level asset categories. Each one has a Content child that holds its sub-category
    /// buttons. Every handler for these buttons, and for the sub-buttons below, passes
    /// AssetType.OutsideView and differs only in the key it hands to OutSideAllocate.
    /// </summary>
    private Button btn_Building;
    private Button btn_Common;
    private Button btn_Pants;
    private Button btn_Home;
    private Button btn_Supplies;
    private Button btn_Eat;
    private Button btn_Weapon;
    private Button btn_Sport;
    private Button btn_Traffic;
    private Button btn_Electronic;
    private Button btn_Decorations;
    private Button btn_Experiment;

    private Button btn_Building_Residential;
    private Button btn_Building_Office;
    private Button btn_Building_Villa;
    private Button btn_Building_OtherBuild;
    private Button btn_Common_CommonObject;
    private Button btn_Common_Logo;
    private Button Btn_Home_Table;
    private Button Btn_Home_Sedia;
    private Button Btn_Home_Bed;
    private Button Btn_Home_Cabinet;
    private Button Btn_Home_Sofa;
    private Button Btn_Home_Door;
    private Button Btn_Home_Lights;
    private Button btn_Home_Pillow;
    private Button btn_Home_Carpet;
    private Button btn_Home_Mural;
    private Button btn_Home_Curtain;
    private Button btn_Home_Poster;
    private Button btn_Supplies_Cookware;
    private Button btn_Supplies_Bath;
    private Button btn_Supplies_Conditioning;
    private Button btn_Supplies_Loudspeaker;
    private Button btn_Supplies_Fan;
    private Button btn_Elect_Audio;
    private Button btn_Supplies_Refrigerator;
    private Button btn_Supplies_Instrment;
    private Button btn_Supplies_TV;
    private Button btn_Supplies_Bag;
    private Button btn_Supplies_Books;
    private Button btn_Supplies_Umbrella;
    private Button btn_Supplies_Clock;
    private Button btn_Supplies_Other;
    private Button btn_Eat_Food;
    private Button btn_Eat_Drink;
    private Button btn_Eat_Greens;
    private Button btn_Traffic_Car;
    private Button btn_Traffic_Ship;
    private Button btn_Traffic_Air;
    private Button btn_Traffic_Train;
    private Button btn_Traffic_Subway;
    private Button btn_Electronic_Host;
    private Button btn_Electronic_Displayer;
    private Button btn_Electronic_Crate;
    private Button btn_Electronic_Note;
    private Button btn_Electronic_Ipad;
    private Button btn_Electronic_Phone;
    private Button btn_Electronic_Camera;
    private Button btn_Electronic_Headset;
    private Button btn_Electronic_Other;

    /// <summary>
    /// Filter choices under Btn_Filter/Content. Normal turns the filter off, and the other two
    /// switch allCameraControl to a CameraFilterType.
    /// </summary>
    private Button btn_Filter_Normal;
    private Button btn_Filter_BluePrint;
    private Button btn_Filter_Aberration;
    /// <summary>
    /// Backing cache for mItemAssetGo. It is empty until the property is first read.
    /// </summary>
    private GameObject m_ItemAssetGo;
    /// <summary>
    /// Loads the Img_Item prefab from a Resources folder on first read and then returns the cached
    /// reference. The check uses Unity's object truth test, so a destroyed reference counts as
    /// missing and causes a reload. If the prefab does not exist, Resources.Load returns null, and
    /// every later read tries the load again and returns null.
    /// </summary>
    public GameObject mItemAssetGo
    {
        get
        {
            if (!m_ItemAssetGo)
            {
                m_ItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
            }
            return m_ItemAssetGo;
        }
    }
    private GameObject m_ActionAssetGo;
    /// <summary>
    /// Same lazy load-and-cache pattern as mItemAssetGo, but for the Img_Content prefab, with the
    /// same reload on a destroyed reference and the same retry when the prefab is missing.
    /// </summary>
    public GameObject mActionAssetGo
    {
        get
        {
            if (!m_ActionAssetGo)
            {
                m_ActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }
            return m_ActionAssetGo;
        }
    }

    /// <summary>
    /// Overlay images. AssetImg, CameraImg and CharacterImg sit at the toolbar root and follow
    /// ShowAsset. The four Character*Img overlays sit inside the character sub-buttons and follow
    /// ShowCharActer.
    /// </summary>
    private Image AssetImg;
    private Image CameraImg;
    private Image CharacterImg;
    private Image CharacterHomeImg;
    private Image CharacterCustomImg;
    private Image CharacterActionImg;
    private Image CharacterFaceImg;
    private Image EditorImg;

    /// <summary>
    /// Objects under the sibling ReadyPanel, reached through transform.parent. They are passed to
    /// OnFileClick when File is pressed.
    /// </summary>
    private GameObject m_ProjectNameTips;
    private GameObject m_Img_ProjectName;

    #endregion

    #region 用户信息

    /// <summary>
    /// Root of the user-info area. SetUserIconGo switches it on or off as a whole.
    /// </summary>
    private GameObject mUserIconGo;

    private Button btn_UserInfo;

    public Image img_Icon;

    public Text txt_Name;

    /// <summary>
    /// The toolbar button whose dropdown is currently open. CloseImg acts only while this is
    /// non-null, treats its last child as the dropdown to hide, and then clears it. That child
    /// order must therefore be kept in the hierarchy.
    /// </summary>
    public GameObject lastUI;
    #endregion

    [HideInInspector]public Transform customMaskPanel;
    #region 个人中心
    /// <summary>
    /// HideInInspector keeps this public field out of the inspector. Its value comes from InitViews
    /// through the UserIcon/Txt_Name/NewCenter path.
    /// </summary>
    [HideInInspector]
    public Button newCenter;
    [HideInInspector]
    public Text newCenterNum;
    /// <summary>
    /// Public, but InitViews reassigns VipDay, VipDayText and Notice, so any inspector assignment
    /// is overwritten at Start.
    /// </summary>
    public Button VipDay;
    public Text VipDayText;
    public Button Notice;
    #endregion

    #region 生命周期函数

    /// <summary>
    /// Fetches the ControllerManager singleton before any Start runs, so InitListener and every
    /// handler can use controller.
    /// </summary>
    void Awake()
{
        controller = Singleton<ControllerManager>.Instance;
    }
    // Use this for initialization
    protected override void Start()
    {
        // InitViews must run first. InitListener both dereferences fields that InitViews fills,
        // such as newCenter and btn_File, and builds closures over them. Swapping the two calls
        // would throw on the first null button.
        InitViews();
        InitListener();
    }

    /// <summary>
    /// Copies the PersonalCenter.num counter into the badge text at the physics rate, so a change
    /// shows within one fixed step. Start runs before this script's first FixedUpdate, so
    /// newCenterNum is already assigned when this first runs.
    /// </summary>
    private void FixedUpdate()
    {
        newCenterNum.text = PersonalCenter.num.ToString();
    }
    /// <summary>
    /// Resolves every widget by Transform.Find path, relative to this panel, its parent or its
    /// grandparent. Find returns null for a missing child, and the chained GetComponent or
    /// gameObject call then throws. That ends Start before InitListener runs, so any rename in the
    /// hierarchy must be mirrored in these paths.
    /// </summary>
    protected override void InitViews()
    {
        mUserIconGo = transform.Find("UserIcon").gameObject;
        // The user widgets are nested under UserIcon/Txt_Name, so mUserIconGo must be resolved
        // before any of them.
        btn_UserInfo = mUserIconGo.transform.Find("Txt_Name/Button").GetComponent<Button>();
        newCenter =  mUserIconGo.transform.Find("Txt_Name/NewCenter").GetComponent<Button>();
        newCenterNum = newCenter.transform.Find("Text/Image/Text").GetComponent<Text>();
        Notice = mUserIconGo.transform.Find("Txt_Name/Notice").GetComponent<Button>();
        VipDay = mUserIconGo.transform.Find("Txt_Name/VipDay").GetComponent<Button>();
        VipDayText = VipDay.transform.Find("Title").GetComponent<Text>();
        customMaskPanel = transform.Find("CustomMaskPanel");
        // The main toolbar buttons are direct children of this panel.
        btn_File = transform.Find("Btn_File").GetComponent<Button>();
        btn_Editor = transform.Find("Btn_Editor").GetComponent<Button>();
        btn_Camera = transform.Find("Btn_Camera").GetComponent<Button>();
        btn_Character = transform.Find("Btn_Character").GetComponent<Button>();
        btn_Asset = transform.Find("Btn_Asset").GetComponent<Button>();
        btn_Setting = transform.Find("Btn_Setting").GetComponent<Button>();
        btn_Help = transform.Find("Btn_Help").GetComponent<Button>();
        // Each dropdown is looked up from its button's own transform, so these lines depend on the
        // button fields assigned just above.
        mEditorGo = btn_Editor.transform.Find("Img_EditorBG").gameObject;
        mCamera = btn_Camera.transform.Find("Img_CameraBG").gameObject;
        mCharacter = btn_Character.transform.Find("Img_CharacterBG").gameObject;
        mAssetGo = btn_Asset.transform.Find("Img_AssetBG").gameObject;
        mHelp = btn_Help.transform.Find("Img_HelpBG").gameObject;
        AssetImg = transform.Find("AssetImg").GetComponent<Image>();
        CameraImg = transform.Find("CameraImg").GetComponent<Image>();
        CharacterImg = transform.Find("CharacterImg").GetComponent<Image>();
        // The character overlays use full paths from the panel root down through the dropdown into
        // each sub-button. Moving a sub-button therefore means changing both its own path and its
        // overlay's path.
        CharacterHomeImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterHome/CharacterHomeImg").GetComponent<Image>();
        CharacterCustomImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterCustom/CharacterCustomImg").GetComponent<Image>();
        CharacterActionImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/CharacterActionImg").GetComponent<Image>();
        CharacterFaceImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_Face/CharacterFaceImg").GetComponent<Image>();
        EditorImg = transform.Find("EditorImg").GetComponent<Image>();
        // The editor tools are all children of Img_EditorBG. The undo button's child keeps the
        // lower-case name btn_ctrl_z.
        btn_ToolDelete = transform.Find("Btn_Editor/Img_EditorBG/Btn_Delete").GetComponent<Button>();
        btn_ToolCopy = transform.Find("Btn_Editor/Img_EditorBG/Btn_Copy").GetComponent<Button>();
        btn_ToolShear = transform.Find("Btn_Editor/Img_EditorBG/Btn_Shear").GetComponent<Button>();
        btn_ToolPaste = transform.Find("Btn_Editor/Img_EditorBG/Btn_Paste").GetComponent<Button>();
        btn_ctrl_z = transform.Find("Btn_Editor/Img_EditorBG/btn_ctrl_z").GetComponent<Button>();
        btn_Lock = transform.Find("Btn_Editor/Img_EditorBG/Btn_Lock").GetComponent<Button>();
        btn_Bind = transform.Find("Btn_Editor/Img_EditorBG/Btn_Binding").GetComponent<Button>();
        btn_UnLock = transform.Find("Btn_Editor/Img_EditorBG/Btn_UnLock").GetComponent<Button>();
        btn_UnBind = transform.Find("Btn_Editor/Img_EditorBG/Btn_UnBinding").GetComponent<Button>();
        btn_CameraOn = transform.Find("Btn_Camera/Img_CameraBG/Btn_CameraOn").GetComponent<Button>();
        btn_TakePhoto = transform.Find("Btn_Camera/Img_CameraBG/Btn_TakePhoto").GetComponent<Button>();
        btn_CameraSpeed = transform.Find("Btn_Camera/Img_CameraBG/Btn_CameraSpeed").GetComponent<Button>();
        btn_CameraView = transform.Find("Btn_Camera/Img_CameraBG/Btn_CameraView").GetComponent<Button>();
        btn_Filter = transform.Find("Btn_Camera/Img_CameraBG/Btn_Filter").GetComponent<Button>();
        // Img_BG_Camera is taken from the panel root, not from the camera dropdown, so hiding
        // mCamera leaves the speed panel in whatever state it was in.
        Img_BG_Camera = transform.Find("Img_BG_Camera").gameObject;
        btn_CloseCamera = Img_BG_Camera.transform.Find("Btn_Close").GetComponent<Button>();
        CameraSpeedSlider = Img_BG_Camera.transform.Find("CameraSpeedSlider").GetComponent<Slider>();
        CameraFocalSlider = Img_BG_Camera.transform.Find("CameraFocalSlider").GetComponent<Slider>();
        btn_CharacterHome = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterHome").GetComponent<Button>();
        btn_CharacterCustom = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterCustom").GetComponent<Button>();
        // This is the Btn_Character child inside the character dropdown, not the top-level button
        // found earlier under the same child name.
        btn_CharacterPool = transform.Find("Btn_Character/Img_CharacterBG/Btn_Character").GetComponent<Button>();
        btn_Collect = transform.Find("Btn_Character/Img_CharacterBG/Btn_Collect").GetComponent<Button>();
        btn_Action = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action").GetComponent<Button>();
        btn_Face = transform.Find("Btn_Character/Img_CharacterBG/Btn_Face").GetComponent<Button>();
        // Child names differ from field names here: the Btn_Sitting child feeds btn_Sit and the
        // Btn_Idle child feeds btn_Stand.
        btn_Walk = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/Content/Btn_Walk").GetComponent<Button>();
        btn_Run = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/Content/Btn_Run").GetComponent<Button>();
        btn_Sit = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/Content/Btn_Sitting").GetComponent<Button>();
        btn_Stand = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/Content/Btn_Idle").GetComponent<Button>();
        btn_Lie = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/Content/Btn_Lie").GetComponent<Button>();
        btn_OutSide = transform.Find("Btn_Asset/Img_AssetBG/Btn_OutSide").GetComponent<Button>();
        btn_InSide = transform.Find("Btn_Asset/Img_AssetBG/Btn_InSide").GetComponent<Button>();
        // Category buttons are found under btn_InSide's Content, and their sub-buttons under each
        // category's own Content. Each parent must therefore be assigned before its children, as
        // this ordering does.
        btn_Building = btn_InSide.transform.Find("Content/Btn_Building").GetComponent<Button>();
        btn_Building_Residential = btn_Building.transform.Find("Content/Btn_Residential").GetComponent<Button>();
        btn_Building_Office = btn_Building.transform.Find("Content/Btn_Office").GetComponent<Button>();
        btn_Building_Villa = btn_Building.transform.Find("Content/Btn_Villa").GetComponent<Button>();
        btn_Building_OtherBuild = btn_Building.transform.Find("Content/Btn_OtherBuild").GetComponent<Button>();
        btn_Common = btn_InSide.transform.Find("Content/Btn_Common").GetComponent<Button>();
        btn_Common_CommonObject = btn_Common.transform.Find("Content/Btn_CommonObject").GetComponent<Button>();
        btn_Common_Logo = btn_Common.transform.Find("Content/Btn_Logo").GetComponent<Button>();
        // The field btn_Pants holds the Btn_Plant child, and its handler passes the plant category
        // key.
        btn_Pants = btn_InSide.transform.Find("Content/Btn_Plant").GetComponent<Button>();
        btn_Home = btn_InSide.transform.Find("Content/Btn_Home").GetComponent<Button>();
        Btn_Home_Table = btn_Home.transform.Find("Content/Btn_Table").GetComponent<Button>();
        Btn_Home_Sedia = btn_Home.transform.Find("Content/Btn_Sedia").GetComponent<Button>();
        Btn_Home_Bed = btn_Home.transform.Find("Content/Btn_Bed").GetComponent<Button>();
        Btn_Home_Cabinet = btn_Home.transform.Find("Content/Btn_Cabinet").GetComponent<Button>();
        Btn_Home_Sofa = btn_Home.transform.Find("Content/Btn_Sofa").GetComponent<Button>();
        Btn_Home_Door = btn_Home.transform.Find("Content/Btn_Door").GetComponent<Button>();
        Btn_Home_Lights = btn_Home.transform.Find("Content/Btn_Lights").GetComponent<Button>();
        btn_Home_Pillow = btn_Home.transform.Find("Content/Btn_Pillow").GetComponent<Button>();
        btn_Home_Carpet = btn_Home.transform.Find("Content/Btn_Carpet").GetComponent<Button>();
        btn_Home_Mural = btn_Home.transform.Find("Content/Btn_Mural").GetComponent<Button>();
        btn_Home_Curtain = btn_Home.transform.Find("Content/Btn_Curtain").GetComponent<Button>();
        btn_Home_Poster = btn_Home.transform.Find("Content/Btn_Poster").GetComponent<Button>();
        // The supplies sub-buttons follow the same parent-then-Content lookup. The field order
        // here does not need to match the child order in the hierarchy.
        btn_Supplies = btn_InSide.transform.Find("Content/Btn_Supplies").GetComponent<Button>();
        btn_Supplies_Bath = btn_Supplies.transform.Find("Content/Btn_Bath").GetComponent<Button>();
        btn_Supplies_Cookware = btn_Supplies.transform.Find("Content/Btn_Cookware").GetComponent<Button>();
        btn_Supplies_Conditioning = btn_Supplies.transform.Find("Content/Btn_Conditioning").GetComponent<Button>();
        btn_Supplies_Loudspeaker = btn_Supplies.transform.Find("Content/Btn_Loudspeaker").GetComponent<Button>();
        btn_Supplies_Fan = btn_Supplies.transform.Find("Content/Btn_Fan").GetComponent<Button>();
        btn_Supplies_Refrigerator = btn_Supplies.transform.Find("Content/Btn_Refrigerator").GetComponent<Button>();
        btn_Supplies_Instrment = btn_Supplies.transform.Find("Content/Btn_Instrument").GetComponent<Button>();
        btn_Supplies_TV = btn_Supplies.transform.Find("Content/Btn_TV").GetComponent<Button>();
        btn_Supplies_Bag = btn_Supplies.transform.Find("Content/Btn_Bag").GetComponent<Button>();
        btn_Supplies_Books = btn_Supplies.transform.Find("Content/Btn_Book").GetComponent<Button>();
        btn_Supplies_Umbrella = btn_Supplies.transform.Find("Content/Btn_Umbrella").GetComponent<Button>();
        btn_Supplies_Clock = btn_Supplies.transform.Find("Content/Btn_Clock").GetComponent<Button>();
        btn_Supplies_Other = btn_Supplies.transform.Find("Content/Btn_Other").GetComponent<Button>();
        btn_Eat = btn_InSide.transform.Find("Content/Btn_Eat").GetComponent<Button>();
        btn_Eat_Food = btn_Eat.transform.Find("Content/Btn_Food").GetComponent<Button>();
        btn_Eat_Drink = btn_Eat.transform.Find("Content/Btn_Drink").GetComponent<Button>();
        btn_Eat_Greens = btn_Eat.transform.Find("Content/Btn_Greens").GetComponent<Button>();
        btn_Weapon = btn_InSide.transform.Find("Content/Btn_Weapon").GetComponent<Button>();
        btn_Sport = btn_InSide.transform.Find("Content/Btn_Sport").GetComponent<Button>();
        btn_Traffic = btn_InSide.transform.Find("Content/Btn_Traffic").GetComponent<Button>();
        btn_Traffic_Car = btn_Traffic.transform.Find("Content/Btn_Car").GetComponent<Button>();
        btn_Traffic_Ship = btn_Traffic.transform.Find("Content/Btn_Ship").GetComponent<Button>();
        btn_Traffic_Air = btn_Traffic.transform.Find("Content/Btn_Air").GetComponent<Button>();
        btn_Traffic_Train = btn_Traffic.transform.Find("Content/Btn_Train").GetComponent<Button>();
        btn_Traffic_Subway = btn_Traffic.transform.Find("Content/Btn_Subway").GetComponent<Button>();
        btn_Electronic = btn_InSide.transform.Find("Content/Btn_Electronic").GetComponent<Button>();
        btn_Electronic_Host = btn_Electronic.transform.Find("Content/Btn_Host").GetComponent<Button>();
        btn_Electronic_Displayer = btn_Electronic.transform.Find("Content/Btn_Displayer").GetComponent<Button>();
        btn_Electronic_Crate = btn_Electronic.transform.Find("Content/Btn_Crate").GetComponent<Button>();
        btn_Electronic_Note = btn_Electronic.transform.Find("Content/Btn_Note").GetComponent<Button>();
        btn_Electronic_Ipad = btn_Electronic.transform.Find("Content/Btn_Ipad").GetComponent<Button>();
        btn_Electronic_Phone = btn_Electronic.transform.Find("Content/Btn_Phone").GetComponent<Button>();
        btn_Electronic_Camera = btn_Electronic.transform.Find("Content/Btn_Camera").GetComponent<Button>();
        btn_Electronic_Headset = btn_Electronic.transform.Find("Content/Btn_Headset").GetComponent<Button>();
        btn_Electronic_Other = btn_Electronic.transform.Find("Content/Btn_OtherEletronic").GetComponent<Button>();
        btn_Decorations = btn_InSide.transform.Find("Content/Btn_Decorations").GetComponent<Button>();
        btn_Experiment = btn_InSide.transform.Find("Content/Btn_Experiment").GetComponent<Button>();
        // The filter options are reached through the camera dropdown's Btn_Filter/Content.
        btn_Filter_Normal = transform.Find("Btn_Camera/Img_CameraBG/Btn_Filter/Content/Btn_Normal").GetComponent<Button>();
        btn_Filter_BluePrint = transform.Find("Btn_Camera/Img_CameraBG/Btn_Filter/Content/Btn_BluePrint").GetComponent<Button>();
        btn_Filter_Aberration = transform.Find("Btn_Camera/Img_CameraBG/Btn_Filter/Content/Btn_Aberration").GetComponent<Button>();
        btn_Light = transform.Find("Btn_Light").GetComponent<Button>();
        //用户信息
        txt_Name = mUserIconGo.transform.Find("Txt_Name").GetComponent<Text>();
        img_Icon = txt_Name.transform.Find("Img_Icon").GetComponent<Image>();
        btn_SendBug = transform.Find("Btn_Help/Img_HelpBG/Btn_SendBUG").GetComponent<Button>();
        btn_Hotkeys = transform.Find("Btn_Help/Img_HelpBG/Btn_Hotkeys").GetComponent<Button>();
        btn_HintPanel = transform.Find("Btn_Help/Img_HelpBG/Btn_hintPanel").GetComponent<Button>();
        btn_About = transform.Find("Btn_Help/Img_HelpBG/Btn_About").GetComponent<Button>();
        btn_Update = transform.Find("Btn_Help/Img_HelpBG/Btn_Update").GetComponent<Button>();
        btn_VideoPlayer = transform.Find("Btn_Help/Img_HelpBG/Btn_VideoPlayer").GetComponent<Button>();
        btn_FAQ = transform.Find("Btn_Help/Img_HelpBG/Btn_FAQ").GetComponent<Button>();
        HintPanel = transform.Find("HintPlane").gameObject;
        // This lookup climbs two levels up to find hintCanvas, so the panel must stay exactly two
        // levels below the object that owns hintCanvas.
        SuggestPanel = transform.parent.parent.Find("hintCanvas/suggestPanel").gameObject;
        btn_SetRoot = transform.Find("Btn_Setting/Img_SettingBG/Btn_SetRoot").GetComponent<Button>();
        btn_Skybox_Day = transform.Find("Btn_Scene/Img_SceneBG/Btn_Skybox_Day").GetComponent<Button>();
        btn_Skybox_Night = transform.Find("Btn_Scene/Img_SceneBG/Btn_Skybox_Night").GetComponent<Button>();
        Debug.Log( SuggestPanel.name );
        // Both project-name objects come from the sibling ReadyPanel through transform.parent.
        m_ProjectNameTips = transform.parent.Find("ReadyPanel/ProjectNameTips").gameObject;
        m_Img_ProjectName = transform.parent.Find("ReadyPanel/Img_ProjectName").gameObject;

        // tryout holds sky_txt. OnSetSkyTxt needs both of them.
        tryout = transform.Find("tryout").gameObject;
        sky_txt = tryout.transform.Find("sky_txt").GetComponent<Text>();

        // This button and the next two keep no field. They are found and wired here in one step,
        // and this one opens a fixed web address with Application.OpenURL.
        transform.Find("btn_epiboly").GetComponent<Button>().onClick.AddListener(()=> {
            Application.OpenURL("http://www.service-portal.example/serviceCenter");//官网相关配置
        });

        // BtnVip opens the same user-info panel as btn_UserInfo and VipDay.
        transform.Find("BtnVip").GetComponent<Button>().onClick.AddListener(() => {
            controller.tool.ShowUserInfoPanel();
        }); 
        // The service button inside the help dropdown asks hintCanvas to show its service view.
        transform.Find("Btn_Help/Img_HelpBG/Btn_Service").GetComponent<Button>().onClick.AddListener(() => {
            controller.view.hintCanvas.OnSetService(true);
        });
    }

    /// <summary>
    /// Undoes the two steps of the btn_Update handler: it hides the BGPanel sibling of logShowPanel
    /// and clears PublicAttribute.SetMask. The panel is looked up again on every call.
    /// </summary>
    public void Exitmask()
    {
        controller.view.logShowPanel.transform.parent.Find("BGPanel").gameObject.SetActive(false);
        PublicAttribute.SetMask = false;
    }
    /// <summary>
    /// Attaches every toolbar handler. AddListener adds rather than replaces, so calling this a
    /// second time would make each click run its handler twice.
    /// </summary>
    protected override void InitListener()
    {
        ///////////////////////用户信息//////////////////////////
        newCenter.onClick.AddListener(delegate ()
        {
            // Puts the shared PublicAttribute.mOperatingType into Unsetectitem before opening the
            // new-center view. The VipDay handler below does the same before it opens the
            // user-info panel.
            PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
            controller.view.personal.OpenNewCenter();
        });
        VipDay.onClick.AddListener(delegate ()
        {
            PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
            controller.tool.ShowUserInfoPanel();
        });
        // Read once at startup, so the label does not change if the expiry changes later in the
        // session. The standalone start has no signed-in user: the label stays empty there.
        if (Constant.USER_BEAN != null) VipDayText.text = controller.view.personal.GetTxtVipExpire();

        // Notice only forwards to hintCanvas and does not change the operating type.
        Notice.onClick.AddListener(delegate ()
        {
            controller.view.hintCanvas.NoticePanelShow();
        });
        // Shows the background panel and sets PublicAttribute.SetMask before UpdateLog fills
        // logShowPanel. Exitmask reverses the first two steps.
        btn_Update.onClick.AddListener(delegate
        {
            controller.view.logShowPanel.transform.parent.Find("BGPanel").gameObject.SetActive(true);
            PublicAttribute.SetMask = true;
            controller.Help.UpdateLog(btn_Update, controller.view.logShowPanel.gameObject);
        });

        // OnFileClick receives the File button together with the two ReadyPanel objects, and the
        // ready panel then switches to its file pane.
        btn_File.onClick.AddListener(delegate
        {
            controller.tool.OnFileClick(btn_File.gameObject,m_Img_ProjectName,m_ProjectNameTips);
           controller.view.readyPanel.SetFilePane();
        });

        // Each dropdown button hands its container and itself to NavigationBar, which decides what
        // is opened or closed.
        btn_Editor.onClick.AddListener(delegate
        {
            controller.tool.NavigationBar(mEditorGo, btn_Editor);
        });

        btn_Character.onClick.AddListener(delegate
        {
            controller.tool.NavigationBar(mCharacter, btn_Character);
        });

        btn_Camera.onClick.AddListener(delegate
        {
            controller.tool.NavigationBar(mCamera, btn_Camera);
        });

        btn_Asset.onClick.AddListener(delegate
        {
            controller.tool.NavigationBar(mAssetGo, btn_Asset);
        });

        btn_Setting.onClick.AddListener(delegate {
        });

        btn_Help.onClick.AddListener(delegate
        {
            controller.tool.NavigationBar(mHelp, btn_Help);
        });

        // The name button opens the same user-info panel as VipDay and BtnVip.
        btn_UserInfo.onClick.AddListener(delegate
        {
            controller.tool.ShowUserInfoPanel();
        });

        // Each pose handler shows the action list, hides the face list and opens the right panel's
        // Action page. It then chooses a category key from the character type; for example, a
        // Woman gets "女走姿".
        btn_Walk.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.actionItem.SetActive(true);
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
            controller.rightPanel.ShowItemPanel(EnumController.RightPanel.Action, true);
            // CharacterType is a Unity object, so this test is false when it is unset or
            // destroyed, and the else branch then falls back to the CharacterType.Erwachsener key.
            if (controller.allItemControl.CharacterType)
            {
                // If the type is none of the four values tested here, ActionAllocate is not
                // called, and the panel opens without a new category.
                if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Erwachsener))
                {
                    controller.rightPanel.ActionAllocate("男走姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Woman))
                {
                    controller.rightPanel.ActionAllocate("女走姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Boy))
                {
                    controller.rightPanel.ActionAllocate("少年走姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Girl))
                {
                    controller.rightPanel.ActionAllocate("少女走姿");
                }
            }
            else
            {
                controller.rightPanel.ActionAllocate("男走姿");
            }
        });

        // Same flow as walking, with the run keys. For example, a Boy gets "少年跑姿".
        btn_Run.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.actionItem.SetActive(true);
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
            controller.rightPanel.ShowItemPanel(EnumController.RightPanel.Action, true);

            if (controller.allItemControl.CharacterType)
            {
                if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Erwachsener))
                {
                    controller.rightPanel.ActionAllocate("男跑姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Woman))
                {
                    controller.rightPanel.ActionAllocate("女跑姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Boy))
                {
                    controller.rightPanel.ActionAllocate("少年跑姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Girl))
                {
                    controller.rightPanel.ActionAllocate("少女跑姿");
                }
            }
            else
            {
                controller.rightPanel.ActionAllocate("男跑姿");
            }
        });

        // Same flow, with the sitting keys. For example, a Girl gets "少女坐姿", and a missing
        // CharacterType gets "男坐姿".
        btn_Sit.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.actionItem.SetActive(true);
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
            controller.rightPanel.ShowItemPanel(EnumController.RightPanel.Action, true);
            if (controller.allItemControl.CharacterType)
            {
                if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Erwachsener))
                {
                    controller.rightPanel.ActionAllocate("男坐姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Woman))
                {
                    controller.rightPanel.ActionAllocate("女坐姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Boy))
                {
                    controller.rightPanel.ActionAllocate("少年坐姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Girl))
                {
                    controller.rightPanel.ActionAllocate("少女坐姿");
                }
            }
            else
            {
                controller.rightPanel.ActionAllocate("男坐姿");
            }
        });

        // Same flow, with the standing keys, wired to the Btn_Idle child.
        btn_Stand.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.actionItem.SetActive(true);
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
            controller.rightPanel.ShowItemPanel(EnumController.RightPanel.Action, true);

            if (controller.allItemControl.CharacterType)
            {
                if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Erwachsener))
                {
                    controller.rightPanel.ActionAllocate("男站姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Woman))
                {
                    controller.rightPanel.ActionAllocate("女站姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Boy))
                {
                    controller.rightPanel.ActionAllocate("少年站姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Girl))
                {
                    controller.rightPanel.ActionAllocate("少女站姿");
                }
            }
            else
            {
                controller.rightPanel.ActionAllocate("男站姿");
            }
        });

        // Same flow, with the lying keys.
        btn_Lie.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.actionItem.SetActive(true);
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
            controller.rightPanel.ShowItemPanel(EnumController.RightPanel.Action, true);
            if (controller.allItemControl.CharacterType)
            {
                if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Erwachsener))
                {
                    controller.rightPanel.ActionAllocate("男躺姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Woman))
                {
                    controller.rightPanel.ActionAllocate("女躺姿");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Boy))
                {
                    controller.rightPanel.ActionAllocate("少年躺姿");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Girl))
                {
                    controller.rightPanel.ActionAllocate("少女躺姿");
                }
            }
            else
            {
                controller.rightPanel.ActionAllocate("男躺姿");
            }
        });
        //角色Character
        btn_CharacterHome.onClick.AddListener(delegate
        {
            // Acts only when the current selection carries the "Charactor" tag. The selection must
            // then have an active MouseDragItem in itself or its children, whose ToorDblclick is
            // invoked.
            if (controller.allItemControl.SelectItemGo)
            {
                if (controller.allItemControl.SelectItemGo.tag == "Charactor")
                {
                    controller.allItemControl.SelectItemGo.GetComponentInChildren<MouseDragItem>().ToorDblclick();
                }
            }
        });
        // Enters custom-action mode for a selected "Charactor" object. The steps are: record the
        // action through userBehavior, show the custom actions panel, call EnterCustomModel, then
        // set the mode flags.
        btn_CharacterCustom.onClick.AddListener(delegate 
        {
            if (controller.allItemControl.SelectItemGo)
            {
                if (controller.allItemControl.SelectItemGo.tag == "Charactor")
                {
                    controller.userBehavior.PlayerFunction("自定义动作", null, "-");
                    controller.view.customActionsPanel.gameObject.SetActive(true);
                    controller.controllerCommon.EnterCustomModel();
                    // The mode is kept in two places, the static PublicAttribute.mOperatingType
                    // and allItemControl.nowOperatingType, and both are set here so that readers
                    // of either see CustomAction.
                    PublicAttribute.mOperatingType = EnumController.OperatingType.CustomAction;
                    controller.allItemControl.nowOperatingType = EnumController.OperatingType.CustomAction;
                    PublicAttribute.IsCustom = true;
                    // Hides the transform control on the popup window and masks the left panel
                    // while custom mode is active.
                    controller.view.popupWindow.TransCtrl.gameObject.SetActive(false);

                    controller.view.leftPanel.SetLeftPanleMask(true);
                }
            }
        });
        // Marks tab 1 in the ButtonGroup that is the parent of rightPanelCanvas.btn_Charactor,
        // then opens the Action page with the commonly used action key for the character type.
        btn_Action.onClick.AddListener(delegate 
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(1);
            controller.view.rightPanelCanvas.actionItem.SetActive(true);
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
            controller.rightPanel.ShowItemPanel(EnumController.RightPanel.Action, true);
            if (controller.allItemControl.CharacterType)
            {
                if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Erwachsener))
                {
                    controller.rightPanel.ActionAllocate("男常用");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Woman))
                {
                    controller.rightPanel.ActionAllocate("女常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Boy))
                {
                    controller.rightPanel.ActionAllocate("少年常用");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Girl))
                {
                    controller.rightPanel.ActionAllocate("少女常用");
                }
            }
            else
            {
                controller.rightPanel.ActionAllocate("男常用");
            }
        });
        // Marks tab 2, swaps the action list for the face list and loads face categories through
        // FaceAllocate. Unlike the pose handlers, it does not call ShowItemPanel.
        btn_Face.onClick.AddListener(delegate 
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(2);
            controller.view.rightPanelCanvas.actionItem.SetActive(false);
            controller.view.rightPanelCanvas.faceItem.SetActive(true);
            if (controller.allItemControl.CharacterType)
            {
                if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Erwachsener))
                {
                    controller.rightPanel.FaceAllocate("男常用");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Woman))
                {
                    controller.rightPanel.FaceAllocate("女常用");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Boy))
                {
                    controller.rightPanel.FaceAllocate("少年常用");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType.Equals(EnumController.CharacterType.Girl))
                {
                    controller.rightPanel.FaceAllocate("少女常用");
                }
            }
            else
            {
                controller.rightPanel.FaceAllocate("男常用");
            }
        });
        // Marks tab 0 and then invokes btn_Charactor's onClick, so whatever that button's own
        // listeners do also runs from here.
        btn_CharacterPool.onClick.AddListener(delegate 
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(0);
            controller.view.rightPanelCanvas.btn_Charactor.onClick.Invoke();
        });

        //资产Asset
        btn_Building.onClick.AddListener(delegate
        {
            // Every asset handler first marks tab 3 in the right panel's ButtonGroup, so the right
            // panel shows the asset tab regardless of which tab was active.
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            // currentShowGo is passed by ref, so ShowMainItem can replace the canvas's field
            // directly. The action and face lists and showGo are passed in for it to switch.
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            // The category key selects what the right panel lists. The top-level Building button
            // passes the broad key, and its four sub-buttons below pass narrower ones.
            controller.rightPanel.OutSideAllocate("建筑", false);
        });

        // Sub-category handlers repeat the parent's steps and change only the key, here "居民楼". To
        // add a category, copy a handler, change its key and add the matching Find in InitViews.
        btn_Building_Residential.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("居民楼", false);
        });

        btn_Building_Office.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("办公楼", false);
        });

        btn_Building_Villa.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("别墅", false);
        });

        btn_Building_OtherBuild.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("其他建筑", false);
        });

        // Public facilities parent. Its two sub-buttons below pass "公共物品" and "标识".
        btn_Common.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                 controller.view.rightPanelCanvas.actionItem,
                                                 controller.view.rightPanelCanvas.faceItem,
                                                 controller.view.rightPanelCanvas.showGo,
                                                 ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("公共设施", false);
        });


        btn_Common_CommonObject.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                 controller.view.rightPanelCanvas.actionItem,
                                                 controller.view.rightPanelCanvas.faceItem,
                                                 controller.view.rightPanelCanvas.showGo,
                                                 ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("公共物品", false);
        });
        btn_Common_Logo.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                 controller.view.rightPanelCanvas.actionItem,
                                                 controller.view.rightPanelCanvas.faceItem,
                                                 controller.view.rightPanelCanvas.showGo,
                                                 ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("标识", false);
        });

        // The plant category has no sub-buttons here, so this single handler covers it.
        btn_Pants.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("植物", false);
        });

        // Home furnishings parent. The twelve Home sub-buttons below each pass their own furniture
        // key.
        btn_Home.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("房屋软装", false);
        });

        Btn_Home_Table.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("桌子", false);
        });

        Btn_Home_Sedia.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("椅子", false);
        });

        Btn_Home_Bed.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("床", false);
        });

        Btn_Home_Cabinet.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("柜子", false);
        });

        Btn_Home_Sofa.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("沙发", false);
        });

        Btn_Home_Door.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("门", false);
        });

        Btn_Home_Lights.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("灯具", false);
        });

        btn_Home_Pillow.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("枕头", false);
        });

        btn_Home_Carpet.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                 ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("地毯", false);
        });

        btn_Home_Mural.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                 ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("壁画", false);
        });

        btn_Home_Curtain.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                 ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("窗帘", false);
        });

        btn_Home_Poster.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("宣传画", false);
        });

        // Daily supplies parent. The thirteen supplies sub-buttons below follow it.
        btn_Supplies.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("日常用品", false);
        });

        btn_Supplies_Bath.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("卫具", false);
        });

        btn_Supplies_Cookware.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("厨具", false);
        });

        btn_Supplies_Conditioning.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("空调", false);
        });

        btn_Supplies_Loudspeaker.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("音响", false);
        });

        btn_Supplies_Fan.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("风扇", false);
        });

        btn_Supplies_Refrigerator.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("冰箱", false);
        });

        btn_Supplies_Instrment.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                 ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("乐器", false);
        });

        btn_Supplies_TV.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("电视", false);
        });

        btn_Supplies_Bag.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("箱包", false);
        });

        btn_Supplies_Books.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("书籍", false);
        });

        btn_Supplies_Umbrella.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("雨伞", false);
        });

        btn_Supplies_Clock.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("时钟", false);
        });

        btn_Supplies_Other.onClick.AddListener(delegate {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("其他物品", false);
        });

        // Food parent. Its three sub-buttons pass snack, drink and vegetable keys.
        btn_Eat.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("食物", false);
        });

        btn_Eat_Food.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("零食", false);
        });

        btn_Eat_Drink.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("酒水", false);
        });

        btn_Eat_Greens.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("菜", false);
        });
        // Weapon and sport are single-level categories, each with one handler.
        btn_Weapon.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("武器", false);
        });
        btn_Sport.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("体育", false);
        });

        // Traffic parent. Its five sub-buttons pass car, ship, air, train and subway keys.
        btn_Traffic.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("交通工具", false);
        });
        btn_Traffic_Car.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("汽车", false);
        });
        btn_Traffic_Ship.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("舰船", false);
        });
        btn_Traffic_Air.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("飞机", false);
        });
        btn_Traffic_Train.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("火车", false);
        });
        btn_Traffic_Subway.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("地铁", false);
        });

        // Electronics parent. Its nine sub-buttons follow it, each with its own key.
        btn_Electronic.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("数码用品", false);
        });
        btn_Electronic_Host.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("电脑整机", false);
        });
        btn_Electronic_Displayer.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("显示器", false);
        });
        btn_Electronic_Crate.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("机箱", false);
        });
        btn_Electronic_Note.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("笔记本电脑", false);
        });
        btn_Electronic_Ipad.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("平板电脑", false);
        });
        btn_Electronic_Phone.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("手机", false);
        });
        btn_Electronic_Camera.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("摄影摄像", false);
        });
        btn_Electronic_Headset.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("其他数码", false);
        });
        btn_Electronic_Other.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                   ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("数码配件", false);
        });

        // btn_Decorations is wired to the key "医疗器材". The key, not the field name, decides what
        // the right panel lists.
        btn_Decorations.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("医疗器材", false);
        });
        // btn_Experiment passes the lab-equipment key and is the last asset handler.
        btn_Experiment.onClick.AddListener(delegate
        {
            controller.view.rightPanelCanvas.btn_Charactor.transform.parent.GetComponent<ButtonGroup>().SetSelectButton(3);
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView,
                                                controller.view.rightPanelCanvas.actionItem,
                                                controller.view.rightPanelCanvas.faceItem,
                                                controller.view.rightPanelCanvas.showGo,
                                                ref controller.view.rightPanelCanvas.currentShowGo);
            controller.rightPanel.OutSideAllocate("实验器材", false);
        });


        //光效Light
        btn_Light.onClick.AddListener(delegate
        {
            controller.view.lightCanvas.ShowLightPanel();
        });

        //拍照Camera
        btn_CameraOn.onClick.AddListener(delegate
        {
            // Sets outRequestCameraOpen on allCameraControl before the left panel enters camera
            // mode. The camera dropdown is hidden last, so it does not stay open over camera mode.
            controller.allCameraControl.outRequestCameraOpen = true;
            controller.view.leftPanel.EnterCameraMode();
            


            mCamera.SetActive(false);
        });
        btn_TakePhoto.onClick.AddListener(delegate
        {
            // Saves a quick picture through controllerCommon and changes no toolbar state.
            controller.controllerCommon.SaveQuickPicture();
        });
        btn_CameraSpeed.onClick.AddListener(delegate
        {
            // Opens the speed and focal panel. btn_CloseCamera hides it again.
            Img_BG_Camera.SetActive(true);
        });
        btn_CloseCamera.onClick.AddListener(delegate
        {
            Img_BG_Camera.SetActive(false);
        });
        btn_CameraView.onClick.AddListener(delegate
        {
            // Calls controllerCommon.SetMask(true). This is separate from the
            // PublicAttribute.SetMask flag used by btn_Update and Exitmask.
            controller.controllerCommon.SetMask(true);
        });

        //相机滤镜
        btn_Filter.onClick.AddListener(delegate
        {
        });
        btn_Filter_Normal.onClick.AddListener(delegate
        {
            // Normal calls CloseFilter instead of switching to a "normal" filter type.
            controller.allCameraControl.CloseFilter();
        });
        btn_Filter_BluePrint.onClick.AddListener(delegate
        {
            controller.allCameraControl.SwitchFilter(CameraFilterType.BluePrint);
        });
        btn_Filter_Aberration.onClick.AddListener(delegate
        {
            controller.allCameraControl.SwitchFilter(CameraFilterType.Aberration);
        });

        //工具Tool
        btn_ToolDelete.onClick.AddListener(delegate 
        {
            // The button is interactable only while SelectItemGo is set (see ShowCharActer), so a
            // click that reaches here normally has a selection to work on.
            GameObject m_Go = controller.allItemControl.SelectItemGo;
            // GetNowTransform resolves which transform the delete acts on, and the command below
            // is built on that object.
            GameObject m_ItemGo = controller.controllerCommon.GetNowTransform(m_Go.transform).gameObject;

            // Records world position, local rotation and local scale before the delete, so the
            // command holds the state that undo needs.
            TransformCommand temp = new TransformCommand(m_ItemGo.transform,
                                                        m_ItemGo.transform.position,
                                                        m_ItemGo.transform.localRotation,
                                                        m_ItemGo.transform.localScale);

            temp.DeleteGameObject();

            // Pushes the command onto commandManager, which raises CommandStep for the undo
            // button's check in ShowCharActer.
            controller.commandManager.AddCommand(temp);

            // The selected object is returned to objectPool rather than destroyed. The selection
            // is then cleared, so on the next frame ShowCharActer greys out Delete and Copy.
            if (m_Go != null)
            {
                controller.objectPool.Recycle(m_Go);
                controller.allItemControl.SelectItemGo = null;
            }

            // Hides the transform control, because nothing is selected any more.
            GameObjectExpansion.Hide(controller.view.popupWindow.TransCtrl.gameObject);
        });
        btn_ToolCopy.onClick.AddListener(delegate 
        {
            // Points the static right-click selection at the toolbar's current selection, so the
            // shared right-click copy code acts on it.
            RightClickPanelCtrl.mRightClickSelectItem = controller.allItemControl.SelectItemGo;
            controller.rightClickCommon.CopySelectItem();
        });
        btn_ToolShear.onClick.AddListener(delegate {  });
        btn_ToolPaste.onClick.AddListener(delegate {
            PublicAttribute.isHitGroud = false;   // not at an earlier right-click's point: beside the source
            controller.rightClickCommon.PasteObjects();
        });
        btn_ctrl_z.onClick.AddListener(delegate
        {
            // Resets the item state before the last command is reverted.
            controller.allItemControl.ResetItem();
            controller.commandManager.Revocation();
        });

        btn_Lock.onClick.AddListener(delegate
        {
            // Lock and Bind both set the right-click selection first, as Copy does, before calling
            // the shared right-click actions.
            RightClickPanelCtrl.mRightClickSelectItem = controller.allItemControl.SelectItemGo;
            controller.rightClickCommon.LockSelectItem();
        });
        btn_Bind.onClick.AddListener(delegate
        {
            RightClickPanelCtrl.mRightClickSelectItem = controller.allItemControl.SelectItemGo;
            controller.rightClickCommon.BindingSelectItem();
        });
        btn_UnLock.onClick.AddListener(delegate
        {
            controller.rightClickCommon.UnLockSelectItem();
        });
        btn_UnBind.onClick.AddListener(delegate
        {
            controller.rightClickCommon.UnBindingSelectItem();
        });

        // Each help handler passes its own button's GameObject to the Help controller. Some also
        // pass the panel to open, such as SuggestPanel, videoPanel or HintPanel.
        btn_SendBug.onClick.AddListener(delegate
        {
            controller.Help.Btn_SendBug(btn_SendBug.gameObject, SuggestPanel);
        });
        btn_VideoPlayer.onClick.AddListener(delegate
        {
            Debug.Log("视频教程");
            controller.Help.Btn_VideoPlayer(btn_VideoPlayer.gameObject, controller.view.videoPanel.gameObject);
        });
        btn_FAQ.onClick.AddListener(delegate
        {
            controller.Help.Btn_FAQ(btn_FAQ.gameObject);
        });
        btn_HintPanel.onClick.AddListener(delegate
        {
            controller.Help.Btn_HintPanel(btn_HintPanel.gameObject, HintPanel);

        });
        btn_About.onClick.AddListener(delegate
        {
            controller.Help.Btn_About(btn_About.gameObject);

        });
        btn_SetRoot.onClick.AddListener(delegate
        {
            // Opens the root window and also shows its close button.
            controller.view.hintCanvas.RootWindo(true);
            controller.view.hintCanvas.btnRootClose.gameObject.SetActive(true);
        });

        // Fills the user info once, after all listeners are attached, which is the last step of
        // Start.
        controller.tool.ShowUserInfo();

        //天空盒子
        btn_Skybox_Day.onClick.AddListener(delegate {
            // true selects the day sky and false the night sky.
            controller.view.skyBox.ChangeButton(true);
        });
        btn_Skybox_Night.onClick.AddListener(delegate {
            controller.view.skyBox.ChangeButton(false);
        });
    }


    /// <summary>
    /// Static, so every instance shares it. CloseImg resets ChildToolBar.ToolBar, which belongs to
    /// another class, and not this field.
    /// </summary>
    public static bool ToolBar = false;//工具栏的bool



    #endregion

    #region 发生函数

    /// <summary>
    /// Runs after Start, so all fields are set. The four checks run in this fixed order each frame,
    /// and EditorImgShow has no body.
    /// </summary>
    void Update()
    {
        CloseImg();

        ShowAsset();

        EditorImgShow();

        ShowCharActer();
    }

    /// <summary>
    /// Closes the open dropdown on a left click anywhere except on UI that belongs to an
    /// InputToolbar. This applies both to clicks on the UI and to clicks in the 3D scene.
    /// </summary>
    void CloseImg()
    {
        // The ray is built every frame before any click test, so Camera.main must exist or this
        // line throws.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // For clicks on the UI, RaycastAll returns the hits sorted with the topmost first, so
        // list[0] is the element actually under the cursor.
        if (UnityEventSystems.EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown(0))
        {
            UnityEventSystems.PointerEventData eventData = new UnityEventSystems.PointerEventData(UnityEventSystems.EventSystem.current);
            eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<UnityEventSystems.RaycastResult> list = new List<UnityEventSystems.RaycastResult>();
            UnityEventSystems.EventSystem.current.RaycastAll(eventData, list);
            if (list.Count != 0)
            {
                // GetComponentInParent searches the hit and its ancestors. A click anywhere inside
                // an InputToolbar's hierarchy therefore leaves the dropdown open, and a click on
                // any other UI closes it.
                if (!list[0].gameObject.GetComponentInParent<InputToolbar>())
                {
                    if (lastUI)
                    {
                        // Takes the last child as the dropdown. A lastUI with no children gives
                        // index -1, and GetChild throws on it.
                        lastUI.transform.GetChild(lastUI.transform.childCount - 1).gameObject.SetActive(false);
                        lastUI = null;
                        ChildToolBar.ToolBar = false;
                    }
                }
            }
        }
         // Off the UI, a left click closes the dropdown whether or not the physics ray hits a
         // collider. Together the two branches below cover both cases with the same steps.
         if (!UnityEventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
            {
                if (lastUI)
                {
                    lastUI.transform.GetChild(lastUI.transform.childCount - 1).gameObject.SetActive(false);
                    lastUI = null;
                    ChildToolBar.ToolBar = false;
                }

            }
            if (!Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
            {
                if (lastUI)
                {
                    lastUI.transform.GetChild(lastUI.transform.childCount - 1).gameObject.SetActive(false);
                    lastUI = null;
                    ChildToolBar.ToolBar = false;
                }
            }
        }

    }

    /// <summary>
    /// Shows or hides the whole user-info area, including the name, icon, VIP and notice buttons.
    /// </summary>
    public void SetUserIconGo(bool isUser)
    {
        mUserIconGo.SetActive(isUser);
    }

    /// <summary>
    /// CharacterImg and AssetImg are visible exactly when the ReadyPanel entry in view.mPanelDict
    /// is active. The dictionary must hold that key, or the indexer throws.
    /// </summary>
    void ShowAsset()
    {
        CharacterImg.gameObject.SetActive(controller.view.mPanelDict[EnumController.UIPanelType.ReadyPanel].gameObject.activeSelf);
        AssetImg.gameObject.SetActive(controller.view.mPanelDict[EnumController.UIPanelType.ReadyPanel].gameObject.activeSelf);

        // On the PageThirdRole page CameraImg is forced on. On any other page it follows the
        // ReadyPanel, like the other two images.
        if(PublicAttribute.mPageType == EnumController.PageType.PageThirdRole)
        {
            CameraImg.gameObject.SetActive(true);
        }
        else
        {
            CameraImg.gameObject.SetActive(controller.view.mPanelDict[EnumController.UIPanelType.ReadyPanel].gameObject.activeSelf);
        }
    }

    void EditorImgShow()
    {
    }

    /// <summary>
    /// Recomputes the character overlays and tool button states every frame from the selection, the
    /// command history and the copy buffer. For each button it sets interactable, a label colour of
    /// 255 when enabled or 118 when greyed, and its ButtonColor component, all together.
    /// </summary>
    void ShowCharActer()
    {

        if (controller.allItemControl.SelectItemGo)
        {
            // A selected "Charactor" uncovers the four character sub-buttons by hiding their
            // overlays. Delete and Copy are enabled.
            if (controller.allItemControl.SelectItemGo.tag == "Charactor")
            {
                CharacterHomeImg.gameObject.SetActive(false);
                CharacterCustomImg.gameObject.SetActive(false);
                CharacterActionImg.gameObject.SetActive(false);
                CharacterFaceImg.gameObject.SetActive(false);

                btn_ToolDelete.interactable = true;
                btn_ToolCopy.interactable = true;

                btn_ToolDelete.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                btn_ToolCopy.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);

                btn_ToolDelete.GetComponent<ButtonColor>().enabled = true;
                btn_ToolCopy.GetComponent<ButtonColor>().enabled = true;
            }
            else
            {
                // Any other selection keeps the character sub-buttons covered, but Delete and Copy
                // still work on it.
                CharacterHomeImg.gameObject.SetActive(true);
                CharacterCustomImg.gameObject.SetActive(true);
                CharacterActionImg.gameObject.SetActive(true);
                CharacterFaceImg.gameObject.SetActive(true);

                btn_ToolDelete.interactable = true;
                btn_ToolCopy.interactable = true;

                btn_ToolDelete.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                btn_ToolCopy.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);

                btn_ToolDelete.GetComponent<ButtonColor>().enabled = true;
                btn_ToolCopy.GetComponent<ButtonColor>().enabled = true;
            }
        }
        else
        {
            // With nothing selected the overlays stay on, and Delete and Copy are greyed. This is
            // what keeps the delete handler from running without a selection.
            CharacterHomeImg.gameObject.SetActive(true);
            CharacterCustomImg.gameObject.SetActive(true);
            CharacterActionImg.gameObject.SetActive(true);
            CharacterFaceImg.gameObject.SetActive(true);

            btn_ToolDelete.interactable = false;
            btn_ToolCopy.interactable = false;
            
            btn_ToolDelete.transform.Find("Text").GetComponent<Text>().color = new Color32(118, 118, 118, 255);
            btn_ToolCopy.transform.Find("Text").GetComponent<Text>().color = new Color32(118, 118, 118, 255);

            btn_ToolDelete.GetComponent<ButtonColor>().enabled = false;
            btn_ToolCopy.GetComponent<ButtonColor>().enabled = false;

        }

        // The overlay was set earlier in this same frame, so this reads the new state.
        // EnterEventEffect on Btn_Action is therefore on only while a "Charactor" object is
        // selected.
        if (CharacterActionImg.gameObject.activeSelf)
        {
            CharacterActionImg.transform.parent.GetComponent<EnterEventEffect>().enabled = false;
        }

        if (!CharacterActionImg.gameObject.activeSelf)
        {
            CharacterActionImg.transform.parent.GetComponent<EnterEventEffect>().enabled = true;
        }


        // Undo is enabled only when commandManager has a recorded step. For example, a CommandStep
        // of 0 greys it out, and 2 enables it.
        if (controller.commandManager.CommandStep > 0)
        {
            btn_ctrl_z.interactable = true;
            btn_ctrl_z.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            btn_ctrl_z.GetComponent<ButtonColor>().enabled = true;
        }
        else
        {
            btn_ctrl_z.interactable = false;
            btn_ctrl_z.transform.Find("Text").GetComponent<Text>().color = new Color32(118, 118, 118, 255);
            btn_ctrl_z.GetComponent<ButtonColor>().enabled = false;
        }

        // Paste is enabled when either copy buffer holds something. For example, three entries in
        // mCopyMans enable it, and so does a set mCopyMan; with zero entries and mCopyMan null it
        // is greyed.
        if (controller.rightClickCommon.mCopyMans.Count > 0 || controller.rightClickCommon.mCopyMan != null)
        {
            btn_ToolPaste.interactable = true;
            btn_ToolPaste.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            btn_ToolPaste.GetComponent<ButtonColor>().enabled = true;
        }
        else
        {
            btn_ToolPaste.interactable = false;
            btn_ToolPaste.transform.Find("Text").GetComponent<Text>().color = new Color32(118, 118, 118, 255);
            btn_ToolPaste.GetComponent<ButtonColor>().enabled = false;
        }
    }


    /// <summary>
    /// Zero hides the tryout object. Any other value, including a negative one, shows it and writes
    /// the number: 5 gives "5" and -1 gives "-1".
    /// </summary>
    public void OnSetSkyTxt(int value)
    {
        if (value.Equals(0))
        {
            tryout.SetActive(false);
        }else
        {
            tryout.SetActive(true);
            sky_txt.text = value.ToString();
        }
    }
    #endregion
}
