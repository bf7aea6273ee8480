/*
 * Turns horizontal drags into rotation about X: left passes -1 and right passes 1, while other
 * directions are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VerticalRotateFloat : BaseFloatRect {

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
			default:
				return;
		}
		mDimensionCtrl.rotateX(dir);
	}
}
