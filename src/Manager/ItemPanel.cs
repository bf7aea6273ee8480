/*
 * Toolbar that opens other UI panels through mUIRootManager and keeps the scene list, a scroll
 * view with one button per SceneBean and the add-scene button as its last child. CreateScenesItem
 * rebuilds the list from scratch, and CreateNewScene appends one item. UpdateSceneName relabels an
 * item found by its scene id, which is stored as the item's GameObject name. Clicking an item
 * saves the current scene through mUIRootManager, then loads the chosen one with
 * GameManager.LoadSceneData and updates Constant.CURRENT_SCENEID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UniRx;

namespace Manager
{
    /// <summary>
    /// 工具栏
    /// </summary>
    public class ItemPanel : UIPanel
    {
        private Button btn_CreateScene;
        private Button btn_Size;
        private Button btn_Face;
        private Button btn_Action;
        private Button btn_Storyboard;
        private Button btn_Smooth;
        private Button btn_AddScene;
        private Button btn_Sure;
        private Button btn_Filter;
        private Button btn_CustomAction;

        private Slider slider_Smooth;
        private InputField input_SceneName;

        private GameObject mItemSceneGo;//场景图标预制
        private GameObject mSceneGo;//场景命名界面
        //当前内容
        private Transform mPrivateContentTrans;
        public Transform mContentTrans
        {
            get
            {
                // Looked up on first use and cached; Unity's overloaded bool test also treats a
                // destroyed Transform as missing, so it would be looked up again.
                if (!mPrivateContentTrans)
                {
                    mPrivateContentTrans= transform.Find("Scene/Viewport/Content");
                }
                return mPrivateContentTrans;
            }
        }

        //新建场景按钮
        [HideInInspector]
        public Button Btn_AddScene
        {
            get
            {
                // Resolved lazily like mContentTrans because InitViews does not assign it, and
                // OnRecycle and the list builders rely on it to keep this button at the end.
                if (!btn_AddScene)
                {
                    btn_AddScene = transform.Find("Scene/Viewport/Content/Btn_AddScene").GetComponent<Button>();
                }
                return btn_AddScene;
            }
        }

        private SpeedTittleGroup speedTittleGroup;


        protected override void InitListener()
        {
            // btn_CreateScene and Btn_AddScene both open the new-scene panel; the four panel
            // buttons below all pass true for needShowTittle.
            btn_CreateScene.onClick.AddListener(OnAddSceneClick);//新增场景
            btn_Size.onClick.AddListener(() =>
            {
                ShowItemPanel(OtherUIType.Frame,true);

            });//新增镜头
            btn_Face.onClick.AddListener(() =>
            {
                ShowItemPanel(OtherUIType.Face,true);
            });//新增人脸


            btn_Action.onClick.AddListener(() =>
            {

                ShowItemPanel(OtherUIType.Action,true);

            });//新建动作

            btn_CustomAction.onClick.AddListener(() =>
            {
                MonoSingleton<GameManager>.Instance.EnterCustomModel();
            });//自定义动作

            btn_Filter.onClick.AddListener(() =>
            {
                ShowItemPanel(OtherUIType.Filter,true);
            });//滤镜

            btn_Sure.onClick.AddListener(OnSureClick);
            Btn_AddScene.onClick.AddListener(OnAddSceneClick);
            slider_Smooth.onValueChanged.AddListener((value) =>
            {
               
            });
        }

        protected override void InitViews()
        {
            Transform tansform = base.transform.Find("ItemGroup");
            btn_CreateScene = tansform.Find("Btn_CreateScene").GetComponent<Button>();
            btn_Size = tansform.Find("Btn_Size").GetComponent<Button>();
            btn_Face = tansform.Find("Btn_Face").GetComponent<Button>();
            btn_Action = tansform.Find("Btn_Action").GetComponent<Button>();
            btn_CustomAction = tansform.Find("Btn_CustomAction").GetComponent<Button>();
            btn_Filter = tansform.Find("Btn_Filter").GetComponent<Button>();
            slider_Smooth = base.transform.Find("Slider_Smooth").GetComponent<Slider>();
            mSceneGo = transform.Find("Scene/Img_BG_Scene").gameObject;
            btn_Sure = mSceneGo.transform.Find("Btn_Sure").GetComponent<Button>();
            input_SceneName = mSceneGo.transform.Find("InputField_SceneName").GetComponent<InputField>();
            speedTittleGroup = transform.Find("SpeedTittleGroup").GetComponent<SpeedTittleGroup>();
            // The speed title group starts hidden; SetSpeedTittle hands it its content later.
            speedTittleGroup.gameObject.Hide();
        }

        /// <summary>
        /// 显示其他UI界面
        /// </summary>
        /// <param name="type"></param>
        public void ShowItemPanel(OtherUIType type,bool needShowTittle)
        {
            mUIRootManager.ShowOtherItemPanel(type,needShowTittle);
        }


        /// <summary>
        /// 销毁当前场景item
        /// </summary>
        public void OnRecycle()
        {
            // Destroy is deferred to the end of the frame, so the children stay in place while
            // this loop walks them; every child except the add-scene button is removed.
            foreach (Transform obj in mContentTrans)//把其他东西都回收了
            {
                if (obj.gameObject == Btn_AddScene.gameObject)
                {
                    continue;
                }
                Destroy(obj.gameObject);
            }
        }

        /// <summary>
        /// 创建场景列表item
        /// </summary>
        /// <param name="sceneBeanList"></param>
        public void CreateScenesItem(List<SceneBean> sceneBeanList)
        {
            OnRecycle();
            // The prefab is loaded from Resources once and cached in mItemSceneGo, which
            // CreateNewScene shares.
            if (!mItemSceneGo)
            {
                mItemSceneGo = Resources.Load<GameObject>("Prefabs/ItemScene");
            }
            foreach (SceneBean bean in sceneBeanList)
            {
                Debug.Log(bean.sceneId);
                GameObject go = Instantiate(mItemSceneGo);
                // The name holds the scene id so UpdateSceneName can find this item later;
                // SetParent with false keeps the prefab's local layout under the content.
                go.name = bean.sceneId.ToString();
                go.transform.Find("Text").GetComponent<Text>().text = bean.sceneName;
                go.transform.SetParent(mContentTrans, false);

                // Each foreach iteration has its own bean, so every closure loads its own scene.
                // The current scene is saved first, even when the clicked item is already current,
                // in which case nothing else happens; otherwise the id switch and load wait 10 ms.
                go.GetComponent<Button>().onClick.AddListener(() =>
                 {
                     mUIRootManager.SaveScene();

                     if (Constant.CURRENT_SCENEID == bean.sceneId)
                     {
                         return;
                     }
                     Observable.Timer(TimeSpan.FromMilliseconds(10)).Subscribe(_ =>
                     {
                         Constant.CURRENT_SCENEID = bean.sceneId;
                         MonoSingleton<GameManager>.Instance.LoadSceneData(Constant.CURRENT_PROJECTID, bean.sceneId);
                     }).AddTo(this);
                 });
            }
            // New items were appended after the add button, so it is moved back to the end.
            Btn_AddScene.transform.SetAsLastSibling();
        }

        private void OnAddSceneClick()
        {
            mUIRootManager.ShowNewScenePanel();
        }

        /// <summary>
        /// 创建新场景
        /// </summary>
        private void OnSureClick()
        {
            // The callback moves the add button last again; the naming dialog is hidden right
            // after the call, without waiting for the callback.
            mUIRootManager.NewScene(input_SceneName.text, ()=>
            {
                Btn_AddScene.transform.SetAsLastSibling();
            });
            mSceneGo.SetActive(false);
        }

        /// <summary>
        /// 新建场景item
        /// </summary>
        /// <param name="sceneBean"></param>
        public void CreateNewScene(SceneBean sceneBean)
        {
            if (!mItemSceneGo)
            {
                mItemSceneGo = Resources.Load<GameObject>("Prefabs/ItemScene");
            }
            GameObject go = Instantiate(mItemSceneGo);
            go.name = sceneBean.sceneId.ToString();
            go.transform.Find("Text").GetComponent<Text>().text = sceneBean.sceneName;
            go.transform.SetParent(mContentTrans, false);

            // Unlike items built by CreateScenesItem, this handler has no same-scene check or
            // delay: it saves, switches the id and loads at once.
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                mUIRootManager.SaveScene();
                Constant.CURRENT_SCENEID = sceneBean.sceneId;
                MonoSingleton<GameManager>.Instance.LoadSceneData(Constant.CURRENT_PROJECTID, sceneBean.sceneId);
            });

            Btn_AddScene.transform.SetAsLastSibling();
        }
        /// <summary>
        /// 刷新镜头位置
        /// </summary>
        private void OnFocusClick()
        {
            MonoSingleton<GameManager>.Instance.CameraOverAllView();
        }

        /// <summary>
        /// 刷新场景item名字
        /// </summary>
        /// <param name="name"></param>
        public void UpdateSceneName(string name,string sceneName)
        {
            // name must contain '_', and the text between the first and second '_' is taken; e.g.
            // "Scene_12" gives "12", which matches the item named for sceneId 12. With no '_',
            // index [1] throws. Only the first matching item is renamed.
            string splitName = name.Split('_')[1];
            foreach (Transform transform in mContentTrans)
            {
                if (transform.name.Equals(splitName))
                {
                    Text text = transform.Find("Text").GetComponent<Text>();
                    text.text = sceneName;
                    break;
                }
            }
        }
        /// <summary>
        /// 设置绿幕标题
        /// </summary>
        /// <param name="tittle"></param>
        public void SetSpeedTittle(string tittle)
        {
            // Forwards the text to the SpeedTittleGroup that InitViews hid.
            speedTittleGroup.ShowContent(tittle);
        }
    }
}
