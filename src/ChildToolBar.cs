/*
 * Drives the toolbar's drop-down menus for rename, help, edit, camera, character and scene mode by
 * wiring each button to a handler. InitViews finds every control by a fixed hierarchy path into
 * fields, and InitListener then attaches handlers to those same fields, so InitViews has to run
 * first. Update polls every frame: it picks up the project tree's name label once the tree is
 * populated, and refreshes the rename overlay and the lock and bind labels from the selection
 * state held in GameManager. Lock toggling acts on GameManager.CtrlSelectItems when that list is
 * non-empty, and otherwise on the single GameManager.Toorbarselect.
 */
using Manager;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;
using UnityEngine.EventSystems;

public class ChildToolBar : UIPanel
{
    private TransDimensionCtrl transDimensionCtrl;

    /// <summary>
    /// Set to true when the bug-report panel is opened; nothing in this class sets it back to
    /// false.
    /// </summary>
    public static bool IsSendBUG = false;
    private Text IconText;//重建后显示修改后名称
    private Image Img_Rename; //重命名
    private Button btn_Rename;
    private Button btn_Sure;
    private Button btn_Close;
    private InputField rename;
    /// <summary>
    /// Tree view container whose child count gates the lookup of IconText in Update.
    /// </summary>
    private Transform TestParent;
    private Image RenameImg;

    //帮助
    public static bool ToolBar = false;
    private Button btn_HintPanel;
    private Button btn_About;
    private GameObject HintPanel;
    private Button btn_SuggestPanel;
    private GameObject SuggestPanel;
    //编辑
    private Button btn_Delete;
    private Button btn_Copy;
    private Button btn_Shear;
    private Button btn_Paste;
    private Button btn_LockAndUnLock;
    private Button btn_BindingAndUnBinding;
    private ActionPanelFuction ActionPanelFuction;
    private Text btn_LockAndUnLock_Text;
    private Text btn_BindingAndUnBinding_Text;

    public bool btn_UnBinding_bool = false; //判断是否绑定和解绑

    //相机
    private Button btn_CameraOn;
    private Button btn_CameraView;
    private GameObject Img_BG_Camera;
    private Button btn_CloseCamera;
    private Button btn_OpenCamera;
    private Button btn_SevePicture;

    //角色
    private Button btn_CharacterHome;
    private DoubleClickPerson DoubleClickPerson;
    private Button btn_CustomAction;

    //二、三维场景
    private Button btn_TwoDimensional;
    private Button btn_ThreeDimensional;
    private Button btn_PlaneDimensional;
    /// <summary>
    /// Marker object that is moved under whichever scene-mode button was clicked last.
    /// </summary>
    public GameObject Btn_selectScene;

    /// <summary>
    /// Adding the component in Awake means it exists before any click handler or Update calls into
    /// it; each ChildToolBar gets its own instance.
    /// </summary>
    private void Awake()
    {
        ActionPanelFuction = gameObject.AddComponent<ActionPanelFuction>();
    }

    /// <summary>
    /// Every lookup uses a fixed child path, so renaming or moving a node in the hierarchy makes
    /// Find return null and the following GetComponent call throw.
    /// </summary>
    protected override void InitViews()
    {
        //重命名
        TestParent = transform.parent.Find("ProjectPanel/TreeScrollView/Viewport/TreeView").transform;
        Img_Rename = transform.Find("Img_BG_Rename").GetComponent<Image>();
        btn_Rename = transform.Find("Btn_Project/Img_ProjectBG/Btn_Rename").GetComponent<Button>();
        RenameImg = btn_Rename.transform.Find("RenameImg").GetComponent<Image>();
        rename = Img_Rename.transform.Find("InputField_ReName").GetComponent<InputField>();
        btn_Sure = Img_Rename.transform.Find("Btn_Sure").GetComponent<Button>();
        btn_Close = Img_Rename.transform.Find("Btn_Close").GetComponent<Button>();

        //帮助
        btn_HintPanel = transform.Find("Btn_Help/Img_HelpBG/Btn_hintPanel").GetComponent<Button>();
        btn_About = transform.Find("Btn_Help/Img_HelpBG/Btn_About").GetComponent<Button>();
        btn_SuggestPanel = transform.Find("Btn_Help/Img_HelpBG/Btn_SendBUG").GetComponent<Button>();
        SuggestPanel = transform.root.Find("suggestPanel").gameObject;
        HintPanel = transform.parent.Find("HintPlane").gameObject;

        //编辑
        btn_Delete = transform.Find("Btn_Editor/Img_EditorBG/Btn_Delete").GetComponent<Button>();//删除
        btn_Copy = transform.Find("Btn_Editor/Img_EditorBG/Btn_Copy").GetComponent<Button>();//复制
        btn_Shear = transform.Find("Btn_Editor/Img_EditorBG/Btn_Shear").GetComponent<Button>();//剪切
        btn_Paste = transform.Find("Btn_Editor/Img_EditorBG/Btn_Paste").GetComponent<Button>();//粘贴
        btn_LockAndUnLock = transform.Find("Btn_Editor/Img_EditorBG/Btn_LockAndUnLock").GetComponent<Button>();//锁定解锁
        btn_BindingAndUnBinding = transform.Find("Btn_Editor/Img_EditorBG/Btn_BindingAndUnBinding").GetComponent<Button>();//物体绑定解绑
        btn_LockAndUnLock_Text = btn_LockAndUnLock.transform.Find("Text").GetComponent<Text>();
        btn_BindingAndUnBinding_Text = btn_BindingAndUnBinding.transform.Find("Text").GetComponent<Text>();
 
        //相机
        btn_CameraOn = transform.Find("Btn_Camera/Img_CameraBG/Btn_CameraOn").GetComponent<Button>();
        // The camera "open" field is bound to the Btn_CameraSpeed node, which shows the camera
        // speed bar.
        btn_OpenCamera = transform.Find("Btn_Camera/Img_CameraBG/Btn_CameraSpeed").GetComponent<Button>();
        Img_BG_Camera = transform.Find("Img_BG_Camera").gameObject;
        btn_CloseCamera = Img_BG_Camera.transform.Find("Btn_Close").GetComponent<Button>();
        btn_CameraView = transform.Find("Btn_Camera/Img_CameraBG/Btn_CameraView").GetComponent<Button>();
        btn_SevePicture = transform.Find("Btn_Camera/Img_CameraBG/Btn_TakePhoto").GetComponent<Button>();

        //角色
        btn_CharacterHome = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterHome").GetComponent<Button>();
        btn_CustomAction = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterCustom").GetComponent<Button>();

        //二、三维场景
        btn_TwoDimensional = transform.Find("Btn_SelectMode/Img_SelectMode/Btn_2DScene").GetComponent<Button>();
        btn_ThreeDimensional = transform.Find("Btn_SelectMode/Img_SelectMode/Btn_3DScene").GetComponent<Button>();
        btn_PlaneDimensional = transform.Find("Btn_SelectMode/Img_SelectMode/Btn_PlaneScene").GetComponent<Button>();

    }

    protected override void InitListener()
    {
        //重命名
        btn_Sure.onClick.AddListener(delegate { Btn_Rename(rename.text); });
        btn_Close.onClick.AddListener(Btn_CloseRename);
        btn_Rename.onClick.AddListener(Btn_OpenRename);
        //编辑
        btn_Delete.onClick.AddListener(Btn_Delete);
        btn_Copy.onClick.AddListener(Btn_Copy);
        btn_Paste.onClick.AddListener(Btn_Paste);
        btn_LockAndUnLock.onClick.AddListener(Btn_LockAndUnLock);
        btn_BindingAndUnBinding.onClick.AddListener(Btn_BindingAndUnBinding);
        //相机
        btn_CameraOn.onClick.AddListener(Btn_CameraOn);
        btn_CloseCamera.onClick.AddListener(CloseCamera);
        btn_OpenCamera.onClick.AddListener(OpenCameraSpeed);
        btn_CameraView.onClick.AddListener(Btn_CameraView);
        btn_SevePicture.onClick.AddListener(Btn_SevePicture);
        //角色
        btn_CharacterHome.onClick.AddListener(Btn_CharacterHone);
        btn_CustomAction.onClick.AddListener(delegate { GameManager.Instance.EnterCustomModel(); });
        //帮助
        btn_HintPanel.onClick.AddListener(delegate { Btn_HintPanel(); });
        btn_About.onClick.AddListener(Btn_About);
        btn_SuggestPanel.onClick.AddListener(Btn_SendBug);

        //二、三维场景
        btn_TwoDimensional.onClick.AddListener(Btn_TwoDimensional);
        btn_ThreeDimensional.onClick.AddListener(Btn_ThreeDimensional);
        btn_PlaneDimensional.onClick.AddListener(Btn_PlaneDimensional);

    }

    void Update()
    {
       // The label is looked up only once the tree has more than two children, and then kept;
       // renaming before that leaves the label as it is.
       if (IconText == null && TestParent.childCount > 2)
       {
            // Find returns only the first "ItemPrefab1(Clone)" entry, and that label is the one
            // every later rename writes to.
            IconText = transform.parent.Find("ProjectPanel/TreeScrollView/Viewport/TreeView/ItemPrefab1(Clone)/Icon/Text").GetComponent<Text>();
       }


        // These run every frame, so the overlay and both labels follow selection changes made
        // anywhere else without needing a notification.
        ShowBtnRename();
        Btn_LockAndUnLock_Text();
        Btn_BindingAndUnBinding_Text();
    }

    /// <summary>
    /// Clears the button's highlight by hiding its ImageColor child and whitening its Text, then
    /// hides the button's parent, which is the drop-down holding it; the button must have children
    /// named ImageColor and Text.
    /// </summary>
    public void hideToolBar(Button button)
    {
        button.transform.Find("ImageColor").GetComponent<Image>().gameObject.SetActive(false);
        button.transform.Find("Text").GetComponent<Text>().color = Color.white;
        button.transform.parent.gameObject.SetActive(false);
    }

    //开启帮助面板
    void Btn_HintPanel()
    {
        hideToolBar(btn_HintPanel);
        HintPanel.gameObject.SetActive(true);
    }

    //点击跳转到官方网站
    void Btn_About()
    {
        hideToolBar(btn_About);
        Application.OpenURL("http://www.official-site.example/");
    }

    void Btn_SendBug()
    {
        IsSendBUG = true;
        transDimensionCtrl.isVisible(false);
        GameManager.Instance.SendBUG();
        SuggestPanel.gameObject.SetActive(true);
        hideToolBar(btn_SuggestPanel);
    }

    /// <summary>
    /// Passes the typed name on, empty string included, and mirrors it into the tree label only
    /// once Update has found that label; the rename panel stays open afterwards.
    /// </summary>
    void Btn_Rename(string content)
    {
        InputFieldEvent.Rename(content);
        if (IconText != null)
            IconText.text = content;
    }

    void Btn_CloseRename()
    {
        // Clearing the text here means the next open starts with an empty field.
        rename.text = string.Empty;
        Img_Rename.gameObject.SetActive(false);
    }

    void Btn_OpenRename()
    {
        Img_Rename.gameObject.SetActive(true);
    }

    //判断重命名按钮是否可用
    void ShowBtnRename()
    {
        // activeSelf checks only ProjectPanel's own flag, so the overlay is hidden while that flag
        // is set even if a parent is inactive.
        if ((transform.parent.Find("ProjectPanel").gameObject.activeSelf))
        {
            RenameImg.gameObject.SetActive(false);
        }
        else
        {
            RenameImg.gameObject.SetActive(true);
        }
    }

    //删除
    void Btn_Delete()
    {
        GameManager.Instance.ToorbarDelete();
    }

    //复制
    void Btn_Copy()
    {
        ActionPanelFuction.ToolbarCopySelectItem();
    }

    //剪切
    void Btn_Shear()
    {

    }

    //粘贴
    void Btn_Paste()
    {
        ActionPanelFuction.ToolbarPasteSelectItem();
    }

    //锁定解锁(可拖住|不可拖住)
    void Btn_LockAndUnLock()
    {
        // The multi-selection counts as draggable if at least one selected BaseItem can drag.
        // Example: three selected items with one draggable and two locked give true, so all three
        // get locked; only when none can drag are they all unlocked.
        bool anyDraggable = Btn_LockAndUnLockbool();
        Debug.Log("bool:" + anyDraggable);
        if (GameManager.Instance.CtrlSelectItems.Count != 0)
        {
            if (anyDraggable)
            {
                for (int i = 0; i < GameManager.Instance.CtrlSelectItems.Count; i++)
                {
                    //关闭移动 并关闭层级上移
                    if (GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>())
                    { 

                   
                    // Locking also sets ItemFlag.isSelect to true, and the unlock branch leaves
                    // that flag as it is.
                    GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>().CanDrag = false;
                        GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>().IsLock = true;
                        //关闭层级上移
                        GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>().GetComponent<ItemFlag>().isSelect = true;
                    }
                }
                
            }
            else if (!anyDraggable)
            {
                for (int i = 0; i < GameManager.Instance.CtrlSelectItems.Count; i++)
                {
                    //开启移动
                    if (GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>())
                    {
                        GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>().CanDrag = true;
                        GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>().IsLock = false;
                    }
                }
            }

        }


        else
        {
            // With no multi-selection the single toolbar selection is toggled from its own
            // CanDrag; a selection without a BaseItem is ignored.
            if (GameManager.Instance.Toorbarselect && GameManager.Instance.Toorbarselect.GetComponent<BaseItem>())
            {
                //需要关闭  关闭移动   关闭层级上移
                if (GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().CanDrag)
                {
                    //关闭移动
                    GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().CanDrag = false;
                    //不能交换位置
                    GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().IsLock = true;
                    //关闭层级上移
                    GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().GetComponent<ItemFlag>().isSelect = true;

                }
                //需要开启   开启移动
                else if (!GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().CanDrag)
                {
                    GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().CanDrag = true;
                    GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().IsLock = false;

                }


            }

        }


    }

    // 锁定解锁
    public bool Btn_LockAndUnLockbool()
    {

        // Returns at the first selected BaseItem that can drag; an empty list or items without
        // BaseItem give false.
        for (int i = 0; i < GameManager.Instance.CtrlSelectItems.Count; i++)
        {
            if (GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>() && GameManager.Instance.CtrlSelectItems[i].GetComponent<BaseItem>().CanDrag)
            {
                return true;
            }
        }
        return false;
    }

    //Btn_LockAndUnLock文本过换
    void Btn_LockAndUnLock_Text()
    {
        // The label names the action a click would perform, matching the branch Btn_LockAndUnLock
        // takes for the same selection state.
        if (GameManager.Instance.CtrlSelectItems.Count != 0)
        {
            if (Btn_LockAndUnLockbool())
            {
                btn_LockAndUnLock_Text.text = "锁定";
            }
            else
            {
                btn_LockAndUnLock_Text.text = "解锁";
            }

        }
        else
        {
            // A selection without a BaseItem leaves the label as it is.
            if (GameManager.Instance.Toorbarselect && GameManager.Instance.Toorbarselect.GetComponent<BaseItem>())
            {
                if (GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().CanDrag == false)
                {
                    btn_LockAndUnLock_Text.text = "解锁";
                }
                if (GameManager.Instance.Toorbarselect.GetComponent<BaseItem>().CanDrag == true)
                {
                    btn_LockAndUnLock_Text.text = "锁定";
                }
            }
        }
    }

    //Btn_BindingAndUnBinding文本过换
    void Btn_BindingAndUnBinding_Text()
    {
        // A true result shows "绑定" and a false result shows "解绑"; the query is made once for each
        // test.
        if (ActionPanelFuction.ToolbarUnBindingSelectItem())
        {
            btn_BindingAndUnBinding_Text.text = "绑定";
        }
        if (!ActionPanelFuction.ToolbarUnBindingSelectItem())
        {
            btn_BindingAndUnBinding_Text.text = "解绑";
        }

    }

    //绑定解绑牵涉到的角色移动
    void Btn_BindingAndUnBinding()
    {
        // The choice between binding and unbinding is made inside ActionPanelFuction.
        ActionPanelFuction.Btn_BindingAndUnBindingBool();
    }

    //角色回家
    void Btn_CharacterHone()
    {
        // Searches the selected object and its children for a DoubleClickPerson; without one the
        // click does nothing.
        if (GameManager.Instance.Toorbarselect.gameObject.GetComponentInChildren<DoubleClickPerson>())
        {
            GameManager.Instance.Toorbarselect.gameObject.GetComponentInChildren<DoubleClickPerson>().CharacterHome();
        }

    }

    //相机位置
    void Btn_CameraOn()
    {
        // Only closes the camera drop-down.
        btn_CameraOn.transform.parent.gameObject.SetActive(false);
    }

    //相机视角
    void Btn_CameraView()
    {

    }

    //截图
    void Btn_SevePicture()
    {
        // Saves the scene first, then reloads the current project's current scene only when the
        // scene recorded in CloseTree.SceneId is a different one.
        Debug.Log(CloseTree.SceneId);
        mUIRootManager.SaveScene();
        if (CloseTree.SceneId != Constant.CURRENT_SCENEID)
        {
            // The 10 ms timer moves the load out of the click handler, and AddTo(this) disposes
            // the subscription if this object is destroyed before it fires.
            Observable.Timer(TimeSpan.FromMilliseconds(10)).Subscribe(_ =>
            {
                GameManager.Instance.LoadSceneData(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID);
            }).AddTo(this);
        }
        return;

    }

    //关闭相机速度栏
    void CloseCamera()
    {
        Img_BG_Camera.gameObject.SetActive(false);
    }

    //开启相机速度栏
    public void OpenCameraSpeed()
    {
        Img_BG_Camera.gameObject.SetActive(true);
    }

    //二维场景
    public void Btn_TwoDimensional()
    {
        // Reparenting and zeroing the local position puts the marker on the chosen button's pivot;
        // no scene change happens here.
        Btn_selectScene.transform.SetParent(btn_TwoDimensional.transform);
        Btn_selectScene.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    //三维场景
    public void Btn_ThreeDimensional()
    {
        Btn_selectScene.transform.SetParent(btn_ThreeDimensional.transform);
        Btn_selectScene.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    //二点五维场景
    public void Btn_PlaneDimensional()
    {
        Btn_selectScene.transform.SetParent(btn_PlaneDimensional.transform);
        Btn_selectScene.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
