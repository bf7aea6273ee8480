/*
 * Maps horizontal drags to rotation with a step of 5, positive for left and negative for right.
 * Targets tagged "Charactor" turn about Y, other targets about Z, and a missing target is ignored.
 */
using UnityEngine.EventSystems;

public class RotateFloatY:BaseFloatRect
{
	public override void OnDrag(PointerEventData eventData)
	{
		int dir = 0;
		switch (getDirection())
		{
			case Direction.LEFT:
				dir = 5;
				break;
			case Direction.RIGHT:
				dir = -5;
				break;	
			default:
				return;
		}

        if (mDimensionCtrl.mTrans != null)
        {
            if (mDimensionCtrl.mTrans.tag == "Charactor")
            {
                mDimensionCtrl.rotateY(dir);
            }
            else
            {

                mDimensionCtrl.rotateZ(dir);
            }
        }
      
	}
}
