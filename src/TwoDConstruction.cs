/*
 * Handles object selection in two-dimensional mode. A left click raycasts into the scene, picks
 * the BaseItemObject under an ItemFlag, registers it with GameManager and binds the floating
 * transform panel to it. The class also reacts to Delete and Escape, forwards transform and floor
 * commands to the selected item, and recycles items through GameManager. selectItem holds the
 * single selection, and setSelectItem and resetSelectItem keep it, GameManager and the panel in
 * step.
 */
using EnumController;
using Manager;
using MVCS;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class TwoDConstruction : MonoSingleton<TwoDConstruction> {

	private TransDimensionCtrl transDimensionCtrl;
	private BaseItemObject selectItem;
	private bool rayStatus = true;

	private void Start () {
		// Requires UIRoot/TransCtrl to exist when Start runs, because every selection change uses
		// this panel.
		transDimensionCtrl = GameObject.Find("UIRoot").transform.Find("TransCtrl").GetComponent<TransDimensionCtrl>();
		Camera mainCamera = Camera.main;

		// A click counts only when rays are enabled through setRay, custom action mode is off, the
		// mode is 2D, and ToolUtils.IsClickUGUI returns false.
		this.UpdateAsObservable()
			.Where(_=>rayStatus)
			.Where(_=> GameManager.Instance.mOperatingType != OperatingType.CustomAction)
			.Where(_=> GameManager.Instance.mDimension == Dimension.TWO)
			.Where(_=> Input.GetMouseButtonDown(0))
			.Where(_=> !ToolUtils.IsClickUGUI())
			.Subscribe(_ => {
				// Clearing this flag lets the Delete stream below act on the selected item.
				PublicAttribute.CanDeletePic = false;
				//鼠标射线检测到鼠标点击
				RaycastHit hitInfo;
				if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hitInfo)) {
					//检查碰撞
					checkCollider(hitInfo);
				} else {
					//射线未检测到碰撞体，取消选择
					resetSelectItem();
				}
			});

		// Delete recycles the selected item, but only while PublicAttribute.CanDeletePic is false.
		this.UpdateAsObservable()
			.Where(_=> GameManager.Instance.mDimension == Dimension.TWO)
			.Where(_=> !PublicAttribute.CanDeletePic)
			.Where(_=> Input.GetKeyDown(KeyCode.Delete))
			.Where(_=> selectItem)
			.Subscribe(_ => {
				deleteObject();
			});

		this.UpdateAsObservable()
			.Where(_=> Input.GetKeyDown(KeyCode.Escape))
			.Subscribe(_=>{
				// Escape leaves custom action mode first; only outside that mode does it clear the
				// selection.
				if(GameManager.Instance.mOperatingType == OperatingType.CustomAction){
					GameManager.Instance.ExitCustomModel();
				}else {
					resetSelectItem();
				}
			});
	}

	private void OnDisable() {
		// Makes sure the panel and GameManager's selection are cleared whenever this component is
		// disabled.
		resetSelectItem();
	}

	private void checkCollider(RaycastHit hitInfo) {
		//判断是否是物品的碰撞体
		if (!hitInfo.collider.GetComponentInParent<ItemFlag>()) {
			// A hit on a collider without an ItemFlag leaves the current selection unchanged.
			return;
		}
		GameObject item = hitInfo.collider.GetComponentInParent<ItemFlag>().gameObject;

		BaseItemObject itemObject = item.GetComponent<BaseItemObject>();
		// Clicking the item that is already selected does nothing, so it is not unselected and
		// then reselected.
		if (itemObject && itemObject != selectItem) {
			//选中的物品
			setSelectItem(itemObject);
		}
	}

	public void resetData(){
		if(selectItem){
			selectItem.resetData();
		}
	}

	private void setSelectItem(BaseItemObject baseItemObject) {
		// Clears the previous item first, so it is unselected and the panel is released before the
		// new item is bound.
		resetSelectItem();
		selectItem = baseItemObject;
		selectItem.onSelect();
		//设置当前的选中对象
		GameManager.Instance.setItem(baseItemObject.gameObject);
		//背景的显示控制
		if (baseItemObject.publicType != ObjectType.BG) {
			transDimensionCtrl.setTrans(baseItemObject.transform);
		}
	}

	public void setPubSelectItem(BaseItemObject baseItemObj){
		setSelectItem(baseItemObj);
	}

	public void setSelectObjMoveStatus(bool status){
		if(selectItem){
			selectItem.moveStatus(status);
		}	
	}

	public void setFloatWindowVisible(bool visible) {
		transDimensionCtrl.isVisible(visible);
	}

	public void resetPubItem() {
		resetSelectItem();
	}

	private void resetSelectItem() {
		if (!selectItem) {
			return;
		}

		// The steps run in order: unselect the item, drop the reference, clear GameManager's
		// selection, then release the panel. With nothing selected, the call does nothing.
		selectItem.unSelect();
		selectItem = null;
		GameManager.Instance.ResetItem();
		transDimensionCtrl.clearTrans();
	}

	private void deleteObject() {
		recycleObj(selectItem.gameObject);
	}

	private void recycleObj(GameObject itemObj) {
		// Any recycle clears the current selection, even when itemObj is a different object.
		resetSelectItem();
		GameManager.Instance.RecycleItem(itemObj);
	}

	private void recycleAll() {
		Transform parent = GameObject.Find("ObjectPool").transform;
		// Walks the children of the scene object named ObjectPool by index, then resets the
		// FloorManager data.
		for (int i = 0; i < parent.childCount; i++) {
			recycleObj(parent.GetChild(i).gameObject);
		}
		FloorManager.resetData();
	}

	public void pRecycleAll() {
		recycleAll();
	}

	/// <summary>
	/// 进入状态
	/// </summary>
	private void enterStatus() {
		// Sets a far clipping plane of 2000 with status true, while exitStatus uses 500 with
		// false.
		setCameraParameter(true, 2000);
	}

	/// <summary>
	/// 退出功能
	/// </summary>
	private void exitStatus() {
		setCameraParameter(false, 500);
	}

	private void setCameraParameter (bool status, int farClippingPlane){
		GameManager.Instance.setCameraParameter(status, farClippingPlane);
	}

	public void transformCtrl(TransformType type, object paramter) {
		if (!selectItem) {
			Debug.Log("select Item is null");
			return;
		}

		// The parameter must be a boxed int for every case that reads it; POSITION makes no
		// change.
		switch (type) {
			case TransformType.HORIZONTALROTATE:
				selectItem.horizontalRotation((int)paramter);
				break;
			case TransformType.VERTICALROTATE:
				selectItem.verticalRotation((int)paramter);
				break;
			case TransformType.SCALE:
				selectItem.scaleUpdate((int)paramter);
				break;
			case TransformType.POSITION:
				break;
			case TransformType.FLOOR:
				//降低物品的楼层，只有物品才有这个绿层参数
				selectItem.setfloor((int)paramter);
				break;
		}
		loadFloorData();
	}

	// 设置顶楼
	public void setFloorTop(BaseItemObject baseItemObject) {
		// Selects the item first, since setFloorTop() works only on selectItem.
		setSelectItem(baseItemObject);
		setFloorTop();
	}

	// 设置底楼
	public void setFloorBottom(BaseItemObject baseItemObject) {
		setSelectItem(baseItemObject);
		setFloorBottom();
	}

	public void setFloorTop() {
		if (!selectItem) {
			Debug.Log("selectItem is null");
			return;
		}

		float floor = 0.0f;
		switch (selectItem.publicType) {
			case ObjectType.Object:
				// Object and BG items take their top floor from FloorManager based on their
				// current Z; any other type gets 0.
				floor = MVCS.FloorManager.floorTopObj(selectItem.getPositionZ());
				break;

			case ObjectType.BG:
				floor = MVCS.FloorManager.floorTopBG(selectItem.getPositionZ());
				break;
		}
		selectItem.setTopOrBottomFloor(floor);

		Debug.Log("Top:" + floor);
		loadFloorData();
	}

	public void setFloorBottom() {
		if (!selectItem) {
			Debug.Log("selectItem is null");
			return;
		}

		float floor = 0.0f;
		switch (selectItem.publicType) {
			case ObjectType.Object:
				// Mirrors setFloorTop, using the bottom floor lookups and falling back to 0 for
				// other types.
				floor = MVCS.FloorManager.floorBottomObj(selectItem.getPositionZ());
				break;
			case ObjectType.BG:
				floor = MVCS.FloorManager.floorBottomBG(selectItem.getPositionZ());
				break;
		}
		selectItem.setTopOrBottomFloor(floor);

		Debug.Log("Bottom:" + floor);
		loadFloorData();
	}

	//设置射线是否开启
	public void setRay(bool rayStatus){
		// Gates only the click selection stream in Start; Delete and Escape keep working.
		this.rayStatus = rayStatus;
	}

	private void loadFloorData() {
	}
}
