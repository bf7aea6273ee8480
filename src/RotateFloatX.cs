/*
 * Maps vertical drags to rotation of the held target: up passes -2 and down passes 2. Targets
 * tagged "Charactor" turn about X and other targets about Y. With no target held, nothing happens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RotateFloatX:BaseFloatRect
{
	public override void OnDrag(PointerEventData eventData)
	{
		int dir = 0;
		switch (getDirection())
		{
			case Direction.UP:
				dir = -2;
				break;
			case Direction.DOWN:
				dir =2;
				break;
			default:
				return;
		}

        Debug.Log("执行？？" + dir);
        if (mDimensionCtrl.mTrans != null)
        {
            if (mDimensionCtrl.mTrans.tag == "Charactor")
            {
                mDimensionCtrl.rotateX(dir);
            }
            else
            {
               
                mDimensionCtrl.rotateY(dir);
            }
        }
		
        
	}
}
