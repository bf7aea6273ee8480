/*
 * Makes a story-board UI element clickable and draggable and mirrors its position onto the element
 * linked to it in element.EleEdiotrMark. Awake adds or reuses a Button whose click activates the
 * first child and records the element as the panel's selection. Start and Update copy the anchored
 * position, scaled by the width of the linked element's parent over the story editor's width,
 * while the editor image has a sprite. Dragging keeps the pointer offset taken in OnBeginDrag and
 * clamps the element inside the screen, or rotates it in the rotate state.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;

public class WindowMoveControl : MonoBehaviour, IDragHandler, IBeginDragHandler
{

    #region 成员变量
    private RectTransform curRecTran;

    private Vector2 OldPosition;
    private float scale;
    private GameObject corresPonding;//脚本类元件所关联的UI元件//
    private Sprite m_StoryEidtorImage;
    private Vector3 offset;
    private MVCS.ControllerManager controller;

    #endregion
    private void Awake()
    {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        curRecTran = transform.GetComponent<RectTransform>();
        // Both branches add SelectItem as a listener, so a Button already on the object is reused
        // rather than duplicated.
        if (!GetComponent<Button>())
        {
            gameObject.AddComponent<Button>().onClick.AddListener(SelectItem);
        }
        else
        {
            gameObject.GetComponent<Button>().onClick.AddListener(SelectItem);
        }

    }


    private void SelectItem()
    {

        // Needs at least one child, since the first child is the one activated on click.
        transform.GetChild(0).gameObject.SetActive(true);
        controller.view.storyBoardPanel.m_SelectEle = this.gameObject;
    }


    public void Start()
    {
        OldPosition = transform.GetComponent<RectTransform>().anchoredPosition;
        m_StoryEidtorImage = controller.view.mStoryEdior.GetComponent<Image>().sprite;
        // m_StoryEidtorImage is captured only here; while it is null, Update never mirrors the
        // position either.
        if (m_StoryEidtorImage != null)//如果场景编辑器有图片，执行循环//
        {

            if (element.EleEdiotrMark.ContainsKey(this.gameObject))//如果字典中存在该元件//
            {
                corresPonding = element.EleEdiotrMark[this.gameObject];//初始化corresponding//



                if (corresPonding.transform.parent != null)// scale初始化，如果parent存在，什么时候场景图片赋值，什么时候parent存在，这两句有bug//
                {
                    // Example: a parent 400 wide and an editor 800 wide give 0.5, so
                    // anchoredPosition (100, 60) becomes (50, 30) on the linked element.
                    scale = corresPonding.transform.parent.GetComponent<RectTransform>().rect.width / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                    Vector2 Position = transform.GetComponent<RectTransform>().anchoredPosition * scale;
                    corresPonding.GetComponent<RectTransform>().anchoredPosition = Position;
                    Debug.Log(element.EleEdiotrMark.Count);
                }

            }


        }
    }
    private void Update()
    {
        
        if (m_StoryEidtorImage != null)//如果场景编辑器有图片，执行循环//
        {
            // Compares against the position stored in Start; as OldPosition is not updated
            // afterwards, mirroring runs every frame once the element has left its starting
            // position.
            if (element.EleEdiotrMark.ContainsKey(this.gameObject) && OldPosition != transform.GetComponent<RectTransform>().anchoredPosition && corresPonding.transform.parent != null)
            {
                scale = corresPonding.transform.parent.GetComponent<RectTransform>().rect.width / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                Vector2 Position = transform.GetComponent<RectTransform>().anchoredPosition * scale;
                corresPonding.GetComponent<RectTransform>().anchoredPosition = Position;

            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Vector3 globalMousePos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(controller.view.mStoryEdior.GetComponent<RectTransform>(), eventData.position, null, out globalMousePos);
        // Stores the element-to-pointer offset on the story editor's plane, so the element does
        // not jump under the pointer when dragging starts.
        offset = transform.position - globalMousePos;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 globalMousePos;
        Vector2 sizeImage = curRecTran.sizeDelta;//UI素材的大小//
        float width = Screen.width;
        float height = Screen.height;


        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(curRecTran, eventData.position, null, out globalMousePos))
        {
            curRecTran.position = globalMousePos + offset;
            Vector2 myVector = curRecTran.position;
            // Keeps half of sizeDelta inside the screen on each axis: on a 1920-wide screen with a
            // width of 200, x is clamped to 100..1820.
            if (myVector.x - sizeImage.x * 0.5f < 0 || myVector.x + sizeImage.x * 0.5 > width)
            {

                myVector.x = Mathf.Clamp(myVector.x, sizeImage.x * 0.5f, width - sizeImage.x * 0.5f);
            }
            if (myVector.y - sizeImage.y * 0.5f < 0 || myVector.y + sizeImage.y * 0.5 > height)
            {

                myVector.y = Mathf.Clamp(myVector.y, sizeImage.y * 0.5f, height - sizeImage.y * 0.5f);
            }
            curRecTran.position = myVector;
        }
        else if (PublicAttribute.m_elementstate == EnumController.m_elementstate.rotate)

        {
            // Reached only when the pointer cannot be mapped onto the rectangle and the state is
            // rotate; rotates by the angle between the pointer-to-element screen vector and that
            // vector shifted by this frame's pointer delta.
            Vector2 ScreenVertor = RectTransformUtility.WorldToScreenPoint(null, transform.position);
            Vector2 lastVector = ScreenVertor - eventData.position;
            Vector2 CurrentVector = lastVector - eventData.delta;
            transform.rotation *= Quaternion.FromToRotation(lastVector, CurrentVector);
        }
    }
}
