/*
 * Rebuilds the storyboard grid. LoadData, which also runs on every enable, and LoadSceneData first
 * destroy the children of the view's storyGridPanel and of ItemInitPartent. They then ask the
 * controller's mode for picture records and create one StoryAltasItem per record, skipping
 * SceneSave and Delete statuses. Each item gets its text, dispatch overlay and screenshot and is
 * placed by weight. UpdateNum renumbers the grid labels.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;

public class RefreshStoryboard : MonoSingleton<RefreshStoryboard>
{
    private Transform mPrivateParentTrans;
    private Transform mInitPartent;
    private ControllerManager controller;

    /// <summary>
    /// Found by path on first use and cached; looked up again if the cached transform has been
    /// destroyed, because a destroyed Unity object tests as false.
    /// </summary>
    private Transform mParentTrans
    {
        get
        {
            if (!mPrivateParentTrans)
            {
                mPrivateParentTrans = transform.Find("StoryPanel/Panel/Panel/GridPanel");
            }

            return mPrivateParentTrans;
        }
    }

    private Transform ItemInitPartent
    {
        get
        {
            if (!mInitPartent)
            {
                mInitPartent = transform.Find("EdiotrPanelBG/StoryEditor/ItemInitPartent");
            }

            return mInitPartent;
        }
    }

    void Awake()
    {
        controller = ControllerManager.Instance;
    }

    void OnEnable()
    {
        LoadData();
    }

    void OnDisable()
    {
        
    }

    /// <summary>
    /// 加载数据主函数
    /// </summary>
    public void LoadData()
    {
        // Clearing first keeps old items from sitting beside the new ones; Destroy is deferred to
        // the end of the frame, so the old children still count until then.
        DeleteData();
        ReadData();
    }



    /// <summary>
    /// 加载分镜头场景数据主函数
    /// </summary>
    public void LoadSceneData(long projectId, int sceneId)
    {
        DeleteData();
        ReadSceneData(projectId, sceneId);
    }

    internal void ReadData()
    {
        Debug.Log("读取故事板数据");
        // Results arrive through a callback, so items are created whenever mode invokes it, not
        // necessarily before ReadData returns.
        controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID,
            (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if ((dblist[i].status == (int)EnumController.StoryStatus.SceneSave) 
                    || (dblist[i].status == (int)EnumController.StoryStatus.Delete))
                    {
                        continue;
                    }
                    InstantiateStoryItem(dblist[i]);
                }
            });
    }

  void ReadSceneData(long projectId, int sceneId)
    {
        Debug.Log("故事版场景数据");
        controller.mode.LoadSceneData(projectId,sceneId,
            (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }
                    InstantiateStoryItem(dblist[i]);
                }
            });
    }

    //数据清零
    internal void DeleteData()
    {
        foreach (Transform t in controller.view.storyGridPanel)
        {
            Destroy(t.gameObject);
        }
        foreach (Transform t in ItemInitPartent)
        {
            Destroy(t.gameObject);

        }
    }

    

    void InstantiateStoryItem(DB_SigPictrureBean bean)
    {
        GameObject storyAltasItemPrefab = Resources.Load<GameObject>("_sw/StoryAltasItem");
        GameObject storyAltasItemObj = Instantiate(storyAltasItemPrefab);
        storyAltasItemObj.transform.SetParent(controller.view.storyGridPanel,false);
        SetStoryItemMsg(storyAltasItemObj,bean);
    }

    void SetStoryItemMsg(GameObject obj,DB_SigPictrureBean bean)
    {
        if (bean!=null)
        {
            controller.controllerCommon.GetTransForm(obj.transform, "Content").GetComponent<InputField>().text = bean.movement;
            controller.controllerCommon.GetTransForm(obj.transform, "Dialogue").GetComponent<InputField>().text = bean.dialogue;
            controller.controllerCommon.GetTransForm(obj.transform, "Time").GetComponent<InputField>().text = bean.time;
        }

        // 加载分镜头魔法值和调度
        if (controller.controllerCommon.GetTransformByTag(obj.transform,"SpriteObj"))
        {
            controller.controllerCommon.LoadStoryAltasData(bean.dispatch, controller.controllerCommon.GetTransformByTag(obj.transform, "SpriteObj"));
        }


        controller.controllerCommon.GetTransformByTag(obj.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248 ,140));
        // Places the item by its weight; Unity clamps an index past the end, so the first item
        // created with weight 3 stays at index 0 until more items arrive.
        obj.transform.SetSiblingIndex(bean.weight);

        //序号
        controller.controllerCommon.GetTransForm(obj.transform, "MirrorText").GetComponent<Text>().text = (bean.weight+1).ToString();

        obj.name = bean.id.ToString();
    }

    
    /// <summary>
    /// 更新序列
    /// </summary>
    /// <param name="itemTrans"></param>
    public void UpdateNum(Transform itemTrans)
    {
        // Relabels every child of mParentTrans from the sibling index of itemTrans to the end with
        // its index plus one; e.g. starting at index 2 among 5 children sets children 2, 3 and 4
        // to 3, 4 and 5, and earlier children keep their labels.
        for (int a = itemTrans.GetSiblingIndex(); a < mParentTrans.childCount; a++)
        {
            Text txt = mParentTrans.GetChild(a).Find("MirrorNumber/MirrorText").GetComponent<Text>();
            txt.text = (a + 1).ToString();
        }
    }

    public void UpdateNum()
    {
        // With no children there is nothing to renumber; otherwise starting from the first child
        // relabels every child.
        if (mParentTrans.childCount > 0)
        {
            UpdateNum(mParentTrans.GetChild(0));
        }
    }
}
