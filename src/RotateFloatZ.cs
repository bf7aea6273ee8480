/*
 * Maps horizontal drags to rotation with a step of 2, negative for left and positive for right.
 * Targets tagged "Charactor" turn about Z, other targets about X, and with no target nothing
 * happens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RotateFloatZ:BaseFloatRect
{
	public override void OnDrag(PointerEventData eventData)
	{
		int dir = 0;
		switch (getDirection())
		{
			
			case Direction.LEFT:
				dir = -2;
				break;
			case Direction.RIGHT:
				dir = 2;
				break;
			default:
				return;
		}

        if (mDimensionCtrl.mTrans != null)
        {
            if (mDimensionCtrl.mTrans.tag == "Charactor")
            {
                mDimensionCtrl.rotateZ(dir);
            }
            else
            {
                mDimensionCtrl.rotateX(dir);
            }
        }
	}
}
