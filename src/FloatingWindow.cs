/*
 *   文    件:FloatingWindow.cs   
 *   功 能 简 述:浮动窗体
 */

using UnityEngine;
using MVCS;

/// <summary>
/// Drives a popup window that follows a selected object. It applies per-frame scale, rotation,
/// vertical moves and drag state changes to that object, or to every multi-selected item where
/// noted.
/// </summary>
public class FloatingWindow
{

    private ControllerManager controller;
    Transform trans;
    public Transform mTrans
    {
        get { return trans; }
        set { trans = value; }
    }
    //角度步长
    public const float rotateStep = 60f;

    Vector2 offset;
    Transform leftBottom;
    Transform rightTop;
    float height;
    float width;
    //初始化开始高宽
    public void StartValue()
    {
        // Half the popup's width and height are kept so that PositionLimit can clamp by the window
        // centre. Until this runs, both are zero and the clamp uses only the bare point.
        RectTransform rect = controller.view.popupWindow.TransCtrl.transform as RectTransform;

        width = rect.rect.width / 2;
        height = rect.rect.height / 2;
        if (mTrans)
        {
            PositionLimit();
        }
    }




    public FloatingWindow()
    {
        // The LeftBottom and RightTop markers under the main canvas bound the area the popup may
        // occupy.
        leftBottom = GameObject.Find("loginMvcs/View/mainCanvas").transform.Find("AreaTrans/LeftBottom");
        rightTop = GameObject.Find("loginMvcs/View/mainCanvas").transform.Find("AreaTrans/RightTop");
        controller = Singleton<ControllerManager>.Instance;
        // Places the popup 100 units above the target's screen point.
        offset = new Vector2(0f, 100f);
    }

    public void PositionLimit()
    {
        // Example: with width 100 (a 200-wide window), leftBottom.x 0 and a point at x 40, 40 -
        // 100 < 0, so x becomes 100 and the window's left edge sits on the marker. The right or
        // top limit is checked only when the opposite limit is not hit.
        Vector2 vct = Camera.main.WorldToScreenPoint(mTrans.position);
        Vector3 apos = vct + offset;

        if (apos.x - width < leftBottom.position.x)
        {

            apos.x = leftBottom.position.x + width;
        }
        else if (apos.x + width > rightTop.position.x)
        {
            apos.x = rightTop.position.x - width;
        }
        if (apos.y - height < leftBottom.position.y)
        {
            apos.y = leftBottom.position.y + height;
        }
        else if (apos.y + height > rightTop.position.y)
        {
            apos.y = rightTop.position.y - height;
        }
        controller.view.popupWindow.TransCtrl.transform.position = apos;

    }

    public void setTrans(Transform trans)
    {
        // The stored target is the one GetNowTransform returns for the passed transform, not
        // necessarily the passed one.
        mTrans = controller.controllerCommon.GetNowTransform(trans);
    }

    public void clearTrans()
    {
        mTrans = null;
    }


    /// <summary>
    /// 放大缩小   1放大  -1缩小
    /// </summary>
    public void scaleUpdate(int dir)
    {
        if (!checkModule())
            return;
        bool result = false;
        ItemStatesControl item = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
        if (item)
        {
            // A selected item clicked two or more times is handled alone, even while several items
            // are selected.
            result = item.ClickCount >= 2;
        }
        if (!result && controller.allItemControl.CtrlSelectItems.Count > 1)
        {

            for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
            {
                Vector3 ss = controller.allItemControl.CtrlSelectItems[i].transform.localScale;
                // Scale grows by 0.5 per second per unit of dir. With scale 1, dir -1 and
                // deltaTime 0.02, it becomes 0.99.
                ss += Vector3.one * dir * Time.deltaTime * 0.5f;
                controller.allItemControl.CtrlSelectItems[i].transform.localScale = ss;
                // Only x is checked, and once it reaches 0.1 or less, all three axes are reset to
                // 0.1.
                if (controller.allItemControl.CtrlSelectItems[i].transform.localScale.x <= 0.1f)
                {
                    controller.allItemControl.CtrlSelectItems[i].transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                }
            }
        }
        else
        {
            Vector3 s = mTrans.localScale;
            s += Vector3.one * dir * Time.deltaTime * 0.5f;
            mTrans.localScale = s;
            if (mTrans.localScale.x <= 0.1f)
            {
                mTrans.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            }
        }

    }

    /// <summary>
    ///  旋转x 
    /// </summary>
    public void rotateX(int dir)
    {
        if (!checkModule())
            return;
        // Turns at 60 degrees per second about the object's own right axis, applied in world
        // space.
        mTrans.Rotate(mTrans.right, Time.deltaTime * dir * rotateStep, Space.World);
        controller.allItemControl.IsChangeRotation = true;   // the mouse's release records the turn as a step
    }
    /// <summary>
    /// 旋转Z
    /// </summary>
    public void rotateZ(int dir)
    {
        if (!checkModule())
            return;
        mTrans.Rotate(mTrans.forward, Time.deltaTime * dir * rotateStep, Space.World);
        controller.allItemControl.IsChangeRotation = true;

    }
    /// <summary>
    /// 旋转y
    /// </summary>
    public void rotateY(int dir)
    {
        if (!checkModule())
            return;
        mTrans.Rotate(mTrans.up, Time.deltaTime * dir * rotateStep, Space.World);
        controller.allItemControl.IsChangeRotation = true;
    }
    /// <summary>
    /// 垂直移动
    /// </summary>
    public void verticalPosition(int dir)
    {
        if (!checkModule())
            return;
        bool result = false;
        ItemStatesControl item = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
        if (item)
        {
            result = item.ClickCount >= 2;
        }
        if (!result && controller.allItemControl.CtrlSelectItems.Count > 1)
        {
            for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
            {

                // Moves along world up at 0.25 units per second, whatever the object's own
                // rotation.
                controller.allItemControl.CtrlSelectItems[i].transform.Translate(Vector3.up * Time.deltaTime * dir * 0.25f, Space.World);
            }
        }
        else
        {
            mTrans.Translate(Vector3.up * Time.deltaTime * dir * 0.25f, Space.World);
        }
      
    }

    public void onBeginDrag()
    {
        if (!checkModule())
            return;
        BaseItemObject baseItem = mTrans.GetComponent<BaseItemObject>();
        // Movement is switched off for the drag only in two-dimension mode. onEndDrag switches it
        // back on under the same condition.
        if (baseItem && PublicAttribute.mDimension == EnumController.Dimension.TWO)
        {
            baseItem.moveStatus(false);
        }
    }
    public void onEndDrag()
    {
        if (!checkModule())
            return;
        BaseItemObject baseItem = mTrans.GetComponent<BaseItemObject>();
        if (baseItem && PublicAttribute.mDimension == EnumController.Dimension.TWO)
        {
            baseItem.moveStatus(true);
        }
    }

    public bool checkModule()
    {
        // Every manipulation method returns early through here when no target is set or the
        // CustomAction operating type is active.
        if (!mTrans)
            return false;
        if (PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
            return false;
        return true;
    }
   
}
