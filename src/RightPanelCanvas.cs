/*
 * Builds the right-hand asset panel: it finds its buttons, scroll views and tree views by
 * hierarchy path, registers them with the shared right-panel controller, and wires each button and
 * filter toggle to that controller. InitViews fills the fields that InitListener's handlers use,
 * so it has to run first. Update watches for Enter in the search box, and the copy and paste
 * shortcuts from KeyCodeMgr are connected only while the panel is enabled. LoadUserDataStoreList
 * fetches the user's stored list, parses the JSON reply into models and refreshes the collect
 * view.
 */
using System;
using System.Collections.Generic;
using LitJson;
using MVCS;
using RuntimeGizmos;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RightPanelCanvas : UIPanel
{
    /// <summary>
    /// Opens the add-collection dialog for actions. It is found under CustomActionsPanel in
    /// InitViews.
    /// </summary>
    private Button btnCollectAction;

    [SerializeField]
    private CollectRightClickView collectRightClickView;
    public CollectRightClickView CollectRightClickView
    {
        get
        {
            return collectRightClickView;
        }
    }

    [SerializeField]
    private CollectItemRightClickPanel _collectItemRightClickPanel;
    public CollectItemRightClickPanel CollectItemRightClickPanel
    {
        get
        {
            return _collectItemRightClickPanel;
        }
    }

    /// <summary>
    /// True until InitListener first runs, so the character tree gets its default selection only
    /// once.
    /// </summary>
    private bool isFirstEnter = true;
    /// <summary>
    /// Declared as Button but assigned a SigleClickButton, so SigleClickButton must derive from
    /// Button.
    /// </summary>
    private Button btnCollect;
    private SuperTreeView.CollectView collectView;

    [HideInInspector]
    public UserDataStoreViewItem userDataStoreViewItem;
    private Button btnEditObj;
    private SuperTreeView.EditObjView editObjView;

    /// <summary>
    /// Category key passed to OutSideAllocate whenever a download-filter toggle is switched on.
    /// </summary>
    public string ButStr = "建筑";
    [HideInInspector]
    public GameObject showGo; // used for  ModelItem 
    [HideInInspector]
    public GameObject mActionAssetGo; // used for Img_Content 
    [HideInInspector]
    public GameObject mItemAssetGo; // used for Img_item 
    [HideInInspector]
    public GameObject currentShowGo;
    private InputField m_ResearchPutField;
    private Button btn_ResearchBtn;
    [HideInInspector]
    public Transform mResearchContent;
    private Button m_ImgCustomAction;
    private Button Btn_Quit;


    [HideInInspector]
    public SigleClickButton btn_Charactor;
    [HideInInspector]
    private SigleClickButton btn_Action;
    [HideInInspector]
    public SigleClickButton btn_Face;
    [HideInInspector]
    public SigleClickButton btn_OutSideView;
    [HideInInspector]
    public SigleClickButton btn_InsideView;
    [HideInInspector]
    public SigleClickButton btn_Effect;


    private SigleClickButton btn_Item;
    private SigleClickButton btn_Wall;
    /// <summary>
    /// Action container that btn_Action shows directly. It is also passed to every ShowMainItem and
    /// ShowSearchItem call.
    /// </summary>
    [HideInInspector]
    public GameObject actionItem;
    [HideInInspector]
    public GameObject faceItem;
    private SuperTreeView.InsideView mInsideView;
    private SuperTreeView.outsideView mOutSideView;
    public SuperTreeView.CharactorTreeView mCharactorView;
    [HideInInspector]
    public SuperTreeView.ActionTreeView mAcitonView;
    [HideInInspector]
    public SuperTreeView.EffectView mEffectView;

    private Transform mActionContentTrans;
    private Transform mFaceContentTrans;
    private Transform mCharctorContentTrans;
    private Transform mInsideContentTrans;
    private Transform mOutSideContentTrans;
    private Toggle mLoaded;
    private Toggle mUnloaded;
    private Toggle mAll;
    private ControllerManager controller;
    private Image imgMarquee;

    public Image ImgMarquee
    {
        get { return imgMarquee; }
        set { imgMarquee = value; }
    }
    private Text txtMarquee;

    public Text TxtMarquee
    {
        get { return txtMarquee; }
        set { txtMarquee = value; }
    }

    private void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handlers attached only while
        // the panel is enabled, and stops duplicate subscriptions after the panel is re-enabled.
        KeyCodeMgr.Instance.OnCopyEvent += CopyObjs;
        KeyCodeMgr.Instance.OnPasteEvent += PasteObjs;
    }

    private void OnDisable()
    {
        KeyCodeMgr.Instance.OnCopyEvent -= CopyObjs;
        KeyCodeMgr.Instance.OnPasteEvent -= PasteObjs;
    }

    private void CopyObjs()
    {
        // Puts the current scene selection into the static field shared with the right-click menu
        // before calling the common copy routine, so the shortcut copies what is selected in the
        // scene.
        RightClickPanelCtrl.mRightClickSelectItem = controller.allItemControl.SelectItemGo;
        controller.rightClickCommon.CopySelectItem();
    }

    private void PasteObjs()
    {
        controller.rightClickCommon.PasteObjects(true);
    }

    // 搜索功能
    private void Update()
    {
        // GetMouseButton is true on every frame a button is held, so the search flag is recomputed
        // throughout a click. It is cleared first and set again only when the selected UI object
        // is named "InputField".
        if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {
            GameObject _clickObj = EventSystem.current.currentSelectedGameObject;
            PublicAttribute.isSearch = false;

            if (_clickObj && _clickObj.name == "InputField")
            {
                PublicAttribute.isSearch = true;

            }
        }

        // Enter starts a search only while the flag is set. The flag stays set after a click in
        // the box until the next mouse press lands elsewhere.
        if (PublicAttribute.isSearch && Input.GetKeyDown(KeyCode.Return))
        {
            // Same call as the search button's handler, so Enter and the button produce identical
            // results.
            controller.rightPanel.ShowSearchItem(EnumController.AssetType.Research, actionItem, faceItem, showGo, ref currentShowGo, m_ResearchPutField, mItemAssetGo, mActionAssetGo, mResearchContent);

        }
    }

    protected override void InitViews()
    {
        // Every lookup below uses Transform.Find or GameObject.Find with a fixed path. If the
        // hierarchy is renamed, the lookup returns null and the following GetComponent or
        // gameObject access throws.
        m_ImgCustomAction = transform.Find("Img_CustomAction").GetComponent<Button>();
        Btn_Quit = transform.Find("CustomActionsPanel/SwitchHodler/Btn_Quit").GetComponent<Button>();
        GameObject ModelItem = transform.Find("ModelItem").gameObject;
        faceItem = transform.Find("FaceItem").gameObject;
        actionItem = transform.Find("ActionItem").gameObject;
        // Registers the three top-level containers under their RightPanel keys so the controller
        // can switch between them.
        controller.rightPanel.mItemDict.Add(EnumController.RightPanel.Model, ModelItem);
        controller.rightPanel.mItemDict.Add(EnumController.RightPanel.Face, faceItem);
        controller.rightPanel.mItemDict.Add(EnumController.RightPanel.Action, actionItem);
        // The model container starts as the visible one.
        showGo = ModelItem;
        showGo.SetActive(true);
        mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        mResearchContent = transform.Find("ModelItem/Background/Scroll View_SearchContent/Viewport/Content");

        Transform tBtns = transform.Find("MaterialBackground");
        btn_Charactor = tBtns.Find("Viewport/Content/Btn_Charactor").GetComponent<SigleClickButton>();
        btn_InsideView = tBtns.Find("Viewport/Content/Btn_Inside").GetComponent<SigleClickButton>();
        btn_OutSideView = tBtns.Find("Viewport/Content/Btn_Outside").GetComponent<SigleClickButton>();
        btn_Wall = tBtns.Find("Viewport/Content/Btn_Wall").GetComponent<SigleClickButton>();
        btn_Action = tBtns.Find("Viewport/Content/Btn_Action").GetComponent<SigleClickButton>();
        btn_Face = tBtns.Find("Viewport/Content/Btn_Face").GetComponent<SigleClickButton>();
        btn_Item = tBtns.Find("Viewport/Content/Btn_Item").GetComponent<SigleClickButton>();
        btn_Effect = tBtns.Find("Viewport/Content/Btn_Effect").GetComponent<SigleClickButton>();

        GameObject Scroll_Charactor = ModelItem.transform.Find("Background/Scroll View_Charactor").gameObject;
        GameObject Scroll_InsideView = ModelItem.transform.Find("Background/Scroll View_InsideView").gameObject;
        GameObject Scroll_OutsideView = ModelItem.transform.Find("Background/Scroll View_OutsideView").gameObject;
        // Unlike the other entries, the BGWall object is the Content node inside the wall's search
        // scroll view, not a scroll view root.
        GameObject Scroll_BGWall = ModelItem.transform.Find("Background/Scroll View_Wall/Scroll View_Search/Viewport/Content").gameObject;
        // The same scroll view whose Content becomes mResearchContent above.
        GameObject Scroll_Research = ModelItem.transform.Find("Background/Scroll View_SearchContent").gameObject;
        GameObject Scroll_Effect = ModelItem.transform.Find("Background/Scroll View_Effect").gameObject;
        GameObject Scroll_Collect = ModelItem.transform.Find("Background/Scroll View_Collect").gameObject;
        GameObject Scroll_EditObj = ModelItem.transform.Find("Background/Scroll View_EditObj").gameObject;


        // All tree-view components are read from a single scene object named DemoSceneScript. If
        // that object is missing, GameObject.Find returns null and these lines throw.
        mInsideView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.InsideView>();
        mOutSideView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.outsideView>();
        mCharactorView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.CharactorTreeView>();
        mAcitonView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.ActionTreeView>();
        mEffectView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.EffectView>();

        m_ResearchPutField = ModelItem.transform.Find("InputField").GetComponent<InputField>();
        btn_ResearchBtn = ModelItem.transform.Find("SearchBG").GetComponent<Button>();


        GameObject Scroll_Action = actionItem.transform.Find("Background/Scroll View_Action").gameObject;
        // The face and action containers share the child path "Background/Scroll View_Action",
        // each under its own root.
        GameObject Scroll_Face = faceItem.transform.Find("Background/Scroll View_Action").gameObject;
        // Maps each asset type to the object the controller shows for it. Face, Action and BGWall
        // point at objects outside the scroll views under ModelItem's Background.
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.Face, Scroll_Face);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.Action, Scroll_Action);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.Charactor, Scroll_Charactor);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.InsideView, Scroll_InsideView);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.OutsideView, Scroll_OutsideView);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.BGWall, Scroll_BGWall);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.Research, Scroll_Research);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.Effect, Scroll_Effect);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.Collect, Scroll_Collect);
        controller.rightPanel.mAssetDict.Add(EnumController.AssetType.EditObj, Scroll_EditObj);


        // Character is the starting category, matching the SetFirstSelected call made on first
        // entry in InitListener.
        currentShowGo = Scroll_Charactor;

        mActionContentTrans = actionItem.transform.Find("Background/Scroll View_Action/Viewport/Content");
        mFaceContentTrans = faceItem.transform.Find("Background/Scroll View_Action/Viewport/Content");
        mCharctorContentTrans = Scroll_Charactor.transform.Find("Viewport/Content");
        mInsideContentTrans = Scroll_InsideView.transform.Find("Viewport/Content");
        mOutSideContentTrans = Scroll_OutsideView.transform.Find("Viewport/Content");
        mLoaded = tBtns.Find("TypeViewport/Content/Loaded").GetComponent<Toggle>();
        mUnloaded = tBtns.Find("TypeViewport/Content/UnLoaded").GetComponent<Toggle>();
        mAll = tBtns.Find("TypeViewport/Content/All").GetComponent<Toggle>();

        // btnCollect and btnEditObj sit in the same button strip as the category buttons. Their
        // views are also read from DemoSceneScript.
        btnCollect = tBtns.Find("Viewport/Content/Btn_Collect").GetComponent<SigleClickButton>();
        collectView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.CollectView>();

        btnEditObj = tBtns.Find("Viewport/Content/Btn_EditObj").GetComponent<SigleClickButton>();
        editObjView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.EditObjView>();

        btnCollectAction = transform.Find("CustomActionsPanel/SwitchHodler/Btn_CollectAct").GetComponent<Button>();
    }

    protected override void InitListener()
    {
        // Exits custom mode without touching the gizmo. Btn_Quit below also clears the gizmo
        // targets first.
        m_ImgCustomAction.onClick.AddListener(() =>
       {
           controller.rightPanel.ExitCustonModel();
       });
        Btn_Quit.onClick.AddListener(() =>
        {
            // Camera.main must have a TransformGizmo component, otherwise map is null and the
            // handler throws before the exit runs.
            TransformGizmo map = Camera.main.GetComponent<TransformGizmo>();
            map.ClearTargets(true);
            controller.rightPanel.ExitCustonModel();
        });
        // Each category handler below follows the same pattern: ShowMainItem (or ShowSearchItem
        // here) switches the visible scroll view, the matching tree view selects its first entry,
        // and a panel label and action label go to userBehavior.SceneMaterial.
        btn_ResearchBtn.onClick.AddListener(() =>
        {
            controller.rightPanel.ShowSearchItem(EnumController.AssetType.Research, actionItem, faceItem, showGo, ref currentShowGo, m_ResearchPutField, mItemAssetGo, mActionAssetGo, mResearchContent);
            controller.userBehavior.SceneMaterial("右边面板", "点击搜索按钮", "-");
        });

        btn_Charactor.onClick.AddListener(() =>
        {
            controller.rightPanel.ShowMainItem(EnumController.AssetType.Charactor, actionItem, faceItem, showGo, ref currentShowGo);
            mCharactorView.SetFirstSelected();
            controller.userBehavior.SceneMaterial("右边面板", "选择人物分类", "-");
        });
        btn_InsideView.onClick.AddListener(() =>
        {
            controller.rightPanel.ShowMainItem(EnumController.AssetType.InsideView, actionItem, faceItem, showGo, ref currentShowGo);
            mInsideView.SetFirstSelected();
            controller.userBehavior.SceneMaterial("右边面板", "选择场景分类", "-");
        });
        btn_OutSideView.onClick.AddListener(() =>
        {
            controller.rightPanel.ShowMainItem(EnumController.AssetType.OutsideView, actionItem, faceItem, showGo, ref currentShowGo);
            mOutSideView.SetFirstSelected();
            controller.userBehavior.SceneMaterial("右边面板", "选择道具分类", "-");
        });
        btn_Effect.onClick.AddListener(() =>
        {
            controller.rightPanel.ShowMainItem(EnumController.AssetType.Effect, actionItem, faceItem, showGo, ref currentShowGo);
            mEffectView.SetFirstSelected();

        });

        
        // The action and face buttons toggle the two containers directly instead of calling
        // ShowMainItem, so currentShowGo is left unchanged.
        btn_Action.onClick.AddListener(() =>
        {
            actionItem.SetActive(true);
            mAcitonView.SetFirstSelected();
            faceItem.SetActive(false);
            controller.userBehavior.SceneMaterial("右边面板", "选择动作分类", "-");
        });


        // Picks a face category key from the selected character's type. A character type that has
        // no branch in this chain triggers no FaceAllocate call.
        btn_Face.onClick.AddListener(() =>
        {
            actionItem.SetActive(false);
            faceItem.SetActive(true);
            // Implicit Unity object check, so a missing or destroyed character component falls
            // through to the else branch.
            if (controller.allItemControl.CharacterType)
            {
                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                {
                    controller.rightPanel.FaceAllocate("男常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                {
                    controller.rightPanel.FaceAllocate("女常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                {
                    controller.rightPanel.FaceAllocate("少年常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                {
                    controller.rightPanel.FaceAllocate("少女常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                {
                    controller.rightPanel.FaceAllocate("男孩常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                {
                    controller.rightPanel.FaceAllocate("女孩常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                {
                    controller.rightPanel.FaceAllocate("老人常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                {
                    controller.rightPanel.FaceAllocate("老人女常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                {
                    controller.rightPanel.FaceAllocate("男二常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                {
                    controller.rightPanel.FaceAllocate("女二常用");
                }

                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                {
                    controller.rightPanel.FaceAllocate("婴儿常用");
                }
                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.ViceMan)
                {
                    controller.rightPanel.FaceAllocate("副人物常用");
                }
            }
            else
            {
                // With no character component, the same key used for the Man type is loaded.
                controller.rightPanel.FaceAllocate("男常用");
            }

            controller.userBehavior.SceneMaterial("右边面板", "选择表情分类", "-");
        });
        // Each filter toggle acts only when switched on. A false callback does nothing, so
        // switching between toggles reloads the list once, not twice. The chosen filter goes into
        // the static PublicAttribute.AssetDownLoadType before OutSideAllocate runs.
        mLoaded.onValueChanged.AddListener(value =>
        {
            if (value)
            {
                PublicAttribute.AssetDownLoadType = EnumController.AssetDownLoadType.Have;
                controller.rightPanel.OutSideAllocate(ButStr, false);
            }
        });
        mUnloaded.onValueChanged.AddListener(value =>
        {
            if (value)
            {
                PublicAttribute.AssetDownLoadType = EnumController.AssetDownLoadType.Not;
                controller.rightPanel.OutSideAllocate(ButStr, false);
            }
        });
        mAll.onValueChanged.AddListener(value =>
        {
            if (value)
            {
                PublicAttribute.AssetDownLoadType = EnumController.AssetDownLoadType.All;
                controller.rightPanel.OutSideAllocate(ButStr, false);
            }
        });
        // Runs during listener setup rather than on a click, giving the character tree its default
        // selection on the first initialisation only.
        if (isFirstEnter)
        {
            mCharactorView.SetFirstSelected();
            isFirstEnter = false;
        }

        btnCollect.onClick.AddListener(() =>
        {
            controller.rightPanel.ShowMainItem(EnumController.AssetType.Collect, actionItem, faceItem, showGo, ref currentShowGo);
            collectView.SetFirstSelected();
        });
        // Set after mAll's listener is registered. If the toggle was off, Unity fires
        // onValueChanged, so the All filter is stored and OutSideAllocate runs with ButStr. If it
        // was already on, no callback fires and neither happens.
        mAll.isOn = true;

        btnEditObj.onClick.AddListener(() =>
        {
            controller.rightPanel.ShowMainItem(EnumController.AssetType.EditObj, actionItem, faceItem, showGo, ref currentShowGo);
            editObjView.SetFirstSelected();
        });

        // Opens the collect dialog in Add mode with the Action collect type.
        btnCollectAction.onClick.AddListener(() =>
        {
            controller.view.collectOptiontView.Show(CollectType.Action, CollectOptionType.Add);
        });
    }


    /// <summary>
    /// The request is asynchronous, so the models and the collect view change only when the
    /// callback runs, not when this method returns.
    /// </summary>
    public void LoadUserDataStoreList()
    {
        Singleton<ControllerManager>.Instance.stores.UserDataStoreList((res) =>
        {
            try
            {
                var root = JsonMapper.ToObject(res);
                // A missing "status" key or a non-numeric value throws and is caught below. Any
                // status other than 1 logs and returns, leaving the existing models untouched.
                int _status = int.Parse(root["status"].ToString());
                if (_status != 1)
                {
                    Debug.Log("error");
                    return;
                }

                JsonData _list = root["list"];
                // Models are first built into a temporary list. If any list entry fails to parse,
                // the exception skips the Clear below, so the previous contents survive a bad
                // reply.
                List<UserDataStoreModel> _userDataStoreModelList = new List<UserDataStoreModel>();
                foreach (JsonData t in _list)
                {
                    UserDataStoreModel _item = new UserDataStoreModel(t);
                    _userDataStoreModelList.Add(_item);
                }

                // Clear then AddRange replaces the shared list in place, so code holding a
                // reference to userDataStoreModels sees the new contents.
                Singleton<ControllerManager>.Instance.rightPanel.userDataStoreModels.Clear();
                Singleton<ControllerManager>.Instance.rightPanel.userDataStoreModels.AddRange(_userDataStoreModelList);

                // After the list is replaced, the collect view is refreshed for the Person collect
                // type only.
                Singleton<ControllerManager>.Instance.rightPanel.RefreshCollectView(EnumController.CollectType.Person);
            }
            catch (Exception e)
            {
                // Every parse or conversion failure in the callback ends here and is only logged.
                Debug.LogError("User Data Store List Parse Json Error:" + e);
            }

        });
    }
}
