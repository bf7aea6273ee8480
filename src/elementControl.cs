/*
 * Keeps a storyboard element and its counterpart in sync: the counterpart, looked up in
 * element.EleEdiotrMark by this object, gets this element's anchored position scaled by its
 * parent's width over the story editor's width. Clicking selects the element, dragging moves it
 * with its position clamped by its grandparent's size, and in rotate mode a drag whose point
 * cannot be projected turns it instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MVCS;
/// <summary>
/// 对应物体 从3D对应到2D
/// </summary>
public class elementControl : MonoBehaviour,IDragHandler,IBeginDragHandler
{
    RectTransform curRecTran;
    /// <summary>
    /// Captured only in Start, so once the element has left its start position Update re-syncs the
    /// counterpart every frame.
    /// </summary>
    Vector2 OldPosition;
    float scale=0;
    GameObject corresPonding;
    Sprite m_StoryEidtorImage;
    private Vector3 offset;
    ControllerManager controller;

    private void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;

        curRecTran = transform.GetComponent<RectTransform>();

        //选择某个元素
        if (!GetComponent<Button>())
        {
            // A Button is added when missing so a click reaches SelectItem either way.
            gameObject.AddComponent<Button>().onClick.AddListener(SelectItem);
        }
        else
        {
            gameObject.GetComponent<Button>().onClick.AddListener(SelectItem);
        }
    }

    void SelectItem()
    {
        // Shows the first child and registers this element as the storyboard's selected element.
        transform.GetChild(0).gameObject.SetActive(true);
        controller.view.storyBoardPanel.m_SelectEle = gameObject;
    }
    public void Start()
    {
        OldPosition = transform.GetComponent<RectTransform>().anchoredPosition;
        m_StoryEidtorImage = controller.view.mStoryEdior.GetComponent<Image>().sprite;

        //获取转化比率
        if (m_StoryEidtorImage != null)
        {
            if (element.EleEdiotrMark.ContainsKey(gameObject))
            {
                corresPonding = element.EleEdiotrMark[gameObject];

                if (corresPonding.transform.parent != null)
                {
                    // E.g. a counterpart parent 400 wide and an editor 800 wide give scale 0.5, so
                    // anchored position (200, -100) becomes (100, -50).
                    scale = corresPonding.transform.parent.GetComponent<RectTransform>().rect.width / (controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width);

                    Vector2 Postions = transform.GetComponent<RectTransform>().anchoredPosition * scale;
                    corresPonding.GetComponent<RectTransform>().anchoredPosition = Postions;

                    Debug.Log(element.EleEdiotrMark.Count);
                }
            }
        }
    }
    private void Update()
    {
        if (m_StoryEidtorImage != null)
        {
            if (element.EleEdiotrMark.ContainsKey(gameObject) && OldPosition != transform.GetComponent<RectTransform>().anchoredPosition)
            {
                if (corresPonding.transform.parent != null)
                {
                    scale = corresPonding.transform.parent.GetComponent<RectTransform>().rect.width / (controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width);

                    Vector2 Postions = transform.GetComponent<RectTransform>().anchoredPosition * scale;
                    corresPonding.GetComponent<RectTransform>().anchoredPosition = Postions;
                }
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Vector3 worldPoint;

        RectTransformUtility.ScreenPointToWorldPointInRectangle(controller.view.mStoryEdior.GetComponent<RectTransform>(), eventData.position, null, out worldPoint);

        // Offset between the element and the pointer's point on the editor plane, added back in
        // OnDrag so the element does not jump to the cursor.
        offset = transform.position - worldPoint;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 curWorldPoint;
        Vector2 curSizeDelta = curRecTran.sizeDelta;
        float maxWidth = curRecTran.transform.parent.parent.GetComponent<RectTransform>().rect.width;
        float maxHeight = curRecTran.transform.parent.parent.GetComponent<RectTransform>().rect.height;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(curRecTran, eventData.position, null, out curWorldPoint))
        {
            curRecTran.position = curWorldPoint + offset;

            Vector2 clampedPosition = curRecTran.localPosition;
            // Local x is kept between half the width and maxWidth minus half the width, e.g. width
            // 100 and maxWidth 800 clamp x to 50..750; y is handled the same way with the height.
            if (curRecTran.transform.localPosition.x - curSizeDelta.x * 0.5f < 0 || curRecTran.transform.localPosition.x + curSizeDelta.x * 0.5f > maxWidth)
            {
                clampedPosition.x = Mathf.Clamp(clampedPosition.x, curSizeDelta.x * 0.5f, maxWidth - curSizeDelta.x * 0.5f);
            }

            if (curRecTran.transform.localPosition.y - curSizeDelta.y * 0.5f < 0 || curRecTran.transform.localPosition.y + curSizeDelta.y * 0.5f > maxHeight)
            {
                clampedPosition.y = Mathf.Clamp(clampedPosition.y, curSizeDelta.y * 0.5f, maxHeight - curSizeDelta.y * 0.5f);
            }
            curRecTran.localPosition = clampedPosition;

        }

        else if(PublicAttribute.m_elementstate == EnumController.m_elementstate.rotate)
        {
            // A null camera means screen space overlay; the rotation turns from originV, pointer
            // to center, to originV minus this frame's pointer delta.
            Vector2 centerpos = RectTransformUtility.WorldToScreenPoint(null, transform.position);

            Vector2 originV = centerpos - eventData.position;

            Vector2 changeV = originV - eventData.delta;
            transform.rotation *= Quaternion.FromToRotation(originV, changeV);

        }
    }

}
