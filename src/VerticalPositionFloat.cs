/*
 * Turns vertical drags into vertical movement of the target: up passes 1, down passes -1, and any
 * other direction does nothing.
 */
using UnityEngine.EventSystems;

public class VerticalPositionFloat:BaseFloatRect
{
	public override void OnDrag(PointerEventData eventData)
	{
		switch (getDirection())
		{
            case Direction.NONE:
                return;
            case Direction.UP:
				mDimensionCtrl.verticalPosition(1);
				break;
			case Direction.DOWN:
				mDimensionCtrl.verticalPosition(-1);
				break;
			default:
				return;
		}


	}
}
