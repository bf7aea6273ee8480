/*
 * Turns drags into scaling: a right or up drag grows the target (1), a left or down drag shrinks
 * it (-1), and other directions do nothing.
 */
using UnityEngine.EventSystems;

public class ScaleFloat:BaseFloatRect
{
	public override void OnDrag(PointerEventData eventData)
	{
		int dir = 0;
		switch (getDirection())
		{
			case Direction.LEFT:
				dir = -1;
				break;
			case Direction.RIGHT:
				dir = 1;
				break;
			case Direction.UP:
				dir = 1;
				break;
			case Direction.DOWN:
				dir = -1;
				break;
			default:
				return;
		}

		mDimensionCtrl.scaleUpdate(dir);
	}
}
