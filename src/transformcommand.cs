/*
 * Records object state for undo in three independent forms. The single-object constructor
 * snapshots a given position, rotation and scale plus any full-body IK data and character status,
 * face and clothes; ExecuteCommand, RevocationCommand and ExecuteDelAllItemCommand(GameObject)
 * write that same snapshot back in local space, to the target or to a re-created object. The
 * list-based paths (temporary multi-select, batch delete, binding) store world position, world
 * rotation and local scale per object in parallel lists and restore them by index. Flag methods
 * set CommandDescribe and the current scene id, which CommandManager uses to pick its undo branch.
 */
using System.Collections.Generic;
using MVCS;
using UnityEngine;
public class TransformCommand : BaseCommand
{



    /// <summary>
    /// Parallel to poses, rotaes and scales on the multi-select path; index i in each list refers
    /// to the same object.
    /// </summary>
    public List<GameObject> gameObjects = new List<GameObject>();
    ControllerManager controller;
    Transform target;
    public Vector3 nowpos;
    public Quaternion nowrota;
    public Vector3 nowscale;
    Transform parent;

    /// <summary>
    /// Appended to by both the multi-select constructor and AllDelAddCommand, each in target order.
    /// </summary>
    List<Vector3> poses = new List<Vector3>();//用于批量删除
    List<Quaternion> rotaes = new List<Quaternion>();
    List<Vector3> scales = new List<Vector3>();

    public List<GameObject> bangdingList = new List<GameObject>();
    /// <summary>
    /// Kept apart from the multi-select lists so a bind restore reads only bind poses.
    /// </summary>
    List<Vector3> posesBing = new List<Vector3>();//用于批量绑定
    List<Quaternion> rotaesBing = new List<Quaternion>();
    List<Vector3> scalesBing = new List<Vector3>();


    private int status;     //    人物，状态
    private int face;       //    人物，脸谱
    private string clothes; //    人物, 衣服
    private string ikData;  //    人物, IK数据
    private bool ikSkeleton; // 人物动画化

    /// <summary>
    /// Leaves target unset, so the target-based methods need the other constructor.
    /// </summary>
    public TransformCommand()
    {

    }
    public TransformCommand(Transform target, Vector3 pos, Quaternion rota, Vector3 scale, Transform parent = null)
    {
        // pos, rota and scale are stored as passed, not read from target, so a caller can record a
        // state other than the current one.
        this.scenceNow = Constant.CURRENT_SCENEID;
        this.target = target;
        CharacterItem item = target.GetComponentInChildren<CharacterItem>();
        IKSolverFullBodyControl ikSolverFullBodyControl = target.GetComponentInChildren<IKSolverFullBodyControl>();
        // Without an IK solver under target, ikData is empty and the skeleton flag is false.
        if (ikSolverFullBodyControl)
        {
            ikData = FullIKPreserve.SetFullIKJsonData(ikSolverFullBodyControl);
            ikSkeleton = ikSolverFullBodyControl.Skeleton.enabled;
        }
        else
        {
            ikData = string.Empty;
            ikSkeleton = false;
        }
        // Character fields are read only when a CharacterItem exists under target.
        if (item)
        {
            CharacterItem characterItem = item;
            status = characterItem.GetStaus();

            face = characterItem.GetFace();

            clothes = characterItem.GetClothesJson();
        }
        GameObjectthis = target.gameObject;
        nowpos = pos;
        nowrota = rota;
        nowscale = scale;
        this.parent = parent;
    }

    //多选
    public TransformCommand(List<GameObject> targets)
    {
        // Tags the command first, then records each target with its pose at construction time.
        CountItemFlag();//多选命令
        for (int i = 0; i < targets.Count; i++)
        {
            GameObjects.Add(targets[i]);
            gameObjects.Add(targets[i]);
            poses.Add(targets[i].transform.position);
            rotaes.Add(targets[i].transform.rotation);
            scales.Add(targets[i].transform.localScale);
        }


    }

    /// <summary>
    /// 撤回
    /// </summary>
    public override void RevocationCommand()
    {
        // Needs target, so it only works on instances made by the single-object constructor.
        GameObjectthis = target.gameObject;
        Debug.Log(GameObjectthis.name);
        target.transform.localPosition = nowpos;
        target.transform.localRotation = nowrota;

        target.transform.localScale = nowscale;


        CharacterItem item = target.GetComponentInChildren<CharacterItem>();
        IKSolverFullBodyControl ikSolverFullBodyControl = target.GetComponentInChildren<IKSolverFullBodyControl>();
        if (ikSolverFullBodyControl)
        {
            FullIKPreserve.SetFullIKBody(ikData, ikSolverFullBodyControl, true);
            ikSolverFullBodyControl.Skeleton.enabled = ikSkeleton;
        }
        if (item)
        {
            target.GetComponentInChildren<CharacterItem>().SetStauts(status);
            target.GetComponentInChildren<CharacterItem>().SetFace(face);
            target.GetComponentInChildren<CharacterItem>().SetClothesJson(clothes);
        }

    }

    //为删除，撤回 生成后  执行撤回操作
    public override void ExecuteDelAllItemCommand(GameObject newObject)
    {


        // The command is re-pointed at the new instance, so later undo steps comparing
        // GameObjectthis match the re-created object.
        GameObjectthis = newObject;//命令的对象
        newObject.transform.localPosition = nowpos;//再重新设置位置
        newObject.transform.localRotation = nowrota;

        newObject.transform.localScale = nowscale;


        CharacterItem item = newObject.GetComponentInChildren<CharacterItem>();
        IKSolverFullBodyControl ikSolverFullBodyControl = newObject.GetComponentInChildren<IKSolverFullBodyControl>();
        if (ikSolverFullBodyControl)
        {
            FullIKPreserve.SetFullIKBody(ikData, ikSolverFullBodyControl, true);
            ikSolverFullBodyControl.Skeleton.enabled = ikSkeleton;
        }
        if (item)
        {
            newObject.GetComponentInChildren<CharacterItem>().SetStauts(status);
            newObject.GetComponentInChildren<CharacterItem>().SetFace(face);
            newObject.GetComponentInChildren<CharacterItem>().SetClothesJson(clothes);
        }


    }

    /// <summary>
    /// 临时多选的命令撤回
    /// </summary>
    public override void RemoveAllGameObjects()
    {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        Debug.Log("撤销多选命令" + gameObjects.Count);
        for (int i = 0; i < gameObjects.Count; i++)
        {

            // Inactive objects are skipped but still cleared from the lists below, so a command
            // undoes its selection only once.
            if (gameObjects[i].activeInHierarchy)
            {
                gameObjects[i].transform.position = poses[i];
                gameObjects[i].transform.rotation = rotaes[i];
                gameObjects[i].transform.localScale = scales[i];
                // SetParent keeps the world pose by default, so the pose restored just above
                // survives the move under the object pool.
                gameObjects[i].transform.SetParent(controller.mode.m_ObjectPool.transform);
            }

        }
        gameObjects.Clear();
        GameObjects.Clear();
        // Clears the controller's Ctrl selection as well.
        controller.allItemControl.CtrlSelectItems.Clear();
    }

    //批量删除物体储存
    public void AllDelAddCommand(List<GameObject> targets)
    {
        // poses is appended to, so entries for these targets follow any already recorded in this
        // command.
        DeletAllGameObject();//多选删除命令
        for (int i = 0; i < targets.Count; i++)
        {
            DelAllGameObject.Add(targets[i]);
            poses.Add(targets[i].transform.position);
            rotaes.Add(targets[i].transform.rotation);
            scales.Add(targets[i].transform.localScale);
        }

    }
    //实质上是回退动作  用与撤回批量删除物体的命令
    public override void ExecuteDelAllItemCommand(List<GameObject> newObjects)
    {
        // newObjects[i] takes pose i, so the list must follow the order of DelAllGameObject and be
        // no longer than poses.
        for (int i = 0; i < newObjects.Count; i++)
        {
            newObjects[i].transform.position = poses[i];
            newObjects[i].transform.rotation = rotaes[i];
            newObjects[i].transform.localScale = scales[i];
        }
    }

    //绑定
    public void TransformBangDingCommand(List<GameObject> targets)
    {
        BingDingFlag();//绑定命令
        for (int i = 0; i < targets.Count; i++)
        {
            AllGameObjects.Add(targets[i]);
            bangdingList.Add(targets[i]);
            posesBing.Add(targets[i].transform.position);
            rotaesBing.Add(targets[i].transform.rotation);
            scalesBing.Add(targets[i].transform.localScale);
        }
    }
    public override void RemoveAllGameObjectsBing(List<GameObject> boundObjects)
    {
        Debug.Log("被撤回的绑定物体的数量" + boundObjects.Count + "  长度  " + posesBing.Count);
        // Restores only when the counts match, e.g. 3 objects against 3 recorded poses; on a
        // mismatch nothing moves, but bangdingList is cleared either way.
        if (boundObjects.Count == posesBing.Count)
        {
            for (int i = 0; i < boundObjects.Count; i++)
            {
                boundObjects[i].transform.position = posesBing[i];
                boundObjects[i].transform.rotation = rotaesBing[i];
                boundObjects[i].transform.localScale = scalesBing[i];
            }
        }
        bangdingList.Clear();
    }
    /// <summary>
    /// 从我加载物体到场景的命令
    /// </summary>
    public void DestoryTras()
    {
        scenceNow = Constant.CURRENT_SCENEID;
        CommandDescribe = "垫子";
    }
    //临时多选
    public void CountItemFlag()
    {
        scenceNow = Constant.CURRENT_SCENEID;
        CommandDescribe = "临时多选";
    }
    //绑定
    public void BingDingFlag()
    {
        scenceNow = Constant.CURRENT_SCENEID;
        CommandDescribe = "绑定";
    }
    //删除
    public void DeleteGameObject()
    {
        scenceNow = Constant.CURRENT_SCENEID;
        CommandDescribe = "删除物体";
    }
    //多选删除
    public void DeletAllGameObject()
    {
        scenceNow = Constant.CURRENT_SCENEID;
        CommandDescribe = "多选删除";
    }


    public override void ExecuteCommand()
    {
        // Applies the snapshot just as RevocationCommand does; CommandModeTest calls it right
        // after construction to perform the move.
        GameObjectthis = target.gameObject;//命令的对象
        target.localPosition = nowpos;//再重新设置位置
        target.localRotation = nowrota;

        target.localScale = nowscale;


        CharacterItem item = target.GetComponentInChildren<CharacterItem>();
        IKSolverFullBodyControl ikSolverFullBodyControl = target.GetComponentInChildren<IKSolverFullBodyControl>();
        if (ikSolverFullBodyControl)
        {
            FullIKPreserve.SetFullIKBody(ikData, ikSolverFullBodyControl, true);
            ikSolverFullBodyControl.Skeleton.enabled = ikSkeleton;
        }
        if (item)
        {
            target.GetComponentInChildren<CharacterItem>().SetStauts(status);
            target.GetComponentInChildren<CharacterItem>().SetFace(face);
            target.GetComponentInChildren<CharacterItem>().SetClothesJson(clothes);

            Debug.Log("撤回后显示人物信息");
        }

    }

  
}
