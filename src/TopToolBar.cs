/*
 * Top toolbar that, at Start, finds its parent TwoDUIControl and the Reset and Hide buttons, then
 * subscribes to their clicks. Reset asks the parent to clear its objects, and Hide toggles which
 * layers the main camera draws. hideTopBtn and showTopBtn act only in two-dimensional mode.
 */
using Manager;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// 顶部工具栏控制器
/// </summary>
public class TopToolBar : MonoBehaviour
{
    /// <summary>
    /// 父类UI
    /// </summary>
    TwoDUIControl mParentUI;
    private Button btn_Reset;
    private Button btn_Hide;
    /// <summary>
    /// 判断是否隐藏UI
    /// </summary>
    bool isHide;


    private void Start()
    {
        initViews();
        initListener();
    }

    private void initViews()
    {
        mParentUI = transform.GetComponentInParent<TwoDUIControl>();
        btn_Reset = transform.Find("Btn_Reset").GetComponent<Button>();
        btn_Hide = transform.Find("Btn_Hide").GetComponent<Button>();
    }

    private void initListener()
    {
        btn_Reset.OnClickAsObservable().Subscribe(_ =>
        {
            mParentUI.ClearObject();
        });
        btn_Hide.OnClickAsObservable().Subscribe(_ =>
        {
            // isHide starts false, so the first press passes false and hides the item layers, then
            // flips the flag; the next press passes true and restores them. The value is used
            // before it is flipped.
            setIsVisible(isHide);
            isHide = !isHide;
        });
    }

    private void setIsVisible(bool visible)
    {
        if (visible)
        {
            // Turns on all eight named layers. NameToLayer returns -1 for an unknown name, and
            // because C# uses only the low five bits of an int shift count, 1 << -1 sets bit 31.
            Camera.main.cullingMask = (1 << LayerMask.NameToLayer("Default")
                                            | 1 << LayerMask.NameToLayer("TransparentFX")
                                            | 1 << LayerMask.NameToLayer("Ignore Raycast")
                                            | 1 << LayerMask.NameToLayer("Water")
                                            | 1 << LayerMask.NameToLayer("UI")
                                            | 1 << LayerMask.NameToLayer("ItemModule")
                                            | 1 << LayerMask.NameToLayer("CameraLayer")
                                            | 1 << LayerMask.NameToLayer("Output"));
        }
        else
        {
            // A term like 0 << n is always 0, so Default, ItemModule and CameraLayer drop out of
            // the mask while the other five layers stay visible.
            Camera.main.cullingMask = (0 << LayerMask.NameToLayer("Default")
                                            | 1 << LayerMask.NameToLayer("TransparentFX")
                                            | 1 << LayerMask.NameToLayer("Ignore Raycast")
                                            | 1 << LayerMask.NameToLayer("Water")
                                            | 1 << LayerMask.NameToLayer("UI")
                                            | 0 << LayerMask.NameToLayer("ItemModule")
                                            | 0 << LayerMask.NameToLayer("CameraLayer")
                                            | 1 << LayerMask.NameToLayer("Output")
                );
        }
    }

    public void hideTopBtn()
    {
        // Outside two-dimensional mode the buttons are left as they are.
        if (GameManager.Instance.mDimension != Dimension.TWO)
        {
            return;
        }
        btn_Hide.gameObject.Hide();
        btn_Reset.gameObject.Hide();
    }

    public void showTopBtn()
    {
        if (GameManager.Instance.mDimension != Dimension.TWO)
        {
            return;
        }
        btn_Hide.gameObject.Show();
        btn_Reset.gameObject.Show();
    }
}
