/*
 * Base for info panels: OnSelect and UnSelect show and hide this GameObject, and subclasses get a
 * cached Viewport/Content child.
 */
using UnityEngine;

public abstract class BaseInfoView : MonoBehaviour
{
    public virtual void OnSelect()
    {
        gameObject.Show();
    }

    public virtual void UnSelect()
    {
        gameObject.Hide();
    }

    private Transform mPrivateContentTrans;
    protected Transform mContentTrans
    {
        get
        {
            // Unity's overloaded bool check is false for a destroyed Transform as well as null, so
            // the lookup runs again in either case.
            if (!mPrivateContentTrans)
            {
                mPrivateContentTrans = transform.Find("Viewport/Content");
            }
            return mPrivateContentTrans;
        }
    }

}
