/*
 * Function panel that, at Start, finds the UIRoot manager, its parent TwoDUIControl and its
 * buttons under ItemGroup, then wires their clicks. The size, face, action and filter buttons open
 * item panels through the UIRoot manager, the custom-action button enters custom mode through
 * GameManager, and the add-scene button opens the new-scene panel. Scene entries are made from a
 * prefab under Scene/Viewport/Content, with the add button kept at the end of the list. Clicking
 * an entry saves the current scene and then loads the chosen one.
 */
using Manager;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS
{
    /// <summary>
    /// 功能面板
    /// </summary>
    public class FuncPanel : MonoBehaviour
    {
        private UIRootManager mUIRoot;

        /// <summary>
        /// 父类UI
        /// </summary>
        private TwoDUIControl uiParent;

        /// <summary>
        /// 背景
        /// </summary>
        private Button  btn_Background;
        /// <summary>
        /// 大小
        /// </summary>
         private Button btn_Size;

        /// <summary>
        /// 遮罩
        /// </summary>
        private Button btn_Filter;

        /// <summary>
        /// 表情
        /// </summary>
        private Button btn_Face;

        /// <summary>
        /// 动作
        /// </summary>
        private Button btn_Action;

        /// <summary>
        /// 自定义动作
        /// </summary>
        private Button btn_CustomAction;

        /// <summary>
        /// 场景添加按纽
        /// </summary>
        private Button btn_AddScene;

        /// <summary>
        /// 场景容器
        /// </summary>
        private Transform mPrivateContentTrans;
        //场景图标内容条目
        private GameObject mItemSceneGo = null;

        public Button Btn_AddScene
        {
            get
            {
                // Looked up on first use and cached. The path is fixed, so a renamed or missing
                // node makes GetComponent fail here.
                if (!btn_AddScene)
                {
                    btn_AddScene = transform.Find("Scene/Viewport/Content/Btn_AddScene").GetComponent<Button>();
                }
                return btn_AddScene;
            }
        }

        public Transform mContentTrans
        {
            get
            {
                // Resolved lazily and cached in the same way as the add-scene button.
                if (!mPrivateContentTrans)
                {
                    mPrivateContentTrans = transform.Find("Scene/Viewport/Content");
                }
                return mPrivateContentTrans;
            }
        }

        private void Start()
        {
            // Found by name across the scene; if there is no object named UIRoot, Find returns
            // null and this line throws.
            mUIRoot = GameObject.Find("UIRoot").GetComponent<UIRootManager>();
            uiParent = transform.parent.GetComponent<TwoDUIControl>();
            Transform itemGroup = transform.Find("ItemGroup");
            btn_Background = itemGroup.Find("Btn_Background").GetComponent<Button>();
            btn_Size = itemGroup.Find("Btn_Size").GetComponent<Button>();
            btn_Filter= itemGroup.Find("Btn_Filter").GetComponent<Button>();
            btn_Face = itemGroup.Find("Btn_Face").GetComponent<Button>();
            btn_Action = itemGroup.Find("Btn_Action").GetComponent<Button>();
            btn_CustomAction = itemGroup.Find("Btn_CustomAction").GetComponent<Button>();
            initListener();
        }
        private void initListener()
        {
            // Goes through the property, because Start never assigns btn_AddScene directly.
            Btn_AddScene.onClick.AddListener(() =>
            {
                mUIRoot.ShowNewSceneInitPanel();
            });
            btn_Size.onClick.AddListener(() =>
            {
                ShowItemPanel(OtherUIType.Frame, true);               
            });

            btn_Face.onClick.AddListener(() => {
                ShowItemPanel(OtherUIType.Face, true);
            });
            btn_Action.onClick.AddListener(() =>
            {
                ShowItemPanel(OtherUIType.Action, true);
            });
            btn_CustomAction.onClick.AddListener(() => {
                GameManager.Instance.EnterCustomModel();
            });
            btn_Filter.onClick.AddListener(()=> {
                ShowItemPanel(OtherUIType.Filter, true);
            });
            
        }

        /// <summary>
        /// 生成场景列表
        /// </summary>
        /// <param name="sceneBeanList"></param>
        public void generateItems(List<SceneBean> sceneBeanList)
        {
            // Clears the old entries first, so regenerating the list does not duplicate scenes.
            OnRecycle();
            if (!mItemSceneGo)
            {
                // The prefab is loaded once and reused by later calls here and in CreateNewScene.
                mItemSceneGo = Resources.Load<GameObject>("Prefabs/ItemScene");
            }
            foreach (SceneBean bean in sceneBeanList)
            {
                GameObject item = Instantiate<GameObject>(mItemSceneGo);
                // Each entry is named after its scene id, so an entry can be matched back to its
                // scene.
                item.name = bean.sceneId.ToString();
                item.transform.Find("Text").GetComponent<Text>().text = bean.sceneName;
                // Passing false keeps the prefab's local layout values instead of keeping its
                // world position under the new parent.
                item.transform.SetParent(mContentTrans, false);
                // The lambda captures the foreach variable, which C# scopes to each pass, so every
                // button keeps its own bean.
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // Saving comes before the same-scene check, so clicking the scene that is
                    // already open still saves it.
                    mUIRoot.SaveScene(); //先保存当前场景数据                
                    if (Constant.CURRENT_SCENEID == bean.sceneId)
                    {
                        return ;
                    }
                    // The switch is delayed by 10 milliseconds after the save. AddTo(this)
                    // disposes the timer if the panel is destroyed before it fires.
                    Observable.Timer(TimeSpan.FromMilliseconds(10)).Subscribe(_ => 
                    {
                        Constant.CURRENT_SCENEID = bean.sceneId;
                        GameManager.Instance.LoadSceneData(Constant.CURRENT_PROJECTID, bean.sceneId);
                    }).AddTo(this);                    
                });
            }
            // Moves the add button after the new entries so it stays last.
            Btn_AddScene.transform.SetAsLastSibling();
        }

        public void OnRecycle()
        {

            // Destroy takes effect at the end of the frame, so removing children while looping
            // over the transform does not break the loop; the add button is skipped so it
            // survives.
            foreach (Transform child in mContentTrans)
            {
                if (child.gameObject == Btn_AddScene.gameObject)
                {
                    continue;
                }
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Appends one entry without clearing the list. Its click handler loads at once, with no
        /// same-scene check and no delay, unlike the entries made by generateItems.
        /// </summary>
        public void CreateNewScene(SceneBean sceneBean)
        {
            if (!mItemSceneGo)
            {
                mItemSceneGo = Resources.Load<GameObject>("Prefabs/ItemScene");
            }
            GameObject item = Instantiate<GameObject>(mItemSceneGo);
            item.name = sceneBean.sceneId.ToString();
            item.transform.Find("Text").GetComponent<Text>().text = sceneBean.sceneName;
            item.transform.SetParent(mContentTrans, false);
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                mUIRoot.SaveScene();
                Constant.CURRENT_SCENEID = sceneBean.sceneId;
                GameManager.Instance.LoadSceneData(Constant.CURRENT_PROJECTID,sceneBean.sceneId);
            });
            Btn_AddScene.transform.SetAsLastSibling();
        }

        public void ShowItemPanel(OtherUIType type,bool needShowTittle)
        {
            mUIRoot.ShowOtherItemPanel(type, needShowTittle);
        }
    }
}
