/*
 * Toolbar behaviour that takes the TwoDUIControl on its own object at Start, then runs view setup
 * and listener setup in that order.
 */
using MVCS;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class BottomToolBar : MonoBehaviour 
{
    /// <summary>
    /// 父类UI
    /// </summary>
    TwoDUIControl mParentUI;
    private void Start()
    {
        mParentUI = transform.GetComponent<TwoDUIControl>();
        initView();
        initListener();
    }
    private void initView()
    {
        Transform controllerParnet = transform.Find("Controller");
    }
    private void initListener()
    {

    }
    /// <summary>
    /// 上一层级的按钮
    /// </summary>
    private void floorTop()
    {
    }
    /// <summary>
    /// 下一层级的按钮
    /// </summary>
    private void floorBottom()
    {
    }

    public enum Direction
    {
        /// <summary>
        /// FROWARD is 1 and BACK is -1, so a value can be cast to int and used directly as a signed
        /// step.
        /// </summary>
        FROWARD = 1,
        BACK = -1
    }
}
