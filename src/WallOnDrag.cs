/*
 * Turns pointer drags on a handle into changes of its wall panel. The handle's GameObject name
 * selects the action, and names must match the case labels exactly; any other name does nothing.
 * mRect is the handle's parent, the "rotation" rect, and mRectWall is that rect's parent, the
 * wall. Edge handles resize by the drag delta times 0.02 and shift the center by half that, so the
 * opposite edge stays put. Corner handles apply two edges, "move" lifts the wall and "rotation"
 * turns it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WallOnDrag : MonoBehaviour,IDragHandler
{
    private RectTransform mRect;
    private string mName;
    private RectTransform mRectWall;
    /// <summary>
    /// Converts pointer pixels to local units: a 50-pixel drag changes a size by 1.
    /// </summary>
    private float mDataSpeed = 0.02f;

	// Use this for initialization
	void Start () {
        // The name is read once in Start, so renaming the handle later does not change its action.
        mName = gameObject.name;
        mRect =  transform.parent.GetComponent<RectTransform>();
        mRectWall = mRect.parent.GetComponent<RectTransform>();

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnDrag(PointerEventData eventData)
    {
        switch (mName)
        {
            case "left":
                SetLeft(eventData);
                break;
            case "right":
                SetRight(eventData);
                break;
            case "up":
                SetUp(eventData);
                break;
            case "donw":
                SetDonw(eventData);
                break;
            case "move":
                // Same folding as in Wall: the wall takes the rect's world position, then the rect
                // is zeroed locally.
                if (!(mRect.position.x == 0 && mRect.position.y == 0 && mRect.position.z == 0))
                {
                    mRectWall.position = mRect.position;
                }
                mRect.localPosition = new Vector3(0, 0, 0);
                // Only vertical drag is used; delta.y of 100 raises the wall by 2 units.
                mRectWall.localPosition = new Vector3(mRectWall.localPosition.x, mRectWall.localPosition.y + eventData.delta.y * mDataSpeed, mRectWall.localPosition.z);
                break;
            case "rotation":
                if (!(mRect.position.x == 0 && mRect.position.y == 0 && mRect.position.z == 0))
                {
                    mRectWall.position = mRect.position;
                }
                mRect.localPosition = new Vector3(0, 0, 0);
                // Each pixel of horizontal drag turns the wall one degree about its Y axis, with
                // the opposite sign.
                mRectWall.localEulerAngles = new Vector3(mRectWall.localEulerAngles.x, mRectWall.localEulerAngles.y + eventData.delta.x * -1, mRectWall.localEulerAngles.z);
                break;
            case "left_up":
                SetLeft(eventData);
                SetUp(eventData);
                break;
            case "right_up":
                SetRight(eventData);
                SetUp(eventData);
                break;
            case "right_donw":
                SetRight(eventData);
                SetDonw(eventData);
                break;
            case "left_donw":
                SetLeft(eventData);
                SetDonw(eventData);
                break;
        }
    }

    void SetLeft(PointerEventData eventData)
    {
        // Dragging left (negative delta.x) widens the rect, and a resize that would leave width at
        // 1 or less is skipped. With width 5 and delta.x -50, width becomes 6 and the center moves
        // -0.5, so the right edge stays fixed.
        if (mRect.rect.width + eventData.delta.x * mDataSpeed * -1 <= 1)
        {
            return;
        }
        mRect.sizeDelta = new Vector2(mRect.rect.width + eventData.delta.x * mDataSpeed * -1, mRect.rect.height  );
        mRect.localPosition = new Vector3( mRect.localPosition.x + eventData.delta.x * mDataSpeed/2, mRect.localPosition.y  ,  mRect.localPosition.z  );
    }

    void SetRight(PointerEventData eventData)
    {
        // Dragging right widens the rect, and the center moves by half the growth, so the left
        // edge stays fixed.
        if (mRect.rect.width + eventData.delta.x * mDataSpeed <= 1)
        {
            return;
        }
        mRect.sizeDelta = new Vector2(mRect.rect.width + eventData.delta.x * mDataSpeed, mRect.rect.height);
        mRect.localPosition = new Vector3(mRect.localPosition.x + eventData.delta.x * mDataSpeed/2, mRect.localPosition.y, mRect.localPosition.z);
    }

    void SetUp(PointerEventData eventData)
    {
        // Dragging up grows the height, with the center moving up by half, so the bottom edge
        // stays fixed.
        if (mRect.rect.height + eventData.delta.y * mDataSpeed <= 1)
        {
            return;
        }
        mRect.sizeDelta = new Vector2(mRect.rect.width , mRect.rect.height + eventData.delta.y * mDataSpeed);
        mRect.localPosition = new Vector3(mRect.localPosition.x, mRect.localPosition.y + eventData.delta.y * mDataSpeed / 2, mRect.localPosition.z);
    }

    void SetDonw(PointerEventData eventData)
    {
        // Dragging down grows the height. With height 5 and delta.y -50, height becomes 6 and the
        // center moves -0.5, so the top edge stays fixed.
        if (mRect.rect.height + eventData.delta.y * mDataSpeed * -1 <= 1)
        {
            return;
        }
        mRect.sizeDelta = new Vector2(mRect.rect.width, mRect.rect.height + eventData.delta.y * mDataSpeed * -1);
        mRect.localPosition = new Vector3(mRect.localPosition.x, mRect.localPosition.y + eventData.delta.y * mDataSpeed / 2, mRect.localPosition.z);
    }
}
