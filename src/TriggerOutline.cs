/*
 * Highlights the object under the mouse through its item's outline. mIsUp records whether the left
 * button was last released. While it is released, isState is set, mGroup is not interactable and
 * the game manager is not in camera mode, a physics ray from the mouse finds the hit object. A
 * change of hit hides the previous item's outline, and the new one is shown.
 */
using UnityEngine;
using UnityEngine.Networking;
using MVCS;


public class TriggerOutline : MonoBehaviour
{
    public Manager.BaseItem mOutline;
    private GameObject mObject;
    [HideInInspector]
    public bool isState;
    
    private bool mIsUp;
    private CanvasGroup mGroup;

    void Start()
    {
    }

    void Update()
    {
    }

   /// <summary>
   /// The outline that gets hidden belongs to the item stored in mOutline. A hit with a cakeslice
   /// Outline in its children replaces that item, while a hit under a CharacterItem keeps the
   /// stored item and shows it again.
   /// </summary>
   private void FixedUpdateddd()
   {
        if (Input.GetMouseButtonDown(0))
        {
            mIsUp = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            mIsUp = true;
        }
        if (mIsUp &&isState
                   && !mGroup.interactable && MonoSingleton<Manager.GameManager>.Instance.IsEnterCameraModle == false)
        {
            Ray mRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit mHit;
            int layer = LayerMask.NameToLayer("UI");
            LayerMask bitmask = 1 << layer;
            if (Physics.Raycast(mRay, out mHit, float.MaxValue))
            {
                Debug.DrawLine(mRay.origin, mHit.point);

                // Comparing against mObject hides the old outline only when the ray lands on a
                // different object than last time.
                if (mObject != mHit.transform.gameObject)
                {
                    if (mOutline)
                    {
                        mOutline.ShowOrHideOutline(false);
                    }
                }
                if (mHit.transform.GetComponentInChildren<cakeslice.Outline>())
                {
                    if(Input.GetMouseButtonDown(0))
                    {
                        isState = false;
                    }
                    mObject = mHit.transform.gameObject;
                    mOutline = mHit.transform.GetComponentInChildren<Manager.BaseItem>();
                   
                        mOutline.ShowOrHideOutline(true);
                }
                else if(mHit.transform.GetComponentInParent<CharacterItem>())
                {
                    if(Input.GetMouseButtonDown(0))
                    {
                        isState = false;
                    }
                    mObject = mHit.transform.gameObject;
                    mOutline.ShowOrHideOutline(true);
                }
            }
        }
   }

}
