/*
 * Sets a static flag on UICameraScrollController while the pointer is inside this UI element, and
 * clears it on exit or when the component is disabled. A private method builds per-frame streams
 * that, while mouseIn and mSelectTrans hold, turn horizontal mouse movement with the left button
 * held into rotation of mSelectTrans about the Y axis.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;
using UniRx.Triggers;

public class ImgCharacterEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private float rotationSpeed = 50;
    private RectTransform mRectTrans;
    public Transform mSelectTrans;
    private bool mouseIn;
    // Use this for initialization
    void Start()
    {
    }
    private void OpenStream()
    {
        this.UpdateAsObservable().Where(_ => mouseIn && mSelectTrans)
            //左键
            .Where(_ => Input.GetMouseButton(0))
            //有变动
            .Where(_ => Input.GetAxisRaw("Mouse X") != 0)
            .Select(_ => Input.GetAxisRaw("Mouse X"))
            .Subscribe(value =>
            {
                Debug.Log("旋转");
                // Degrees per frame are deltaTime × axis value × 50, so an axis value of 2 at 0.02
                // s per frame turns the target 2 degrees.
                mSelectTrans.Rotate(Vector3.up * Time.deltaTime * value * rotationSpeed);
            });

        this.UpdateAsObservable().Where(_ => mouseIn && mSelectTrans)
            .Where(_ => Input.GetAxisRaw("Mouse ScrollWheel") != 0)
            .Select(_ => Input.GetAxisRaw("Mouse ScrollWheel"))
            .Subscribe(value =>
            {
                if (value > 0)
                {
                    Vector2 localPos;
                    if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTrans, Input.mousePosition, null, out localPos))
                    {
                    }
                }
                else
                {
                }
            });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UICameraScrollController.isRangeIn = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        UICameraScrollController.isRangeIn = false;
    }
    
    void OnDisable()
    {
        // Resetting here keeps the flag from staying true after this element is disabled.
        UICameraScrollController.isRangeIn = false;
    }
}
