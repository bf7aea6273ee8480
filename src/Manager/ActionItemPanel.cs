/*
 * Fills scroll lists with action buttons, using rows that GameManager passes back through
 * callbacks. Every row goes through one filter: it must be on layer 0 and have a PersonType that
 * fits the selected character. Each row that passes becomes an Img_Content prefab instance showing
 * the action name. The instance carries an ActionEvent with both action ids and, if the file
 * exists, a cached thumbnail from the motion picture folder. ActionItemPanelShow replaces the
 * category list, ActionItemPanelShows adds to it, and ActionSearchPanelShow adds name matches to a
 * search list held by the sibling ModelItem object.
 */
using UnityEngine;
using MVCS;
using Tools;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.IO;
namespace Manager
{
    public class ActionItemPanel : BaseOtherItemPanel
    { 
        /// <summary>
        /// ControllerManager singleton. Its allItemControl.CharacterType decides which rows are
        /// kept and which id names each thumbnail.
        /// </summary>
        ControllerManager controller; 
        private InputField m_Actioninput; 
        private Button m_btnActionSearch; 
        /// <summary>
        /// Content of the action scroll view; both category fill methods and Clear work on its
        /// children.
        /// </summary>
        Transform mContentTrans;
        /// <summary>
        /// Img_Content prefab. The first fill method that runs loads it from Resources, and all
        /// later builds reuse it.
        /// </summary>
        GameObject mActionAssetGo;
        CharactorController mCharactorController;
        Button m_CommonUsedAction;

        private Button m_WalkBtn;
        private Button m_RunBTn;
        private Button m_SitBtn;
        private Button m_StandBtn;
        private Button m_LieBtn;

        bool mIsPanel = false;

        private GameObject m_ActionViewSearch;
        private GameObject m_BackGround;
        private Transform mResearchContent;

        private bool isShowMan = true;
        private bool mIsNumber = true;
        /// <summary>
        /// Looks up child objects by hierarchy path. This panel needs Scroll View_ActionSearch and
        /// Background children, and its parent needs the ModelItem search content path. If a path
        /// is missing, Find returns null and the .gameObject access throws.
        /// </summary>
        void Awake()
        {
            controller = Singleton<ControllerManager>.Instance; 
            m_ActionViewSearch = transform.Find("Scroll View_ActionSearch").gameObject;
            m_BackGround = transform.Find("Background").gameObject;
            mContentTrans = transform.Find("Background/Scroll View_Action/Viewport/Content");
            // The search results content belongs to the sibling ModelItem object, not to this
            // panel.
            mResearchContent = transform.parent.Find("ModelItem/Background/Scroll View_SearchContent/Viewport/Content");
        }

        protected  override void Start()
        { 
                  
        }

        protected override void InitListener()
        { 
            
        }

        protected override void InitViews()
        { 
           
        }

        void OnEnable()
        { 
            
        }

        void ShowActionSearchPanel()
        {
            string inputFieldText = m_Actioninput.text; 
        }

        /// <summary>
        /// Adds to the search list each action whose name contains the query once all spaces are
        /// removed. Earlier results are not cleared here. Contains is case-sensitive, so "sit down"
        /// becomes "sitdown" and does not match "SitDown".
        /// </summary>
        public void ActionSearchPanelShow(string ResearchStr)
        {
            // Only the exact empty string is rejected here. A query made only of spaces gets past
            // this check and becomes empty after the spaces are removed. Every name contains the
            // empty string, so every row that passes the filters is then listed.
            if (ResearchStr==string.Empty)
            {
                return;
            }
            // Unity's bool test on objects is true here when the prefab has not been loaded yet.
            if (!mActionAssetGo)
            {
                mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }
            
            string temp = ResearchStr.Replace(" ", string.Empty);

            // The list is built inside the callback, so buttons appear when GameManager invokes
            // it.
            GameManager.Instance.SelectActionAllAssetItem(dblist =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    // Only layer 0 rows become buttons; every other layer is skipped.
                    if(dblist[i].Layer != 0)
                    {
                        continue;
                    }
                    // CharacterType is tested as a Unity object, and it counts as set when it
                    // exists. Man and Woman keep only PersonType 1, and Boy and Girl keep only
                    // PersonType 2. Any other character type skips the PersonType check entirely.
                    if (controller.allItemControl.CharacterType)
                    {
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) && dblist[i].PersonType != 1)
                        {
                            continue;
                        }

                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) && dblist[i].PersonType != 2)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // When no character is set, PersonType 2 rows are hidden and every other
                        // PersonType is shown.
                        if (dblist[i].PersonType == 2)
                        {
                            continue;
                        }
                    }
                  
                   
                    if (dblist[i].ActionName.Contains(temp))
                    {
                        // One button is built per match from the shared prefab. An ActionEvent is
                        // added only when the prefab does not already carry one.
                        GameObject item = UnityEngine.Object.Instantiate<GameObject>(mActionAssetGo);
                        item.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;

                        ActionEvent ae = item.GetComponent<ActionEvent>();
                        if (!ae)
                        {
                            ae = item.AddComponent<ActionEvent>();
                        }

                        // Both ids are stored whatever the current character is. The Na id also
                        // names the object, so rows that share an Na id produce objects with the
                        // same name.
                        ae.NaActionStatus = dblist[i].NaActionId;
                        ae.NvActionStatus = dblist[i].NvActionId;
                        // Passing false keeps the prefab's local layout instead of its world
                        // position inside the list.
                        item.transform.SetParent(mResearchContent, false);
                        item.name = dblist[i].NaActionId.ToString();
                        // Choosing the thumbnail id: Man and Boy use NaActionId, Woman and Girl
                        // use NvActionId, and a missing character also uses NaActionId. Any other
                        // character type leaves path null, File.Exists(null) returns false, and no
                        // image loads. For example, a Girl row with NvActionId 12 loads
                        // CATCHPATH_MOTINPICTURE + "12.png".
                        string path = null;
                        if (controller.allItemControl.CharacterType)
                        {
                            if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                            }

                            if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                            }
                        }
                        else
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        if (File.Exists(path))
                        {
                            AsyncImageLoader.shareInstance().loadImageCached(GameManager.Instance, "file:///" + path, item.GetComponent<Image>(), null, null);
                        }
                    }
                }
            });
        }

        private void OnSearchClick()
        {
             
        }

        /// <summary>
        /// Rebuilds the category list for one profession and action type. It scrolls back to the
        /// top, destroys the current buttons, and adds one button per row that passes the search
        /// method's filter.
        /// </summary>
        public void ActionItemPanelShow(ProfessionType professiontype, SmallActionType actiontype)
        {
            // Finds the content again if the field is still null, such as when this is called
            // before Awake has run.
            if (mContentTrans==null)
            {
                mContentTrans = transform.Find("Background/Scroll View_Action/Viewport/Content");
            }

            // Setting localPosition to zero moves the content back to its starting scroll
            // position.
            mContentTrans.localPosition = Vector3.zero;
            if (!mActionAssetGo)
            {
                mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }
            // Unity delays the actual removal until the end of the frame, so calling Destroy while
            // enumerating the children does not break the loop.
            foreach (Transform item in mContentTrans)
            {
                Destroy(item.gameObject);
            }
            // Rows go through the same layer, PersonType and thumbnail rules as search results,
            // but the buttons are parented under the category list content.
            GameManager.Instance.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, dblist =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].Layer != 0)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType )
                    {
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) && dblist[i].PersonType != 1)
                        {
                            continue;
                        }

                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) && dblist[i].PersonType != 2)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (dblist[i].PersonType == 2)
                        {
                            continue;
                        }
                    }

                    GameObject item = UnityEngine.Object.Instantiate<GameObject>(mActionAssetGo);
                    item.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;

                    ActionEvent ae = item.GetComponent<ActionEvent>();
                    if (!ae)
                    {
                        ae = item.AddComponent<ActionEvent>();
                    }

                    ae.NaActionStatus = dblist[i].NaActionId;
                    ae.NvActionStatus = dblist[i].NvActionId;

                    // Parented under the category list, not the search list.
                    item.transform.SetParent(mContentTrans, false);
                    item.name = dblist[i].NaActionId.ToString();
                    string path = null;                 
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                        }

                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                        }
                    }
                    else
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    if (File.Exists(path))
                    {
                        AsyncImageLoader.shareInstance().loadImageCached(GameManager.Instance, "file:///" + path, item.GetComponent<Image>(), null, null);
                    }
                }
             });
        }

        /// <summary>
        /// Works like ActionItemPanelShow but keeps the existing buttons, so new rows are added
        /// after them. Calling it twice with the same arguments lists every matching row twice.
        /// </summary>
        public void ActionItemPanelShows(ProfessionType professiontype, SmallActionType actiontype)
        {
            if (mContentTrans == null)
            {
                mContentTrans = transform.Find("Background/Scroll View_Action/Viewport/Content");
            }
            // Scrolls to the top even though the existing buttons are kept.
            mContentTrans.localPosition = Vector3.zero;
            if (!mActionAssetGo)
            {
                mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }

                    GameManager.Instance.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, dblist =>
                    {
                        for (int i = 0; i < dblist.Count; i++)
                        {
                            if (dblist[i].Layer != 0)
                            {
                                continue;
                            }
                            if (controller.allItemControl.CharacterType)
                            {
                                if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) && dblist[i].PersonType != 1)
                                {
                                    continue;
                                }

                                if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) && dblist[i].PersonType != 2)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (dblist[i].PersonType == 2)
                                {
                                    continue;
                                }
                            }

                            GameObject item = UnityEngine.Object.Instantiate<GameObject>(mActionAssetGo);
                            item.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;

                            ActionEvent ae = item.GetComponent<ActionEvent>();
                            if (!ae)
                            {
                                ae = item.AddComponent<ActionEvent>();
                            }

                            ae.NaActionStatus = dblist[i].NaActionId;
                            ae.NvActionStatus = dblist[i].NvActionId;
                            // New buttons are added after whatever the list already holds.
                            item.transform.SetParent(mContentTrans, false);
                            item.name = dblist[i].NaActionId.ToString();
                            string path = null;
                            if (controller.allItemControl.CharacterType)
                            {
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                                {
                                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                                }
                                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                                {
                                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                                }

                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                                {
                                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                                }
                                else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                                {
                                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                                }
                            }
                            else
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                            }

                            if (File.Exists(path))
                            {

                                AsyncImageLoader.shareInstance().loadImageCached(GameManager.Instance, "file:///" + path, item.GetComponent<Image>(), null, null);
                            }
                        }
                    });
        }

        /// <summary>
        /// Destroys every button in the category list, using the same loop that ActionItemPanelShow
        /// runs before it refills.
        /// </summary>
        private void Clear()
        {
            foreach (Transform item in mContentTrans)
            {
                Destroy(item.gameObject);
            }
        }

    }

}
