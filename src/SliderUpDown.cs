/*
 * Turns this button into a step control for the Scrollbar on its parent: each click moves the
 * value by one handle size, up or down per mUpOrDown, and a scrollbar named OutSideScrollbar
 * Vertical is held at handle size 0.2 every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderUpDown : MonoBehaviour {

    private Scrollbar mScrollbar;
    public UpOrDown mUpOrDown=UpOrDown.up;

    public Scrollbar m_Scrollbar
    {
        get
        {
            // Unity's bool check treats a missing or destroyed Scrollbar as false, so the parent
            // lookup repeats until it finds one.
            if (!mScrollbar)
            {
                mScrollbar = transform.parent.GetComponent<Scrollbar>();
            }
            return mScrollbar;
        }
    }
    
    void Start () {
        // mUpOrDown is read once here, so changing it later does not swap the listener.
        if (mUpOrDown == UpOrDown.up)
        {
            GetComponent<Button>().onClick.AddListener(() => {
                SetScrollbar(m_Scrollbar);
            });
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(() => {
                SetScrollbar(m_Scrollbar,false);
            });
        }
    }
   
	
    void OnEnable()
    {

    }

	// Update is called once per frame
	void Update () {
        if (m_Scrollbar&&m_Scrollbar.name== "OutSideScrollbar Vertical")
        {
            //控制外部滚动条滚动手柄长度
            m_Scrollbar.size = 0.2f;
        }
    }


    /// <summary>
    /// Step equals scrollbar.size; with size 0.2 and value 0.9, adding gives 1.1, which Scrollbar clamps
    /// to 1.
    /// </summary>
    void SetScrollbar(Scrollbar scrollbar,bool isAdd=true)
    {
        if (isAdd)
        {
            scrollbar.value += scrollbar.size;
        }
        else
        {
            scrollbar.value -= scrollbar.size;
        }
    }
}
