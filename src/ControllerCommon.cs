/*
 * Shared helper behind the storyboard, the snapshot list, per-snapshot filter settings, 2D/3D
 * camera switching, IK custom-pose mode and the session and VIP checks, reaching everything
 * through the ControllerManager singleton it captures when constructed. Snapshot records
 * (DB_SigPictrureBean) come from controller.mode and become quick-picture items or storyboard
 * cells, and weights, status and filter JSON are written back through the same model. Filter state
 * per snapshot id is cached in dataItemPairs and mirrored into each bean's fiterParameter JSON, so
 * an id must be seeded through SaveFilterParameter before the other filter methods can act on it.
 * Storyboard marks are written to JSON by SaveStoryAltasData and rebuilt by LoadStoryAltasData,
 * which pairs two copies of each mark in element.EleEdiotrMark.
 */
using DG.Tweening;
using MVCS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain C# class, not a MonoBehaviour, so its IEnumerator members do nothing until something
/// starts them as coroutines, and delays go through ToolsCommon.DelayedTime instead of Unity's own
/// scheduling.
/// </summary>
public class ControllerCommon
{
    /// <summary>
    /// Filter state cached per snapshot id. Entries are added only by FilterParameter and by
    /// SaveFilterParameter's load path. ModifyToSQL, GetFilterParameter,
    /// ChangeNowItemGetFilterParameter and CopyFilterParameter do nothing for an id that is not a
    /// key, so every id has to pass through SaveFilterParameter first. Entries are added with
    /// Dictionary.Add, which throws on an id that is already present.
    /// </summary>
    public Dictionary<long, FilterParamterInfo.Root> dataItemPairs = new Dictionary<long, FilterParamterInfo.Root>();

    /// <summary>
    /// 相机视角位置
    /// </summary>
    private Vector3 cameraPosition;

    /// <summary>
    /// 相机方向角度
    /// </summary>
    private Quaternion cameraQuaternion;

    /// <summary>
    /// 所在控制器
    /// </summary>
    private ControllerManager controller;

    /// <summary>
    /// Scratch slot reused by the generic NodityActiveStatus. It holds the last cast result and is
    /// null whenever the argument was not a GameObject.
    /// </summary>
    private GameObject itemObject;

    /// <summary>
    /// Captures the ControllerManager singleton once. Every other member reaches views, the model
    /// and sibling helpers through this reference, so the singleton must be available before this
    /// object is constructed.
    /// </summary>
    public ControllerCommon()
    {
        this.controller = Singleton<ControllerManager>.Instance;
    }

    /// <summary>
    /// 界面显示
    /// </summary>
    /// <param name="itemGO"></param>
    public void Show(GameObject itemGO)
    {
        // Unity's bool conversion treats both null and destroyed objects as false, so either is
        // ignored. SetActive is only called when the object is currently inactive.
        if (itemGO && !itemGO.activeSelf)
        {
            itemGO.SetActive(true);
        }
    }

    /// <summary>
    /// 界面隐藏
    /// </summary>
    /// <param name="itemGO"></param>
    public void Hide(GameObject itemGO)
    {
        // The explicit null test and Unity's bool test both reject a missing object. Only an
        // object that is active right now is switched off.
        if (null != itemGO && itemGO && itemGO.activeSelf)
        {
            itemGO.SetActive(false);
        }
    }

    /// <summary>
    /// 显示隐藏
    /// </summary>
    /// <param name="itemGO"></param>
    /// <param name="isShow"></param>
    public void NodityActiveStatus(GameObject itemGO, bool isShow)
    {
        // Same null and destroyed guard as Show. SetActive is only called when the requested state
        // differs from activeSelf, so a repeated request changes nothing.
        if (itemGO && itemGO.activeSelf != isShow)
        {
            itemGO.SetActive(isShow);
        }
    }

    /// <summary>
    /// 显示隐藏
    /// </summary>
    /// <param name="item"></param>
    /// <param name="isShow"></param>
    /// <typeparam name="T"></typeparam>
    public void NodityActiveStatus<T>(T item, bool isShow)
    {
        // The as cast returns null for any T that is not a GameObject, components included.
        // Passing a Transform or a Button therefore leaves the scene untouched instead of toggling
        // its object.
        itemObject = item as GameObject;

        if (itemObject && itemObject.activeSelf != isShow)
        {
            itemObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 获取一个静态场景的物体
    /// </summary>
    public Transform GetTransformByTag(Transform trans, string Tag)
    {
        // Passing true includes inactive descendants and the root itself. The loop never breaks,
        // so when several transforms carry the tag, the last one in depth-first order wins.
        // Returns null when nothing matches.
        Transform[] ts = trans.GetComponentsInChildren<Transform>(true);
        Transform tran = null;
        foreach (Transform t in ts)
        {
            if (t.tag == Tag)
            {
                tran = t;
            }
        }

        return tran;
    }

    /// <summary>
    /// 获取一个静态场景的物体
    /// </summary>
    public Transform GetTransForm(Transform trans, string name)
    {
        // Inactive descendants are searched as well. A name match is accepted only if it carries a
        // Text, InputField or Image, tested in that order. The first qualifying match in hierarchy
        // order is returned, so a same-named plain container is skipped. Returns null when nothing
        // qualifies, and callers that chain GetComponent onto the result depend on the named
        // widget existing.
        Transform[] ts = trans.GetComponentsInChildren<Transform>(true);
        Transform tran = null;
        foreach (Transform t in ts)
        {
            if (t.name == name)
            {
                if (t.GetComponent<Text>() != null)
                {
                    tran = t;
                    break;
                }
                else if (t.GetComponent<InputField>() != null)
                {
                    tran = t;
                    break;
                }
                else if (t.GetComponent<Image>() != null)
                {
                    tran = t;
                    break;
                }
            }
        }

        return tran;
    }

    /// <summary>
    /// 获取子类中的指定名字的gameObject
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetChildText(Transform transform, string name)
    {
        // Unlike the two lookups above, includeInactive is not passed, so names under inactive
        // objects are never found. Text wins over InputField on the same object. A name match with
        // neither component keeps the search going, and null comes back when nothing is found.
        Transform[] ts = transform.GetComponentsInChildren<Transform>();
        string Text = null;
        foreach (Transform t in ts)
        {
            if (t.name == name)
            {
                if (t.GetComponent<Text>() != null)
                {
                    Text = t.GetComponent<Text>().text;
                    break;
                }
                else if (t.GetComponent<InputField>() != null)
                {
                    Text = t.GetComponent<InputField>().text;
                    break;
                }
            }
        }

        return Text;
    }

    /// <summary>
    /// Destroys every child of the view's recycle content through GameDestroy. CreateItemScene
    /// relies on this to empty the list before rebuilding it, and the snapshot-reload paths call it
    /// before LoadSnapshotPic refills the list.
    /// </summary>
    public void OnRecycle()
    {
        foreach (RectTransform Recycle in controller.view.mRecyleContentTrans)
            controller.GameDestroy(Recycle.gameObject);
    }

    /// <summary>
    /// 拿到当前场景所有的图片
    /// </summary>
    /// <param name="sceneBeanList"></param>
    public void CreateItemScene(List<SceneBean> sceneBeanList)
    {
        // Removing the old items first means repeated calls replace the list instead of stacking
        // duplicate scene items.
        OnRecycle();
        controller.view.sceneItemList.generateSceneList(sceneBeanList);
    }

    /// <summary>
    /// 创建项目树视图
    /// </summary>
    /// <param name="projectBeanList"></param>
    public void CreateProjectTreeview(List<ProjectBean> projectBeanList)
    {
        // 清除树视图
        controller.view.sceneTreePanel.ClearTreeView();

        // Only the first project's scenes are listed, so an empty projectBeanList throws here. The
        // tree is built from the whole list afterwards, and CURRENT_PROJECTID is set to the first
        // project's id last, once the UI is already filled.
        CreateItemScene(projectBeanList[0].sceneBeanList);

        controller.view.sceneTreePanel.OnCreateTreeView(projectBeanList);

        Constant.CURRENT_PROJECTID = projectBeanList[0].projectId;
    }

    /// <summary>
    /// 拿到所有场景数据
    /// </summary>
    /// <param name="projectBean"></param>
    public void GetSceneList(ProjectBean projectBean)
    {
    }

    /// <summary>
    /// 重建人物小图片
    /// </summary>
    /// <param name="itemGo"></param>
    /// <param name="bean"></param>
    public void OnReductionQuickPic(GameObject itemGo, DB_SigPictrureBean bean)
    {
        // isStoryBoardPanel picks the target. When it is false, the snapshot is rebuilt in the
        // project panel with an empty completion callback. When it is true, a storyboard cell is
        // rebuilt through OnReductionStoryQicPic.
        if (!PublicAttribute.isStoryBoardPanel)
        {
            controller.view.projectPanel.ReductionQuickPic(itemGo, bean,
            () => { });
        }
        else if (PublicAttribute.isStoryBoardPanel)
        {
            // 判断是摄影面板还是故事板
            OnReductionStoryQicPic(itemGo, bean);
        }
    }

    /// <summary>
    /// 重建故事面板小图片 已经截取过图片之后的分镜资料
    /// </summary>
    /// <param name="itemGo"></param>
    /// <param name="bean"></param>
    public void OnReductionStoryQicPic(GameObject itemGo, DB_SigPictrureBean bean)
    {
        // Builds a storyboard cell for a snapshot that already has a captured image.
        // storyBoardType selects the atlas grid or the shooting list. Either way the cell gets the
        // text fields, any replayed marks and a 138×77 thumbnail. The model is then asked for the
        // project's beans so this bean can be saved with a weight past the current maximum.
        // CommonInitStoryData is called as soon as GetPictrureBean returns, whether or not its
        // callback has run yet.
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Altas)
        {
            GameObject StoryAltasItem0 = (GameObject) Resources.Load("_sw/StoryAltasItem");
            GameObject storyBoardItem = controller.NewInstantiate(StoryAltasItem0);

            // worldPositionStays false keeps the prefab's local layout values instead of
            // converting its world position into the grid's space.
            storyBoardItem.transform.SetParent(controller.view.storyGridPanel, false);

            // The IsVip badge nested under MirrorNumber is hidden on rebuilt cells. This path must
            // exist in the prefab, or reading .gameObject from the null Find result throws.
            storyBoardItem.transform
                  .Find("MirrorNumber/GameObject/IsVip").gameObject
                  .Hide();
            // GetTransForm only accepts nodes that carry a Text, InputField or Image. These three
            // fields must be InputFields, filled from the bean's movement, dialogue and time
            // strings.
            GetTransForm(storyBoardItem.transform, "Content").GetComponent<InputField>().text = bean.movement;
            GetTransForm(storyBoardItem.transform, "Dialogue").GetComponent<InputField>().text = bean.dialogue;
            GetTransForm(storyBoardItem.transform, "Time").GetComponent<InputField>().text = bean.time;

            // If the cell has a SpriteObj-tagged image, bean.dispatch holds the JSON written by
            // SaveStoryAltasData and is replayed onto that image to restore its marks.
            if (GetTransformByTag(storyBoardItem.transform, "SpriteObj"))
                LoadStoryAltasData(bean.dispatch,
                GetTransformByTag(storyBoardItem.transform, "SpriteObj"));

            // A filtered image takes precedence over the raw shot. filter_path_3d is used when it
            // is non-empty, otherwise shot_path_3d, and both are loaded at 138×77 through the same
            // IO loader.
            if (!string.IsNullOrEmpty(bean.filter_path_3d))
            {
                GetTransformByTag(storyBoardItem.transform, "SpriteObj")
                    .GetComponent<Image>().sprite =
                    ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO
                    (bean.filter_path_3d, 138, 77));
            }
            else
            {
                GetTransformByTag(storyBoardItem.transform, "SpriteObj")
                    .GetComponent<Image>().sprite =
                    ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO
                    (bean.shot_path_3d, 138, 77));
            }

            // 保证层级关系的正确
            storyBoardItem.transform.SetSiblingIndex(bean.weight);
            // The cell is named with the bean id so the mirror-number refresh below can recover
            // the id with long.Parse. The refresh walks every child of the grid this way.
            storyBoardItem.name = bean.id.ToString();

            // 查询当前场景中权重最大的值
            int MaxWeight = -1;
            // The callback scans every bean of the current project and skips those with Delete or
            // DefaultStatus. Example: counted weights 0, 3 and 2 give MaxWeight 3, so this bean is
            // stored with status Save and weight 4. When nothing is counted, MaxWeight stays -1
            // and the weight stored is 0.
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID,
            (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int) EnumController.StoryStatus.Delete ||
                        dblist[i].status == (int) EnumController.StoryStatus.DefaultStatus)
                        continue;

                    // 寻找到权重最大的值
                    if (dblist[i].weight > MaxWeight)
                    {
                        MaxWeight = dblist[i].weight;
                    }
                }

                // 添加权重操作
                if (MaxWeight != -1)
                {
                    // StoryStatus.Save marks the frame as active on the board. Its meaning comes from the
                    // model's status values.
                    controller.mode.
                        UpdateSigPicutureStatusAndWeight(bean.id, (int)EnumController.StoryStatus.Save, MaxWeight + 1);
                }
                else
                {
                    controller.mode.
                        UpdateSigPicutureStatusAndWeight(bean.id, (int)EnumController.StoryStatus.Save, 0);
                }

                if (!dataItemPairs.ContainsKey(bean.id))
                {
                    Debug.Log("tag");
                }

                // Called with no button name and IsChange false. It seeds default filter data for
                // a bean that has none, loads an uncached id from its stored JSON, or
                // re-serializes an existing entry without copying any panel values into it.
                SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, bean.id, null, false);

                // After the earlier SetSiblingIndex(bean.weight), the cell is moved to the end
                // once the model has given it the highest weight.
                storyBoardItem.transform.SetAsLastSibling();

                // A custom mirrorText wins. Otherwise the label shows weight + 1, using the
                // bean.weight passed in rather than the weight just written. Example: weight 2
                // shows 3.
                if (!string.IsNullOrEmpty(bean.mirrorText))
                {
                    GetTransForm(storyBoardItem.transform, "MirrorText").GetComponent<InputField>().text = bean.mirrorText;
                }
                else
                {
                    GetTransForm(storyBoardItem.transform, "MirrorText").GetComponent<InputField>().text = (bean.weight + 1).ToString();
                }

                // 刷新镜号
                foreach (Transform trans in controller.view.storyGridPanel)
                {
                    long id = long.Parse(trans.name);

                    DB_SigPictrureBean newBean = controller.mode.SelectSigPictureFromID(id);
                    if (!string.IsNullOrEmpty(newBean.mirrorText))
                    {
                        trans.GetChild(0).GetComponent<EleStroyItemDrag>().SetNum(newBean.mirrorText);
                    }
                    else
                    {
                        trans.GetChild(0).GetComponent<EleStroyItemDrag>().SetNum((newBean.weight + 1).ToString());
                    }
                }
            });
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            // mShootType picks one of three prefab variants. Any other value leaves
            // StoryShotItemObj null when it reaches NewInstantiate.
            GameObject StoryShotItemObj = null;

            if (PublicAttribute.mShootType == EnumController.mShootType.Sixteen)
            {
                StoryShotItemObj = (GameObject)Resources.Load("_sw/StoryShotItem/StoryShotItem");
            }
            else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
            {
                StoryShotItemObj = (GameObject)Resources.Load("_sw/StoryShotItem/StoryShotItemSec");
            }
            else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
            {
                StoryShotItemObj = (GameObject)Resources.Load("_sw/StoryShotItem/StoryShotItemThd");
            }

            GameObject storyBoardItem = controller.NewInstantiate(StoryShotItemObj);
            storyBoardItem.transform.SetParent(controller.view.mStoryShootContent, false);
            // In the shooting prefab the IsVip object sits directly under the root, not under
            // MirrorNumber as in the atlas prefab.
            storyBoardItem.transform.Find("IsVip").transform.gameObject.Hide();

            // Same mark replay as the atlas branch, but on the image tagged ShootSpriteObj.
            if (GetTransformByTag(storyBoardItem.transform, "ShootSpriteObj"))
                LoadStoryAltasData(bean.dispatch,
                GetTransformByTag(storyBoardItem.transform, "ShootSpriteObj"));

            // Same image preference as the atlas branch: the filtered path when present, otherwise
            // the raw shot, at 138×77.
            if (!string.IsNullOrEmpty(bean.filter_path_3d))
            {
                GetTransformByTag(storyBoardItem.transform, "ShootSpriteObj")
                    .GetComponent<Image>().sprite =
                    ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO
                    (bean.filter_path_3d, 138, 77));
            }
            else
            {
                GetTransformByTag(storyBoardItem.transform, "ShootSpriteObj")
                    .GetComponent<Image>().sprite =
                    ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO
                    (bean.shot_path_3d, 138, 77));
            }

            // 保证层级关系的正确
            storyBoardItem.transform.SetSiblingIndex(bean.weight);
            storyBoardItem.name = bean.id.ToString();

            // 查询当前场景中权重最大的值
            int MaxWeight = -1;
            // Same weight rule as the atlas branch: the largest weight among beans not marked
            // Delete or DefaultStatus, plus one, or 0 when none are counted.
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID,
            (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int) EnumController.StoryStatus.Delete ||
                        dblist[i].status == (int) EnumController.StoryStatus.DefaultStatus)
                        continue;

                    // 寻找到权重最大的值
                    if (dblist[i].weight > MaxWeight)
                    {
                        MaxWeight = dblist[i].weight;
                    }
                }

                // 添加权重的操作
                if (MaxWeight != -1)
                {
                    controller.mode.
                        UpdateSigPicutureStatusAndWeight(bean.id, (int)EnumController.StoryStatus.Save, MaxWeight + 1);
                }
                else
                {
                    controller.mode.
                        UpdateSigPicutureStatusAndWeight(bean.id, (int)EnumController.StoryStatus.Save, 0);
                }

                if (!dataItemPairs.ContainsKey(bean.id))
                {
                    Debug.Log("tag");
                }

                SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, bean.id, null, false);

                storyBoardItem.transform.SetAsLastSibling();

                // Shooting cells show their number in a MirrorNumber InputField instead of the
                // atlas cell's MirrorText field, with the same mirrorText-or-weight + 1 rule.
                if (!string.IsNullOrEmpty(bean.mirrorText))
                {
                    GetTransForm(storyBoardItem.transform, "MirrorNumber").GetComponent<InputField>()
                              .text = bean.mirrorText;
                }
                else
                {
                    GetTransForm(storyBoardItem.transform, "MirrorNumber").GetComponent<InputField>()
                              .text = (bean.weight + 1).ToString();
                }

                // 刷新镜号
                foreach (Transform trans in controller.view.mStoryShootContent)
                {
                    long id = long.Parse(trans.name);

                    DB_SigPictrureBean newBean = controller.mode.SelectSigPictureFromID(id);
                    if (!string.IsNullOrEmpty(newBean.mirrorText))
                    {
                        trans.Find("MirrorNumber").GetComponent<InputField>().text = newBean.mirrorText;
                    }
                    else
                    {
                        trans.Find("MirrorNumber").GetComponent<InputField>().text
                             = (newBean.weight + 1).ToString();
                    }
                }
            });
        }

        controller.storyBoardCommon.CommonInitStoryData();
    }

    /// <summary>
    /// 选中快照带故事板数据
    /// </summary>
    /// <param name="name"></param>
    public void SetCurrentSelectPictureItem(string name)
    {
        // Looks up the quick-picture item by name. Return3DPage builds that name as
        // project_scene_id. A found item is selected with clickCount 2, and a missing one is only
        // logged.
        QuickPictureItem quickPictureItem = controller
        .view.projectPanel.GetQuickPictureItem(name);

        if (quickPictureItem)
        {
            SetCurrentSelectPictureItem(quickPictureItem, 2);
        }
        else
        {
            Debug.Log("SetCurrentSelectPictureItem");
        }
    }

    private void SetCurrentSelectPictureItem(QuickPictureItem quickPictureItem, int clickCount)
    {
        // Selecting and scrolling are done together so the chosen item also ends up in view in the
        // project panel.
        controller.view.projectPanel.SetCurrentSelectItem(quickPictureItem, clickCount);
        controller.view.projectPanel.SetScorllBarValue(quickPictureItem);
    }

    /// <summary>
    /// 拖拽物体绑定
    /// </summary>
    public void MouseDragItemEnd()
    {
        // Ends a grouped drag. Every child of the temporary parent AmomentGamePartent is
        // collected, its state is reset unless a bound move is in progress, and it goes back under
        // the object pool. The original sibling order is then restored, a binding command may be
        // recorded, and the shared selection lists are cleared.
        foreach (Transform child in controller.AmomentGamePartent.transform)
        {
            controller.allItemControl.AMonentGameList.Add(child.gameObject);
        }

        if (controller.allItemControl.AMonentGameList.Count >= 1)
        {
            for (int i = 0; i < controller.allItemControl.AMonentGameList.Count; i++)
            {
                ItemStatesControl itemStatesControl =
                    controller.allItemControl.AMonentGameList[i].GetComponentInChildren<ItemStatesControl>();

                if (itemStatesControl)
                {
                    // When isBindMove is false, each item loses drag, move and selection state and
                    // its outline. When it is true, those flags stay as they are for the bound
                    // move.
                    if (!PublicAttribute.isBindMove)
                    {
                        itemStatesControl.CanDrag = false;
                        itemStatesControl.CanMove = false;
                        itemStatesControl.IsSelect = false;
                        controller.allItemControl.EnabledOutline(itemStatesControl.gameObject, false, true);
                    }
                }

                // 临时物体的还原
                controller.allItemControl.AMonentGameList[i].transform.SetParent(controller.mode.m_ObjectPool.transform, true);
            }

            // MultiSelectIndex maps saved sibling indexes to transforms and is applied in
            // ascending key order. Example: keys 5 and 2 are applied as 2 first, then 5. The
            // sorted copy is only iterated for its keys, and the transforms are read from the
            // original dictionary.
            var dic = controller.allItemControl.MultiSelectIndex.OrderBy(o => o.Key).ToDictionary(p => p.Key, p => p.Value);
            foreach (int key in dic.Keys)
            {
                controller.allItemControl.MultiSelectIndex[key].SetSiblingIndex(key);
            }

            // Ctrl-selected items get the same reset as the dragged ones before AddBangDingCommand
            // reads CtrlSelectItems.
            for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
            {
                ItemStatesControl itemStatesControl =
                    controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>();

                if (itemStatesControl)
                {
                    if (!PublicAttribute.isBindMove)
                    {
                        itemStatesControl.CanDrag = false;
                        itemStatesControl.CanMove = false;
                        itemStatesControl.IsSelect = false;
                        controller.allItemControl.EnabledOutline(itemStatesControl.gameObject, false, true);
                    }
                }
            }

            // 添加撤回命令
            AddBangDingCommand();

            // CtrlSelectItems is cleared only after AddBangDingCommand has had the chance to hand
            // it to a TransformCommand.
            controller.allItemControl.CtrlSelectItems.Clear();

            if (controller.allItemControl.SelectItemGo)
            {
                // With a selected item, NotShowPopWindow hides the transform popup for this one
                // drag. The flag is reset to false below, so the next drag shows the popup again.
                if (PublicAttribute.NotShowPopWindow)
                {
                    controller.view.popupWindow.TransCtrl.gameObject.Hide();
                }
                else
                {
                    controller.view.popupWindow.TransCtrl.gameObject.Show();
                }
            }

            PublicAttribute.NotShowPopWindow = false;
            controller.allItemControl.AMonentGameList.Clear();
            controller.allItemControl.MultiSelectIndex.Clear();
            controller.allItemControl.NewMomentCtrlSelectItems.Clear();
            // These clears and the reset of isBindMove to true only run when at least one item was
            // collected. A drag with an empty temporary parent leaves all the lists and flags as
            // they were.
            PublicAttribute.isBindMove = true;
        }
    }

    /// <summary>
    /// 添加捆绑命令
    /// </summary>
    private void AddBangDingCommand()
    {
        // An undoable binding is recorded only when more than one item is ctrl-selected in Item or
        // UGUI operating mode, and only in a frame where the left mouse button or one of W, A, S,
        // D, Z or C is released. SelectAllItem must also return true and IsBangDing must be set.
        // The TransformCommand then captures CtrlSelectItems, goes to the command manager, and
        // IsSelectAllItem is cleared.
        if ((controller.allItemControl.CtrlSelectItems.Count > 1
        && PublicAttribute.mOperatingType == EnumController.OperatingType.Item)
        || (controller.allItemControl.CtrlSelectItems.Count > 1
        && PublicAttribute.mOperatingType == EnumController.OperatingType.UGUI))
        {
            if (controller.inputControl.GetMoustButtonLeftKeyUp ||
            Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.A) ||
            Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.D) ||
            Input.GetKeyUp(KeyCode.Z) || Input.GetKeyUp(KeyCode.C))
            {
                if (controller.allItemControl.SelectAllItem() && PublicAttribute.IsBangDing)
                {
                    Debug.Log("添加绑定物体命令");
                    TransformCommand m_BangdingCommandCtr = new TransformCommand();
                    m_BangdingCommandCtr.TransformBangDingCommand(controller.allItemControl.CtrlSelectItems);

                    controller.commandManager.AddCommand(m_BangdingCommandCtr);

                    controller.allItemControl.IsSelectAllItem = false;
                }
            }
        }
    }

    /// <summary>
    /// 加载最近使用
    /// </summary>
    public bool LoadRecentSave(List<DB_SigPictrureBean> beanList)
    {
        // Picks the most recently updated bean with status Save, DefaultStatus or SceneSave that
        // has a scene path. update_time must parse as a long, or long.Parse throws. maxUpTime
        // starts at 0, so a bean whose time is 0 or less is never chosen. Example: times 100 and
        // 250, both with scene paths, select the 250 one.
        int newIndex = -1;
        long maxUpTime = 0;
        for (int i = 0; i < beanList.Count; i++)
        {
            var bean = beanList[i];

            if (bean.status == (int)EnumController.StoryStatus.Delete)
                continue;

            if (bean.status == (int)EnumController.StoryStatus.Save ||
            bean.status == (int)EnumController.StoryStatus.DefaultStatus ||
            bean.status == (int)EnumController.StoryStatus.SceneSave)
            {
                // 裁剪加上是否存在模型，如果存在则显示、不存在不进行加载
                long bean_uptiem = long.Parse(bean.update_time);
                if (maxUpTime < bean_uptiem &&
                !string.IsNullOrEmpty(bean.scene_path_3d))
                {
                    maxUpTime = bean_uptiem;
                    newIndex = i;
                }
            }

            // Thumbnails are created for every non-deleted bean with a shot path, not only the
            // candidate statuses. Images load asynchronously from the capture cache folder into
            // each item's icon.
            if (!string.IsNullOrEmpty(bean.shot_path_3d))
            {
                var item = controller.view.projectPanel.CreateQuickPicture(null, bean);

                string path = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;

                // 重建快照
                AsyncImageLoader.shareInstance().LoadImageCached(path, item.mIconImg.gameObject, null);
            }
        }

        // When a bean was chosen, its dimension is restored, the object pool is emptied, its scene
        // file is loaded, the storyboard panel is hidden and the scene ids are updated before
        // switchDimension sets the camera. Returns false when no bean qualified, leaving the scene
        // as it was while the thumbnails stay created.
        if (newIndex != -1)
        {
            Debug.Log("LoadRecentUse id:" + beanList[newIndex].id);
            PublicAttribute.mDimension = (EnumController.Dimension)beanList[newIndex].dimension;
            controller.controllerCommon.RecycleAllItemClearCatch();
            SceneData.LoadSceneData(beanList[newIndex].scene_path_3d);
            controller.view.HideUIPanel(EnumController.UIPanelType.StoryboardPanel);
            controller.view.projectPanel.SetDendrogram(true);

            // 更新当前场景的ID
            Constant.CURRENT_SCENEID = beanList[newIndex].scene_ID;
            // CURRENT_PICSCENE is set equal to CURRENT_SCENEID. SaveQuickPicture compares these
            // two to decide whether the snapshot list must be reloaded.
            Constant.CURRENT_PICSCENE = Constant.CURRENT_SCENEID;

            switchDimension();

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 加载最近保存为或最近保存时先读取为加载场景信息
    /// </summary>
    public void LoadRecentSnapOrSave(List<DB_SigPictrureBean> beanList)
    {
        // Same selection rule and thumbnail rebuild as LoadRecentSave, but nothing is returned, so
        // a caller cannot tell whether a scene was loaded.
        int newIndex = -1;
        long maxUpTime = 0;
        for (int i = 0; i < beanList.Count; i++)
        {
            var bean = beanList[i];
            if (bean.status == (int)EnumController.StoryStatus.Delete)
                continue;

            if (bean.status == (int)EnumController.StoryStatus.Save ||
            bean.status == (int)EnumController.StoryStatus.DefaultStatus ||
            bean.status == (int)EnumController.StoryStatus.SceneSave)
            {
                // 裁剪加上是否存在模型，如果存在则显示、不存在不进行加载
                long bean_uptiem = long.Parse(bean.update_time);
                if (maxUpTime < bean_uptiem &&
                !string.IsNullOrEmpty(bean.scene_path_3d))
                {
                    maxUpTime = bean_uptiem;
                    newIndex = i;
                }
            }

            // 重建最后一条数据
            if (!string.IsNullOrEmpty(bean.shot_path_3d))
            {
                var item = controller.view.projectPanel.CreateQuickPicture(null, bean);

                string path = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;

                // 重建快照
                AsyncImageLoader.shareInstance().LoadImageCached(path, item.mIconImg.gameObject, null);
            }
        }

        if (newIndex != -1)
        {
            Debug.Log("LoadRecentUse id:" + beanList[newIndex].id);
            PublicAttribute.mDimension = (EnumController.Dimension)beanList[newIndex].dimension;
            controller.controllerCommon.RecycleAllItemClearCatch();
            SceneData.LoadSceneData(beanList[newIndex].scene_path_3d);
            controller.view.HideUIPanel(EnumController.UIPanelType.StoryboardPanel);
            controller.view.projectPanel.SetDendrogram(true);

            // 更新当前场景的ID
            Constant.CURRENT_SCENEID = beanList[newIndex].scene_ID;
            Constant.CURRENT_PICSCENE = Constant.CURRENT_SCENEID;

            switchDimension();
        }
    }

    /// <summary>
    /// 加载最后一个快照
    /// </summary>
    /// <param name="beanList"></param>
    public void LoadLastSnapshot(List<DB_SigPictrureBean> beanList)
    {
        int newIndex = -1;
        long maxUpTime = 0;
        for (int i = 0; i < beanList.Count; i++)
        {
            var bean = beanList[i];
            // Only Save beans are candidates here. Beans with Delete, DefaultStatus or SceneSave
            // are skipped entirely, so unlike the two methods above they get no thumbnail either.
            if (bean.status == (int)EnumController.StoryStatus.Delete || bean.status == (int)EnumController.StoryStatus.DefaultStatus
            || bean.status == (int)EnumController.StoryStatus.SceneSave)
                continue;

            if (bean.status == (int)EnumController.StoryStatus.Save)
            {
                // 裁剪加上是否存在模型，如果存在则显示、不存在不进行加载
                long bean_uptiem = long.Parse(bean.update_time);
                if (maxUpTime < bean_uptiem &&
                !string.IsNullOrEmpty(bean.scene_path_3d))
                {
                    maxUpTime = bean_uptiem;
                    newIndex = i;
                }
            }

            // 重建最后一条数据
            if (!string.IsNullOrEmpty(bean.shot_path_3d))
            {
                QuickPictureItem item = controller.view.projectPanel.CreateQuickPicture(null, bean);

                string path = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;

                // 重建快照
                AsyncImageLoader.shareInstance().LoadImageCached(path, item.mIconImg.gameObject, null);
            }
        }

        if (newIndex != -1)
        {
            Debug.LogError("最后的快照 id:" + beanList[newIndex].id);
            PublicAttribute.mDimension = (EnumController.Dimension)beanList[newIndex].dimension;
            
            // The pool is emptied before anything is rebuilt. The scene is then loaded by bean id
            // through the project panel instead of SceneData.LoadSceneData, and CURRENT_SCENEID is
            // not updated on this path.
            controller.controllerCommon.RecycleAllItemClearCatch();

            // 如果场景不存在的话会导致模型还是在加载的
            if(beanList[newIndex].scene_path_3d.Equals(string.Empty))
            {
                var content = "数据库异常，无法正常加载场景";

                Debug.LogError(content);

                controller.view.hintCanvas.UpdateFixTipText(content);
                controller.view.hintCanvas.SetFixTipPanelActive(true);
            }

            controller.view.HideUIPanel(EnumController.UIPanelType.StoryboardPanel);
            controller.view.projectPanel.SetDendrogram(true);

            switchDimension();

            controller.view.sceneTreePanel.ImageNewShow();

            // This runs after the camera mode and the tree images are set, so the 3D data is
            // loaded into the dimension that switchDimension just applied.
            controller.view.projectPanel.LoadScene3DData(beanList[newIndex].id);
        }
    }


    /// <summary>
    /// 获取当前场景的快照数量
    /// </summary>
    public void GetNowScenePicCount(List<DB_SigPictrureBean> beanList)
    {
        // Counts non-deleted beans that have a shot path and sets PublicAttribute.Timer to 0.2
        // seconds per snapshot. Example: five such beans give a timer of 1.0. The list only holds
        // the running count, so its length equals the number of counted beans.
        int newIndex = -1;

        List<int> list = new List<int>();
        int count = 0;

        for (int i = 0; i < beanList.Count; i++)
        {
            var bean = beanList[i];

            if (bean.status == (int)EnumController.StoryStatus.DefaultStatus)
                newIndex = i;

            // 查询当前场景的快照数量

            if (string.IsNullOrEmpty(bean.shot_path_3d) ||
            bean.status == (int)EnumController.StoryStatus.Delete)
                continue;

            count++;
            list.Add(count);
        }

        PublicAttribute.Timer = list.Count * 0.2f;
        Debug.Log("加载时间" + PublicAttribute.Timer);
    }

    /// <summary>
    /// 加载所有的快照
    /// </summary>
    /// <param name="beanList"></param>
    public void LoadSnapshotPic(List<DB_SigPictrureBean> beanList)
    {
        // Creates one quick-picture item per non-deleted bean with a shot path, in list order, and
        // starts a cached async load for each icon. Items appear at once and their images fill in
        // later. It also serves as the LoadSceneData callback when the snapshot list is reloaded.
        for (int i = 0; i < beanList.Count; i++)
        {
            var bean = beanList[i];
            
            // 加载当前场景的所有快照
            if (string.IsNullOrEmpty(bean.shot_path_3d) ||
            bean.status == (int)EnumController.StoryStatus.Delete)
                continue;

            var item = controller.view.projectPanel.CreateQuickPicture(null, bean);

            string path = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
            
            // 重建快照
            AsyncImageLoader.shareInstance().LoadImageCached(path, item.mIconImg.gameObject, null);
        }
    }

    /// <summary>
    /// 切换维度
    /// </summary>
    public void switchDimension()
    {
        Debug.Log("选择维度" + PublicAttribute.mDimension);

        // Only TWO and THREE are handled. Any other dimension value leaves the camera and panels
        // unchanged apart from the log.
        switch (PublicAttribute.mDimension)
        {
            case EnumController.Dimension.THREE:
                enterThreeEdit();
                break;

            case EnumController.Dimension.TWO:
                enterTwoDEdit();
                break;
        }
    }

    /// <summary>
    /// 进入二维
    /// </summary>
    public void enterTwoDEdit()
    {
        // Puts the main camera in orthographic mode with a far plane of 2000 and size 3.5, then
        // snaps it to the origin with identity rotation, so any 3D camera pose is dropped on
        // entry.
        controller.view.leftPanel.TwoScene();

        PublicAttribute.CanScreenShot = true;
        PublicAttribute.mDimension = EnumController.Dimension.TWO;
        setCameraParameter(true, 2000);

        Camera.main.transform.position = Vector3.zero;
        Camera.main.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// 进入三维
    /// </summary>
    public void enterThreeEdit()
    {
        // Switches the camera to perspective with a far plane of 500, but keeps its current
        // position and rotation.
        controller.view.leftPanel.ThreeScene();

        PublicAttribute.CanScreenShot = true;
        PublicAttribute.mDimension = EnumController.Dimension.THREE;
        setCameraParameter(false, 500);
    }

    public void setCameraParameter(bool status, int farClippingPlane)
    {
        // Camera.main is the first enabled camera tagged MainCamera, so one must exist. status
        // true means orthographic, and orthographicSize is only written in that case. Switching
        // back to perspective keeps the last size unused.
        var camera = Camera.main;
        camera.orthographic = status;
        camera.farClipPlane = farClippingPlane;

        if (status)
        {
            camera.orthographicSize = 3.5f;
        }
    }

    public void ImportPicInit(string saveTimer, DB_SigPictrureBean bean)
    {
        // Nothing happens unless there is a bean and a non-empty saveTimer.
        if (bean == null || string.IsNullOrEmpty(saveTimer))
            return;

        Debug.Log("tag");

        // Filter data for the imported bean is seeded or loaded first, with IsChange false so that
        // no panel values are copied into it.
        controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, bean.id, null, false);

        // 判断是摄影故事界面
        // 注入数据类型 故事版数据类型
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Altas)
        {
            // Builds a cell of the current board type and leaves the filling to
            // storyBoardCommon.SetStoryItemMsg. Unlike OnReductionStoryQicPic, no weight or status
            // is written to the model here.
            GameObject StoryAltasItem0 = (GameObject) Resources.Load("_sw/StoryAltasItem");
            GameObject storyBoardItem = controller.NewInstantiate(StoryAltasItem0);

            storyBoardItem.transform.SetParent(controller.view.storyGridPanel, false);

            storyBoardItem.transform
                  .Find("MirrorNumber/GameObject/IsVip").gameObject
                  .Hide();

            controller.storyBoardCommon.
            SetStoryItemMsg(storyBoardItem, bean);
        }
        // 判断摄影分镜
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            // Same three prefab variants as the rebuild path. An unknown mShootType leaves
            // StoryShotItemObj null when it is instantiated.
            GameObject StoryShotItemObj = null;
            if (PublicAttribute.mShootType == EnumController.mShootType.Sixteen)
            {
                StoryShotItemObj = (GameObject)Resources.Load("_sw/StoryShotItem/StoryShotItem");
            }
            else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
            {
                StoryShotItemObj = (GameObject)Resources.Load("_sw/StoryShotItem/StoryShotItemSec");
            }
            else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
            {
                StoryShotItemObj = (GameObject)Resources.Load("_sw/StoryShotItem/StoryShotItemThd");
            }

            GameObject ShootItem = controller.NewInstantiate(StoryShotItemObj);

            ShootItem.transform.Find("IsVip").transform.gameObject.Hide();
            ShootItem.transform.SetParent(controller.view.mStoryShootContent, false);

            controller.storyBoardCommon.
            SetStoryItemMsg(ShootItem, bean);
        }

        // 初始化剪辑镜头页
        controller.storyBoardCommon.CommonInitStoryData();
    }

    /// <summary>
    /// 一开始执行一次保存默认场景
    /// </summary>
    public void SaveDefaultSceneData(Action callback)
    {
        // The model passes the saved bean to its callback, and that bean is ignored here. Only the
        // optional callback runs, and only if it is non-null.
        controller.mode.SaveDefaultSigPictureDB((sigPictureBean) =>
        {
            if (callback != null)
                callback();
        });
    }

    /// <summary>
    /// 截图保存
    /// </summary>
    public void SaveQuickPicture(Action callback1 = null)
    {
        // The 2D brush panel can veto the capture first. The marquee, a hint and the phone-frame
        // colour are changed before the later guards, so those UI changes stay in place even when
        // a guard returns early.
        if (!controller.view.twoDBrushPanel.IsCanTakePicture())
            return;

        // 截取时 Isolate的材质取消
        controller.view.bottomToolBar.ImgMarquee.gameObject.SetActive(false);
        controller.view.hintCanvas.transform.Find("PeopleHouseTip").gameObject.SetActive(false);
        controller.view.leftPanel.SetPhoneFrameColorForTexture();

        if (PublicAttribute.isSearch)
            return;
        if (PublicAttribute.SetMask)
            return;
        // Capture continues only on the 3D page, outside custom-action mode, and not while a
        // custom pose is open in camera mode. Search and mask states also stop it.
        if (PublicAttribute.mPageType != EnumController.PageType.ThreeD ||
        PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction
        || (PublicAttribute.IsCustom &&
        PublicAttribute.mOperatingType == EnumController.OperatingType.Camera))
            return;

        // 当快照的场景数据和保存的数据不同的时候：应该加载保存场景数据
        if (Constant.CURRENT_PICSCENE != Constant.CURRENT_SCENEID)
        {
            // 一开始保存快照时应该做一个删除操作，避免点击当前场景快照时又加载一次当前场景，导致快照数据重复
            ToolsCommon.DelayedTime(0.1f, () =>
            {
                // When the scene listed in the snapshot panel differs from the current scene,
                // after 0.1 s the list is emptied and refilled with the current scene's snapshots
                // through LoadSnapshotPic. The save below goes ahead right away.
                Singleton<ControllerManager>.Instance.controllerCommon.OnRecycle();
                controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID,
                    Constant.CURRENT_SCENEID, controller.controllerCommon.LoadSnapshotPic);
            });
        }

        // Step recording and custom IK are reset, and all selections, outlines and
        // multi-selections are cleared before the save. speedTittleGroup is hidden here and only
        // shown again by the action chained onto saveCorutine.
        RecordStepManager.ClearCount();
        controller.iKController.ExitCustom(false);

        controller.allItemControl.ResetItem();
        controller.allItemControl.ItemListOutline(false);
        controller.allItemControl.NewMomentCtrlSelectItems.Clear();
        GameObjectExpansion.Hide(controller.view.speedTittleGroup);

        // 在截取快照之前先保存当前场景数据
        controller.mode.SaveSigPictureDB((bean) =>
        {
            // 快照按钮的按下和弹起
            controller.view.leftPanel.btn_Picture.GetComponent<ClickEffect>().EnterPicture();
            
            // The 2D save button may be absent, so it is null-checked. Both buttons show the
            // pressed effect and are released after 0.3 s.
            if (controller.view.twoDUIPanel.btn_Save)
                controller.view.twoDUIPanel.btn_Save.GetComponent<ClickEffect>().EnterPicture();

            ToolsCommon.DelayedTime(0.3f, () =>
            {
                controller.view.leftPanel.btn_Picture.GetComponent<ClickEffect>().ExitPicture();

                if (controller.view.twoDUIPanel.btn_Save)
                    controller.view.twoDUIPanel.btn_Save.GetComponent<ClickEffect>().ExitPicture();
            });

            // 向左面板添加一个滚动体
            ToolsCommon.Startcorutine(controller.mode, controller.view.mCameraPartent, bean.shot_path_3d, (sprite) =>
            {
                // When the shot image is ready, a new quick-picture item is added, bound to the
                // saved bean, selected with its sprite and scrolled into view, and the phone-frame
                // colour is reset to default.
                QuickPictureItem item = controller.view.projectPanel.CreateQuickPicture(sprite, bean);
                item.sigPictureBean = bean;
                controller.view.projectPanel.ChangeSelectItem(item, sprite);
                controller.view.projectPanel.ScrollToValue(item);

                controller.view.leftPanel.SetPhoneFrameColorForTextureDef();
            });
        });

        // Delegate addition runs callback1 first and then this action, and a null callback1 leaves
        // just the action. The speed titles come back only when the operating type is Camera.
        Action action = () =>
        {
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.Camera)
            {
                GameObjectExpansion.Show(controller.view.speedTittleGroup);
            }
        };

        // 保存后的委托动态添加
        ToolsCommon.saveCorutine(callback1 + action);

        ToolsCommon.DelayedTime(0.4f, () =>
        {
        });
    }

    /// <summary>
    /// 协程处理
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public IEnumerator SaveQuickPictureCouroutine(Action callback)
    {
        // Hides the speed titles, then waits for WaitForEndOfFrame, which resumes after the
        // current frame has rendered, before invoking the callback. A null callback is skipped.
        GameObjectExpansion.Hide(controller.view.speedTittleGroup);

        yield return new WaitForEndOfFrame();

        if (callback != null)
            callback();
    }

    /// <summary>
    /// 打开场景回收所有的物体清空缓存
    /// </summary>
    public void RecycleAllItemClearCatch(bool needClearCactch = false)
    {
        // 清除缓存需要重新打开
        Transform poolTras = GameObject.Find("ObjectPool").transform;
        // Requires an active object named ObjectPool in the scene, since GameObject.Find returns
        // null otherwise. The child count is read once, before any recycling.
        int count = poolTras.transform.childCount;

        // mPoolCatchDic是否对缓存字典逐一清除
        if (controller.objectPool.mPoolCatchDict.Count != 0)
        {
            // Each cached list is cleared in place. The dictionary itself is not changed, so
            // enumerating it while indexing into it does not throw.
            foreach (var dic in controller.objectPool.mPoolCatchDict)
            {
                controller.objectPool.mPoolCatchDict[dic.Key].Clear();
            }
        }

        // 关闭当前场景时清除回收池，否则会保存上一回收池的数据导致一些bug
        for (int i = 0; i < count; i++)
        {
            controller.objectPool.Recycle(poolTras.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 返回3d界面
    /// </summary>
    /// <param name="name"> Id值 </param>
    public void Return3DPage(string name)
    {
        // name must be a snapshot id string, or long.Parse throws. The bean's scene is loaded, the
        // snapshot list is emptied and refilled, and the scene is highlighted in the tree and the
        // scene list. After 0.1 s the item named project_scene_id is selected, and for project 3,
        // scene 7, id 42 that name is 3_7_42.
        DB_SigPictrureBean currentBean = controller.mode.SelectSigPictureFromID(long.Parse(name));

        controller.mode.LoadSceneData(currentBean.project_id,
        currentBean.scene_ID, (list) =>
        {
            OnRecycle();

            LoadSnapshotPic(list);

            controller.view.sceneTreePanel.ImageOlickShow(currentBean.scene_ID);
            controller.view.sceneItemList.OnClickHighlight(currentBean.scene_ID);
            
            ToolsCommon.DelayedTime(0.1f, () =>
            {
                var tagName = currentBean.project_id+"_"+currentBean.scene_ID+"_"+currentBean.id;
                SetCurrentSelectPictureItem(tagName);
                controller.view.projectPanel.Return3DPage(currentBean.id);
            });
        });
    }

    public void Return3DPage(string name, Action<List<DB_SigPictrureBean>> beanList)
    {
        // Loads the same scene data but only hands the bean list to the caller after 0.2 s,
        // without touching the UI. A null callback is skipped.
        DB_SigPictrureBean currentBean =
        controller.mode.SelectSigPictureFromID(long.Parse(name));

        controller.mode.LoadSceneData(currentBean.project_id,
        currentBean.scene_ID, (list) =>
        {
            ToolsCommon.DelayedTime(0.2f, () =>
            {
                if (beanList != null)
                    beanList(list);
            });
        });
    }

    /// <summary>
    /// 采取自定义的方式保存故事版的数据
    /// </summary>
    /// <returns></returns>
    public string SaveStoryAltasData(Transform trans)
    {
        // Builds {"data":[...]} with one object per registered mark. position keeps only x and y
        // of anchoredPosition, with z written as 0. rotation, scale and Delta are stored as
        // Unity's vector ToString text, which LoadStoryAltasData reads back with Str2Vec and
        // ParseVector2, so precision is limited to what that format prints.
        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter write = new LitJson.JsonWriter(sb);

        write.WriteObjectStart();

        write.WritePropertyName("data");
        write.WriteArrayStart();

        // Each matching mark is written as an object, with the child's hand-drawn sprite path inside
        // it, where LoadStoryAltasData reads "spritePath".
        foreach (Transform tran in trans)
        {
            // The sprite path comes from the child's ElementData. Without one, no spritePath key
            // is written, and the loader treats the entry as a built-in sprite named by itemName.
            string spritePath = tran.GetComponent<ElementData>() ? tran.GetComponent<ElementData>().spritePath : null;

            // EleEdiotrMark keys are the copies the loader puts under ItemInitPartent, and its
            // values are the copies under the storyboard image. Every entry whose value is this
            // child is written using the key's name and geometry. A child with no entry writes
            // nothing, and several matching entries write several objects.
            foreach (KeyValuePair<GameObject, GameObject> kv in element.EleEdiotrMark) {
                if (kv.Value.Equals(tran.gameObject))
                {
                   GameObject newKey = kv.Key;
                    write.WriteObjectStart();
                    if (spritePath != null)
                    {
                        write.WritePropertyName("spritePath");
                        write.Write(spritePath);
                    }

                    write.WritePropertyName("itemName");
                    write.Write(newKey.name);

                    write.WritePropertyName("position");
                    Vector3 anchoredPos;
                    anchoredPos = new Vector3();
                    RectTransform rt = newKey.transform as RectTransform;

                    // The RectTransform cast must succeed, so every key has to be a UI object.
                    // Only x and y of the anchored position are kept, and z stays 0.
                    anchoredPos.x = rt.anchoredPosition.x;
                    anchoredPos.y = rt.anchoredPosition.y;
                    write.Write(anchoredPos.ToString());

                    write.WritePropertyName("rotation");

                    // eulerAngles is the world rotation, and the loader assigns it back as a world
                    // rotation.
                    write.Write(newKey.transform.eulerAngles.ToString());

                    write.WritePropertyName("scale");
                    write.Write(newKey.transform.localScale.ToString());

                    write.WritePropertyName("Delta");
                    // sizeDelta is a Vector2, which is why the loader parses Delta with
                    // ParseVector2 instead of Str2Vec.
                    write.Write(newKey.transform.GetComponent<RectTransform>().sizeDelta.ToString());

                    write.WriteObjectEnd();
                }
            }
        }

        write.WriteArrayEnd(); // array json
        write.WriteObjectEnd();

        return sb.ToString();
    }

    /// <summary>
    /// 采取自定义的方式加载故事版的数据
    /// </summary>
    /// <param name="jsonPath"></param>
    public void LoadStoryAltasData(string jsonPath, Transform transform)
    {
        // jsonPath is parsed as JSON text, the string SaveStoryAltasData returns, and an empty or
        // null string does nothing. For each entry two objects are built and paired in
        // EleEdiotrMark: a visible copy under transform and a hidden copy under ItemInitPartent.
        // The copies are sized relative to each other by the width ratio between mStoryEdior and
        // transform.
        if (string.IsNullOrEmpty(jsonPath))
            return;

        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(jsonPath);

        foreach (LitJson.JsonData item in jsonData["data"])
        {
            string name = item["itemName"].ToString();
            Vector3 anchoredPos = ToolUtils.Str2Vec(item["position"].ToString());
            Vector3 rotation = ToolUtils.Str2Vec(item["rotation"].ToString());
            Vector3 setScale = ToolUtils.Str2Vec(item["scale"].ToString());
            Vector2 delta = ToolUtils.ParseVector2(item["Delta"].ToString());

            // 如果是手绘图片需要重新加载图片
            if (StringUtils.CheckContains(item, "spritePath") && item["spritePath"] != null)
            {
                GameObject eleHand = (GameObject)Resources.Load("MarkItem");
                // 数据还原
                GameObject itemObj = controller.NewInstantiate(eleHand);

                itemObj.transform.SetParent(transform, false);

                itemObj.GetComponent<RectTransform>().anchoredPosition = anchoredPos;

                // 让其上下的UI缩放在界面不影响
                itemObj.transform.eulerAngles = rotation;
                itemObj.transform.localScale = setScale;
                itemObj.GetComponent<RectTransform>().sizeDelta = delta;
                itemObj.name = name;
                RectTransform rt = itemObj.transform as RectTransform;

                string path = "file:///" + Constant.CATCHPATH_CAPTURE + item["spritePath"];

                FileUtils.loadPicture(controller, path, (sprite) =>
                {
                    itemObj.GetComponent<Image>().sprite = sprite;
                });

                // ElementData is added if the prefab lacks it, so that a later SaveStoryAltasData
                // can write spritePath again for this mark.
                ElementData elementData = itemObj.GetComponent<ElementData>();

                if (!elementData)
                {
                    elementData = itemObj.AddComponent<ElementData>();
                }

                elementData.spritePath = item["spritePath"].ToString();

                // The hidden copy is built only when an active ItemInitPartent is found. Without
                // one, the visible mark exists but is not registered in EleEdiotrMark, so
                // SaveStoryAltasData will not write it.
                GameObject initPath = GameObject.Find("ItemInitPartent");

                if (initPath)
                {
                    // 数据还原
                    GameObject itemGo = controller.NewInstantiate(eleHand);

                    if (itemGo)
                    {
                        itemGo.transform.SetParent(initPath.transform, false);

                        // The factor is the editor width divided by the width of the visible
                        // mark's parent. Example: an editor 1200 wide and a thumbnail 300 wide
                        // give 4, so anchored (10, 5) becomes (40, 20). The size is copied
                        // unscaled.
                        float num = controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width
                                     / itemObj.transform.parent.GetComponent<RectTransform>().rect.width;

                        Vector2 newAnchoredPos = itemObj.GetComponent<RectTransform>().anchoredPosition * num;

                        itemGo.transform.GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;

                        itemGo.GetComponent<RectTransform>().sizeDelta = itemObj.GetComponent<RectTransform>().sizeDelta;
                        // The first child is sized to the root so that its image covers the whole
                        // mark.
                        itemGo.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = itemGo.GetComponent<RectTransform>().sizeDelta;

                        itemGo.AddComponent<elementControl>();
                        // The EleEditor tag and elementControl make this copy an editable mark. It
                        // starts inactive until the editor shows it.
                        itemGo.tag = "EleEditor";
                        element.EleEdiotrMark.Add(itemGo, itemObj);
                        itemGo.SetActive(false);

                        FileUtils.loadPicture(controller, path, (sprite) =>
                        {
                            itemGo.GetComponent<Image>().sprite = sprite;
                        });
                    }
                }
            }
            else
            {
                // An entry without spritePath uses a built-in sprite that initScene2DEle resolves
                // from the item name. Here the hidden copy takes the saved geometry directly, and
                // the visible copy is derived from it using the inverse ratio.
                GameObject InitItemPartent = controller.view.ItemInitPartent.gameObject;
                // 数据还原
                GameObject InitItem = initScene2DEle(name);

                if (InitItem)
                {
                    InitItem.transform.SetParent(InitItemPartent.transform, false);

                    Transform[] trans =
                    InitItem.transform.GetChild(0).GetComponentsInChildren<Transform>();

                    // Every Image under the first child is re-enabled before that child is hidden,
                    // so the images are ready once the child is shown again.
                    foreach (Transform tran in trans)
                    {
                        if (tran.GetComponent<Image>())
                        {
                            tran.GetComponent<Image>().enabled = true;
                        }
                    }

                    InitItem.transform.GetChild(0).gameObject.Hide();

                    InitItem.GetComponent<RectTransform>().anchoredPosition = anchoredPos;

                    // 让其上下的UI缩放在界面不影响
                    InitItem.transform.eulerAngles = rotation;
                    InitItem.transform.localScale = setScale;
                    InitItem.name = name;
                    InitItem.GetComponent<RectTransform>().sizeDelta = delta;
                    InitItem.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = InitItem.GetComponent<RectTransform>().sizeDelta;

                    InitItem.AddComponent<elementControl>();
                    InitItem.tag = "EleEditor";
                    InitItem.SetActive(false);
                }

                // 数据重建
                GameObject eleItem = initScene2DEle(name);
                if (eleItem)
                {
                    eleItem.transform.SetParent(transform, false);

                    eleItem.transform.GetChild(0).gameObject.Hide();

                    // The ratio here is the parent width over the editor width, the inverse of the
                    // hand-drawn branch, and it is applied as both localScale and position factor.
                    // Example: parent 300, editor 1200 gives 0.25, so editor position (40, 20)
                    // becomes (10, 5).
                    float num = eleItem.transform.parent.GetComponent<RectTransform>().rect.width
                                / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;

                    eleItem.transform.localScale = new Vector2(num, num);

                    Vector2 newAnchoredPos = InitItem.GetComponent<RectTransform>().anchoredPosition * num;

                    eleItem.transform.GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;

                    eleItem.transform.eulerAngles = InitItem.transform.eulerAngles;

                    eleItem.GetComponent<RectTransform>().sizeDelta = InitItem.GetComponent<RectTransform>().sizeDelta;
                    // The pair is registered only when the visible copy was created, with the
                    // hidden copy as key, matching the key and value roles SaveStoryAltasData
                    // expects.
                    element.EleEdiotrMark.Add(InitItem, eleItem);
                }
            }
        }
    }

    /// <summary>
    /// 创建一个2D物体方便存储数据 用RectTransform的物体存储
    /// </summary>
    /// <returns></returns>
    public GameObject initScene2DEle(string path)
    {
        // The sprite folder is the part of path before its first underscore, and a name without an
        // underscore uses the whole name as folder. Example: A_B loads _sw/A/A_B. Resources.Load
        // returns null for a missing sprite, which leaves the Image with no sprite while the
        // object is still returned and named.
        GameObject dragItem = Resources.Load("_sw/DragMarkItem") as GameObject;

        GameObject item = controller.NewInstantiate(dragItem);

        string[] nameArray = path.Split('_');

        // 非手绘图片
        Sprite sprite = Resources.Load<Sprite>("_sw/" + nameArray[0] + "/" + path);

        if (item.GetComponent<Image>() != null)
        {
            // 赋值图片
            item.GetComponent<Image>().sprite = sprite;
        }

        item.name = path;

        return item;
    }

    /// <summary>
    /// 小图标设置状态
    /// </summary>
    /// <param name="isVip"></param>
    public void ExportFilterAndStoryShootModeIsLookState(bool isVip)
    {
    }

    /// <summary>
    /// 导出设置锁定图片
    /// </summary>
    /// <param name="isVip"></param>
    public void mExportIsLockState(bool isVip)
    {
        // 锁状态设置
        if (controller.view.mExportMuchShotBtnIsVip)
        {
            // isVip true hides both lock overlays and gives both export buttons the Enable
            // background with a white label. false shows the locks with the UnAnable background
            // and a gray label. The overlays are null-checked but the buttons themselves are not.
            controller.view.mExportMuchShotBtnIsVip.SetActive(!isVip);
        }

        if (isVip)
        {
            // 高亮显示
            controller.view.mExportMuchShotBtn.transform.Find("Background").GetComponent<Image>().sprite
                = Resources.Load<Sprite>("_sw/Enable");

            controller.view.mExportMuchShotBtn.transform.Find("Label").GetComponent<Text>().color = Color.white;

            // 高亮显示
            controller.view.mExportSingleShotBtn.transform.Find("Background").GetComponent<Image>().sprite =
                     (Resources.Load("_sw/Enable", typeof(Sprite))) as Sprite;

            controller.view.mExportSingleShotBtn.transform.Find("Label").GetComponent<Text>().color = Color.white;
        }
        else
        {
            // 灰色显示
            controller.view.mExportMuchShotBtn.transform.Find("Background").GetComponent<Image>().sprite
                = Resources.Load<Sprite>("_sw/UnAnable");

            controller.view.mExportMuchShotBtn.transform.Find("Label").GetComponent<Text>().color = Color.gray;

            // 灰色显示
            controller.view.mExportSingleShotBtn.transform.Find("Background").GetComponent<Image>().sprite =
                     (Resources.Load("_sw/UnAnable", typeof(Sprite))) as Sprite;

            controller.view.mExportSingleShotBtn.transform.Find("Label").GetComponent<Text>().color = Color.gray;
        }

        if (controller.view.mExportSingleShotBtnIsVip)
        {
            controller.view.mExportSingleShotBtnIsVip.SetActive(!isVip);
        }
    }

    /// <summary>
    /// 右侧面板的人物点击按钮状态设置
    /// </summary>
    public void RightPanekPersonItemState(bool isVip)
    {
        if(PublicAttribute.isABVersions)
        {
        }
    }

    /// <summary>
    /// 选中快照时获取当前滤镜参数
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public FilterParamterInfo.Root GetFilterRoot(long id)
    {
        // Rebuilds a filter root from the bean's fiterParameter JSON. An empty string, a missing
        // hasFilterBtn key or a parse exception all return null, and an exception is only logged.
        // DataItems read here carry no ImageFilterType. On success the panel's filterRoot is also
        // replaced with the new root.
        DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);

        if (string.IsNullOrEmpty(bean.fiterParameter))
            return null;

        try
        {
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(bean.fiterParameter);

            // 拿到当前选中状态的按钮
            if (!ToolsCommon.IsJsonDataKey(data, "hasFilterBtn"))
            {
                return null;
            }

            FilterParamterInfo.Root filterRoot = new FilterParamterInfo.Root();

            // 滤镜按钮选中状态
            filterRoot.NowFilterBtn = ToolsCommon.GetJsonString(data, "nowFilterBtn");

            // 滤镜类型按钮选中状态
            filterRoot.FilterTypeBtn = ToolsCommon.GetJsonString(data, "filterTypeBtn");

            // 获取当前最后一次添加的参数字段
            filterRoot.IsOriginal = ToolsCommon.GetJsonBool(data, "isOriginal");

            // 滤镜按钮是否添加上线稿
            filterRoot.IsStartDraw = ToolsCommon.GetJsonBool(data, "isStartDraw");

            // 添加过滤镜的滤镜按钮的状态
            filterRoot.HasFilterdNowFilterBtn = ToolsCommon.GetJsonString(data, "hasFilterBtn");

            // 添加过滤镜的滤镜类型按钮的状态
            filterRoot.HasFilterdNowTypeBtn = ToolsCommon.GetJsonString(data, "hasFilterTypeBtn");

            filterRoot.data = new List<FilterParamterInfo.DataItem>();
            // 滤镜参数数据

            for (int i = 0; i < data["data"].Count; i++)
            {
                FilterParamterInfo.DataItem dataItem = new FilterParamterInfo.DataItem();

                dataItem.Name = ToolsCommon.GetJsonString(data["data"][i], "name");

                dataItem.ColorcContrast = ToolsCommon.GetJsonFloat(data["data"][i], "colorContrast");

                dataItem.ColorSaturation = ToolsCommon.GetJsonFloat(data["data"][i], "colorSaturation");

                dataItem.ColorBrightNess = ToolsCommon.GetJsonFloat(data["data"][i], "colorBrightness");

                dataItem.LineContrast = ToolsCommon.GetJsonFloat(data["data"][i], "lineContrast");

                dataItem.LineSaturation = ToolsCommon.GetJsonFloat(data["data"][i], "lineSaturation");

                dataItem.LineBrightNess = ToolsCommon.GetJsonFloat(data["data"][i], "lineBrightness");

                dataItem.LineStrength = ToolsCommon.GetJsonFloat(data["data"][i], "lineStrength");

                filterRoot.data.Add(dataItem);
            }

            controller.view.newFilterPanel.filterRoot = filterRoot;

            return filterRoot;
        }
        catch (Exception e)
        {
            Debug.Log("Error  json解析报错::" + e);
        }

        return null;
    }

    /// <summary>
    /// 修改Sql滤镜参数
    /// </summary>
    /// <param name="btnName"></param>
    private void ModifyToSQL(long id, string btnName, DB_SigPictrureBean bean, bool IsChange = true, bool isFilterd = false)
    {
        // Acts only when id is cached. IsChange copies the panel's current buttons and the
        // original and line-draw flags into the entry. isFilterd records the current buttons as
        // the applied filter. The slider values overwrite the DataItem whose name equals btnName,
        // and a null name matches nothing. The entry is then re-serialized under the keys
        // GetFilterRoot reads and written to the bean and the model.
        foreach (KeyValuePair<long, FilterParamterInfo.Root> kv in dataItemPairs)
        {
            // 当ID存在时
            if (kv.Key.Equals(id))
            {
                if (IsChange)
                {
                    kv.Value.IsOriginal = PublicAttribute.isOriginal;

                    kv.Value.IsStartDraw = controller.view.newFilterPanel.isStartDraw;

                    kv.Value.NowFilterBtn = controller.view.newFilterPanel.mNowFiterBtn;

                    kv.Value.FilterTypeBtn = controller.view.newFilterPanel.mChooseFiterTypePre;
                }

                if (isFilterd)
                {
                    kv.Value.HasFilterdNowFilterBtn = controller.view.newFilterPanel.mNowFiterBtn;

                    kv.Value.HasFilterdNowTypeBtn = controller.view.newFilterPanel.mChooseFiterTypePre;
                }

                for (int i = 0; i < kv.Value.data.Count; i++)
                {
                    // 当按钮的名字相同时 设置赋值
                    if (kv.Value.data[i].Name.Equals(btnName))
                    {
                        FilterParamterInfo.DataItem dataItem = kv.Value.data[i];

                        dataItem.ColorcContrast = controller.view.newFilterPanel.colorContrast.value;

                        dataItem.ColorSaturation = controller.view.newFilterPanel.colorSaturation.value;

                        dataItem.ColorBrightNess = controller.view.newFilterPanel.colorBrightness.value;

                        dataItem.LineContrast = controller.view.newFilterPanel.lineContrast.value;

                        dataItem.LineSaturation = controller.view.newFilterPanel.lineSaturation.value;

                        dataItem.LineBrightNess = controller.view.newFilterPanel.lineBrightness.value;

                        dataItem.LineStrength = controller.view.newFilterPanel.lineStrength.value;
                    }
                }

                LitJson.JsonData data = new LitJson.JsonData();

                data["nowFilterBtn"] = kv.Value.NowFilterBtn;

                data["filterTypeBtn"] = kv.Value.FilterTypeBtn;

                data["isOriginal"] = kv.Value.IsOriginal;

                // 滤镜按钮是否添加上线稿
                data["isStartDraw"] = kv.Value.IsStartDraw;

                // 添加过滤镜的滤镜按钮的状态
                data["hasFilterBtn"] = kv.Value.HasFilterdNowFilterBtn;

                // 添加过滤镜的滤镜类型按钮的状态
                data["hasFilterTypeBtn"] = kv.Value.HasFilterdNowTypeBtn;

                // Items are written without the id field that FilterParameter includes, so the
                // stored JSON loses filterId after the first update.
                data["data"] = new LitJson.JsonData();

                for (int j = 0; j < kv.Value.data.Count; j++)
                {
                    FilterParamterInfo.DataItem dataInfo = kv.Value.data[j];

                    LitJson.JsonData jsonData1 = new LitJson.JsonData();

                    jsonData1["name"] = dataInfo.Name;

                    jsonData1["colorContrast"] = dataInfo.ColorcContrast;

                    jsonData1["colorSaturation"] = dataInfo.ColorSaturation;

                    jsonData1["colorBrightness"] = dataInfo.ColorBrightNess;

                    jsonData1["lineContrast"] = dataInfo.LineContrast;

                    jsonData1["lineSaturation"] = dataInfo.LineSaturation;

                    jsonData1["lineBrightness"] = dataInfo.LineBrightNess;

                    jsonData1["lineStrength"] = dataInfo.LineStrength;

                    // 将类变量数据转成Json数据
                    data["data"].Add(jsonData1);
                }

                // The panel receives a reference to the cached entry itself, so later edits to the
                // entry are seen through the panel as well.
                controller.view.newFilterPanel.filterRoot = kv.Value;

                bean.fiterParameter = data.ToJson();

                controller.mode.UpdataSigPictureParameter(id, bean.fiterParameter);
            }
        }
    }

    public void CommonSaveFilterParameter()
    {
        // The selected storyboard object's name is taken as the snapshot id and must parse as a
        // long. For a cached id, the slider values are saved under the current filter type, and
        // that same type name is passed as btnValue, so mChooseFiterTypePre is reassigned
        // unchanged.
        if (StoryBoardPanel.NowSelectGameObj)
        {
            long id = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
            Debug.Log("tag");
            if (dataItemPairs.ContainsKey(id))
                controller.controllerCommon.
                SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, id, controller.view.newFilterPanel.mChooseFiterTypePre,
                true, controller.view.newFilterPanel.mChooseFiterTypePre);
        }
    }

    /// <summary>
    /// 滤镜参数和场景界面的同步逻辑1
    /// </summary>
    public void CommonGetFilterParameter()
    {
        // For a cached id, a bean without a filtered image resets the buttons to the unfiltered
        // state and passes a null name, so no sliders load. A bean with filter_path_3d restores
        // its applied filter and loads the sliders for the applied type button. Both panels close
        // afterwards, cached or not.
        if (StoryBoardPanel.NowSelectGameObj)
        {
            long id = long.Parse(StoryBoardPanel.NowSelectGameObj.name);

            DB_SigPictrureBean currentBean = controller.mode.SelectSigPictureFromID(id);

            if (dataItemPairs.ContainsKey(id))
            {
                if (string.IsNullOrEmpty(currentBean.filter_path_3d))
                {
                    controller.controllerCommon.
                    ChangeNowItemGetFilterParameter(id, null, false);
                }
                else
                {
                    // 替换滤镜参数
                    controller.controllerCommon.
                    ChangeNowItemGetFilterParameter(id, controller.controllerCommon.
                    dataItemPairs[currentBean.id].HasFilterdNowTypeBtn, true);
                }
            }

            controller.view.newFilterPanel.parameterPanel.gameObject.Hide();
            controller.filterTypeCommon.ClickTypePanelClose(controller.view.filterTypePanel.filterTypePanel);
        }
    }

    /// <summary>
    /// 保存当前滤镜参数 和 按钮状态到数据库
    /// </summary>
    /// <param name="isResetmChooseFiterTypePre"> 是否清除掉当前选中的 滤镜类型 </param>
    public void SaveFilterParameter(List<Button> btnTypeList, long id,
                                    string btnName = null, bool IsChange = true,
                                    string btnValue = null, bool isResetmChooseFiterTypePre = false, bool isFilterd = false)
    {
        // btnValue is applied before the reset flag, so a reset wins when both are given. An empty
        // fiterParameter seeds defaults. Otherwise a named button updates through ModifyToSQL, an
        // uncached id is loaded from its JSON (or seeded with defaults if that fails), and a
        // cached id is re-serialized as it is.
        Debug.Log("mChooseFiterTypePre::" + controller.view.newFilterPanel.mChooseFiterTypePre);

        if (btnValue != null)
        {
            controller.view.newFilterPanel.mChooseFiterTypePre = btnValue;
        }

        if (isResetmChooseFiterTypePre)
        {
            controller.view.newFilterPanel.mChooseFiterTypePre = null;
        }

        // 存储参数的字典为空
        DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);

        // FilterParameter adds the id with Dictionary.Add, so this path expects the id not to be
        // cached yet.
        if (string.IsNullOrEmpty(bean.fiterParameter))
        {
            // 当切换场景时 filterRoot为空，需要重新在数据库进行赋初值
            FilterParameter(btnTypeList, id,bean);
        }
        else
        {
            // 判断按键名是否为空
            if (btnName != null)
                ModifyToSQL(id, btnName, bean, IsChange, isFilterd);
            else if (!IsIdData(id))
            {
                // 将相应数据存添加到字典
                FilterParamterInfo.Root filterRoot = GetFilterRoot(id);

                // 判断是否第一次添加数据 或者 原数据就是字典数据
                if (filterRoot != null)
                {
                    // The parsed root is cached only when the stored JSON produced one. Otherwise
                    // defaults are seeded, so either branch leaves exactly one entry for the id.
                    dataItemPairs.Add(id, filterRoot);
                }
                else
                {
                    FilterParameter(controller.view.filterTypePanel.btnTypeList, id, bean);
                }
            }
            else
            {
                ModifyToSQL(id, btnName, bean, IsChange, isFilterd);
            }
        }
    }

    /// <summary>
    /// 判断当前ID值在数据库中是否存在
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool IsIdData(long id)
    {
        // Equivalent to dataItemPairs.ContainsKey, done by a linear scan. It checks the in-memory
        // cache, not the database.
        foreach (KeyValuePair<long, FilterParamterInfo.Root> kv in dataItemPairs)
        {
            if (kv.Key == id)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 将滤镜参数数据设置为初始值
    /// </summary>
    /// <returns></returns>
    private void FilterParameter(List<Button> btnTypeList, long id, DB_SigPictrureBean bean)
    {
        // 创建一个大的数组为Data数据类型
        LitJson.JsonData dataList = new LitJson.JsonData();

        // 创建一个类用来存储需要的数据参数
        FilterParamterInfo.Root filterRoot = new FilterParamterInfo.Root();

        // 初始化 “原稿”和 “上线稿” 参数
        dataList["isOriginal"] = true;

        // Defaults are Original as both the current and the applied filter button, no type button,
        // original on and line drawing off. One DataItem is built per type button from its
        // FilterParameterInit, in list order, so data indexes follow btnTypeList. The root is then
        // cached and its JSON stored on the bean and in the model.
        dataList["isStartDraw"] = false;

        dataList["nowFilterBtn"] = "Original";

        dataList["filterTypeBtn"] = null;

        dataList["hasFilterBtn"] = "Original";

        dataList["hasFilterTypeBtn"] = null;

        dataList["data"] = new LitJson.JsonData();

        // 创建的变量存储为初始值存储到数据库
        filterRoot.IsOriginal = true;

        filterRoot.IsStartDraw = false;

        filterRoot.NowFilterBtn = "Original";

        filterRoot.HasFilterdNowFilterBtn = "Original";

        filterRoot.FilterTypeBtn = null;

        filterRoot.HasFilterdNowTypeBtn = null;

        filterRoot.data = new List<FilterParamterInfo.DataItem>();

        // 生成btnTypeList数量的参数数据
        for (int i = 0; i < btnTypeList.Count; i++)
        {
            LitJson.JsonData data = new LitJson.JsonData();

            FilterParamterInfo.DataItem dataItem = new FilterParamterInfo.DataItem();

            var init = btnTypeList[i].GetComponent<FilterParameterInit>();

            data["name"] = init.name;

            // The JSON item stores filterId, which the in-memory DataItem does not keep, while
            // ImageFilterType goes only into the DataItem.
            data["id"] = init.filterId;

            data["colorContrast"] = init.colorContrast;

            data["colorSaturation"] = init.colorSaturation;

            data["colorBrightness"] = init.colorBrightness;

            data["lineContrast"] = init.lineContrast;

            data["lineSaturation"] = init.lineSaturation;

            data["lineBrightness"] = init.lineBrightness;

            data["lineStrength"] = init.lineStrength;

            dataList["data"].Add(data);

            dataItem.Name = init.name;

            dataItem.ColorcContrast = init.colorContrast;

            dataItem.ColorSaturation = init.colorSaturation;

            dataItem.ColorBrightNess = init.colorBrightness;

            dataItem.LineContrast = init.lineContrast;

            dataItem.LineSaturation = init.lineSaturation;

            dataItem.LineBrightNess = init.lineBrightness;

            dataItem.LineStrength = init.lineStrength;

            dataItem.ImageFilterType = init.imageFilterType;

            filterRoot.data.Add(dataItem);
        }

        dataItemPairs.Add(id, filterRoot);

        bean.fiterParameter = dataList.ToJson();

        controller.mode.UpdataSigPictureParameter(id, bean.fiterParameter);
    }

    /// <summary>
    ///获取滤镜参数
    /// </summary>
    /// <param name="btnName"></param>
    public void GetFilterParameter(long id, string btnName, bool isSetBtnState = true)
    {
        // 从数据库中读取数据 和 点击按钮按钮状态设置
        foreach (KeyValuePair<long, FilterParamterInfo.Root> kv in dataItemPairs)
        {
            // For a cached id, the entry's current buttons and flags are copied into the panel and
            // PublicAttribute, the buttons are optionally re-highlighted, and the sliders are
            // loaded from the DataItem named btnName. An uncached id changes nothing, and an
            // unknown name leaves the sliders as they are.
            if (kv.Key.Equals(id))
            {
                // 当ID存在时读取数据
                controller.view.newFilterPanel.mNowFiterBtn = kv.Value.NowFilterBtn;

                Debug.Log("mNowFiterBtn::" + controller.view.newFilterPanel.mNowFiterBtn);

                controller.view.newFilterPanel.mChooseFiterTypePre = kv.Value.FilterTypeBtn;

                controller.view.newFilterPanel.isStartDraw = kv.Value.IsStartDraw;

                PublicAttribute.isOriginal = kv.Value.IsOriginal;

                if (isSetBtnState)
                    SetBtnState(controller.view.newFilterPanel.mNowFiterBtn,
                    controller.view.newFilterPanel.mChooseFiterTypePre);

                for (int i = 0; i < kv.Value.data.Count; i++)
                {
                    // 当按钮的名字相同时
                    if (kv.Value.data[i].Name.Equals(btnName))
                    {
                        FilterParamterInfo.DataItem data = kv.Value.data[i];

                        controller.view.newFilterPanel.colorContrast.value = data.ColorcContrast;

                        controller.view.newFilterPanel.colorSaturation.value = data.ColorSaturation;

                        controller.view.newFilterPanel.colorBrightness.value = data.ColorBrightNess;

                        controller.view.newFilterPanel.lineContrast.value = data.LineContrast;

                        controller.view.newFilterPanel.lineSaturation.value = data.LineSaturation;

                        controller.view.newFilterPanel.lineBrightness.value = data.LineBrightNess;

                        controller.view.newFilterPanel.lineStrength.value = data.LineStrength;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 滤镜参数同步 场景快照点击切换到当前数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="btnName"></param>
    /// <param name="HasFilter"></param>
    public void ChangeNowItemGetFilterParameter(long id, string btnName, bool HasFilter = false)
    {
        // 更换滤镜参数
        foreach (KeyValuePair<long, FilterParamterInfo.Root> kv in dataItemPairs)
        {
            // With HasFilter, the applied filter becomes current: the panel and the entry take the
            // HasFilterdNow buttons, isOriginal is forced false in both, and the buttons are
            // highlighted as filtered. Without it, only the highlight is reset to the unfiltered
            // default. The sliders then load from btnName's DataItem when one matches.
            if (kv.Key.Equals(id))
            {
                if (HasFilter)
                {
                    controller.view.newFilterPanel.mNowFiterBtn = kv.Value.HasFilterdNowFilterBtn;

                    Debug.Log("mNowFiterBtn::" + controller.view.newFilterPanel.mNowFiterBtn);

                    controller.view.newFilterPanel.mChooseFiterTypePre = kv.Value.HasFilterdNowTypeBtn;

                    kv.Value.NowFilterBtn = kv.Value.HasFilterdNowFilterBtn;

                    kv.Value.FilterTypeBtn = kv.Value.HasFilterdNowTypeBtn;

                    controller.view.newFilterPanel.isStartDraw = kv.Value.IsStartDraw;

                    PublicAttribute.isOriginal = false;

                    kv.Value.IsOriginal = PublicAttribute.isOriginal;

                    ChangeItemSetBtnState(kv.Value.HasFilterdNowFilterBtn,
                    kv.Value.HasFilterdNowTypeBtn, HasFilter);
                }
                else
                {
                    ChangeItemSetBtnState(kv.Value.HasFilterdNowFilterBtn,
                    kv.Value.HasFilterdNowTypeBtn, HasFilter);
                }

                for (int i = 0; i < kv.Value.data.Count; i++)
                {
                    // 当按钮的名字相同时
                    if (kv.Value.data[i].Name.Equals(btnName))
                    {
                        FilterParamterInfo.DataItem data = kv.Value.data[i];

                        controller.view.newFilterPanel.colorContrast.value = data.ColorcContrast;

                        controller.view.newFilterPanel.colorSaturation.value = data.ColorSaturation;

                        controller.view.newFilterPanel.colorBrightness.value = data.ColorBrightNess;

                        controller.view.newFilterPanel.lineContrast.value = data.LineContrast;

                        controller.view.newFilterPanel.lineSaturation.value = data.LineSaturation;

                        controller.view.newFilterPanel.lineBrightness.value = data.LineBrightNess;

                        controller.view.newFilterPanel.lineStrength.value = data.LineStrength;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 按钮设置
    /// </summary>
    /// <param name="NowFiterBtn"></param>
    /// <param name="FilterTypeBtn"></param>
    public void SetBtnState(string NowFiterBtn, string FilterTypeBtn)
    {
        // ClickBtnOutLine is called on filterBtn[0] first, then on the button whose name equals
        // NowFiterBtn, if any. The type button named FilterTypeBtn is highlighted and its
        // imageFilterType becomes the panel's filterType. A null type clears all type highlights.
        controller.newFilterCommon.ClickBtnOutLine(controller.view.newFilterPanel.filterBtn[0]);

        for (int i = 0; i < controller.view.newFilterPanel.filterBtn.Count; i++)
        {
            if (controller.view.newFilterPanel.filterBtn[i].name == NowFiterBtn)
            {
                controller.view.newFilterPanel.mNowFiterBtn = controller.view.newFilterPanel.filterBtn[i].name;

                controller.newFilterCommon.ClickBtnOutLine(controller.view.newFilterPanel.filterBtn[i]);

                break;
            }
        }

        Debug.Log("高亮mNowFiterBtn" + controller.view.newFilterPanel.mNowFiterBtn);

        controller.view.newFilterPanel.mChooseFiterTypePre = FilterTypeBtn;

        Debug.Log("高亮mChooseFiterTypePre" + FilterTypeBtn);

        // 为空时关闭当前子按钮的高亮
        if (controller.view.newFilterPanel.mChooseFiterTypePre == null)
        {
            controller.filterTypeCommon.ClickOutLineClose(controller.view.filterTypePanel.btnTypeList);
        }

        for (int i = 0; i < controller.view.filterTypePanel.btnTypeList.Count; i++)
        {
            if (controller.view.filterTypePanel.btnTypeList[i].name == FilterTypeBtn)
            {
                controller.filterTypeCommon.ClickOutLine(controller.view.filterTypePanel.btnTypeList[i],
                controller.view.filterTypePanel.btnTypeList);

                controller.view.
                newFilterPanel.filterType = controller.view.filterTypePanel.btnTypeList
                    [i].GetComponent<FilterParameterInit>().imageFilterType;

                Debug.LogError("设置filterType::" + controller.view.newFilterPanel.filterType);

                break;
            }
        }
    }

    /// <summary>
    /// 更换当前场景快照的时候调用
    /// HasFilterd为true说明场景快照物体添加过滤镜，为false说明没有
    /// </summary>
    /// <param name="NowFiterBtn"></param>
    /// <param name="FilterTypeBtn"></param>
    /// <param name="HasFilterd"></param>
    public void ChangeItemSetBtnState(string NowFiterBtn, string FilterTypeBtn, bool HasFilterd = false)
    {
        // isOriginal is set false in both branches. With HasFilterd this follows SetBtnState but
        // also stores the type in mOriginFiterTypePre, and inside the loop mChooseFiterTypePre
        // briefly holds the filter button name before FilterTypeBtn overwrites it. Without it, the
        // panel returns to filterBtn[0] with line drawing off, no original type and all type
        // highlights cleared, while mChooseFiterTypePre takes NowFiterBtn.
        PublicAttribute.isOriginal = false;

        controller.newFilterCommon.ClickBtnOutLine(controller.view.newFilterPanel.filterBtn[0]);

        if (HasFilterd)
        {
            for (int i = 0; i < controller.view.newFilterPanel.filterBtn.Count; i++)
            {
                if (controller.view.newFilterPanel.filterBtn[i].name == NowFiterBtn)
                {
                    controller.view.newFilterPanel.mNowFiterBtn = controller.
                    view.newFilterPanel.filterBtn[i].name;

                    Debug.Log("mNowFiterBtn::" + NowFiterBtn);

                    controller.view.newFilterPanel.filterType = controller.
                    view.newFilterPanel.GetFilterTypeByNowBtn();

                    controller.view.newFilterPanel.mChooseFiterTypePre = NowFiterBtn;

                    controller.newFilterCommon.
                    ClickBtnOutLine(controller.view.newFilterPanel.filterBtn[i]);

                    break;
                }
            }

            controller.view.newFilterPanel.mChooseFiterTypePre = FilterTypeBtn;

            controller.view.newFilterPanel.mOriginFiterTypePre = FilterTypeBtn;

            Debug.Log("高亮mChooseFiterTypePre" + FilterTypeBtn);

            // 为空时关闭当前子按钮的高亮
            if (controller.view.newFilterPanel.mChooseFiterTypePre == null)
            {
                controller.filterTypeCommon.
                ClickOutLineClose(controller.view.filterTypePanel.btnTypeList);
            }

            for (int i = 0; i < controller.view.filterTypePanel.btnTypeList.Count; i++)
            {
                if (controller.view.filterTypePanel.btnTypeList[i].name == FilterTypeBtn)
                {
                    controller.filterTypeCommon.ClickOutLine(controller.view.
                    filterTypePanel.btnTypeList[i],
                    controller.view.filterTypePanel.btnTypeList);

                    Debug.LogError("设置filterType::" + controller.view.newFilterPanel.filterType);

                    controller.view.newFilterPanel.filterType = controller.view.filterTypePanel.btnTypeList
                    [i].GetComponent<FilterParameterInit>().imageFilterType;

                    break;
                }
            }
        }
        else
        {
            controller.view.newFilterPanel.isStartDraw = false;

            controller.view.newFilterPanel.mNowFiterBtn = controller.view.newFilterPanel.filterBtn[0].name;

            controller.view.newFilterPanel.filterType = controller.view.newFilterPanel.GetFilterTypeByNowBtn();

            controller.view.newFilterPanel.mChooseFiterTypePre = NowFiterBtn;

            Debug.Log("mNowFiterBtn::" + controller.view.newFilterPanel.mNowFiterBtn);

            controller.view.newFilterPanel.mOriginFiterTypePre = null;

            // 当快照调节没有添加滤镜时滤镜和滤镜类型栏要同时关闭
            controller.filterTypeCommon.ClickOutLineClose(controller.view.filterTypePanel.btnTypeList);
        }
    }

    /// <summary>
    /// 复制滤镜参数
    /// </summary>
    /// <param name="CopyId"></param>
    /// <param name="PasteId"></param>
    public void CopyFilterParameter(long CopyId, long PasteId)
    {
        // Both ids must be cached. The flags and buttons are copied, and the slider values are
        // copied by index over the source's items, which relies on the target having at least as
        // many items. Both seeded from the same btnTypeList meet that. Names and ImageFilterType
        // are kept, and nothing is written to the database here.
        if (!dataItemPairs.ContainsKey(CopyId) ||
        !dataItemPairs.ContainsKey(PasteId))
        {
            return;
        }

        FilterParamterInfo.Root filterRoot0 = dataItemPairs[CopyId];

        FilterParamterInfo.Root filterRoot1 = dataItemPairs[PasteId];

        filterRoot1.IsOriginal = filterRoot0.IsOriginal;

        filterRoot1.IsStartDraw = filterRoot0.IsStartDraw;

        filterRoot1.NowFilterBtn = filterRoot0.NowFilterBtn;

        filterRoot1.FilterTypeBtn = filterRoot0.FilterTypeBtn;

        filterRoot1.HasFilterdNowFilterBtn = filterRoot0.HasFilterdNowFilterBtn;

        filterRoot1.HasFilterdNowTypeBtn = filterRoot0.HasFilterdNowTypeBtn;

        for (int i = 0; i < filterRoot0.data.Count; i++)
        {
            filterRoot1.data[i].ColorcContrast = filterRoot0.data[i].ColorcContrast;

            filterRoot1.data[i].ColorSaturation = filterRoot0.data[i].ColorSaturation;

            filterRoot1.data[i].ColorBrightNess = filterRoot0.data[i].ColorBrightNess;

            filterRoot1.data[i].LineContrast = filterRoot0.data[i].LineContrast;

            filterRoot1.data[i].LineSaturation = filterRoot0.data[i].LineSaturation;

            filterRoot1.data[i].LineBrightNess = filterRoot0.data[i].LineBrightNess;

            filterRoot1.data[i].LineStrength = filterRoot0.data[i].LineStrength;
        }
    }

    /// <summary>
    /// 保存滤镜参数
    /// </summary>
    public string SaveFilterParameter()
    {
        // A flat snapshot of the live panel: the seven sliders, the colour toggle, the chosen
        // type, isOriginal and isStartDraw. Its keys differ from the per-id cache format, and
        // LoadFilterParameter reads exactly these keys back.
        LitJson.JsonData parameter = new LitJson.JsonData();

        parameter["ColorContrast"] = controller.view.newFilterPanel.colorContrast.value;

        parameter["ColorSaturation"] = controller.view.newFilterPanel.colorSaturation.value;

        parameter["ColorBrightNess"] = controller.view.newFilterPanel.colorBrightness.value;

        parameter["IsOn"] = controller.view.newFilterPanel.colorEnable.isOn;

        parameter["LineContrast"] = controller.view.newFilterPanel.lineContrast.value;

        parameter["LineSaturation"] = controller.view.newFilterPanel.lineSaturation.value;

        parameter["LineBrightNess"] = controller.view.newFilterPanel.lineBrightness.value;

        parameter["LineStrength"] = controller.view.newFilterPanel.lineStrength.value;

        parameter["FilterTypeBtn"] = controller.view.newFilterPanel.mChooseFiterTypePre;

        parameter["IsOriginal"] = PublicAttribute.isOriginal;

        parameter["IsStartDraw"] = controller.view.newFilterPanel.isStartDraw;

        return parameter.ToJson();
    }

    public void LoadFilterParameter(string jsonStr)
    {
        Debug.Log("选中快照的滤镜参数::");

        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("加载数据不能为空");

            return;
        }

        // Every key except FilterTypeBtn is required, and a missing one throws. float.Parse and
        // bool.Parse use the current culture and throw on text they cannot read.
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(jsonStr);

        controller.view.newFilterPanel.colorContrast.value = float.Parse(data["ColorContrast"].ToString());

        controller.view.newFilterPanel.colorSaturation.value = float.Parse(data["ColorSaturation"].ToString());

        controller.view.newFilterPanel.colorBrightness.value = float.Parse(data["ColorBrightNess"].ToString());

        controller.view.newFilterPanel.colorEnable.isOn = bool.Parse(data["IsOn"].ToString());

        controller.view.newFilterPanel.lineContrast.value = float.Parse(data["LineContrast"].ToString());

        controller.view.newFilterPanel.lineSaturation.value = float.Parse(data["LineSaturation"].ToString());

        controller.view.newFilterPanel.lineBrightness.value = float.Parse(data["LineBrightNess"].ToString());

        controller.view.newFilterPanel.lineStrength.value = float.Parse(data["LineStrength"].ToString());

        controller.view.newFilterPanel.isStartDraw = bool.Parse(data["IsStartDraw"].ToString());

        PublicAttribute.isOriginal = bool.Parse(data["IsOriginal"].ToString());

        Debug.Log("选中快照的滤镜参数::isOriginal" + PublicAttribute.isOriginal);

        // 判断字段里面是否包含指定的键
        if (StringUtils.CheckContains(data, "FilterTypeBtn"))
        {
            // When the key exists, the type button with a matching name is highlighted, and both
            // the type panel and the parameter panel are closed.
            string btnValue = data["FilterTypeBtn"].ToString();

            controller.view.newFilterPanel.mChooseFiterTypePre = btnValue;

            Debug.Log("高亮mChooseFiterTypePre" + btnValue);

            if (controller.view.newFilterPanel.mChooseFiterTypePre == null)
            {
                controller.filterTypeCommon.ClickOutLineClose(controller.view.filterTypePanel.btnTypeList);
            }

            for (int i = 0; i < controller.view.filterTypePanel.btnTypeList.Count; i++)
            {
                if (controller.view.filterTypePanel.btnTypeList[i].name == btnValue)
                {
                    controller.filterTypeCommon.ClickOutLine(controller.view.
                    filterTypePanel.btnTypeList[i],
                    controller.view.filterTypePanel.btnTypeList);

                    break;
                }
            }

            // 当添加过滤镜时滤镜参数赋值完毕面板隐藏
            controller.filterTypeCommon.ClickTypePanelClose(controller.view.filterTypePanel.filterTypePanel);

            controller.view.newFilterPanel.parameterPanel.gameObject.Hide();
        }
    }

    /// <summary>
    /// 滤镜原稿对滤镜上线稿赋值
    /// 键值样式 颜色对比度，饱和度，亮度 线条 对比度 饱和度 亮度
    /// </summary>
    public void OriFilterParameter()
    {
        // The panel's own ClickOri does the work.
        controller.view.newFilterPanel.ClickOri();
    }

    /// <summary>
    /// 原稿赋值
    /// 键值样式 颜色对比度，饱和度，亮度 线条 对比度 饱和度 亮度
    /// </summary>
    public void OriClickParameter()
    {
        // Zeroes all seven sliders and turns the colour toggle on. Button highlights and
        // isOriginal are left untouched.
        controller.view.newFilterPanel.colorContrast.value = 0;

        controller.view.newFilterPanel.colorSaturation.value = 0;

        controller.view.newFilterPanel.colorBrightness.value = 0;

        controller.view.newFilterPanel.colorEnable.isOn = true;

        controller.view.newFilterPanel.lineContrast.value = 0;

        controller.view.newFilterPanel.lineSaturation.value = 0;

        controller.view.newFilterPanel.lineBrightness.value = 0;

        controller.view.newFilterPanel.lineStrength.value = 0;
    }

    /// <summary>
    /// 显示Mask
    /// </summary>
    /// <param name="active"></param>
    public void SetMask(bool active)
    {
        // Outlines are switched off whether the mask is being shown or hidden.
        controller.allItemControl.EnabledOutline(false);
        controller.view.Mask.gameObject.SetActive(active);
    }

    /// <summary>
    /// 进入IK动作调解
    /// </summary>
    public void EnterCustomModel()
    {
        Debug.Log(" enter custom model ....");

        // Requires a selected item. Drag and move are disabled on it even when it has no
        // IKSolverFullBodyControl, and only with a solver does the mode switch to CustomAction.
        // The camera pose is stored in every case for ExitCustomModel to restore.
        if (!controller.allItemControl.SelectItemGo)
            return;

        controller.iKController.ikSolver = controller.allItemControl.SelectItemGo.GetComponent<IKSolverFullBodyControl>();

        controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().CanDrag = false;
        controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().CanMove = false;

        if (controller.iKController.ikSolver)
        {
            PublicAttribute.mOperatingType = EnumController.OperatingType.CustomAction;
            controller.allItemControl.EnabledOutline(false);
            controller.iKController.InitialValue();
        }

        cameraPosition = Camera.main.transform.position;
        cameraQuaternion = Camera.main.transform.rotation;
    }

    /// <summary>
    /// 退出Ik动作调解
    /// </summary>
    public void ExitCustomModel()
    {
        Debug.Log(" exit custom model ....");

        // Closes the custom actions panel and mask, resets both operating-type fields to
        // Unsetectitem and clears IsCustom. A present solver resets its list and re-reads its
        // slider values. The camera returns to the pose EnterCustomModel stored, or to the fields'
        // default values if enter never ran.
        controller.view.rightPanelCanvas.transform
              .Find("CustomActionsPanel").gameObject.SetActive(false);
        PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
        controller.view.toolBarPanel.customMaskPanel.gameObject.Hide();

        controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
        controller.view.leftPanel.SetLeftPanleMask(false);

        PublicAttribute.IsCustom = false;

        if (controller.iKController.ikSolver)
        {
            controller.iKController.ikSolver.ResetList();
            controller.iKController.ikSolver.GetSliderValue();
        }

        Camera.main.transform.position = cameraPosition;
        Camera.main.transform.rotation = cameraQuaternion;
    }

    /// <summary>
    /// 从下往上查找返回最后一个子物体
    /// </summary>
    /// <param name="child"></param>
    /// <returns></returns>
    public Transform GetNowTransform(Transform child)
    {
        // GetComponentsInParent lists the child first and the root last. The first entry whose
        // name equals the root's name is found. At index 0 the child itself is returned; otherwise
        // the entry just before the match is. Example: C under B under root R gives [C, B, R], a
        // match at 2, and the result B.
        if (child == null)
        {
            Debug.Log("null");

            return null;
        }

        Transform Normaltrans = null;

        for (int i = 0; i < child.GetComponentsInParent<Transform>().Length; i++)
        {
            if (child.GetComponentsInParent<Transform>()[i].name == child.transform.root.name)
            {
                if (i == 0)
                {
                    return child;
                }
                else
                {
                    // 数组最低从1开始取值
                    Normaltrans = child.GetComponentsInParent<Transform>()[i - 1];
                }

                break;
            }
        }

        return Normaltrans;
    }

    /// <summary>
    /// 从下往上查找返回中间物体
    /// </summary>
    /// <param name="child"></param>
    /// <returns></returns>
    public Transform GetSelectTransform(Transform child)
    {
        // Same walk as GetNowTransform, but the result is two steps below the matched entry.
        // Example: [C, B, A, R] matches at 3 and gives B. It needs at least two levels between the
        // child and the matched entry, or i - 2 falls outside the array.
        Transform Normaltrans = null;

        for (int i = 0; i < child.GetComponentsInParent<Transform>().Length; i++)
        {
            if (child.GetComponentsInParent<Transform>()[i].name == child.transform.root.name)
            {
                // 数组最低从1开始取值,获取倒数第二个值
                Normaltrans = child.GetComponentsInParent<Transform>()[i - 2];

                break;
            }
        }

        return Normaltrans;
    }

    /// <summary>
    /// 修改物体Layer
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="targetLayer"></param>
    public void ChangeLayer(Transform trans, string targetLayer)
    {
        // NameToLayer returns -1 for an unknown layer name, so nothing changes and only a log is
        // written. Otherwise the layer is set on trans and, recursively, on every descendant,
        // including inactive ones, since foreach over a Transform visits each direct child.
        if (LayerMask.NameToLayer(targetLayer) == -1)
        {
            Debug.Log("Layer中不存在，请手动添加LayerName");

            return;
        }

        trans.gameObject.layer = LayerMask.NameToLayer(targetLayer);

        foreach (Transform t in trans)
        {
            ChangeLayer(t, targetLayer);
        }
    }

    /// <summary>
    /// 重置场景界面
    /// </summary>
    public void InitScenceView()
    {
        Debug.Log("初始化左面板");
        // Resets the preset button group, closes the transform popup and unselects any selected
        // item. It then shows the 2D or 3D left panel for the current dimension, or closes the
        // left panel on the storyboard page, and finally sets both operating-type fields to
        // Unsetectitem.
        Singleton<ControllerManager>.
        Instance.view.leftPanel.presetPanelGo.GetComponent<ButtonGroup>().SetBtnDefView();
        Singleton<ControllerManager>.
        Instance.view.leftPanel.presetPanelGo.GetComponent<ButtonGroup>().SetBtnView();
        Debug.Log("PublicAttribute.mDimension" + PublicAttribute.mDimension);
        Debug.Log("PublicAttribute.isStoryBoardPanel" + PublicAttribute.isStoryBoardPanel);

        controller.view.popupWindow.IsTransWindow(false);

        if (controller.allItemControl.SelectItemGo)
        {
            controller.allItemControl.EnabledOutline(controller.
            allItemControl.SelectItemGo, false, true);

            controller.allItemControl.ResetItem();
            controller.allItemControl.SelectItemGo = null;
        }

        // 2D
        if (PublicAttribute.mDimension == EnumController.Dimension.TWO &&
        !PublicAttribute.isStoryBoardPanel)
        {
            Debug.Log("2D");
            controller.view.leftPanel.TwoScene();
            controller.view.leftPanel.SetPhoneFrameColorForTextureDef();
        }

        // 3D
        if (PublicAttribute.mDimension == EnumController.Dimension.THREE &&
        !PublicAttribute.isStoryBoardPanel)
        {
            Debug.Log("打开了三维面板");
            controller.view.leftPanel.ThreeScene();
            controller.view.leftPanel.SetPhoneFrameColorForTextureDef();
        }

        if (PublicAttribute.isStoryBoardPanel)
        {
            Debug.Log("全部关闭");
            controller.view.leftPanel.CloseLeftPanle();
        }

        Debug.Log("执行");
        controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
        PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
    }

    /// <summary>
    /// 获取当前子物体个数
    /// </summary>
    /// <param name="transform"></param>
    /// <returns></returns>
    public int GetNowTransChildCountFrom(Transform transform)
    {
        // GetComponentsInChildren counts the transform itself and every active descendant, not
        // only direct children, so a lone object returns 1.
        return transform.GetComponentsInChildren<Transform>().Length;
    }

    /// <summary>
    /// 判断场景是否只有一个背景
    /// </summary>
    /// <returns></returns>
    public GameObject FindBGIsOnlyOne()
    {
        // Looks up the path Background directly under ObjectPool and returns it if active,
        // otherwise null. It does not count how many backgrounds exist.
        if (GameObject.Find("ObjectPool/Background"))
        {
            return GameObject.Find("ObjectPool/Background").gameObject;
        }

        return null;
    }

    public IEnumerator ShotScreenCoroutine()
    {
        try
        {
            // Opens a single-file dialog in PROJECT_ARCHIVE, filtered to sbm and td files. A
            // cancelled dialog returns an empty array and ends the coroutine. Otherwise the first
            // file goes to saveOpen.OpenJsonData, and the coroutine then waits for the end of the
            // frame. The catch rethrows unchanged.
            var extensions = new[] {
                new SFB.ExtensionFilter ("分镜大师", "sbm", "td"),
            };

            // 打开资源管理器
            var patch = SFB.StandaloneFileBrowser.OpenFilePanel("打开项目", Constant.PROJECT_ARCHIVE, extensions, false);

            if (patch == null || patch.Length < 1)
            {
                yield break;
            }

            controller.saveOpen.OpenJsonData(patch[0], null);
        }
        catch (Exception)
        {
            throw;
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 素材需要专业版时弹出升级提示
    /// </summary>
    /// <param name="sceneName"></param>
    public void SetIsUpdateVip(string sceneName)
    {
        // Shows the upgrade prompt with sceneName in front of the message. Confirming opens the
        // user info panel, hides the new-project panel and clears the mask state. Both other
        // callbacks only close the prompt.
        controller.view.hintCanvas.HintWindo(true, () =>
        {
            // 用于更新vip
            controller.tool.ShowUserInfoPanel();
            controller.view.newPanel.NewProjectPanel.SetActive(false);
            PublicAttribute.SetMask = false;
            controller.view.Mask.SetActive(false);
        }, () =>
        {
            controller.view.hintCanvas.HintWindo(false);
        }, () =>
        {
            // 仅用于场景加载
            controller.view.hintCanvas.HintWindo(false);
        }
            , sceneName + "素材需要专业版才能使用，是否升级？");
    }

    /// <summary>
    /// 是否升级为会员方法体
    /// </summary>
    private void UpdeateVip()
    {
        // The store response carries data and seqId, which DecodeData turns into JSON with a
        // result field. A result equal to Code.YES unlocks: isVipLock false, isUILock true, locked
        // buttons enabled, and VipCheck runs again to start the countdown. A failed TryParse
        // leaves resultTemp at 0, which counts as any other result and leaves isUILock false.
        controller.stores.VipSet((data) =>
        {
            LitJson.JsonData vipSetData = LitJson.JsonMapper.ToObject(data);

            // 解决中文乱码问题
            string temp = ToolsCommon.DecodeData(
            vipSetData["data"].ToString(), vipSetData["seqId"].ToString(), true);

            LitJson.JsonData tempJson = LitJson.JsonMapper.ToObject(temp);

            string result = tempJson["result"].ToString();

            int resultTemp = 0;

            // 解析Json数据
            if (int.TryParse(result, out resultTemp))
            {
            }

            if (resultTemp.Equals((int)EnumController.Code.YES))
            {
                PublicAttribute.isVipLock = false;
                PublicAttribute.isUILock = true;
                IsVipCheck(true);
                VipCheck();
            }
            else
            {
                PublicAttribute.isUILock = false;
            }
        });
    }

    /// <summary>
    /// 获取到当前VIP状态并设置接口类型
    /// </summary>
    public void VipCheck(string sceneName = null)
    {
        // A result of YES or VIP_TIME counts as usable. While isUILock is set, the toolbar shows
        // 15 minus the reported time and VipCheck schedules itself again after 60 s. Example: time
        // 4 shows 11, and a missing time shows 15. With a sceneName the trial prompt appears, and
        // its confirm runs UpdeateVip. Any other result locks the UI, shows the upgrade prompt and
        // sets the toolbar to 0.
        controller.stores.VipCheck((data) =>
        {
            LitJson.JsonData vecData = LitJson.JsonMapper.ToObject(data);

            // 解决中文乱码问题
            string temp = ToolsCommon.DecodeData(
            vecData["data"].ToString(), vecData["seqId"].ToString(), true);

            LitJson.JsonData tempJson = LitJson.JsonMapper.ToObject(temp);

            string result = tempJson["result"].ToString();

            string time = null;

            if (ToolsCommon.IsJsonDataKey(tempJson, "time"))
            {
                time = tempJson["time"].ToString();
            }

            int resultTemp = 0, tempForTime = 0;

            // 解析Json数据
            int.TryParse(result, out resultTemp);

            int.TryParse(time, out tempForTime);

            if (resultTemp.Equals((int)EnumController.Code.YES) ||
            resultTemp.Equals((int)EnumController.TimeControl.VIP_TIME))
            {
                if (PublicAttribute.isUILock)
                {
                    // 将剩余的时间转存到控制器脚本存储
                    controller.view.toolBarPanel.OnSetSkyTxt(15 - tempForTime);

                    ToolsCommon.DelayedTime(60, () =>
                    {
                        VipCheck();
                    });
                }
                else
                {
                    controller.view.toolBarPanel.OnSetSkyTxt(0);
                }

                if (sceneName != null)
                    controller.view.hintCanvas.HintWindo(true, () =>
                    {
                        // 用于更新vip
                        UpdeateVip();
                    }, () =>
                    {
                        controller.view.hintCanvas.HintWindo(false);
                    }, () =>
                    {
                        // 仅用于场景加载
                        controller.view.hintCanvas.HintWindo(false);
                    }
                        , "功能需要开通VIP，您现在有15分钟免费试用时间，是否试用?");
            }
            else
            {
                PublicAttribute.isVipLock = true;
                PublicAttribute.isUILock = false;
                SetIsUpdateVip(sceneName);
                IsVipCheck(false);
                controller.view.toolBarPanel.OnSetSkyTxt(0);
            }
        });
    }

    /// <summary>
    /// 判断是否登录VIP接口,true代表可用，false不可用
    /// </summary>
    /// <param name="isVip"></param>
    public void IsVipCheck(bool isVip)
    {
        // Every object in uiLockList needs a Button and a child named UILock. true makes the
        // button interactable and hides the lock, and false does the reverse.
        if (isVip)
        {
            foreach (var item in PublicAttribute.uiLockList)
            {
                item.GetComponent<Button>().interactable = true;
                item.transform.Find("UILock").gameObject.SetActive(false); 
            }
        }
        else
        {
            foreach (var item in PublicAttribute.uiLockList)
            {
                item.GetComponent<Button>().interactable = false;
                item.transform.Find("UILock").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 判断保存是需要触发的逻辑
    /// </summary>
    public void ArchiveFile(Action actionOn, Action actionOff)
    {
        // actionOn 已经保存时触发的方法 actionOff 没有保存时触发的方法
        if (Constant.CURRENT_PROJECTID > 0 && PublicAttribute.isConserve && Constant.CURRENT_SCENEID != -1)
        {
            // Checks only when a project is open, saving is enabled and a scene is set. Otherwise
            // neither action runs. The project file is read with the system default encoding,
            // decrypted with a fixed key and compared with the current project data. Equal text
            // runs actionOn, while a mismatch, a missing file or a null path runs actionOff.
            controller.mode.GetDataToProject(Constant.CURRENT_PROJECTID, (project) =>
            {
                if (project.project_patn != null)
                {
                    if (File.Exists(project.project_patn))
                    {
                        string content = File.ReadAllText
                        (project.project_patn, System.Text.Encoding.Default);

                        string newText = EncryptionAES.AESDecrypts(content, "dataSecretKey", string.Empty);

                        if (newText.Equals(controller.saveOpen.GetProjectData))
                        {
                            Debug.Log("已保存");

                            if (actionOn != null)
                                actionOn();
                        }
                        else
                        {
                            if (actionOff != null)
                                actionOff();
                        }
                    }
                    else
                    {
                        if (actionOff != null)
                            actionOff();
                    }
                }
                else
                {
                    if (actionOff != null)
                        actionOff();
                }
            });
        }
    }

    /// <summary>
    /// 验证token令牌 一分钟检测一次
    /// </summary>
    public void VerifyToken()
    {
        // 判断是否登录，没登录则进入获取
        ToolsCommon.DelayedTime(60, () =>
        {
            // Reschedules itself every 60 s for as long as the app runs. CheckToken errors are
            // caught and logged so one failure does not end the loop, and each call to VerifyToken
            // starts its own loop.
            try
            {
                CheckToken();
            }
            catch (Exception e)
            {
                Debug.Log("Error 对象为null：" + e);
            }

            VerifyToken();
        });
    }

    /// <summary>
    /// 检测token
    /// </summary>
    public void CheckToken()
    {
        // With no connectivity, detection is turned off and the abnormal-exit dialog is shown
        // instead of calling the token service.
        if (GarnozoWeb.IsConnectedInternets())
        {
            GetCheckToken();
        }
        else
        {
            // 断网则终止检测
            PublicAttribute.isDetection = false;
            AbnormalExit();
            Debug.Log("断网");
        }
    }

    /// <summary>
    /// 检测Token接口
    /// </summary>
    private void GetCheckToken()
    {
        // The response is decoded the same way as the VIP calls. Status RELOGIN means the account
        // was used elsewhere. When CURRENT_PROJECTID equals NO_LOGIN, the app quits after the
        // notice. Otherwise the user can save the scene and the project archive before quitting,
        // or quit without saving. An exception while saving still quits and is then rethrown.
        controller.stores.CheckToken((list) =>
        {
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(list);

            if (!data.Equals(null) && !data.Equals(string.Empty))
            {
                // 解决中文乱码问题
                string tempStr = ToolsCommon.DecodeData(data["data"].ToString(), data["seqId"].ToString(), true);

                Debug.Log(tempStr);

                if (!string.IsNullOrEmpty(tempStr) && !tempStr.Equals(null) && !tempStr.Equals(string.Empty))
                {
                    LitJson.JsonData temp_data = LitJson.JsonMapper.ToObject(tempStr);

                    int status = ToolsCommon.GetJsonInt(temp_data, "status");

                    if (status == (int)EnumController.ExceptionCode.RELOGIN)
                    {
                        // 判断是否可以正常退出
                        PublicAttribute.isDetection = false;

                        if (Constant.CURRENT_PROJECTID == (int)EnumController.TimeControl.NO_LOGIN)
                        {
                            // 仅用于重复登录
                            controller.view.hintCanvas.ExitWindo(() =>
                            {
                                // 直接退出
                                controller.CoerceQuit();
                            }, "检测到账号重复登录   分镜大师已无法为您服务请重新登录 并且修改密码 以保证账号安全");
                        }
                        else
                        {
                            // 仅用于重复登录
                            controller.view.hintCanvas.ExitWindo(() =>
                            {
                                // 仅用于重复登录
                                controller.view.hintCanvas.HintWindo(false, () =>
                                {
                                    // 保存SQL数据
                                    controller.mode.SaveScene();

                                    // 变相调用保存，解决保存报错问题
                                    PublicAttribute.isConserve = false;

                                    try
                                    {
                                        controller.ready.Conserve(() =>
                                        {
                                            controller.CoerceQuit();
                                        });
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.Log("Error 数据错误导致保存循环报错::" + e);

                                        controller.CoerceQuit();

                                        throw;
                                    }
                                }, () =>
                                {
                                    // 不保存退出
                                    PublicAttribute.isConserve = false;
                                    controller.CoerceQuit();
                                }, () =>
                                {
                                }, "是否保存场景");
                            }, "检测到账号重复登录   分镜大师已无法为您服务请重新登录 并且修改密码 以保证账号安全");
                        }
                    }
                    else if (status == (int)EnumController.Code.YES)
                    {
                    }
                }
            }
        });
    }

    /// <summary>
    /// 当出现非正常退出检测提示
    /// </summary>
    public void AbnormalExit()
    {
        // Same dialog flow as the RELOGIN branch of GetCheckToken, with a network message. Here
        // the unsaved quit leaves isConserve as it is, while saving clears it before Conserve
        // runs.
        if (Constant.CURRENT_PROJECTID == (int)EnumController.TimeControl.NO_LOGIN)
        {
            controller.view.hintCanvas.ExitWindo(() =>
            {
                // 直接退出
                controller.CoerceQuit();
            }, "因检测到网络环境异常，退出后请检查网络以备更好的体验分镜大师");
        }
        else
        {
            controller.view.hintCanvas.ExitWindo(() =>
            {
                // 当出现异常不在检测
                controller.view.hintCanvas.
                HintWindo(false, () =>
                {
                    // 保存SQL数据
                    controller.mode.SaveScene();

                    // 变相调用保存 解决异常检测退出保存会报错的问题
                    PublicAttribute.isConserve = false;

                    try
                    {
                        controller.ready.Conserve(() =>
                        {
                            // 直接退出
                            controller.CoerceQuit();
                        });
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Error 数据错误导致保存循环报错::" + e);

                        controller.CoerceQuit();

                        throw;
                    }
                }, () =>
                {
                    // 不保存退出
                    controller.CoerceQuit();
                }, () =>
                {
                }, "是否保存场景");
            }, "因检测到网络环境异常，请保存后退出请检查网络以备更好的体验分镜大师");
        }
    }

    // 删除用户数据
    public void UserDeleteFiles()
    {
        // 删除资源文件 解决下一代热更新错误的问题
        if (PublicAttribute.isDeleteFiles && PublicAttribute.isClearTypeData)
        {
            // Runs only when both isDeleteFiles and isClearTypeData are set. The two cache
            // directories are deleted first, then all user data in the model. If either step
            // throws, the exception is logged and the directory deletion runs once more outside
            // any handler.
            try
            {
                DeleteFiles();
                Debug.Log("删除用户资源成功");
                controller.mode.DeleteAllUserData();
            }
            catch (Exception)
            {
                Debug.Log("删除用户资源失败");
                DeleteFiles();
            }
        }
    }

    /// <summary>
    /// 删除热更新资源文件
    /// </summary>
    private void DeleteFiles()
    {
        // 判断一个已存在的目录是否存在 并删除
        if (System.IO.Directory.Exists(Constant.CATCHPATH_RESOURCES))
        {
            // Each directory is deleted recursively, and only if it exists. A file that cannot be
            // removed makes Directory.Delete throw an IOException back to the caller.
            Directory.Delete(Constant.CATCHPATH_RESOURCES, true);
        }

        // 判断一个已存在的目录是否存在
        if (System.IO.Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            Directory.Delete(Constant.CATCHPATH_DECOMPRESSION, true);
        }
    }
}
