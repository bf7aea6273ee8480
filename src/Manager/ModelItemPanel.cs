/*
 * Drives a model-browsing panel: a row of category buttons switches which of six scroll views is
 * visible, and each view is filled with entries built from item prefabs using records that
 * GameManager hands back through callbacks. InitViews finds the UI objects and fills mAssetDict,
 * which maps each AssetType to its scroll view. InitListener wires the buttons to the Show* and
 * Load* methods, and Start selects the character tree on the first frame. The Show* methods keep
 * one view active through currentShowGo, and the Load* methods clear or append that view's
 * Viewport/Content children. Search runs three queries against one shared content transform.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using CharacterType = EnumController.CharacterType;

namespace Manager
{
    /// <summary>
    /// InitListener dereferences the buttons, tree views and panels that InitViews assigns, so the
    /// base class has to call InitViews before InitListener, and both before any Show* or Load*
    /// method.
    /// </summary>
    public class ModelItemPanel : BaseOtherItemPanel
    {
        /// <summary>
        /// The prefab at "Prefabs/Img_Content", loaded on the first action or face search and then
        /// reused. Both search methods instantiate it for every matching row.
        /// </summary>
        private GameObject mActionAssetGo;
        private ControllerManager controller;
        /// <summary>
        /// This is the same transform as the "Viewport/Content" child of the Research entry in
        /// mAssetDict. Because of that, OnRecycle(AssetType.Research) also removes any action and
        /// face results placed here.
        /// </summary>
        private Transform mResearchContent;
        /// <summary>
        /// After InitViews this holds six keys: Charactor, InsideView, OutsideView, BGWall,
        /// Research and Item. Every loader finds "Viewport/Content" under the value to parent new
        /// entries. Passing a type that is not a key makes the indexer throw.
        /// </summary>
        private Dictionary<AssetType, GameObject> mAssetDict = new Dictionary<AssetType, GameObject>();

        private SigleClickButton btn_Charactor;
        private SigleClickButton btn_Action;
        private SigleClickButton btn_Face;
        private SigleClickButton btn_OutSideView;
        private SigleClickButton btn_InsideView;
        private SigleClickButton btn_Collect;
        private SigleClickButton btn_Item;
        private SigleClickButton btn_Wall;
        private Button btn_Aduilt;
        private Button btn_Teenagers;
        /// <summary>
        /// The scroll view last made visible by a Show* or Load* method. Each of those hides it
        /// before replacing it, so switching through them leaves one dictionary view active. It
        /// starts as the character view.
        /// </summary>
        private GameObject currentShowGo;
        /// <summary>
        /// The prefab at "Prefabs/Img_Item", loaded lazily by the public loaders. The private wall
        /// overload instantiates it without loading it, so it relies on a loader having run first.
        /// </summary>
        private GameObject mItemAssetGo;
        private RightPanel mOtherPanel;
        private InputField m_ResearchPutField;
        private Button btn_ResearchBtn;
        private GameObject actionItem;
        private GameObject faceItem;
        /// <summary>
        /// Read and cleared by the per-frame subscription made in Start, so the first-selection
        /// call happens only once.
        /// </summary>
        bool isFirstEnter = true;
        SuperTreeView.InsideView mInsideView;
        SuperTreeView.outsideView mOutSideView;
        SuperTreeView.CharactorView mCharactorView;
        SuperTreeView.ActionView mAcitonView;
        SuperTreeView.ItemView mItemView;
        private ActionItemPanel mActionItemPanel;
        private List<Button> m_OutSideView = new List<Button>();
        private List<Button> m_PublicTraffic = new List<Button>();
        private List<DoubleClikeButton> m_InsideView = new List<DoubleClikeButton>();
        private List<DoubleClikeButton> m_PubiclView = new List<DoubleClikeButton>();
        private List<Button> m_WallView = new List<Button>();
        private List<AssetSmallType> m_SmallActionType = new List<AssetSmallType>();
        /// <summary>
        /// Static, so every instance of this panel reads and writes the same flag.
        /// </summary>
        public  static  bool isSearch = false;
        /// <summary>
        /// While either mouse button is held, each frame recomputes isSearch from the selected UI
        /// object. Pressing Return then runs a search only if the last click left an object named
        /// "InputField" selected.
        /// </summary>
        void Update()
        {
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
            {
                GameObject current = EventSystem.current.currentSelectedGameObject;
                isSearch = false;
                // The match is by object name alone, so any selected object named "InputField"
                // turns search on.
                if (current != null && current.name == "InputField")
                {
                    isSearch = true;
                }
            }
            if (isSearch)
            {
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    ShowSearchItem(AssetType.Research);
                }
            }
        }
        /// <summary>
        /// Each category button first switches the visible view, then tells the matching tree view
        /// to select its first node. The Action and Face buttons instead toggle the two sibling
        /// panels.
        /// </summary>
        protected override void InitListener()
        {
            //模型类型。
            btn_Charactor.onClick.AddListener(delegate ()
            {                
                // ShowItem skips loading for Charactor, so this click only swaps views and defers
                // to the character tree's first selection.
                ShowItem(AssetType.Charactor);
                mCharactorView.SetFirstSelected();
            });

            btn_InsideView.onClick.AddListener(delegate ()
            {
                // ShowMainItem only swaps the visible view, so the inside view's content comes
                // from whatever its tree selection loads.
                ShowMainItem(AssetType.InsideView);
                mInsideView.SetFirstSelected();
            });

            btn_OutSideView.onClick.AddListener(delegate ()
            {
                Debug.LogError("道具");
                ShowMainItem(AssetType.OutsideView);
                mOutSideView.SetFirstSelected();
            });

            btn_Item.onClick.AddListener(delegate ()
            {
                Debug.LogError("btn_Item");
                ShowItem(AssetType.Item);
                mItemView.SetFirstSelected();
            });

            btn_Wall.onClick.AddListener(delegate ()
            {
                Debug.LogError("btn_Wall");
                // Unlike the other categories, this calls LoadItemAsset(AssetType), which clears
                // the wall view and rebuilds it from stored wall records instead of from the
                // resource table.
                LoadItemAsset(AssetType.BGWall);
            });

            btn_ResearchBtn.onClick.AddListener(delegate ()
            {
                ShowSearchItem(AssetType.Research);
            });

            //行动类型
            btn_Action.onClick.AddListener(delegate ()
            {
                actionItem.SetActive(true);
                // The flag is cleared first, so the check below sees only what
                // mAcitonView.SetFirstSelected leaves in it. If that call sets the flag, the
                // default action lists are not shown.
                PublicAttribute.isClickFirstBtn = false;
                mAcitonView.SetFirstSelected();
                if (!PublicAttribute.isClickFirstBtn)
                {
                    mActionItemPanel.ActionItemPanelShow(ProfessionType.Commonly, SmallActionType.Walk);
                    // Shows Walk through ActionItemPanelShow, then the SmallActionType values 2,
                    // 3, 4 and 5 through ActionItemPanelShows, one call each.
                    for (int i = 2; i < 6; i++)
                    {
                        mActionItemPanel.ActionItemPanelShows(ProfessionType.Commonly, (SmallActionType)i);
                    }
                }
                // Action and face panels are kept mutually exclusive: opening one hides the other
                // here and in the Face listener.
                faceItem.SetActive(false);
            });

            btn_Face.onClick.AddListener(delegate ()
            {
                actionItem.SetActive(false);
                faceItem.SetActive(true);
            });
        }

        /// <summary>
        /// Looks up every UI object by fixed hierarchy path and registers the six scroll views in
        /// mAssetDict. transform.Find returns null for a path that does not exist, so a renamed
        /// child fails later as a null reference, not here.
        /// </summary>
        protected override void InitViews()
        {
            controller = Singleton<ControllerManager>.Instance;
            mResearchContent = transform.Find("Background/Scroll View_SearchContent/Viewport/Content");
            //物品入口可视化树状UI按钮事件
            mInsideView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.InsideView>();
            mOutSideView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.outsideView>();
            mCharactorView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.CharactorView>();
            mAcitonView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.ActionView>();
            mItemView = GameObject.Find("DemoSceneScript").GetComponent<SuperTreeView.ItemView>();
            // The category buttons are looked up under "MaterialBackground", a sibling of this
            // panel under the same parent, not under the panel itself.
            Transform matertailTrans = transform.parent.Find("MaterialBackground");
            btn_Charactor = matertailTrans.Find("Viewport/Content/Btn_Charactor").GetComponent<SigleClickButton>();
            btn_InsideView = matertailTrans.Find("Viewport/Content/Btn_Inside").GetComponent<SigleClickButton>();
            btn_OutSideView = matertailTrans.Find("Viewport/Content/Btn_Outside").GetComponent<SigleClickButton>();
            btn_Collect = matertailTrans.Find("Viewport/Content/Btn_Collect").GetComponent<SigleClickButton>();
            btn_Wall = matertailTrans.Find("Viewport/Content/Btn_Wall").GetComponent<SigleClickButton>();
            btn_Action = matertailTrans.Find("Viewport/Content/Btn_Action").GetComponent<SigleClickButton>();
            btn_Face = matertailTrans.Find("Viewport/Content/Btn_Face").GetComponent<SigleClickButton>();
            btn_Item = matertailTrans.Find("Viewport/Content/Btn_Item").GetComponent<SigleClickButton>();

            GameObject CharactorGo = transform.Find("Background/Scroll View_Charactor").gameObject;
            GameObject InsideViewGo = transform.Find("Background/Scroll View_InsideView").gameObject;
            Transform InsideViewGrid = InsideViewGo.transform.Find("Scroll View_Search/Viewport/Content/TreeView/Viewport/Content/Tree/TreeItems");
            GameObject OutsideViewGo = transform.Find("Background/Scroll View_OutsideView").gameObject;
            Transform OutsideViewRoot = OutsideViewGo.transform.Find("Scroll View_Search/Viewport/Content");
            GameObject ItemGo = transform.Find("Background/Scroll View_Item").gameObject;
            // The wall entry is the scroll view holding Viewport/Content, like the others; the
            // "toLead" import button is looked up under its Content.
            GameObject FloorGo = transform.Find("Background/Scroll View_Wall/Scroll View_Search").gameObject;
            Transform FloorRoot = transform.Find("Scroll View_Search/Scroll View_Wall/Viewport/Content");
            GameObject SearchGo = transform.Find("Background/Scroll View_SearchContent").gameObject;
            m_ResearchPutField = transform.Find("InputField").GetComponent<InputField>();
            btn_ResearchBtn = transform.Find("SearchBG").GetComponent<Button>();
            // actionItem and faceItem are also siblings under the parent; mActionItemPanel is the
            // ActionItemPanel component on actionItem.
            actionItem = transform.parent.Find("ActionItem").gameObject;
            faceItem = transform.parent.Find("FaceItem").gameObject;
            mActionItemPanel = actionItem.GetComponent<ActionItemPanel>();
            Transform storyTrans = transform.parent;
            
            // Dictionary.Add throws on a duplicate key, so InitViews can run only once per
            // instance.
            mAssetDict.Add(AssetType.Charactor, CharactorGo);
            mAssetDict.Add(AssetType.InsideView, InsideViewGo);
            mAssetDict.Add(AssetType.OutsideView, OutsideViewGo);
            mAssetDict.Add(AssetType.BGWall, FloorGo);
            mAssetDict.Add(AssetType.Research, SearchGo);
            mAssetDict.Add(AssetType.Item, ItemGo);
            // The character view is treated as shown at start, so the first Show* call hides it.
            currentShowGo = CharactorGo;
            mOtherPanel = transform.parent.GetComponent<RightPanel>();

            // Importing a wall picture: the chosen file path is stored as a wall record and an
            // entry is appended to the wall view. No OnRecycle runs here, so existing entries
            // stay. A null path from the dialog does nothing.
            FloorGo.transform.Find("Viewport/Content/toLead").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                var path = ImportPicture.OpenDirectory();
                if (path != null)
                {
                    // The display name is the text before the first dot of the last
                    // backslash-separated segment. For example, "D:\img\brick.wall.png" gives
                    // "brick.wall.png", then "brick". A path using forward slashes stays one
                    // segment.
                    var names = path.Split('\\');
                    var fileName = names[names.Length - 1];
                    var fileNameParts = fileName.Split('.');
                    var displayName = fileNameParts[0];
                    var resourceBean = new DB_WallBean(displayName, path, string.Empty);
                    MonoSingleton<GameManager>.Instance.SetResoureceDataWall(resourceBean);
                    // Passing BGWall is required, because the private overload returns early for
                    // any other type.
                    LoadItemAsset(resourceBean, AssetType.BGWall);
                }
            });
        }

        /// <summary>
        /// After the base start-up, the first Update frame where isFirstEnter is true selects the
        /// first character node and clears the flag. Later frames are filtered out, but the
        /// subscription stays alive.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            this.UpdateAsObservable().Where(_ => isFirstEnter)
                                     .Subscribe(_ =>
                                     {
                                         mCharactorView.SetFirstSelected();
                                         isFirstEnter = false;
                                     });
        }

        /// <summary>
        /// 搜索物品
        /// </summary>
        public void ShowSearchItem(AssetType materialType)
        {
            // Search closes the action and face panels, shows the search view, then fills it.
            // Types missing from mAssetDict do nothing past showing the item panel.
            if (actionItem)
            {
                actionItem.SetActive(false);
            }

            if (faceItem)
            {
                faceItem.SetActive(false);
            }
            mOtherPanel.ShowItemPanel(OtherUIType.Model);
            if (mAssetDict.ContainsKey(materialType))
            {
                if (currentShowGo)
                {
                    currentShowGo.Hide();
                }
                // Uses the Hide and Show helpers on GameObject where the other Show* methods call
                // SetActive.
                currentShowGo = mAssetDict[materialType].gameObject;
                currentShowGo.Show();
                // The query text is read from the input field at call time, not from an argument.
                var ResearchStr = m_ResearchPutField.text;               
                if (materialType != AssetType.Like)
                {
                    // The first argument is always AssetType.Research, whatever materialType was
                    // passed. That call clears the shared search content before the action and
                    // face results are added to it.
                    LoadResearchItemAsset(AssetType.Research, ResearchStr);
                }
                // With an empty string, all three calls return at once without clearing, so
                // earlier results stay on screen.
                ActionSearchPanelShow(ResearchStr);
                FaceItemSearch(ResearchStr);
            }
        }

        /// <summary>
        /// Adds one Img_Content entry per face row whose name contains the query. It asks
        /// GameManager for all action rows and, inside the callback, keeps only rows with Layer 1
        /// that fit the current character. It also adds entries without clearing mResearchContent
        /// first.
        /// </summary>
        public void FaceItemSearch(string ResearchStr)
        {
            if (ResearchStr == string.Empty)
            {
                return;
            }
            if (!mActionAssetGo)
            {
                mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }
            // Every space is removed, not just the ends. For example, " fast run " becomes
            // "fastrun", so it matches only names that contain "fastrun". string.Contains is
            // case-sensitive.
            var ResearchStrTemp = ResearchStr.Replace(" ", string.Empty);

            MonoSingleton<GameManager>.Instance.SelectActionAllAssetItem(delegate (List<DB_ActionBean> dblist)
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    // Layer 1 rows are the ones this method lists. ActionSearchPanelShow lists
                    // Layer 0 rows from the same query.
                    if (dblist[i].Layer != 1)
                    {
                        continue;
                    }
                    // When a character type component exists, Man and Woman need PersonType 1,
                    // Girl and Boy need 2, and YoungMan and YoungWoman need 3. Any other character
                    // type, or no component, applies no person filter.
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Man ||
                            controller.allItemControl.CharacterType.mCharacterType == CharacterType.Woman)
                        {
                            if (dblist[i].PersonType != 1)
                            {
                                continue;
                            }
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Girl ||
                            controller.allItemControl.CharacterType.mCharacterType == CharacterType.Boy)
                        {
                            if (dblist[i].PersonType != 2)
                            {
                                continue;
                            }
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.YoungMan  ||
                            controller.allItemControl.CharacterType.mCharacterType == CharacterType.YoungWoman)
                        {
                            if (dblist[i].PersonType != 3)
                            {
                                continue;
                            }
                        }
                    }
                    if (dblist[i].ActionName.Contains(ResearchStrTemp))
                    {

                        GameObject item = GameObject.Instantiate(mActionAssetGo);
                        item.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                        // Reuses an ActionEvent already on the prefab or adds one. It then stores
                        // both the Na and Nv ids, so the entry carries both variants.
                        ActionEvent actionEve = item.GetComponent<ActionEvent>();
                        if (!actionEve)
                        {
                            actionEve = item.AddComponent<ActionEvent>();
                        }
                        actionEve.NaActionStatus = dblist[i].NaActionId;
                        actionEve.NvActionStatus = dblist[i].NvActionId;
                        item.transform.SetParent(mResearchContent, false);
                        // Entries are named by NaActionId, so two rows sharing that id produce
                        // objects with the same name.
                        item.name = dblist[i].NaActionId.ToString();
                        // The picture file uses NaActionId for Man, Boy and YoungMan, NvActionId
                        // for Woman, Girl and YoungWoman, and NaActionId when no character type is
                        // set. Any other character type leaves the path empty.
                        var loadPath = string.Empty;
                        if (controller.allItemControl.CharacterType)
                        {
                            if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Man)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";

                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Woman)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";

                            }

                            if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Boy)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";

                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Girl)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";

                            }

                            if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.YoungMan)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";

                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.YoungWoman)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";

                            }
                        }
                        else
                        {
                            loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }

                        // A missing or empty path skips image loading, and the entry keeps the
                        // prefab's own image. Loading is asynchronous and cached, with GameManager
                        // as the host.
                        if (File.Exists(loadPath))
                        {
                            AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + loadPath, item.GetComponent<Image>());
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Same flow as FaceItemSearch but for Layer 0 rows. Entries go into the same
        /// mResearchContent, so action and face matches appear together in one list.
        /// </summary>
        public void ActionSearchPanelShow(string ResearchStr)
        {
            if (ResearchStr == string.Empty)
            {
                return;
            }
            if (!mActionAssetGo)
            {
                mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }
            var ResearchStrTemp = ResearchStr.Replace(" ", string.Empty);

            MonoSingleton<GameManager>.Instance.SelectActionAllAssetItem(delegate (List<DB_ActionBean> dblist)
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].Layer != 0)
                    {
                        continue;
                    }
                    // Here only the adult pair (PersonType 1) and the child pair (PersonType 2)
                    // are filtered. YoungMan and YoungWoman pass every PersonType.
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Man ||
                            controller.allItemControl.CharacterType.mCharacterType == CharacterType.Woman)
                        {
                            if (dblist[i].PersonType != 1)
                            {
                                continue;
                            }
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Girl ||
                            controller.allItemControl.CharacterType.mCharacterType == CharacterType.Boy)
                        {
                            if (dblist[i].PersonType != 2)
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // With no character type set, PersonType 2 rows are dropped and all others
                        // are kept.
                        if (dblist[i].PersonType == 2)
                        {
                            continue;
                        }
                    }
                    if (dblist[i].ActionName.Contains(ResearchStrTemp))
                    {

                        GameObject item = GameObject.Instantiate(mActionAssetGo);
                        item.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                        ActionEvent actionEve = item.GetComponent<ActionEvent>();
                        if (!actionEve)
                        {
                            actionEve = item.AddComponent<ActionEvent>();
                        }
                        actionEve.NaActionStatus = dblist[i].NaActionId;
                        actionEve.NvActionStatus = dblist[i].NvActionId;
                        item.transform.SetParent(mResearchContent, false);
                        item.name = dblist[i].NaActionId.ToString();
                        var loadPath = string.Empty;
                        // The young types set no path in this method, so their entries get no
                        // picture. With no character type set, NaActionId is used.
                        if (controller.allItemControl.CharacterType)
                        {
                            if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Man)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";

                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Woman)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";

                            }

                            if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Boy)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";

                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == CharacterType.Girl)
                            {
                                loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";

                            }
                        }
                        else
                        {
                            loadPath = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }


                        if (File.Exists(loadPath))
                        {
                            AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + loadPath, item.GetComponent<Image>());
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 点击唯独分类
        /// </summary>
        private void ShowMainItem(AssetType materialType)
        {
            // Closes the action and face panels and swaps the visible scroll view without loading
            // any entries. Types not in mAssetDict leave the current view as it is.
            if (actionItem)
            {
                actionItem.SetActive(false);
            }
            if (faceItem)
            {
                faceItem.SetActive(false);
            }
            Debug.Log(materialType);
            mOtherPanel.ShowItemPanel(OtherUIType.Model);
            if (mAssetDict.ContainsKey(materialType))
            {
                if (currentShowGo)
                {
                    currentShowGo.SetActive(false);
                }
                currentShowGo = mAssetDict[materialType].gameObject;
                currentShowGo.SetActive(true);
            }
        }

        /// <summary>
        /// 显示模型内容
        /// </summary>
        public void ShowItem(AssetType materialType)
        {
            // Swaps the visible view like ShowMainItem, then loads the AssetSmallType.First class
            // into it. Charactor and Like load nothing.
            if (actionItem)
            {
                actionItem.SetActive(false);
            }

            if (faceItem)
            {
                faceItem.SetActive(false);
            }
            Debug.Log(materialType);
            mOtherPanel.ShowItemPanel(OtherUIType.Model);
            if (mAssetDict.ContainsKey(materialType))
            {
                if (currentShowGo)
                {
                    currentShowGo.SetActive(false);
                }
                currentShowGo = mAssetDict[materialType].gameObject;
                currentShowGo.SetActive(true);
                if (materialType != AssetType.Like && materialType != AssetType.Charactor)
                {
                    LoadItemAsset(materialType, AssetSmallType.First);
                }
            }
        }
        /// <summary>
        /// 显示模型内容
        /// </summary>
        public void ShowItems(AssetType materialType, AssetSmallType SmallType)
        {
            // Same as ShowItem but loads the given small class, and also does so for Charactor.
            // Like is excluded from loading.
            if (actionItem)
            {
                actionItem.SetActive(false);
            }
            if (faceItem)
            {
                faceItem.SetActive(false);
            }
            mOtherPanel.ShowItemPanel(OtherUIType.Model);
            if (mAssetDict.ContainsKey(materialType))
            {
                if (currentShowGo)
                {
                    currentShowGo.SetActive(false);
                }
                currentShowGo = mAssetDict[materialType].gameObject;
                currentShowGo.SetActive(true);
                if (materialType != AssetType.Like)
                {
                    LoadItemAsset(materialType, SmallType);
                }
            }
        }

        /// <summary>
        /// Swaps the view and replaces its entries with the given theme. Unlike the other Show*
        /// methods, it leaves the action and face panels as they are.
        /// </summary>
        public void ShowTheme(AssetType materialType, AssetTheme SmallType)
        {
            mOtherPanel.ShowItemPanel(OtherUIType.Model);
            if (mAssetDict.ContainsKey(materialType))
            {
                if (currentShowGo)
                {
                    currentShowGo.SetActive(false);
                }
                currentShowGo = mAssetDict[materialType].gameObject;
                currentShowGo.SetActive(true);
                if (materialType != AssetType.Like)
                {
                    LoadThemeItemAsset(materialType, SmallType);
                }
            }
        }
        /// <summary>
        /// Shows the view for assetType, clears its content, then rebuilds it from all stored wall
        /// records. The private overload adds entries only for BGWall, so any other type ends up
        /// cleared and empty.
        /// </summary>
        public void LoadItemAsset(AssetType assetType)
        {
            mOtherPanel.ShowItemPanel(OtherUIType.Model);
            if (mAssetDict.ContainsKey(assetType))
            {
                if (currentShowGo)
                {
                    currentShowGo.SetActive(false);
                }
                currentShowGo = mAssetDict[assetType].gameObject;
                currentShowGo.SetActive(true);
            }
            // Loaded before the query, because the private overload instantiates mItemAssetGo
            // without checking it.
            if (!mItemAssetGo)
            {
                mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
            }
            OnRecycle(assetType);
            MonoSingleton<GameManager>.Instance.SelectResoureceDataWall(delegate (List<DB_WallBean> dbList)
            {
                foreach (var resourceBean in dbList)
                {
                    LoadItemAsset(resourceBean, assetType);
                }
            });
        }
        /// <summary>
        /// Builds one draggable wall entry. It sets the drag event's asset name to "Item_Wall" and
        /// its loadPath to the record's Url, which is also the picture file shown on the entry.
        /// </summary>
        private void LoadItemAsset(DB_WallBean resourceBean, AssetType assetType)
        {
            if (assetType != AssetType.BGWall)
            {
                return;
            }
            var item = GameObject.Instantiate(mItemAssetGo);
            ItemDragEvent itemDragEvent = item.GetComponent<ItemDragEvent>();
            if (!itemDragEvent)
            {
                itemDragEvent = item.AddComponent<ItemDragEvent>();
            }
            itemDragEvent.mItemAssetName = "Item_Wall";
            itemDragEvent.loadPath = resourceBean.Url;
            item.transform.Find("Text").GetComponent<Text>().text = resourceBean.Name;
            // Parented under the BGWall view's "Viewport/Content". SetParent with false keeps the
            // prefab's local layout, not its world position.
            var parent = mAssetDict[assetType].transform.Find("Viewport/Content");
            item.transform.SetParent(parent, false);
            if (File.Exists(resourceBean.Url))
            {
                AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + resourceBean.Url, item.GetComponent<Image>());
            }
        }
        /// <summary>
        /// Clears the given view, then adds one Img_Item entry for every resource whose name
        /// contains the space-stripped query, skipping ResourceType "6". An empty query returns
        /// before the clear.
        /// </summary>
        private void LoadResearchItemAsset(AssetType assetType, string ResearchStr)
        {
            if (ResearchStr == string.Empty)
            {
                return;
            }
            if (!mItemAssetGo)
            {
                mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
            }
            // Runs before the query, so the results replace the previous search entries rather
            // than adding to them.
            OnRecycle(assetType);
            var ResearchStrTemp = ResearchStr.Replace(" ", string.Empty);
            MonoSingleton<GameManager>.Instance.SelectResourceAllAssetItem(delegate (List<DB_ResourceBean> dblist)
            {
                foreach (DB_ResourceBean resourceBean in dblist)
                {
                    if (resourceBean.ResourceName.Contains(ResearchStrTemp) && resourceBean.ResourceType != "6")
                    {
                        var item = GameObject.Instantiate(mItemAssetGo);
                        ItemDragEvent itemDragEvent = item.GetComponent<ItemDragEvent>();
                        if (!itemDragEvent)
                        {
                            itemDragEvent = item.AddComponent<ItemDragEvent>();
                        }
                        // The drag event gets ResourcePath as its asset name. The same path, plus
                        // ".png" under CATCHPATH_PICTURE, locates the entry's picture.
                        itemDragEvent.mItemAssetName = resourceBean.ResourcePath;
                        item.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                        // Names follow the pattern type plus "_" plus Id. For example, id 12 here
                        // gives "Research_12".
                        item.name = assetType.ToString() + "_" + resourceBean.Id;
                        var parent = mAssetDict[assetType].transform.Find("Viewport/Content");
                        item.transform.SetParent(parent, false);
                        var loadPath = string.Empty;
                        loadPath = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                        Debug.Log(loadPath);
                        if (File.Exists(loadPath))
                        {
                            AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + loadPath, item.GetComponent<Image>());
                        }
                    }

                }
            });
        }

        /// <summary>
        /// Replaces the view's entries with the resources that GameManager returns for assetType
        /// and assetTheme. Entries are draggable except for Scene, which gets no drag components.
        /// </summary>
        public void LoadThemeItemAsset(AssetType assetType, AssetTheme assetTheme)
        {
            if (!mItemAssetGo)
            {
                mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
            }
            OnRecycle(assetType);
            MonoSingleton<GameManager>.Instance.SelecetResourceDataFromAssetTypeAndTheme(assetType, assetTheme, delegate (List<DB_ResourceBean> dbList)
            {
                foreach (DB_ResourceBean resourceBean in dbList)
                {
                    var item = GameObject.Instantiate(mItemAssetGo);
                    // For every type except Scene, both ItemDragEvent and ItemTwoDimensionDrag are
                    // reused or added and get the same ResourcePath.
                    if (assetType != AssetType.Scene)
                    {
                        ItemDragEvent itemDragEvent = item.GetComponent<ItemDragEvent>();
                        ItemTwoDimensionDrag itemtwoDragEvent = item.GetComponent<ItemTwoDimensionDrag>();
                        if (!itemDragEvent)
                        {
                            itemDragEvent = item.AddComponent<ItemDragEvent>();
                        }
                        if (!itemtwoDragEvent)
                        {
                            itemtwoDragEvent = item.AddComponent<ItemTwoDimensionDrag>();
                        }
                        itemDragEvent.mItemAssetName = resourceBean.ResourcePath;
                        itemtwoDragEvent.assetName = resourceBean.ResourcePath;
                    }
                    item.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                    item.name = assetType.ToString() + "_" + resourceBean.Id;
                    // assetType must be a key of mAssetDict. Otherwise the indexer throws inside
                    // the callback after the entry has been instantiated.
                    var parent = mAssetDict[assetType].transform.Find("Viewport/Content");
                    item.transform.SetParent(parent, false);
                    var loadPath = string.Empty;
                    loadPath = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                    if (File.Exists(loadPath))
                    {
                        AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + loadPath, item.GetComponent<Image>());
                    }
                }
            });
        }

        /// <summary>
        /// Same as LoadThemeItemAsset but without OnRecycle, so the results are appended after the
        /// entries already in the view.
        /// </summary>
        public void LoadThemeItemAssets(AssetType assetType, AssetTheme assetTheme)
        {
            if (!mItemAssetGo)
            {
                mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
            }
            MonoSingleton<GameManager>.Instance.SelecetResourceDataFromAssetTypeAndTheme(assetType, assetTheme, delegate (List<DB_ResourceBean> dbList)
            {
                foreach (DB_ResourceBean resourceBean in dbList)
                {
                    var item = GameObject.Instantiate(mItemAssetGo);
                    if (assetType != AssetType.Scene)
                    {
                        ItemDragEvent itemDragEvent = item.GetComponent<ItemDragEvent>();
                        ItemTwoDimensionDrag itemtwoDragEvent = item.GetComponent<ItemTwoDimensionDrag>();
                        if (!itemDragEvent)
                        {
                            itemDragEvent = item.AddComponent<ItemDragEvent>();
                        }
                        if (!itemtwoDragEvent)
                        {
                            itemtwoDragEvent = item.AddComponent<ItemTwoDimensionDrag>();
                        }
                        itemDragEvent.mItemAssetName = resourceBean.ResourcePath;
                        itemtwoDragEvent.assetName = resourceBean.ResourcePath;
                    }
                    item.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                    item.name = assetType.ToString() + "_" + resourceBean.Id;
                    var parent = mAssetDict[assetType].transform.Find("Viewport/Content");
                    item.transform.SetParent(parent, false);
                    var loadPath = string.Empty;
                    loadPath = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                    if (File.Exists(loadPath))
                    {
                        AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + loadPath, item.GetComponent<Image>());
                    }
                }
            });
        }

        /// <summary>
        /// Replaces the view's entries with the resources for one small class. ShowItem and
        /// ShowItems reach this after switching the visible view.
        /// </summary>
        public void LoadItemAsset(AssetType assetType, AssetSmallType smallClass)
        {
            if (!mItemAssetGo)
            {
                mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
            }
            // The clear comes first, so the view holds only this class's results, unlike
            // LoadItemAssets.
            OnRecycle(assetType);

            MonoSingleton<GameManager>.Instance.SelectResourceDataFromAssetTypeAndSmallClass(assetType, smallClass, delegate (List<DB_ResourceBean> dbList)
            {
                foreach (DB_ResourceBean resourceBean in dbList)
                {
                    var item = GameObject.Instantiate(mItemAssetGo);
                    if (assetType != AssetType.Scene)
                    {
                        ItemDragEvent itemDragEvent = item.GetComponent<ItemDragEvent>();
                        ItemTwoDimensionDrag itemtwoDragEvent = item.GetComponent<ItemTwoDimensionDrag>();
                        if (!itemDragEvent)
                        {
                            itemDragEvent = item.AddComponent<ItemDragEvent>();
                        }
                        if (!itemtwoDragEvent)
                        {
                            itemtwoDragEvent = item.AddComponent<ItemTwoDimensionDrag>();
                        }
                        itemDragEvent.mItemAssetName = resourceBean.ResourcePath;
                        itemtwoDragEvent.assetName = resourceBean.ResourcePath;
                    }
                    item.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                    item.name = assetType.ToString() + "_" + resourceBean.Id;
                    var parent = mAssetDict[assetType].transform.Find("Viewport/Content");
                    item.transform.SetParent(parent, false);
                    var loadPath = string.Empty;
                    loadPath = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                    if (File.Exists(loadPath))
                    {
                        AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + loadPath, item.GetComponent<Image>());
                    }
                }
            });
        }

        /// <summary>
        /// Appends the results of one small-class query without clearing, so several calls can
        /// build one combined list.
        /// </summary>
        public void LoadItemAssets(AssetType assetType, AssetSmallType smallClass)
        {
            if (!mItemAssetGo)
            {
                mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
            }
            MonoSingleton<GameManager>.Instance.SelectResourceDataFromAssetTypeAndSmallClass(assetType, smallClass, delegate (List<DB_ResourceBean> dbList)
            {
                foreach (DB_ResourceBean resourceBean in dbList)
                {
                    var item = GameObject.Instantiate(mItemAssetGo);
                    if (assetType != AssetType.Scene)
                    {
                        ItemDragEvent itemDragEvent = item.GetComponent<ItemDragEvent>();
                        ItemTwoDimensionDrag itemtwoDragEvent = item.GetComponent<ItemTwoDimensionDrag>();
                        if (!itemDragEvent)
                        {
                            itemDragEvent = item.AddComponent<ItemDragEvent>();
                        }
                        if (!itemtwoDragEvent)
                        {
                            itemtwoDragEvent = item.AddComponent<ItemTwoDimensionDrag>();
                        }
                        itemDragEvent.mItemAssetName = resourceBean.ResourcePath;
                        itemtwoDragEvent.assetName = resourceBean.ResourcePath;
                    }
                    item.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                    item.name = assetType.ToString() + "_" + resourceBean.Id;
                    var parent = mAssetDict[assetType].transform.Find("Viewport/Content");
                    item.transform.SetParent(parent, false);
                    var loadPath = string.Empty;
                    loadPath = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                    if (File.Exists(loadPath))
                    {
                        AsyncImageLoader.shareInstance().loadImageCached(MonoSingleton<GameManager>.Instance, "file:///" + loadPath, item.GetComponent<Image>());
                    }
                }
            });
        }
        /// <summary>
        /// The body is empty, so calling this overload has no effect.
        /// </summary>
        public void OnLoadPrefabScene(string sceneName, string sceneData)
        {
        }

        /// <summary>
        /// Forwards to the empty overload, then hands the transform data to GameManager, which is
        /// the only visible effect.
        /// </summary>
        public void OnLoadPrefabScene(string sceneName, string sceneData, TransStruct transStruct)
        {
            OnLoadPrefabScene(sceneName, sceneData);
            MonoSingleton<GameManager>.Instance.SetMainBodyTrans(transStruct);
        }

        /// <summary>
        /// The body is empty, so the category list passed in is ignored.
        /// </summary>
        public void LoadAssetCateporyData(List<AssCategoryBean> assCategoryList)
        {
        }

        /// <summary>
        /// Destroys every child under the view's "Viewport/Content" and moves the content back to
        /// the local origin. Types missing from mAssetDict are ignored.
        /// </summary>
        void OnRecycle(AssetType assetType)
        {
            if (mAssetDict.ContainsKey(assetType))
            {
                foreach (Transform item in mAssetDict[assetType].transform.Find("Viewport/Content"))
                {
                    // Destroy is deferred to the end of the frame, so the children stay under the
                    // content during this frame and iteration over the transform is not disturbed.
                    Destroy(item.gameObject);
                }
                // Resets the content's offset so the freshly filled list starts at its origin
                // instead of the previous scroll position.
                mAssetDict[assetType].transform.Find("Viewport/Content").localPosition = Vector3.zero;
            }
        }
    }
}
