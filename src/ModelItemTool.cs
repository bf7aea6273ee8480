/*
 * Drives a shared ModelItemPanel from a toolbar of nested category buttons, and switches camera
 * filters through CameraFilterController. Awake resolves the buttons it uses once, by walking
 * fixed child paths under this object, with each level's buttons looked up under the previous
 * level's button. Start then attaches click listeners: top-level buttons call ShowItem with an
 * AssetType alone, leaf category buttons call ShowItems with an AssetType and an AssetSmallType,
 * and theme buttons call ShowTheme with an AssetTheme. Awake must finish before Start, which
 * Unity's call order gives, because the listeners dereference the fields Awake fills.
 */
using Common;
using Manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 生产模型项选择工具条
/// </summary>
public class ModelItemTool : MonoBehaviour
{
    /// <summary>
    /// Panel that every item, category and theme listener forwards its selection to; it is found
    /// once in Awake, so all handlers drive the same instance.
    /// </summary>
    private ModelItemPanel ItemPanel;

    //场景物件类
    private Button btn_OutSide;
    private Button btn_InSide;
    private Button btn_Objects;
    private Button btn_Scene;
    private Button btn_Sky;
    private Button btn_Gound;
    private Button btn_Object;
    private Button btn_Tree;
    private Button btn_Character;
    private Button btn_Theme;

    /*** 外景栏 ***/
    //外景子栏
    private Button btn_OutSide_Building;
    /// <summary>
    /// This and the other outside sub-bar buttons act only as containers: Awake looks up their
    /// children under their transforms, but Start gives them no listeners.
    /// </summary>
    private Button btn_OutSide_Build;
    private Button Btn_OutSide_Theme;
    //外建筑
    private Button btn_Building_Residential;
    private Button btn_Building_Office;
    private Button btn_Building_Villa;
    private Button btn_Building_OtherBuild;
    //街道
    private Button btn_Build_Road;
    private Button btn_Build_Plant;
    private Button btn_Build_Logo;
    private Button btn_Build_OtherBuild;
    //主题
    private Button btn_OTheme_ClassRoom;
    private Button btn_OTheme_Hospital;
    private Button btn_OTheme_Coffee;

    /*** 内景栏 ***/
    //内景子栏
    private Button Btn_InSide_Home;
    /// <summary>
    /// The inside sub-bar buttons are containers in the same way; Awake searches under them for
    /// leaf buttons, and none of them gets a click listener.
    /// </summary>
    private Button Btn_InSide_Elect;
    private Button Btn_InSide_Decorations;
    private Button Btn_InSide_BathAndCookware;
    private Button Btn_InSide_animal;
    private Button Btn_InSide_Traffic;
    private Button Btn_InSide_Theme;
    //家居
    private Button btn_Home_Table;
    private Button btn_Home_Sedia;
    private Button btn_Home_Bed;
    private Button btn_Home_Cabinet;
    private Button btn_Home_Sofa;
    private Button btn_Home_Decorations;
    private Button btn_Home_Other;
    //卫浴
    private Button Btn_Cookware;
    private Button Btn_Bath;
    private Button Btn_BathOther;
    //电器
    private Button btn_Elect_Light;
    private Button btn_Elect_TV;
    private Button btn_Elect_Computer;
    private Button btn_Elect_Audio;
    private Button btn_Elect_Other;
    //装饰
    private Button Btn_Decorations_Potted;
    private Button Btn_Decorations_Pendant;
    private Button Btn_Decorations_Curtain;
    private Button Btn_Decorations_OtherDecorations;
    //交通
    private Button btn_Traffic_Car;
    private Button btn_Traffic_Plane;
    private Button btn_Traffic_Other;
    //场景
    private Button btn_ITheme_ClassRoom;
    private Button btn_ITheme_Hospital;
    private Button btn_ITheme_Coffee;

    //独立物件
    private Button btn_Objects_Elect;
    /// <summary>
    /// Although grouped as standalone objects, this button and btn_Objects_Elect are found under
    /// btn_InSide's Content in Awake, so their leaves sit in the inside-view hierarchy and their
    /// listeners pass AssetType.OutsideView.
    /// </summary>
    private Button btn_Objects_with;
    //独立物件电器类
    private Button btn_Elect_Phone;
    private Button btn_Elect_Ipad;
    private Button btn_Elect_Camera;
    private Button btn_Elect_Headset;
    /// <summary>
    /// Looked up under btn_Objects_with rather than btn_Objects_Elect, so the watch button lives
    /// among the carried items even though its field name groups it with electronics.
    /// </summary>
    private Button btn_Elect_Watch;

    //独立物件随身类
    private Button btn_Objects_Certificate;
    private Button but_Objects_withobject;
    //独立其他类
    private Button btn_InSide_Other;
    //变换类
    private Button btn_Filter_Normal;
    /// <summary>
    /// Filter buttons are resolved by full paths from this object's root and call
    /// CameraFilterController instead of the item panel.
    /// </summary>
    private Button btn_Filter_BluePrint;
    private Button btn_Filter_Aberration;

    // Use this for initialization

    void Awake()
    {
        // FindObjectOfType returns the first active loaded ModelItemPanel, or null if there is
        // none; in that case ItemPanel stays null and every item click throws at its call.
        ItemPanel = FindObjectOfType<ModelItemPanel>();
        //场景物件类
        btn_OutSide = transform.Find("Btn_Asset/Img_AssetBG/Btn_OutSide").GetComponent<Button>();
        btn_InSide = transform.Find("Btn_Asset/Img_AssetBG/Btn_InSide").GetComponent<Button>();
        btn_Objects = transform.Find("Btn_Asset/Img_AssetBG/Btn_Objects").GetComponent<Button>();
        // The character button lives under its own Btn_Character root rather than under Btn_Asset
        // like the three asset buttons above.
        btn_Character = transform.Find("Btn_Character/Img_CharacterBG/Btn_Character").GetComponent<Button>();
        /*** 外景栏 ***/
        //外景子栏
        btn_OutSide_Building = btn_OutSide.transform.Find("Content/Btn_Building").GetComponent<Button>();
        btn_OutSide_Build = btn_OutSide.transform.Find("Content/Btn_Build").GetComponent<Button>();
        Btn_OutSide_Theme = btn_OutSide.transform.Find("Content/Btn_Theme").GetComponent<Button>();
        //外建筑
        btn_Building_Residential = btn_OutSide_Building.transform.Find("Content/Btn_Residential").GetComponent<Button>();
        btn_Building_Office = btn_OutSide_Building.transform.Find("Content/Btn_Office").GetComponent<Button>();
        btn_Building_Villa = btn_OutSide_Building.transform.Find("Content/Btn_Villa").GetComponent<Button>();
        btn_Building_OtherBuild = btn_OutSide_Building.transform.Find("Content/Btn_OtherBuild").GetComponent<Button>();
        //街道
        btn_Build_Road = btn_OutSide_Build.transform.Find("Content/Btn_Road").GetComponent<Button>();
        btn_Build_Plant = btn_OutSide_Build.transform.Find("Content/Btn_Plant").GetComponent<Button>();
        btn_Build_Logo = btn_OutSide_Build.transform.Find("Content/Btn_Logo").GetComponent<Button>();
        btn_Build_OtherBuild = btn_OutSide_Build.transform.Find("Content/Btn_OtherBuild").GetComponent<Button>();
        //主题
        btn_OTheme_ClassRoom = Btn_OutSide_Theme.transform.Find("Content/Btn_ClassRoom").GetComponent<Button>();
        btn_OTheme_Hospital = Btn_OutSide_Theme.transform.Find("Content/Btn_Hospital").GetComponent<Button>();
        btn_OTheme_Coffee = Btn_OutSide_Theme.transform.Find("Content/Btn_Coffee").GetComponent<Button>();

        /*** 内景栏 ***/
        //内景子栏
        Btn_InSide_Home = btn_InSide.transform.Find("Content/Btn_Home").GetComponent<Button>();
        Btn_InSide_Elect = btn_InSide.transform.Find("Content/Btn_Elect").GetComponent<Button>();
        Btn_InSide_Decorations = btn_InSide.transform.Find("Content/Btn_Decorations").GetComponent<Button>();
        Btn_InSide_BathAndCookware = btn_InSide.transform.Find("Content/Btn_BathAndCookware").GetComponent<Button>();
        Btn_InSide_animal = btn_InSide.transform.Find("Content/Btn_animal").GetComponent<Button>();
        Btn_InSide_Traffic = btn_InSide.transform.Find("Content/Btn_Traffic").GetComponent<Button>();
        Btn_InSide_Theme = btn_InSide.transform.Find("Content/Btn_Theme").GetComponent<Button>();
        //家居
        btn_Home_Table = Btn_InSide_Home.transform.Find("Content/Btn_Table").GetComponent<Button>();
        btn_Home_Sedia = Btn_InSide_Home.transform.Find("Content/Btn_Sedia").GetComponent<Button>();
        btn_Home_Bed = Btn_InSide_Home.transform.Find("Content/Btn_Bed").GetComponent<Button>();
        btn_Home_Cabinet = Btn_InSide_Home.transform.Find("Content/Btn_Cabinet").GetComponent<Button>();
        btn_Home_Sofa = Btn_InSide_Home.transform.Find("Content/Btn_Sofa").GetComponent<Button>();
        // The child name Content/Btn_Other also appears under Elect and Traffic; because each
        // search starts at a different parent, the three lookups resolve to three distinct
        // buttons.
        btn_Home_Other = Btn_InSide_Home.transform.Find("Content/Btn_Other").GetComponent<Button>();

        //电器
        btn_Elect_Light = Btn_InSide_Elect.transform.Find("Content/Btn_Light").GetComponent<Button>();
        btn_Elect_TV = Btn_InSide_Elect.transform.Find("Content/Btn_TV").GetComponent<Button>();
        btn_Elect_Computer = Btn_InSide_Elect.transform.Find("Content/Btn_Computer").GetComponent<Button>();
        btn_Elect_Audio = Btn_InSide_Elect.transform.Find("Content/Btn_Audio").GetComponent<Button>();
        btn_Elect_Other = Btn_InSide_Elect.transform.Find("Content/Btn_Other").GetComponent<Button>();
        //装饰
        Btn_Decorations_Potted = Btn_InSide_Decorations.transform.Find("Content/Btn_Potted").GetComponent<Button>();
        Btn_Decorations_Pendant = Btn_InSide_Decorations.transform.Find("Content/Btn_Pendant").GetComponent<Button>();
        Btn_Decorations_Curtain = Btn_InSide_Decorations.transform.Find("Content/Btn_Curtain").GetComponent<Button>();
        Btn_Decorations_OtherDecorations = Btn_InSide_Decorations.transform.Find("Content/Btn_OtherDecorations").GetComponent<Button>();
        //卫浴
        Btn_Cookware = Btn_InSide_BathAndCookware.transform.Find("Content/Btn_Cookware").GetComponent<Button>();
        Btn_Bath = Btn_InSide_BathAndCookware.transform.Find("Content/Btn_Bath").GetComponent<Button>();
        // The child is named Btn_OtherBath, so renaming the object in the hierarchy without
        // updating this string breaks the lookup.
        Btn_BathOther= Btn_InSide_BathAndCookware.transform.Find("Content/Btn_OtherBath").GetComponent<Button>();
        //交通
        btn_Traffic_Car = Btn_InSide_Traffic.transform.Find("Content/Btn_Car").GetComponent<Button>();
        btn_Traffic_Plane = Btn_InSide_Traffic.transform.Find("Content/Btn_Plane").GetComponent<Button>();
        btn_Traffic_Other = Btn_InSide_Traffic.transform.Find("Content/Btn_Other").GetComponent<Button>();
        //场景主题
        btn_ITheme_ClassRoom = Btn_InSide_Theme.transform.Find("Content/Btn_ClassRoom").GetComponent<Button>();
        btn_ITheme_Hospital = Btn_InSide_Theme.transform.Find("Content/Btn_Hospital").GetComponent<Button>();
        btn_ITheme_Coffee = Btn_InSide_Theme.transform.Find("Content/Btn_Coffee").GetComponent<Button>();


        /*** 单独物件栏 ***/
        btn_Objects_Elect = btn_InSide.transform.Find("Content/Btn_Electronic").GetComponent<Button>();
        btn_Objects_with = btn_InSide.transform.Find("Content/Btn_objects").GetComponent<Button>();
        //独立物件电子类
        btn_Elect_Phone = btn_Objects_Elect.transform.Find("Content/Btn_Phone").GetComponent<Button>();
        btn_Elect_Ipad = btn_Objects_Elect.transform.Find("Content/Btn_Ipad").GetComponent<Button>();
        btn_Elect_Camera = btn_Objects_Elect.transform.Find("Content/Btn_Camera").GetComponent<Button>();
        btn_Elect_Headset = btn_Objects_Elect.transform.Find("Content/Btn_Headset").GetComponent<Button>();
        // Resolved through btn_Objects_with; if that container were missing, the lookup would
        // throw before this line.
        btn_Elect_Watch = btn_Objects_with.transform.Find("Content/Btn_Watch").GetComponent<Button>();
        //独立物件随身类
        btn_Objects_Certificate = btn_Objects_with.transform.Find("Content/Btn_Certificate").GetComponent<Button>();
        but_Objects_withobject= btn_Objects_with.transform.Find("Content/Btn_Object").GetComponent<Button>();
        /*** 摄像机栏 ***/
        //过滤器
        btn_Filter_Normal = transform.Find("Btn_Camera/Img_CameraBG/Btn_Filter/Content/Btn_Normal").GetComponent<Button>();
        btn_Filter_BluePrint = transform.Find("Btn_Camera/Img_CameraBG/Btn_Filter/Content/Btn_BluePrint").GetComponent<Button>();
        btn_Filter_Aberration = transform.Find("Btn_Camera/Img_CameraBG/Btn_Filter/Content/Btn_Aberration").GetComponent<Button>();
    }
    /// <summary>
    /// Unity calls Start once per component lifetime, after its Awake, so each listener below is
    /// added exactly once and every field it uses is already set.
    /// </summary>
    void Start()
    {
        // btn_OutSide passes InsideView and btn_InSide passes OutsideView; the leaf listeners
        // below keep the same pairing, so each top-level button and its leaves query the same
        // AssetType.
        btn_OutSide.onClick.AddListener(() =>
        {
            ItemPanel.ShowItem(AssetType.InsideView);
        });
        btn_InSide.onClick.AddListener(() =>
        {
            ItemPanel.ShowItem(AssetType.OutsideView);
        });
        btn_Objects.onClick.AddListener(() =>
        {
            ItemPanel.ShowItem(AssetType.Item);
        });
        btn_Character.onClick.AddListener(() =>
        {
            ItemPanel.ShowItem(AssetType.Charactor);
        });

        /*** 外景栏 ***/
        //外建筑
        btn_Building_Residential.onClick.AddListener(() =>
        {
            // Example: clicking Residential calls ShowItems(InsideView, First); the outside leaves
            // take First through Eighth in the order Residential, Office, Villa, OtherBuild, Road,
            // Plant, Logo, OtherBuild.
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.First);
        });

        btn_Building_Office.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.Sec);
        });

        btn_Building_Villa.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.Third);
        });

        btn_Building_OtherBuild.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.Fourth);
        });

        //街道
        btn_Build_Road.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.Fiveth);
        });

        btn_Build_Plant.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.Sixth);
        });

        btn_Build_Logo.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.Seventh);
        });
       
        btn_Build_OtherBuild.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.InsideView, AssetSmallType.Eighth);
        });

        //主题
        btn_OTheme_ClassRoom.onClick.AddListener(() =>
        {
            // Themes go through ShowTheme rather than ShowItems; the same three AssetTheme values
            // appear under both bars, told apart only by their AssetType.
            ItemPanel.ShowTheme(AssetType.InsideView,AssetTheme.ClassRoom);
        });
        btn_OTheme_Hospital.onClick.AddListener(() =>
        {
            ItemPanel.ShowTheme(AssetType.InsideView, AssetTheme.HosPital);
        });
        btn_OTheme_Coffee.onClick.AddListener(() =>
        {
            ItemPanel.ShowTheme(AssetType.InsideView, AssetTheme.Coffee);
        });


        /*** 内景栏 ***/
        //家居类
        btn_Home_Table.onClick.AddListener(() =>
        {
            // Small types restart at First under OutsideView, so an AssetSmallType identifies a
            // category only together with its AssetType: First means Residential with InsideView
            // but Table with OutsideView.
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.First);
        });

        btn_Home_Sedia.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Sec);
        });

        btn_Home_Bed.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Third);
        });

        btn_Home_Cabinet.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Fourth);
        });

        btn_Home_Sofa.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Fiveth);
        });

        btn_Home_Other.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Sixth);
        });

        //电器
        btn_Elect_Light.onClick.AddListener(() =>
        {
            // Electrical categories continue the OutsideView sequence after the six home
            // categories, from Seventh for Light to Eleven for Other.
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Seventh);
        });

        btn_Elect_TV.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Eighth);
        });

        btn_Elect_Computer.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Nighth);
        });

        btn_Elect_Audio.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Tenth);
        });

        btn_Elect_Other.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Eleven);
        });

        //装饰
        Btn_Decorations_Potted.onClick.AddListener(() =>
        {
            // Decorations take Twelve through Fifteen in the order Potted, Pendant, Curtain,
            // Other.
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Twelve);
        });

        Btn_Decorations_Pendant.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Thirteen);
        });

        Btn_Decorations_Curtain.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Fourteen);
        });

        Btn_Decorations_OtherDecorations.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Fifteen);
        });

        //卫浴
        Btn_Bath.onClick.AddListener(() =>
        {
            // Bath gets Sixteen even though Cookware is looked up first in Awake; the value is
            // tied to the button, not to lookup or listener order.
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Sixteen);
        });

        Btn_Cookware.onClick.AddListener(()=>{
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Seventeen);
        });

        Btn_BathOther.onClick.AddListener(() =>{
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Eighteen);
        });
        //交通
        btn_Traffic_Car.onClick.AddListener(() =>
        {
            // Traffic takes Eineteen, Twenty and TwentyOne for Car, Plane and Other.
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Eineteen);
        });

        btn_Traffic_Plane.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.Twenty);
        });

        btn_Traffic_Other.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentyOne);
        });
        //场景主题
        btn_ITheme_ClassRoom.onClick.AddListener(() =>
        {
            // Same theme calls as the outside bar, with OutsideView as the asset type.
            ItemPanel.ShowTheme(AssetType.OutsideView, AssetTheme.ClassRoom);
        });
        btn_ITheme_Hospital.onClick.AddListener(() =>
        {
            ItemPanel.ShowTheme(AssetType.OutsideView, AssetTheme.HosPital);
        });
        btn_ITheme_Coffee.onClick.AddListener(() =>
        {
            ItemPanel.ShowTheme(AssetType.OutsideView, AssetTheme.Coffee);
        });


        /*** 独立物件类 ***/
        //电子类
        btn_Elect_Phone.onClick.AddListener(() =>
        {
            // Standalone electronics continue the OutsideView sequence at TwentyThree through
            // TwentySix for Phone, Ipad, Camera and Headset.
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentyThree);
        });

        btn_Elect_Ipad.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentyFour);
        });

        btn_Elect_Camera.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentyFive);
        });

        btn_Elect_Headset.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentySix);
        });

        //随身类
        btn_Elect_Watch.onClick.AddListener(() =>
        {
            // Watch takes TwentySeven, and the two carried-item buttons below follow with
            // TwentyEight and TwentyNine.
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentySeven);
        });

        //随身类
        but_Objects_withobject.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentyEight);
        });

        btn_Objects_Certificate.onClick.AddListener(() =>
        {
            ItemPanel.ShowItems(AssetType.OutsideView, AssetSmallType.TwentyNine);
        });

        //过滤器
        btn_Filter_Normal.onClick.AddListener(() =>
        {
            // Normal only closes the current filter and switches to nothing, so the view is left
            // with no filter applied.
            CameraFilterController.Instance.CloseFilter();
        });
        btn_Filter_BluePrint.onClick.AddListener(() =>
        {
            // Named filters go through SetCameraFilter, so closing and switching happen in one
            // place.
            SetCameraFilter(CameraFilterType.BluePrint);
        });
        btn_Filter_Aberration.onClick.AddListener(() =>
        {
            SetCameraFilter(CameraFilterType.Aberration);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Calls CloseFilter and then SwitchFilter on the shared controller instance, so every named
    /// filter first passes through the same close step the Normal button uses before the requested
    /// type is applied; keep this order when adding new filter buttons.
    /// </summary>
    void SetCameraFilter(CameraFilterType type)
    {
        CameraFilterController.Instance.CloseFilter();
        CameraFilterController.Instance.SwitchFilter(type);
    }
}
