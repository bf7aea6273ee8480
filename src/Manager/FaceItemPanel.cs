/*
 * Builds the face-action list. On enable, and through CreateFaceItem, it asks GameManager for
 * Commonly/Face actions, clears the list content and instantiates one Img_Content prefab per
 * action that passes the layer, status and person-type filters for the current character.
 * FaceItemSearch does the same over all actions, adding to a search content under a sibling panel
 * and keeping names that contain the query with spaces removed. Each item gets the action name,
 * both action ids and, when a cached picture file exists, an image loaded asynchronously. The
 * prefab is loaded from Resources on first need and reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
namespace Manager
{
    public class FaceItemPanel : BaseOtherItemPanel
    {
        private ControllerManager controller;
        private InputField m_Faceinput;
        private Button m_btnFaceSearch;//面部查询
        private GameObject m_FaceViewSearch;//面部查询面板
        private GameObject m_BackGround;//模型库面板

        private Transform mContentTrans;//模型库面板子集
        private Transform m_SearchContent;//搜索面板子集

        private GameObject mActionAssetGo;
        CharactorController mCharactorController;
        private bool mIsPanel = false;
        private bool mIsNumber = true;
        private void Awake()
        {
            controller = Singleton<ControllerManager>.Instance;
            m_BackGround = transform.Find("Background").gameObject;
            m_FaceViewSearch = transform.Find("Scroll View_FaceSearch").gameObject;
            // The search content is reached through the parent, so this panel must sit beside a
            // ModelItem object with that path.
            m_SearchContent = transform.parent.Find("ModelItem/Background/Scroll View_SearchContent/Viewport/Content");
            mContentTrans = transform.Find("Background/Scroll View_Action/Viewport/Content");
        }
        protected override void InitListener()
        {
        }
        protected override void InitViews()
        {
        }

        void OnEnable()
        {
            // Awake runs before this, so mContentTrans is already found when the list is rebuilt
            // on each enable.
            ActionItemPanelShow(ProfessionType.Commonly, SmallActionType.Face);
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void OnSearchClick()
        {
        }
        public void CreateFaceItem()
        {
            if (!mActionAssetGo)
            {
                // Loaded once and cached; each builder repeats the check, so any entry point can
                // run first.
                mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }
            ActionItemPanelShow(ProfessionType.Commonly, SmallActionType.Face);
        }

        private void FaceItemPanelShow()
        {
            string ss = m_Faceinput.text;
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="ResearchStr">Research string.</param>
        public void FaceItemSearch(string ResearchStr)
        {
            // Only an exactly empty string is rejected. A query made only of spaces becomes empty
            // after Replace and then matches every name, since Contains("") is true.
            if (ResearchStr == string.Empty)
            {
                return;
            }
            else
            {
                if (!mActionAssetGo)
                {
                    mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
                }
                // Only ordinary spaces are removed; for example, "wave hand" becomes "wavehand"
                // and matches only names containing that run.
                string tempResearchStr = ResearchStr.Replace(" ", "");

                // Nothing here clears m_SearchContent, so each call adds its items after any
                // already there.
                GameManager.Instance.SelectActionAllAssetItem(delegate (List<DB_ActionBean> dblist)
                {
                    for (int i = 0; i < dblist.Count; i++)
                    {

                        // The search keeps only layer-1 actions.
                        if (dblist[i].Layer != 1) { continue; }
                        // With a character type set, Female and Woman keep PersonType 1, and Girl
                        // and Boy keep PersonType 2. Other types, and the case with no character,
                        // apply no person filter here.
                        if (controller.allItemControl.CharacterType)
                        {
                            if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Female || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) && dblist[i].PersonType != 1) { continue; }
                            if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) && dblist[i].PersonType != 2) { continue; }
                        }
                        if (dblist[i].ActionName.Contains(tempResearchStr))
                        {
                            GameObject go = Instantiate(mActionAssetGo);
                            go.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                            ActionEvent ae = go.GetComponent<ActionEvent>();
                            // The prefab may already carry ActionEvent, so it is added only when
                            // missing; either way it gets both action ids.
                            if (!ae)
                            {
                                ae = go.AddComponent<ActionEvent>();
                            }
                            ae.NaActionStatus = dblist[i].NaActionId;
                            ae.NvActionStatus = dblist[i].NvActionId;
                            // Passing false keeps the prefab's local layout when it is parented
                            // under the UI content.
                            go.transform.SetParent(m_SearchContent, false);

                            // Items are named by NaActionId, so actions sharing that id share a
                            // name.
                            go.name = dblist[i].NaActionId.ToString();
                            string path = null;
                            // Picture choice: Female and Boy use NaActionId, Woman and Girl use
                            // NvActionId, and no character falls back to NaActionId. Any other
                            // type leaves path null, File.Exists(null) is false, and no image
                            // loads.
                            if (controller.allItemControl.CharacterType)
                            {
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Female)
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
                                AsyncImageLoader.shareInstance().loadImageCached(GameManager.Instance, "file:///" + path, go.GetComponent<Image>(), null);

                        }
                    }
                });

            }
        }



        /// <summary>
        /// 动作面板显示ActionItemPanelShow(ProfessionType professiontype, SmallActionType actiontype)
        /// </summary>
        public void ActionItemPanelShow(ProfessionType professiontype, SmallActionType actiontype)
        {
            //重置动作面板子物体的坐标
            mContentTrans.transform.localPosition = new Vector3(0, 0, 0);
            if (!mActionAssetGo)
            {
                mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
            }
            // Destroy takes effect at the end of the frame, which lets this loop iterate the
            // children it is removing.
            foreach (Transform item in mContentTrans)
            {
                Destroy(item.gameObject);
            }
            GameManager.Instance.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, delegate (List<DB_ActionBean> dblist)
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    // An action is skipped only when Status is not 1 and Layer is not 1. For
                    // example, Status 1 with Layer 3 is kept, Status 0 with Layer 1 is kept, and
                    // Status 0 with Layer 2 is skipped.
                    if (dblist[i].Status != 1 && dblist[i].Layer != 1) { continue; }
                    if (controller.allItemControl.CharacterType)
                    {
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Female || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) && dblist[i].PersonType != 1) { continue; }
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl || controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) && dblist[i].PersonType != 2) { continue; }
                    }
                    else {
                        // With no character type, PersonType 2 actions are dropped here, whereas
                        // the search keeps them.
                        if (dblist[i].PersonType == 2) { continue; }
                    }
                    GameObject go = Instantiate(mActionAssetGo);
                    go.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                    // List items carry ActionEventFace, while search items carry ActionEvent.
                    ActionEventFace ae = go.GetComponent<ActionEventFace>();
                    if (!ae)
                    {
                        ae = go.AddComponent<ActionEventFace>();
                    }
                    ae.NaActionStatus = dblist[i].NaActionId;
                    ae.NvActionStatus = dblist[i].NvActionId;
                    go.transform.SetParent(mContentTrans, false);

                    go.name = dblist[i].NaActionId.ToString();
                    string path = null;
                    // Same picture choice as in the search: a NaActionId or NvActionId file
                    // depending on character type, and null for other types.
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Female)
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
                        AsyncImageLoader.shareInstance().loadImageCached(GameManager.Instance, "file:///" + path, go.GetComponent<Image>(), null);
                }
            });

        }


    }
}
