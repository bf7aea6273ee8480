/*
 * Lets the user drag a mark icon from a palette item and drop it onto the story editor.
 * OnPointerDown records the pressed object. OnBeginDrag builds a floating copy of the DragMarkItem
 * prefab, sized by InitMarkDelta, and OnDrag keeps it under the pointer. OnEndDrag either destroys
 * the copy or parents it into the editor. A drop while the editor shows a sprite also places a
 * scaled clone on the matching storyboard thumbnail and registers the editor mark and clone as a
 * pair in element.EleEdiotrMark. Update handles a release that never reached OnEndDrag so the
 * floating copy does not linger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MVCS;

public class ElementMarkInit : MonoBehaviour, IDragHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler {
   /// <summary>
   /// Chooses how OnBeginDrag sizes the drag copy and which zoom mode MarkInitEnum gets on the copy
   /// and on its thumbnail clone. Any value other than ZoomBack or OriginalSize leaves the prefab's
   /// own size untouched.
   /// </summary>
   public EnumController.InitMarkDelta InitMarkDelta;

    RectTransform m_cavs;
    /// <summary>
    /// Set by OnPointerDown when the press lands on UI. OnBeginDrag and OnDrag do nothing while it
    /// is null, and once set it stays set for later drags.
    /// </summary>
    GameObject m_MouseDownObj;
    /// <summary>
    /// The floating prefab copy for the current drag. After a successful drop on the editor it
    /// becomes the editor mark itself.
    /// </summary>
    GameObject m_DragItem;

    /// <summary>
    /// isEnterBeginDrag marks a drag in progress, and isEnterEndDrag records whether OnEndDrag has
    /// already run for it. Update reads both.
    /// </summary>
    bool isEnterBeginDrag;
    bool isEnterEndDrag;

    /// <summary>
    /// Width and Height give the drag copy's sizeDelta for OriginalSize, and for ZoomBack items
    /// other than Item_13 to Item_15.
    /// </summary>
    public float Width;
    public float Height;
    /// <summary>
    /// Resources path of the mark sprite. It needs at least three '/'-separated parts, because
    /// OnBeginDrag names the copy after the third one, e.g. "a/b/c" gives "c".
    /// </summary>
    public string mImgLoadPath; 

    ControllerManager controller;

    void Awake()
    {
        // Cached here so that Start, which runs after Awake, can look up the canvas through
        // controller.view.
        controller = ControllerManager.Instance;
    }
    /// <summary>
    /// 获取全局变量
    /// </summary>
    public void Start()
    {
        // Drag copies are parented to this canvas while they move, and OnDrag converts pointer
        // positions into its plane.
        m_cavs = controller.view.transform.Find("mainCanvas").GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fallback for a release of either mouse button after a drag began but before OnEndDrag
        // ran. A fresh PointerEventData carries no raycast target, so OnEndDrag takes its
        // null-target branch and destroys the floating copy.
        if (Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(0))
        {
            if (isEnterBeginDrag)
            {
                isEnterBeginDrag = false;
                if (!isEnterEndDrag)
                {
                    PointerEventData data = new PointerEventData(EventSystem.current);
                    OnEndDrag(data);
                }
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Only a press over a UI object arms the drag.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            m_MouseDownObj = this.gameObject;
            Debug.Log(m_MouseDownObj.name);
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        isEnterBeginDrag = true;
        isEnterEndDrag = false;
        if (m_MouseDownObj != null)
        {
            // The prefab must have an Image, a MarkInitEnum and at least one child, since the code
            // below reads all three.
            GameObject go = Resources.Load("_sw/DragMarkItem") as GameObject;
            m_DragItem = Instantiate(go);
            // Passing false for worldPositionStays keeps the prefab's local layout relative to the
            // canvas instead of preserving its world transform.
            m_DragItem.transform.SetParent(m_cavs.transform, false);
            Sprite markSprite = Resources.Load<Sprite>(mImgLoadPath);
            m_DragItem.GetComponent<Image>().sprite = markSprite;
            string str = mImgLoadPath.Split('/')[2];
            m_DragItem.name = str;
            if (this.InitMarkDelta == EnumController.InitMarkDelta.ZoomBack)
            {
                // These three palette items take the editor's full sizeDelta, so the mark covers
                // the whole editor image. OnEndDrag later offsets them by half their size.
                if (this.gameObject.name == "Item_15" || this.gameObject.name == "Item_14" || this.gameObject.name == "Item_13")
                {
                    m_DragItem.GetComponent<RectTransform>().sizeDelta = controller.view.mStoryEdior.GetComponent<RectTransform>().sizeDelta;
                }
                else
                {
                    m_DragItem.GetComponent<RectTransform>().sizeDelta = new Vector2(Width, Height);
                }
                // The first child is resized to match the root so the two stay aligned.
                m_DragItem.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                m_DragItem.transform.localScale = Vector3.one;
                m_DragItem.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.GeometricZoom;
            }
            else if (this.InitMarkDelta == EnumController.InitMarkDelta.OriginalSize)
            {
                m_DragItem.GetComponent<RectTransform>().sizeDelta = new Vector2(Width, Height);
                m_DragItem.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                m_DragItem.transform.localScale = Vector3.one; 
                m_DragItem.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.SameZoom;
            }
            // Turning off raycasts on the copy lets the drop raycast in OnEndDrag hit whatever
            // lies under the pointer rather than the copy itself.
            m_DragItem.GetComponent<Image>().raycastTarget = false;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (m_MouseDownObj != null)
        {
            RectTransform tempRt = m_DragItem.GetComponent<RectTransform>();

            Vector3 globalMousePos;
            // A null camera fits a screen-space overlay canvas. If the point can't be projected,
            // the copy stays where it was.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_cavs, eventData.position, null, out globalMousePos))
            {
                tempRt.position = globalMousePos;
            }
            tempRt.GetComponent<Image>().raycastTarget = false;
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        isEnterEndDrag = true;
        // The object under the pointer at release decides the outcome. No object, an object not
        // tagged StoryEditor or EleEditor, or no drag copy all end with the copy destroyed.
        GameObject target = eventData.pointerCurrentRaycast.gameObject;
        if (target == null || m_DragItem == null)
        {
            if (m_DragItem != null)
            {
                Destroy(m_DragItem);
            }
            return;
        }
        if (target.tag == "StoryEditor" || target.tag == "EleEditor")
        {
            // The mark goes under the editor's first child and gets raycasts back so it can be
            // picked again. Because it is tagged EleEditor, a later drop onto this mark also
            // passes the target check above.
            m_DragItem.transform.SetParent(controller.view.mStoryEdior.transform.GetChild(0));
            m_DragItem.GetComponent<Image>().raycastTarget = true;
            m_DragItem.AddComponent<elementControl>();
            m_DragItem.tag = "EleEditor";

            //标识子物体处理                 
            Transform[] tans = m_DragItem.transform.GetChild(0).GetComponentsInChildren<Transform>();
            // Every Image below the first child is switched on, then that child is hidden as a
            // whole. Showing the child later reveals all of those images at once.
            foreach (Transform item in tans)
            {
                if (item.GetComponent<Image>())
                {
                    item.GetComponent<Image>().enabled = true;
                }

            }
            m_DragItem.transform.GetChild(0).gameObject.Hide();
            //父物体设置                 
            if (this.gameObject.name == "Item_15" || this.gameObject.name == "Item_14" || this.gameObject.name == "Item_13")
            {
                // For Item_13 to Item_15, the local position becomes half the mark's width and
                // height. For example, a 400 × 300 rect lands at (200, 150).
                m_DragItem.transform.localPosition = new Vector2((m_DragItem.transform as RectTransform).rect.width / 2, (m_DragItem.transform as RectTransform).rect.height / 2);
            }
            // Thumbnail clones are made only while the editor shows a sprite. elementStorySelcted
            // sets that sprite when a thumbnail is clicked.
            if (controller.view.mStoryEdior.sprite != null)
            {
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Write)
                {
                    // The editor's name holds the sibling index of the selected storyboard row,
                    // written by elementStorySelcted. int.Parse turns it back into a child index,
                    // and a non-numeric name would throw.
                    Transform childes = controller.view.storyGridPanel.GetChild(int.Parse(controller.view.mStoryEdior.name));
                    Transform spriteObj = controller.controllerCommon.GetTransformByTag(childes, "SpriteObj");
                    // In Write mode, a clone is added only when the thumbnail already has a
                    // picture.
                    if (spriteObj.GetComponent<Image>().sprite)
                    {
                        GameObject go = Resources.Load("_sw/DragMarkItem") as GameObject;
                        GameObject spriteObjClone = Instantiate(go);
                        spriteObjClone.name = m_DragItem.name;
                        spriteObjClone.transform.GetChild(0).gameObject.Hide();
                        spriteObjClone.transform.SetParent(spriteObj);
                        spriteObjClone.GetComponent<Image>().sprite = m_DragItem.GetComponent<Image>().sprite;

                        if (this.InitMarkDelta == EnumController.InitMarkDelta.ZoomBack)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            // Scale is a fixed width divided by the editor's current width. For
                            // example, 248.8 / 497.6 = 0.5, so a wider editor gives a smaller
                            // clone.
                            float parScale = 248.8f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.GeometricZoom;

                        }
                        else if (this.InitMarkDelta == EnumController.InitMarkDelta.OriginalSize)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            float parScale = 248.8f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.SameZoom;

                        }
                        // Logs the action together with the palette item's sprite name.
                        controller.userBehavior.StoryBoardInterface("调度标识", this.gameObject.GetComponent<Image>().sprite.name, "-");

                        // The editor mark is the key and the thumbnail clone is the value.
                        // elementStorySelcted matches thumbnail children against these values to
                        // reactivate the right marks.
                        element.EleEdiotrMark.Add(m_DragItem, spriteObjClone);
                    }
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    // Shooting mode uses the shoot content list and the ShootSpriteObj tag. It
                    // adds a clone without first checking the thumbnail for a picture.
                    Transform childes = controller.view.mStoryShootContent.GetChild(int.Parse(controller.view.mStoryEdior.name));
                    Transform spriteObj = controller.controllerCommon.GetTransformByTag(childes, "ShootSpriteObj");
                    GameObject go = Resources.Load("_sw/DragMarkItem") as GameObject;
                    GameObject spriteObjClone = Instantiate(go);
                    spriteObjClone.name = m_DragItem.name;
                    spriteObjClone.transform.GetChild(0).gameObject.Hide();
                    spriteObjClone.transform.SetParent(spriteObj);
                    spriteObjClone.GetComponent<Image>().sprite = m_DragItem.GetComponent<Image>().sprite;
                    // The constant in the scale depends on the shoot type: 208, 160 or 128 divided
                    // by the editor width, e.g. 160 / 640 = 0.25. Any other shoot type gives the
                    // clone no size or scale here.
                    if (PublicAttribute.mShootType == EnumController.mShootType.SixteenNine)
                    {
                        if (this.InitMarkDelta == EnumController.InitMarkDelta.ZoomBack)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            float parScale = 208f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.GeometricZoom;

                        }
                        else if (this.InitMarkDelta == EnumController.InitMarkDelta.OriginalSize)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            float parScale = 208f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.SameZoom;
                        }
                    }
                    else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
                    {
                        if (this.InitMarkDelta == EnumController.InitMarkDelta.ZoomBack)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            float parScale = 160f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.GeometricZoom;

                        }
                        else if (this.InitMarkDelta == EnumController.InitMarkDelta.OriginalSize)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            float parScale = 160f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.SameZoom;
                        }
                    }
                    else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
                    {
                        if (this.InitMarkDelta == EnumController.InitMarkDelta.ZoomBack)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            float parScale = 128f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.GeometricZoom;
                        }
                        else if (this.InitMarkDelta == EnumController.InitMarkDelta.OriginalSize)
                        {
                            spriteObjClone.GetComponent<RectTransform>().sizeDelta = m_DragItem.GetComponent<RectTransform>().sizeDelta;
                            float parScale = 128f / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
                            spriteObjClone.transform.localScale = Vector3.one * parScale;
                            spriteObjClone.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.SameZoom;
                        }
                    }
                    controller.userBehavior.StoryBoardInterface("调度标识", this.gameObject.GetComponent<Image>().sprite.name, "-");

                    element.EleEdiotrMark.Add(m_DragItem, spriteObjClone);
                }
            }
            if (m_DragItem)
            {
                // The dropped mark becomes the storyboard panel's selected element.
                controller.view.storyBoardPanel.m_SelectEle = m_DragItem;
            }
        }
        else
        {
            Destroy(m_DragItem);
        }
    }
}
