/*
 * Right-side panel that holds item sub-panels keyed by OtherUIType and shows one of them at a
 * time, tracked in showGo. InitViews finds each sub-panel under this transform, registers it and
 * shows the model panel first. Other code switches panels through ShowItemPanel and HideItemPanel.
 * It also passes an IK solver to the custom-action panel and a sample scene to the model panel
 * through the same dictionary. The buttons return to the three-dimensional view and leave custom
 * model mode.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using MVCS;
using EnumController;
using System;
namespace Manager
{
    public class RightPanel : UIPanel
    {
        private bool isSync = true;
        private Button btn_ShowMax;
        private Button btn_Return;
        private Button btn_Storyboard;
        private UIDescription mSyncDescription;

        private Sprite[] syncSpriteArray;




        private GameObject showGo;

        /// <summary>
        /// Each key is added once in InitViews. Dictionary.Add throws on a duplicate key, so
        /// InitViews can run only once per instance.
        /// </summary>
        private Dictionary<OtherUIType, BaseOtherItemPanel> mItemDict = new Dictionary<OtherUIType, BaseOtherItemPanel>();
        private List<Transform> ViewTrees = new List<Transform>();

        private GameObject resourceGo;

        private GameObject mAssetCategoryGo;
        private Transform mAssCateporyParent;
        private Transform mAssParent;



        private GameObject mImgCameraSpeed;

        private GameObject mMaterialBackground;
        private TreeViewControl m_OutSideViewTree;
        private TreeViewControl m_InsideViewTree;
        private Transform m_TrafficeViewTree;
        private float scale;
        public static bool isShowMax;

        private Button m_ImgCustomAction;

        protected override void InitListener()
        {
            // The return button is optional; its listener is added only when the button exists.
            if (btn_Return)
            {
                btn_Return.onClick.AddListener(() =>
                {
                    mUIRootManager.loadThreeDimension();
                });
            }

            m_ImgCustomAction.onClick.AddListener(() => {
                GameManager.Instance.ExitCustomModel();
            });
        }

        protected override void InitViews()
        {
            m_ImgCustomAction = transform.Find("Img_CustomAction").GetComponent<Button>();

            ModelItemPanel modelPanel = transform.Find("ModelItem").GetComponent<ModelItemPanel>();
            btn_Storyboard = transform.parent.Find("ProjectPanel/Btn_EditorStroyboard").GetComponent<Button>();

            FaceItemPanel facePanel = transform.Find("FaceItem").GetComponent<FaceItemPanel>();
            ActionItemPanel actionPanel = transform.Find("ActionItem").GetComponent<ActionItemPanel>();
            CustomActionItemPanel customActionItemPanel = transform.Find("CustomActionItem").GetComponent<CustomActionItemPanel>();
            
            // The UIRoot scale is read from its x axis only.
            scale = GameObject.Find("UIRoot").GetComponent<RectTransform>().localScale.x;

            
            mItemDict.Add(OtherUIType.Model, modelPanel);
            mItemDict.Add(OtherUIType.CustomAction, customActionItemPanel);
            mItemDict.Add(OtherUIType.Face, facePanel);
            mItemDict.Add(OtherUIType.Action, actionPanel);
            mItemDict.Add(OtherUIType.Frame, transform.Find("FrameItem").GetComponent<FrameItemPanel>());
            mItemDict.Add(OtherUIType.Filter, transform.Find("FilterItem").GetComponent<FilterItemPanel>());

            // The model panel starts visible, so the first ShowItemPanel call hides it.
            showGo = modelPanel.gameObject;
            showGo.SetActive(true);

            mMaterialBackground = transform.Find("MaterialBackground").gameObject;
        }

        public void ShowItemPanel(OtherUIType uiType)
        {
            // The previous panel is hidden first. With an unknown key, nothing new is shown and
            // showGo still points at the hidden panel.
            if (showGo)
            {
                showGo.Hide();
            }
            if (mItemDict.ContainsKey(uiType))
            {
                showGo = mItemDict[uiType].gameObject;
                showGo.Show();
            }
            else
            {
                Debug.LogFormat("字典itemDict中不包含键:{0}", uiType);
            }
        }

        /// <summary>
        /// The bool is ignored; this behaves the same as the one-argument overload.
        /// </summary>
        public void ShowItemPanel(OtherUIType uiType, bool needShowTittlePanel)
        {
            ShowItemPanel(uiType);
        }

        public void HideItemPanel(OtherUIType uiType)
        {
            // showGo is not changed here, so a later ShowItemPanel may hide an object that is
            // already hidden, which has no effect.
            if (mItemDict.ContainsKey(uiType))
            {
                GameObject hideGameObject = mItemDict[uiType].gameObject;
                hideGameObject.SetActive(false);
            }
            else
            {
                Debug.LogFormat("字典itemDict中不包含键:{0}", uiType);
            }
        }

        public void returnButtonStatus(bool status)
        {
            // Without a return button, the call does nothing.
            if (!btn_Return)
            {
                return;
            }
            btn_Return.gameObject.SetActive(status);
        }

        private void LoadSyncSpriteAsset()
        {
            Sprite dontSpriteAsset = Resources.Load<Sprite>("Texture/DontSync");
            Sprite syncSpriteAsset = Resources.Load<Sprite>("Texture/Sync");
            // Index 0 holds the DontSync sprite and index 1 holds the Sync sprite.
            syncSpriteArray = new Sprite[2];
            syncSpriteArray[0] = dontSpriteAsset;
            syncSpriteArray[1] = syncSpriteAsset;
        }

        private void ShowMaxWindow()
        {
           
        }

        public void SetCameraSpeed(int value)
        {
            // The label is shown and given the value; for example, 5 shows "5".
            mImgCameraSpeed.Show();
            Text speedText = mImgCameraSpeed.transform.Find("Txt_Speed").GetComponent<Text>();
            speedText.text = value.ToString();
        }

        public void HideCamerSpeedTittle(bool isShow)
        {
            // true shows the speed label and false hides it.
            if(isShow)
            {
                mImgCameraSpeed.Show();
            }
            else
            {
                mImgCameraSpeed.Hide();
            }
        }


        public void SetIKSolver(IKSolverFullBodyControl ikSolver)
        {
            (mItemDict[OtherUIType.CustomAction] as CustomActionItemPanel).SetIKSolver(ikSolver);
        }

        public void LoadSampleSceneData(string sceneName, string sceneData)
        {
            (mItemDict[OtherUIType.Model] as ModelItemPanel).OnLoadPrefabScene(sceneName, sceneData);
        }
    }
}
