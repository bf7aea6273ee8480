using UnityEngine;
using UnityEngine.UI;

public class UICtrl : MonoBehaviour {

    private static UICtrl _instance;
    public static UICtrl Instance
    {
        get
        {
            return _instance;
        }
    }

    private GridLayoutGroup layoutGroup;
    private Transform mTrans;

    void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () {
        layoutGroup = this.transform.Find("OrderPanel").GetComponent<GridLayoutGroup>();
        mTrans = this.transform.Find("OrderPanel");
	}

    /// <summary>
    /// Leaving OrderPanel frees the item from the grid layout while dragging, and returning puts it
    /// back under that layout.
    /// </summary>
    public void CtrlLayoutGroupStatus(bool isEnable,Transform itemTrans)
    {
        if (isEnable)
        {
            itemTrans.SetParent(mTrans, true) ;
        }
        else
        {
            itemTrans.SetParent(this.transform, true);
        }
    }

    /// <summary>
    /// Picks the slot of the entry nearest the dragged item by local y. The last child is skipped
    /// because it is the dragged item itself. If there is no other entry, the old index is kept.
    /// </summary>
    public int GetChildIndex(Transform trans,int oldIndexLayer, bool isUp)
    {
        int index = oldIndexLayer;
        float offMiniGrap = float.MaxValue;
        for (int i = 0; i < mTrans.childCount - 1; i++)
        {
            Transform offTrans = mTrans.GetChild(i);
            float offDis = Mathf.Abs(offTrans.localPosition.y - trans.localPosition.y);
            if (offDis < offMiniGrap)
            {
                offMiniGrap = offDis;
                index =  i;
            }
        }
        // Nearest being the last other entry sends the item to the end.
        if (index == mTrans.childCount-2)
        {
            index = mTrans.childCount;
        }
        return index;
    }
}
