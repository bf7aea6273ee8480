/*
 * Turns a left drag into a Y rotation of 1 and a right drag into -1.
 */
using UnityEngine.EventSystems;

public class HorizontalRotateFloat : BaseFloatRect {

	public override void OnDrag(PointerEventData eventData)
	{
		int dir = 0;
		switch (getDirection())
		{
			case Direction.LEFT:
				dir = 1;
				break;
			case Direction.RIGHT:
				dir = -1;
				break;
			default:
				return;
		}

		mDimensionCtrl.rotateY(dir);
	}
}
