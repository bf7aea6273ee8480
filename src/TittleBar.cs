/*
 * Shows one title holder at a time for the current tool state while editing in 3D. Three per-frame
 * streams share the holders: one derives a status from GameManager and PublicAttribute and redraws
 * when it changes, one hides all holders every frame in 2D, and one swaps the two custom-action
 * holders on Space. currentStatus keeps the last drawn status, so showTittle runs only on a
 * change.
 */
using System;
using UnityEngine;

using UniRx;
using UniRx.Triggers;
using Manager;

public class TittleBar : MonoBehaviour
{

    private GameObject selectItemHolder;
    private GameObject unSelectItemHolder;
    private GameObject buildCameraHolder;
    private GameObject customActionHolder;
    private GameObject customActionHolder_1;
    private GameObject selectItem;

    /// <summary>
    /// Starts as UNDEFINED, the enum's first value, so an initial UNDEFINED status triggers no
    /// redraw.
    /// </summary>
    private StatusType currentStatus;

    /// <summary>
    /// When false, only the status redraw stops; the 2D and Space streams keep running.
    /// </summary>
    public bool needShowTittle = true;


    /// <summary>
    /// An even count shows CustomAction_1 and an odd count shows CustomAction; the count is never
    /// reset, so its parity carries over between custom-action sessions.
    /// </summary>
    private int spacePressCount = 0;
    // Use this for initialization
    void Start()
    {
        //设置holder初始值
        selectItemHolder = transform.Find("SelectItemHolder").gameObject;
        unSelectItemHolder = transform.Find("UnSelectItemHolder").gameObject;
        buildCameraHolder = transform.Find("BuildCamera").gameObject;
        customActionHolder = transform.Find("CustomAction").gameObject;
        customActionHolder_1 = transform.Find("CustomAction_1").gameObject;
        selectItem = transform.Find("SelectItem").gameObject;

        // All holders start hidden until the first status change.
        closeTittle();


        //三维编辑时才需要
        //监听toolbar变化
        this.UpdateAsObservable()
            .Where((_)=>needShowTittle)
            .Where((_) => MonoSingleton<GameManager>.Instance.mDimension == Dimension.THREE)
            .Select((_) => getCurrentStatus())
            .Where((status)=> currentStatus != status)
            .Subscribe((status) =>
            {
                currentStatus = status;
                Debug.Log(currentStatus);
                showTittle();
            });

        //监听二三维切换
        this.UpdateAsObservable()
            .Where((_) => MonoSingleton<GameManager>.Instance.mDimension == Dimension.TWO)
            .Subscribe((_) => {
                // Runs every frame in 2D and keeps everything hidden. currentStatus is not reset,
                // so returning to 3D with the same status draws nothing until the status changes.
                Debug.Log("inter two show");
                closeTittle();
            });
        // 监听空格键 起立坐下状态切换
        this.UpdateAsObservable()
            .Where((_) => getCurrentStatus() == StatusType.CUSTOMACTION)
            .Where((_)=>Input.GetKeyDown(KeyCode.Space))
            .Subscribe((_) =>
            {
                // Example: the first Space (count 0) shows CustomAction_1, and the second (count
                // 1) brings back CustomAction.
                if (spacePressCount % 2 == 0)
                {
                    customActionHolder_1.Show();
                    customActionHolder.Hide();
                }
                if (spacePressCount % 2 != 0)
                {
                    customActionHolder_1.Hide();
                    customActionHolder.Show();
                }
                spacePressCount++;
            });
    }
    /// <summary>
    /// 获取当前工具栏状态
    /// </summary>
    private StatusType getCurrentStatus()
    {
        // Order matters: a selected item decides first, camera mode counts only when nothing is
        // selected, and a Null operating type overrides both with UNSELECTITEM.
        StatusType result = StatusType.UNDEFINED;

        GameManager gameManager = MonoSingleton<GameManager>.Instance;

        //动作操作类型
        if (gameManager.mSelectItemGo)
        {
            if(gameManager.mOperatingType == OperatingType.CustomAction)
            {
                result = StatusType.CUSTOMACTION;
            }
            else if(gameManager.mSelectItemGo.tag == AssetType.Charactor.ToString())
            {
                result = StatusType.SELECTCHARACTER;
            }
            else if (gameManager.mSelectItemGo)
            {
                // mSelectItemGo is already known to be set here, so every selected item that is
                // not a character lands in this branch.
                result = StatusType.SELECTITEM;
            }
            else
            {
                result = StatusType.CUSTOMACTION_UnSelect;
            }
        }
        else if(PublicAttribute.mOperatingType == EnumController.OperatingType.Camera)
        {
            result = StatusType.BUILDCAMERA;
        }
        if(PublicAttribute.mOperatingType == EnumController.OperatingType.Null)
        {
            result = StatusType.UNSELECTITEM;
        }
        return result;
    }


    private void showTittle()
    {
        closeTittle();
        // Statuses without a case, such as CUSTOMACTION_Select and CUSTOMACTION_UnSelect, leave
        // every holder hidden, like UNDEFINED.
        switch (currentStatus)
        {
            case StatusType.UNDEFINED:
                break;
            case StatusType.UNSELECTITEM:
                unSelectItemHolder.Show();
                break;
            case StatusType.SELECTCHARACTER:
                selectItemHolder.Show();
                break;
            case StatusType.SELECTITEM:
                selectItem.Show();
                break;
            case StatusType.BUILDCAMERA:
                buildCameraHolder.Show();
                break;
            case StatusType.CUSTOMACTION:
                customActionHolder.Show();
                break;
        }
    }

    private void closeTittle()
    {
        // Hides all six holders, both custom-action ones included, so showTittle can then show
        // exactly one.
        selectItemHolder.Hide();
        unSelectItemHolder.Hide();
        buildCameraHolder.Hide();
        customActionHolder.Hide();
        customActionHolder_1.Hide();
        selectItem.Hide();
    }

    /// <summary>
    /// Private to this class; showTittle maps each handled value to a single holder.
    /// </summary>
    enum StatusType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        UNDEFINED,
        /// <summary>
        /// 未选择物体
        /// </summary>
        UNSELECTITEM,
        /// <summary>
        /// 选择人物
        /// </summary>
        SELECTCHARACTER,
        /// <summary>
        /// 建立相机
        /// </summary>
        BUILDCAMERA,
        /// <summary>
        /// 动作
        /// </summary>
        CUSTOMACTION,

        /// <summary>
        /// 动作,添加人物时
        /// </summary>
        CUSTOMACTION_Select,

        // 动作,未添加人物时
        CUSTOMACTION_UnSelect,

        // 选择场景物体时
        SELECTITEM,
    }
}
