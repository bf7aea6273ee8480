/*
 * Lets a storyboard item be dragged to a new position in the story grid, and edits its amplitude
 * label and shot number. A drag starts by showing a floating mark and making the division lines
 * raycast targets. The mark then follows the pointer, clamped inside the drag panel, and on drop
 * the pointer's height in the grid picks a new sibling index. The new order is written back as
 * item weights in the database, and a storyboard snapshot is recorded. Update also ends a drag
 * whose end event never arrived, and keeps the shot number in step with the item's position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class EleStroyItemDrag: MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

    // 分镜Item在分镜板中的排列顺序
    // 拖动相关变量
    RectTransform rt;
    // 鼠标 - 物体 的差值
    Vector3 offset;
    //保存上一个位置
    Transform previousPar;
    /// <summary>
    /// Transform of the UIDragPanel found in the scene; its height bounds the drag mark.
    /// </summary>
    Transform panel;
    Image ima;

    //鼠标在GridPanel上的位置
    Vector2 mousePosInGridPanel;

    //判断拖拽的开始和结束
    bool isEnterBeginDrag = false;
    /// <summary>
    /// Together with isEnterBeginDrag, this lets Update tell whether a started drag was ever ended,
    /// so the end logic runs only once.
    /// </summary>
    bool isEnterEndDrag = false;

    float m_OriHeight;
    float m_DragHeight;
    RectTransform m_Rect;
    //item的本地位置
    Vector3 m_RelativePos;

    GameObject m_DragItem;

    // 分镜序号
    InputField mTxtPrivateNum;

    /// <summary>
    /// Last seen sibling index of the item's parent; Update compares against it to detect
    /// reordering.
    /// </summary>
    int childIndex;

    // 起伏状态按钮
    Button mAmplitudeBtn;
    GameObject mAmplitudePanel;
    Button mGetAmplitudeBtn;
    Button mDownAmplitudeBtn;
    Button mNullAmplitudeBtn;
    Text mAmplitudeContentText;

    // 记录面板显示状态
    bool isShowAmplitudePanel = false;

    //判断拖拽的物体允许被替换-》优化
    bool isMirrorChange = false;

	MVCS.ControllerManager controller;

	#region 初始化，获取元素的局部坐标

	public void Start()
    {
		// Every method below reads the controller, so Start must run before any click or drag
		// reaches this item.
		controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
		ima = GetComponent<Image>();
        rt = transform.parent as RectTransform;
        panel = FindObjectOfType<UIDragPanel>().transform;
        previousPar = transform.parent;
        // 宽，高
        m_Rect = (RectTransform)transform;
        //记录局部位置
        m_RelativePos = transform.localPosition;

        // The grid orders the parent slot, not this object, so the parent's index is the one
        // tracked.
        childIndex = transform.parent.GetSiblingIndex();

        // 点击切换状态按钮
        mAmplitudeBtn = transform.Find("Amplitude/AmplitudeChoose").GetComponent<Button>();
        mAmplitudeBtn.onClick.AddListener(() =>
        {
            AmplitudePanelShow();
        });

        // 状态面板
        mAmplitudePanel = transform.Find("AmplitudePanel").gameObject;

        // 隐藏状态
        isShowAmplitudePanel = false;

        //获取各按钮
        mGetAmplitudeBtn = mAmplitudePanel.transform.Find("GetAmplitude").GetComponent<Button>();
        mDownAmplitudeBtn = mAmplitudePanel.transform.Find("DownAmplitude").GetComponent<Button>();
        mNullAmplitudeBtn = mAmplitudePanel.transform.Find("NullAmplitude").GetComponent<Button>();

        mAmplitudeContentText = transform.Find("Amplitude/AmplitudeContent").GetComponent<Text>();

        // 按钮添加点击
        mGetAmplitudeBtn.onClick.AddListener(() =>
        {
            // The three choices pass two fixed labels, or an empty string that clears the label.
            AmplitudeCtrl("起幅");
        });
        mDownAmplitudeBtn.onClick.AddListener(() =>
        {
            AmplitudeCtrl("落幅");
        });
        mNullAmplitudeBtn.onClick.AddListener(()=>
        {
            AmplitudeCtrl(string.Empty);
        });
    }
	#endregion


	#region 切换状态
	// 切换状态

	void AmplitudeCtrl(string amplitude) {
        // 更新数据
        GameObjectExpansion.Hide(mAmplitudePanel);
        // The parent's name holds the picture's database ID; a name that is not a number makes the
        // parse throw.
        long itemID = long.Parse(transform.parent.name);
		DB_SigPictrureBean picBean = controller.mode.SelectSigPictureFromID(itemID);
		// The bean, the label text and the database row all get the same value, so the view and
		// the stored data agree.
		picBean.amplitude = amplitude;
        // 更新状态为amplitude
        mAmplitudeContentText.text = amplitude;

        // 更新 数据库状态
        controller.mode.UpdateSigPictureAmplitude(itemID, picBean.amplitude);
    }

    void AmplitudePanelShow() {
        GameObjectExpansion.Show(mAmplitudePanel);
    }

    #endregion

    #region 序号
    InputField mTxtNum {
        get {
            // Finds the MirrorText field on first use and caches it; Unity's overloaded bool test
            // treats a destroyed field as missing, so it is looked up again.
            if (!mTxtPrivateNum) {
                mTxtPrivateNum = transform.Find("MirrorText").GetComponent<InputField>();
            }
            return mTxtPrivateNum;
        }
    }
    
    // 设置subIndex，注意 logs 数据不能修改
    public void SetNum(string num) {
        mTxtNum.text = num;
    }

    // 更新子物体序号（提供给外部调用）
    public void UpdateChildIndex() {
        SetNum(GetSubIndex());
    }

    // 得到自己的子物体序号
    public string GetSubIndex() {
        long itemID = int.Parse(transform.parent.name);
		DB_SigPictrureBean picBean = controller.mode.SelectSigPictureFromID(itemID);
		// 检查分镜序号是否自定义
		string shotNumber;
        // A custom mirrorText wins. Otherwise the number is the zero-based weight plus one, so
        // weight 0 shows "1" and weight 4 shows "5".
        if (!string.IsNullOrEmpty(picBean.mirrorText)) {
            shotNumber = picBean.mirrorText;
        } else {
            shotNumber = (picBean.weight + 1) + "";      // weight start with 0
        }
        return shotNumber;
    }
    #endregion

    #region 帧循环
    void Update()
    {
        // 检测 分镜序号变化
        if (childIndex != transform.parent.GetSiblingIndex()) {
            // A changed sibling index means the item was moved, so its number is refreshed once
            // and the new index is remembered.
            UpdateChildIndex();
            childIndex = transform.parent.GetSiblingIndex();        // 记录更新序号
        }

        if (Input.GetMouseButtonUp(0))
        {
            // 是否点击了起幅落幅面板
            var clickObj = EventSystem.current.currentSelectedGameObject;
            if (clickObj) {
                // Without this check, the release on the AmplitudeChoose button would close the
                // panel its click just opened; any other selected object, or none, closes it.
                if (clickObj.name != "AmplitudeChoose" && mAmplitudePanel.activeSelf) {
                    GameObjectExpansion.Hide(mAmplitudePanel);
                }
            } else if (mAmplitudePanel.activeSelf) {
                GameObjectExpansion.Hide(mAmplitudePanel);
            }
        }

        // 防止鼠标异常抬起
        if (Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(0))
        {
            // Catches a drag whose end event was lost: on any left or right button release after
            // OnBeginDrag without OnEndDrag, the end logic is run by hand.
            if (isEnterBeginDrag)
            {
                GameObjectExpansion.Hide(controller.view.storyBoardPanel.DragStoryAltasMark);
                Debug.Log("isEnterBeginDrag" + isEnterBeginDrag);
                isEnterBeginDrag = false;
                Debug.Log("isEnterEndDrag" + isEnterEndDrag);
                if (!isEnterEndDrag)
                {
                    // A new PointerEventData has an empty raycast result, so OnEndDrag takes its
                    // no-target path: the mark is hidden and lines are reset, but nothing is
                    // reordered.
                    PointerEventData nulldata = new PointerEventData(EventSystem.current);
                    OnEndDrag(nulldata);
                    isEnterEndDrag = true;
                    Transform[] translist = controller.view.storyGridPanel.GetComponentsInChildren<Transform>();
                    foreach (Transform t in translist)
                    {
                        if (t.name == "DivisionLineTop" || t.name == "DivisionLineDown")
                        {
                            if (t.GetComponent<Image>() != null)
                            {
                                t.GetComponent<Image>().raycastTarget = false;
                            }
                        }
                    }
                    CloseOrOpenRollPanel(false);
                    Debug.Log("执行Update");
                }
            }
        }
    }
	#endregion

	#region IDragHandler, IBeginDragHandler, IEndDragHandler 接口方法

	/// <summary>
	/// 开启拖拽
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnBeginDrag(PointerEventData eventData )
    {
        // The floating mark stands in for the item during the drag; every end path hides it again.
        GameObjectExpansion.Show(controller.view.storyBoardPanel.DragStoryAltasMark);

        isEnterBeginDrag = true;
        isEnterEndDrag = false;

        // The roll panel stays shown for the length of the drag; OnEndDrag hides it.
        CloseOrOpenRollPanel(true);

        //可以被检测到
        Transform[] translist = controller.view.storyGridPanel.GetComponentsInChildren<Transform>();
        // Division lines take raycasts only during a drag, so their pointer-enter highlights react
        // only while dragging; every end path switches this back off.
        foreach (Transform t in translist)
        {
            if (t.name == "DivisionLineTop" || t.name == "DivisionLineDown")
            {
                if (t.GetComponent<Image>() != null)
                {
                    t.GetComponent<Image>().raycastTarget = true;
                }
            }
        }
        Debug.Log("OnBeginDrag----->>");
    }

    /// <summary>
    /// 拖拽中
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 globalMousePos = new Vector3();
        float currentWidth = controller.view.storyBoardPanel.DragStoryAltasMark.GetComponent<RectTransform>().rect.width;
        float currentHeight = controller.view.storyBoardPanel.DragStoryAltasMark.GetComponent<RectTransform>().rect.height;
        float panelHeight = panel.GetComponent<RectTransform>().rect.height;
        //跟随鼠标（2019/3/20v3.1.0.0 改进：dragMark可以跟随鼠标，但是受到约束）
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.GetComponent<RectTransform>(), eventData.position, null, out globalMousePos)) {
            // The pointer is projected onto this item's plane and the mark is moved there in world
            // space, then corrected in its local space.
            controller.view.storyBoardPanel.DragStoryAltasMark.transform.position = globalMousePos;
            Vector3 localMousePos = controller.view.storyBoardPanel.DragStoryAltasMark.transform.localPosition;
            // The mark stays in a fixed column; only its height follows the pointer.
            localMousePos.x = 0;
            if (controller.view.storyBoardPanel.DragStoryAltasMark.transform.localPosition.y - currentHeight / 2 < 0 || controller.view.storyBoardPanel.DragStoryAltasMark.transform.localPosition.y + currentHeight / 2 > panelHeight) {
                // Example: with a mark height of 40 and a panel height of 500, local y is held
                // within 20..480, so y = 490 becomes 480 and the whole mark stays inside the
                // panel.
                localMousePos.y = Mathf.Clamp(localMousePos.y, currentHeight / 2, panelHeight - currentHeight / 2);
            }
            
            controller.view.storyBoardPanel.DragStoryAltasMark.transform.localPosition = localMousePos;
        }
        GameObject temgameobj = eventData.pointerCurrentRaycast.gameObject;
        // 检测鼠标在gridPanel中的位置
        RectTransformUtility.ScreenPointToLocalPointInRectangle(controller.view.storyGridPanel.GetComponent<RectTransform>(), Input.mousePosition, null, out mousePosInGridPanel);
    }

    /// <summary>
    /// 结束拖拽
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnEndDrag(PointerEventData eventData)
    {
        isEnterEndDrag = true;
        CloseOrOpenRollPanel(false);
        // A drop on nothing only cleans up: it hides the mark, turns off line raycasts and
        // highlights, and leaves order and weights as they were.
        if (eventData.pointerCurrentRaycast.gameObject == null)
        {
            GameObjectExpansion.Hide(controller.view.storyBoardPanel.DragStoryAltasMark);
            Transform[] childList = controller.view.storyGridPanel.GetComponentsInChildren<Transform>();
            foreach (Transform t in childList)
            {
                if (t.name == "DivisionLineTop" || t.name == "DivisionLineDown")
                {
                    if (t.GetComponent<Image>() != null)
                    {
                        t.GetComponent<Image>().raycastTarget = false;
                    }
                    if (t.GetChild(0))
                    {
                        GameObjectExpansion.Hide(t.GetChild(0).gameObject);
                    }
                }
            }
            Debug.Log("NullOnEndDrag----->>");
            return;
        }
        // 检测鼠标在gridPanel中的位置
        RectTransformUtility.ScreenPointToLocalPointInRectangle(controller.view.storyGridPanel as RectTransform, Input.mousePosition, null, out mousePosInGridPanel);

        GameObject temobj = eventData.pointerCurrentRaycast.gameObject;
		// Runs before the loop below reads the gap bounds in StoryBoardCommon.CommonAltasSpcaeTop
		// and CommonAltasSpaceBottom.
		controller.storyBoardCommon.CommonSpace();
		///当不点击放开的时候，检测线段是否可以容下新的物体

		if (temobj.tag == "StoryAltasLine")
		{
			// Only a drop on an object tagged StoryAltasLine reorders; any other target falls
			// through to the cleanup at the end.
			Transform temGridPanel = controller.view.storyGridPanel;
			// With a single item there is nowhere to move, so nothing changes.
			if (temGridPanel.childCount == 1)
			{

			}
			else if (temGridPanel.childCount > 1)
			{
				for (int i = 0; i < StoryBoardCommon.CommonAltasSpcaeTop.Count; i++)
				{
					// Gap i spans from bottom[i] to top[i] in grid-local y; the bounds are
					// exclusive, so a pointer exactly on a bound matches no gap.
					if (mousePosInGridPanel.y > StoryBoardCommon.CommonAltasSpaceBottom[i] && mousePosInGridPanel.y < StoryBoardCommon.CommonAltasSpcaeTop[i])
					{


						int index = transform.parent.GetSiblingIndex();
						// Gap i lies between child i and child i+1. An item at or above it moves
						// down to index i and takes child i's weight; otherwise it moves up to
						// index i+1 and takes child i+1's weight.
						if (index <= i)
						{
							long DragItemID = int.Parse(transform.parent.name);  //更改时会出问题 item上数据行
							long EnterItemID = int.Parse(temGridPanel.GetChild(i).name);
							// Weights change only when the item really moves. If it already sits
							// in the target slot, the insert below still runs and records a
							// snapshot; the upward branch behaves the same way.
							if (transform.parent.GetSiblingIndex() < temGridPanel.GetChild(i).GetSiblingIndex())
							{

								/* Question: DB_SigPictrureBean b = GetPictrureBean().Find(re => re.id == DragItemID);
								 * 闭包 "b.weight"error
								 * 但是在 foreach循环中 才有这样的错误 此处使用委托解部分问题
								 * 2019/3/10 v3.1.0.0
								 */
								DB_SigPictrureBean DragItem = controller.mode.SelectSigPictureFromID(DragItemID);
								DB_SigPictrureBean EnterItem = controller.mode.SelectSigPictureFromID(EnterItemID);
								int DragItemWeight = DragItem.weight;
								int EnterItemWeight = EnterItem.weight;
								controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist) {   //记得闭包

									// Every status other than SceneSave and Delete is renumbered;
									// items in those two states keep their weights.
									for (int j = 0; j < dblist.Count; j++)
									{
										// 排除回收站 和 故事板
										if (dblist[j].status == (int)EnumController.StoryStatus.SceneSave || dblist[j].status == (int)EnumController.StoryStatus.Delete)
										{
											continue;
										}
										// Moving down closes the gap: items with weight in (drag,
										// enter] drop by one. Example: drag 1 and enter 4 turn
										// weights 2, 3, 4 into 1, 2, 3, and the dragged item
										// becomes 4.
										if (dblist[j].weight > DragItemWeight && dblist[j].weight <= EnterItemWeight)
										{
											int weight = dblist[j].weight - 1;
											controller.mode.UpdateSigPictureWeight(dblist[j].id, weight);
										}
									}
									controller.mode.UpdateSigPictureWeight(DragItemID, EnterItemWeight);
								});

							}
							InsertStoryAltas(i, transform);
						}
						else
						{
							long DragItemID = int.Parse(transform.parent.name);
							long EnterItemID = int.Parse(temGridPanel.GetChild(i + 1).transform.name);
							if (transform.parent.GetSiblingIndex() > temGridPanel.GetChild(i + 1).GetSiblingIndex())
							{
								DB_SigPictrureBean DragItem = controller.mode.SelectSigPictureFromID(DragItemID);       // 选择拖拽成功的分镜
								DB_SigPictrureBean EnterItem = controller.mode.SelectSigPictureFromID(EnterItemID);     // 目标back
								int DragItemWeight = DragItem.weight;
								int EnterItemWeight = EnterItem.weight;
								controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist) {   //记得闭包

									for (int j = 0; j < dblist.Count; j++)
									{
										// 排除回收站 和 故事板
										if (dblist[j].status == (int)EnumController.StoryStatus.SceneSave || dblist[j].status == (int)EnumController.StoryStatus.Delete)
										{
											continue;
										}
										// Moving up opens a slot: items with weight in [enter,
										// drag) rise by one. Example: drag 5 and enter 2 turn 2,
										// 3, 4 into 3, 4, 5, and the dragged item becomes 2.
										if (dblist[j].weight < DragItemWeight && dblist[j].weight >= EnterItemWeight)
										{
											int weight = dblist[j].weight + 1;
											controller.mode.UpdateSigPictureWeight(dblist[j].id, weight);
										}
									}
									controller.mode.UpdateSigPictureWeight(DragItemID, EnterItemWeight);
									Debug.Log("enterItemWeight:"+ EnterItemWeight);
								});

							}
							// Index i+1 is the slot that child i+1 held before the move, which the
							// item now takes.
							InsertStoryAltas(i + 1, transform);

						}

					}
				}
			
				//对于开始和结尾的判断
				if (mousePosInGridPanel.y <= -StoryBoardPanel.m_GridSpace && mousePosInGridPanel.y > (-StoryBoardPanel.m_GridSpace - StoryBoardPanel.m_GridCellY / 2))
				{
					// The start zone runs from -m_GridSpace down by half a cell. With a spacing of
					// 10 and a cell height of 200, y in (-110, -10] moves the item to index 0 and
					// raises every counted weight in [first, drag) by one.
					long DragItemID = int.Parse(transform.parent.name);
					long EnterItemID = int.Parse(temGridPanel.GetChild(0).transform.name);
					if (transform.parent.GetSiblingIndex() > temGridPanel.GetChild(0).GetSiblingIndex())
					{
						DB_SigPictrureBean DragItemBean = controller.mode.SelectSigPictureFromID(DragItemID);
						DB_SigPictrureBean EnterItemBean = controller.mode.SelectSigPictureFromID(EnterItemID);
						int DragItemBeanWeight =DragItemBean.weight;
						int EnterItemBeanWeight =EnterItemBean.weight;
						controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist) {

							for (int j = 0; j < dblist.Count; j++)
							{
								//排除回收站 和 故事板
								if (dblist[j].status == (int)EnumController.StoryStatus.SceneSave || dblist[j].status == (int)EnumController.StoryStatus.Delete)
								{
									continue;
								}
								if (dblist[j].weight < DragItemBeanWeight && dblist[j].weight >= EnterItemBeanWeight)
								{
									int weight = dblist[j].weight + 1;
									controller.mode.UpdateSigPictureWeight(dblist[j].id, weight);
								}
							}
							controller.mode.UpdateSigPictureWeight(DragItemID, EnterItemBeanWeight);
						});

					}
					InsertStoryAltas(0, transform);
				}

				// endY is the grid's bottom plus the spacing. With a height of 1000 and a spacing
				// of 10 it is -990, and a drop in [-990, -990 + half a cell) moves the item to the
				// last index.
				float endY = - temGridPanel.GetComponent<RectTransform>().rect.height + StoryBoardPanel.m_GridSpace;
				if (mousePosInGridPanel.y >= endY && mousePosInGridPanel.y < endY + StoryBoardPanel.m_GridCellY / 2)
				{
					long DragItemID = int.Parse(transform.parent.name);
					long EnterItemID = int.Parse(temGridPanel.GetChild(temGridPanel.childCount - 1).transform.name);
					if (transform.parent.GetSiblingIndex() < temGridPanel.GetChild(temGridPanel.childCount - 1).GetSiblingIndex())
					{
						DB_SigPictrureBean DragItemBean = controller.mode.SelectSigPictureFromID(DragItemID);
						DB_SigPictrureBean EnterItemBean = controller.mode.SelectSigPictureFromID(EnterItemID);
						int DragItemBeanWeight = DragItemBean.weight;
						int EnterItemBeanWeight = EnterItemBean.weight;
						controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist) {
							for (int j = 0; j < dblist.Count; j++)
							{
								//排除回收站 和 故事板
								if (dblist[j].status == (int)EnumController.StoryStatus.SceneSave || dblist[j].status == (int)EnumController.StoryStatus.Delete)
								{
									continue;
								}
								// Same shift as moving down: weights in (drag, last] drop by one,
								// and the dragged item takes the last weight.
								if (dblist[j].weight <= EnterItemBeanWeight && dblist[j].weight > DragItemBeanWeight)
								{
									int weight = dblist[j].weight - 1;
									controller.mode.UpdateSigPictureWeight(dblist[j].id, weight);
								}
							}
							controller.mode.UpdateSigPictureWeight(DragItemID, EnterItemBeanWeight);
						});

					}
					InsertStoryAltas(temGridPanel.childCount - 1, transform);
				}
			}
		}

		// Cleanup shared by every drop that hit something, whether or not it reordered.
		GameObjectExpansion.Hide(controller.view.storyBoardPanel.DragStoryAltasMark);
        Transform[] translist = controller.view.storyGridPanel.GetComponentsInChildren<Transform>();
        foreach (Transform t in translist)
        {
            if(t.name == "DivisionLineTop" || t.name == "DivisionLineDown")
            {
                if (t.GetComponent<Image>() != null)
                {
                    t.GetComponent<Image>().raycastTarget = false;
                    // Highlight children are hidden only on lines that carry an Image.
                    if (t.GetChild(0))
                    {
                        GameObjectExpansion.Hide(t.GetChild(0).gameObject);
                    }
                }
            }
        }

        Debug.Log("OnEndDragFinish");
    }

    /// <summary>
    /// 结束拖拽以后的方法
    /// </summary>
    void EndDrag()
    {
    }

    /// <summary>
    /// 插入分镜board,将拖拽过来的分镜插入到故事板面板中
    /// </summary>
    /// <param name="index">"被拖拽物体的索引"</param>
    /// <param name="transAltas">分镜Item</param>
    void InsertStoryAltas(int index, Transform transAltas)
    {
       
        // Moves the item's parent slot, since the grid orders slots, then records a storyboard
        // snapshot through StoryRecordManager.AddLastStack.
        transAltas.parent.SetSiblingIndex(index);
        StoryRecordManager.AddLastStack(SceneData.SaveStoryBoardData());
    }


    void goTag(Transform go)
    {
        // Swaps the grid positions of this item's slot and go, and renames each after the index it
        // moved to.
        int selfIndex = transform.parent.GetSiblingIndex();
        int goTagIndex = go.transform.GetSiblingIndex();
        transform.parent.SetSiblingIndex(goTagIndex);
        transform.parent.name = goTagIndex.ToString();
        go.transform.SetSiblingIndex(selfIndex);
        go.transform.name = selfIndex.ToString();

        StoryboardItem si = go.GetComponent<StoryboardItem>();
    }

    #endregion

    /// <summary>
    /// 打开关闭滚动面板
    /// </summary>
    /// <param name="isOpen"></param>
    void CloseOrOpenRollPanel(bool isOpen)
    {
        // Shown from OnBeginDrag, and hidden in OnEndDrag and in Update's lost-drag path.
        controller.view.storyBoardPanel.m_RollPanel.SetActive(isOpen);
    }
}
