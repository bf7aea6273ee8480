/*
 * Highlights a storyboard item while the pointer is over one of its lower division lines. Entering
 * shows the line's first child and thickens every Outline under the nearest StoryAltasItemFlag
 * ancestor; leaving hides the child and restores the outlines. Outlines on the currently selected
 * item are reset first, so only one item looks highlighted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 分割线
/// </summary>
public class DivisionLineEvent: MonoBehaviour, IPointerEnterHandler,IPointerExitHandler {

    private StoryAltasEnterShow mEnterShow;

	// Use this for initialization
	void Start () {
        // Assumes the line sits two levels below the object that carries StoryAltasEnterShow.
        mEnterShow = transform.parent.parent.GetComponent<StoryAltasEnterShow>();
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Shows or hides the highlight child directly, without any pointer event.
    /// </summary>
    public void SetState(bool state)
    {
        transform.GetChild(0).gameObject.SetActive(state);
    }

    /// <summary>
    /// 进入指针触发事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (transform.GetChild(0))
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }

        // GetComponentsInChildren includes the selected object itself and skips inactive children,
        // so those keep whatever outline width they had.
        if (StoryBoardPanel.NowSelectGameObj)      //防止重复高亮，取消之前高亮
        {
            Transform[] mTransform = StoryBoardPanel.NowSelectGameObj.GetComponentsInChildren<Transform>();
            foreach (Transform trans in mTransform)
            {
                if (trans.GetComponent<Outline>())
                {
                    trans.GetComponent<Outline>().effectDistance = new Vector2(1, 1);
                }
            }

        }

        // An effect distance of 2 marks the hovered item; 1 is the resting width that exit
        // restores.
        Transform parent = transform.GetComponentInParent<StoryAltasItemFlag>().transform;
        Transform[] Trans = parent.GetComponentsInChildren<Transform>();
        foreach (Transform trans in Trans)
        {
            if (trans.GetComponent<Outline>())
            {
                trans.GetComponent<Outline>().effectDistance = new Vector2(2, 2);
            }
        }
    }

    /// <summary>
    /// 退出指针触发事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (transform.GetChild(0))
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }


        Transform parent = transform.GetComponentInParent<StoryAltasItemFlag>().transform;
        Transform[] Trans = parent.GetComponentsInChildren<Transform>();
        foreach (Transform trans in Trans)
        {
            if (trans.GetComponent<Outline>())
            {
                trans.GetComponent<Outline>().effectDistance = new Vector2(1,1);
            }
        }
    }
}
