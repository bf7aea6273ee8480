/*
 * Lets the pointer move a scene item and open a character's dressing view. In 3D mode a drag moves
 * the item's group across the ground plane, and vertical mouse motion also pushes it away from or
 * pulls it toward the camera; in 2D mode the selected item follows the cursor in the XY plane.
 * OnMouseDown records the press position, and OnMouseDrag compares against it to tell real
 * movement from a click. Each moving drag frame starts a coroutine that follows the cursor until
 * the left button is released. OnMouseUp feeds click counts to the parent ItemStatesControl and
 * treats two quick releases as a double click, which can open the people-house panel and invokes
 * Listener. Mode, operating type and popup suppression are shared through PublicAttribute and the
 * ControllerManager singleton.
 */
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
public class MouseDragItem : MonoBehaviour {
	[HideInInspector] public ControllerManager controller;
	public bool canDrag = false;
	public bool canMove = false;
	/// <summary>
	/// Children gathered by Sync; a child is added only if it is not already listed, so repeated
	/// calls add no duplicates.
	/// </summary>
	List<GameObject> levelList = new List<GameObject>();
	/// <summary>
	/// Horizontal camera-to-target distance, clamped to 0..20 on each drag frame; it is only
	/// reassigned when a target branch matches, so otherwise it keeps the previous frame's value.
	/// </summary>
	float distance = 0;
	/// <summary>
	/// Kept in a field, so when mParentTrans has no parent MoveHorizontal reuses the depth from an
	/// earlier drag.
	/// </summary>
	Vector3 _vec3TargetScreenSpace;//目标位置.屏幕  
	Vector3 _vec3Offset;//实际坐标和目标位置的偏差值.可选.
	/// <summary>
	/// Pointer position at the last press or drag frame; a drag step only counts when the pointer
	/// has moved more than 1 pixel from it.
	/// </summary>
	Vector3 _mousePos;
	/// <summary>
	/// Item root found in Start; its parent and grandparent decide which transform a drag moves.
	/// </summary>
	Transform mParentTrans;
	/// <summary>
	/// Time of the first press of a possible double click; it is not overwritten while a click is
	/// armed.
	/// </summary>
	float firestClickTime = 0;
	//是否可以双击
	bool oneClick = false;
	/// <summary>
	/// Only while this is true does Update expire an armed click.
	/// </summary>
	bool isHover;

	/// <summary>
	/// Double-click window in seconds, counted from the first press.
	/// </summary>
	float delay = 0.3f;
	/// <summary>
	/// Invoked at the end of both double-click handlers, but skipped when Dblclick returns early.
	/// </summary>
	public UnityEvent Listener;
	Transform UICamera;
	/// <summary>
	/// Set by the double-click handlers before OpenPeopleHousePanel, which reads it.
	/// </summary>
	CharacterItem character;
	ItemStatesControl _itemStatesControl;
	/// <summary>
	/// Set once a drag frame moves more than 1 pixel; OnMouseUp reads it to tell a drag from a
	/// click, then clears it.
	/// </summary>
	bool onDrag;
	// Use this for initialization

	void Start () {
		// Needs an IKSolverFullBodyControl on this object or a parent; otherwise
		// GetComponentInParent returns null and reading .transform throws.
		mParentTrans = GetComponentInParent<IKSolverFullBodyControl>().transform;
		controller = ControllerManager.Instance;
		_itemStatesControl = gameObject.GetComponentInParent<ItemStatesControl>();
	}
	
	// Update is called once per frame
	void Update () {
		// Example: first press at t=1.0; if Update runs at t=1.31 with the pointer over the item,
		// the armed click expires and the next release only arms again.
		if (isHover && Time.time - firestClickTime > delay) {
			oneClick = false;
		}
	}

	void OnMouseDrag() {
		// Interactive mode blocks dragging in both 2D and 3D.
		if (PublicAttribute.mOperatingType == EnumController.OperatingType.InInteractive)
			return;
		
		if (PublicAttribute.mDimension == EnumController.Dimension.TWO) {
			// 拖拽平台和UGUI的时候不能操作物体
			if (PublicAttribute.mOperatingType == EnumController.OperatingType.UGUI
				|| PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction) {
				return;
			}
			
			// Moves of 1 pixel or less since the last frame skip selection binding and popup
			// suppression, so a plain click does not count as a drag.
			if ((Input.mousePosition - _mousePos).magnitude > 1f) {
				// Parent positions are bound only when the NewMomentCtrlSelectItems list is empty
				// and isEneterMove is set.
				if (controller.allItemControl.NewMomentCtrlSelectItems.Count == 0) {
					if(PublicAttribute.isEneterMove)
					    controller.allItemControl.BindCtrlPartetPos();
				}
                // This class only ever sets the flag to true.
                if (!PublicAttribute.NotShowPopWindow) {
                    PublicAttribute.NotShowPopWindow = true;
                }
			}
			// 平台拖拽
			StartCoroutine(TwoDMoveHorizontal());

			_mousePos = Input.mousePosition;
			return;
		}

		// In 3D, dragging needs CanDrag on the parent ItemStatesControl; the click handling in
		// OnMouseUp runs without it.
		if (transform.GetComponentInParent<ItemStatesControl>().CanDrag)
		{
			if (PublicAttribute.mOperatingType == EnumController.OperatingType.UGUI
				|| PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
			{
				return;
			}

			Vector3 mouseDir = Input.mousePosition - _mousePos;
			if (mouseDir.magnitude > 1f)
			{
				onDrag = true;
				// Resets the click count so that a drag does not advance toward a multi-click.
				_itemStatesControl.ClickCount = 1;
				
				if (controller.allItemControl.NewMomentCtrlSelectItems.Count == 0) {
					if(PublicAttribute.isEneterMove)
					    controller.allItemControl.BindCtrlPartetPos();
				}
				
				// With more than one item ctrl-selected, the whole selection is flagged to move
				// together; otherwise only this item is.
				if (controller.allItemControl.CtrlSelectItems.Count > 1)
				{
					controller.allItemControl.IsSelectAllItem = true;
					controller.allItemControl.IsMoveFlag = false;
				
				}
				else
				{
					controller.allItemControl.IsMoveFlag = true;
				}
				
                if (!PublicAttribute.NotShowPopWindow) {
                    PublicAttribute.NotShowPopWindow = true;
                }
				// Angle in degrees between the drag direction and screen up: a straight upward
				// drag gives 0, straight down gives 180 and sideways gives 90, so only drags
				// within 45 degrees of vertical push or pull the item.
				var angleToUp = Mathf.Acos(Vector3.Dot(mouseDir.normalized, Vector2.up)) * Mathf.Rad2Deg;
				var angleToRight = Mathf.Acos(Vector3.Dot(mouseDir.normalized, Vector2.right)) * Mathf.Rad2Deg;
				// The camera position is set to the target's height below, so distance measures
				// only horizontal separation.
				Vector3 tmpCamPos = Camera.main.transform.position;

				// Target choice, repeated in MoveHorizontal and TwoDMoveHorizontal: the parent
				// moves when it is not the object pool and its own parent is missing or not named
				// AmomentGamePartent; otherwise, if a grandparent exists, whichever of parent or
				// grandparent carries that name moves; otherwise, with the pool as parent,
				// mParentTrans itself moves.
				if (mParentTrans.parent) {
					PublicAttribute.IsMouseDragEnd = true;
					// A parent with no parent of its own is moved as the group in this branch.
					if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
						tmpCamPos.y = mParentTrans.parent.position.y;
						distance = Vector3.Distance(tmpCamPos, mParentTrans.parent.position);
					} else if (mParentTrans.parent.parent){
						if (mParentTrans.parent.name == "AmomentGamePartent") {
							tmpCamPos.y = mParentTrans.parent.transform.position.y;
							distance = Vector3.Distance(tmpCamPos, mParentTrans.parent.position);
						}
						else if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
							tmpCamPos.y = mParentTrans.parent.parent.transform.position.y;
							distance = Vector3.Distance(tmpCamPos, mParentTrans.parent.parent.position);
						} 
					} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
						tmpCamPos.y = mParentTrans.position.y;
						distance = Vector3.Distance(tmpCamPos, mParentTrans.position);
					}
				}
				// The clamp caps the push speed of far items at the speed for a 20-unit distance.
				distance = Mathf.Clamp(distance, 0, 20);

				// Only vertical pointer motion drives the push, capped at 100 pixels per frame.
				var mouseMoveDistance = Mathf.Abs(Input.mousePosition.y - _mousePos.y);
				mouseMoveDistance = Mathf.Clamp(mouseMoveDistance, 0, 100f);	
				// Step in world units. Example: deltaTime 0.02, 50 pixels and distance 10 give
				// 0.02*50*10*0.1 = 1 unit this frame, and closer items move more slowly.
				var moveDira = Time.deltaTime * mouseMoveDistance * distance * 0.1f;

				if (mParentTrans.parent)
				{

					// An upward drag pushes the target away from the camera along the
					// camera-to-target direction.
					if (angleToUp <= 45)
					{
						if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent"))
						{
							Vector3 dir = (mParentTrans.parent.transform.position - Camera.main.transform.position).normalized;
							// The direction is normalized before y is zeroed, so the step shrinks
							// as the camera looks more steeply down.
							dir.y = 0;
							mParentTrans.parent.Translate(dir * moveDira, Space.World);
						} else if (mParentTrans.parent.parent){
							// Unlike the distance step, both name checks run here, so if parent
							// and grandparent both carry the name, both move.
							if (mParentTrans.parent.name == "AmomentGamePartent") {
								Vector3 dir = (mParentTrans.parent.transform.position - Camera.main.transform.position).normalized;
								dir.y = 0;
								mParentTrans.parent.Translate(dir * moveDira, Space.World);
							} 
							
							if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
								Vector3 dir = (mParentTrans.parent.parent.transform.position - Camera.main.transform.position).normalized;
								dir.y = 0;
								mParentTrans.parent.parent.Translate(dir * moveDira, Space.World);
							}
						} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
							Vector3 dir = (mParentTrans.transform.position - Camera.main.transform.position).normalized;
							dir.y = 0;
							mParentTrans.transform.Translate(dir * moveDira, Space.World);
						}
					}
					else if (angleToUp >=135 && distance > .5f)
					{
						if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent"))
						{
							Vector3 dir = (mParentTrans.parent.transform.position - Camera.main.transform.position).normalized;
							dir.y = 0;

							mParentTrans.parent.Translate(-dir * moveDira, Space.World);
						} else if (mParentTrans.parent.parent){
							if (mParentTrans.parent.name == "AmomentGamePartent") {
								Vector3 dir = (mParentTrans.parent.transform.position - Camera.main.transform.position).normalized;
								dir.y = 0;

								mParentTrans.parent.Translate(-dir * moveDira, Space.World);
							} 
							
							if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
								Vector3 dir = (mParentTrans.parent.parent.transform.position - Camera.main.transform.position).normalized;
								dir.y = 0;

								mParentTrans.parent.parent.Translate(-dir * moveDira, Space.World);
							}
						} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
							Vector3 dir = (mParentTrans.transform.position - Camera.main.transform.position).normalized;
							dir.y = 0;

							mParentTrans.transform.Translate(-dir * moveDira, Space.World);
						}
					}
				}

				// Also started on each moving drag frame; it keeps the target under the cursor on
				// the ground plane while the button is held.
				StartCoroutine(MoveHorizontal());
			}

			// Updated on every drag frame, including frames with too little movement, so the
			// 1-pixel test compares consecutive frames.
			_mousePos = Input.mousePosition;
		}
	}

	/// <summary>
	/// Captures the target's screen depth and its offset from the cursor once. Then, on each fixed
	/// update, it projects the cursor at that depth, adds the offset and moves the target there
	/// with its height kept, so the grab point stays under the cursor.
	/// </summary>
	IEnumerator MoveHorizontal()
	{
		if (mParentTrans.parent)
		{
			if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent"))
			{
				_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(mParentTrans.parent.position);
			} else if (mParentTrans.parent.parent){
				if (mParentTrans.parent.name == "AmomentGamePartent") {
					_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(mParentTrans.parent.position);
				} 
				if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
					
					_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(mParentTrans.parent.parent.position);
				}
			} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
				_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(mParentTrans.position);
			}
		}

		// Screen-space z is the target's depth from the camera; using it makes ScreenToWorldPoint
		// return a point at the target's distance.
		var _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);

		if (mParentTrans.parent)
		{
			if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent"))
			{
				_vec3Offset = mParentTrans.parent.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
			} else if (mParentTrans.parent.parent){
				if (mParentTrans.parent.name == "AmomentGamePartent") {
					_vec3Offset = mParentTrans.parent.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
				} 
				
				if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
					_vec3Offset = mParentTrans.parent.parent.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
				}
			} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
				_vec3Offset = mParentTrans.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
			}
		}
		

		while (Input.GetMouseButton(0))//如果你继续拖拽.你会一直处于这个循环中  
		{
			//↓以下3行.是计算和设置拖拽物体的坐标.
			_vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
			Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;
			if (mParentTrans.parent)
			{
				// In 2D mode the transform from GetNowTransform follows the cursor at this
				// object's depth instead, using the offset captured for the 3D target.
				if (PublicAttribute.mDimension == EnumController.Dimension.TWO) {
					 controller.controllerCommon.GetNowTransform(transform).position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z)) + _vec3Offset;
				} else if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
					// Keeping y fixed restricts the drag to the horizontal plane.
					_vec3TargetWorldSpace.y = mParentTrans.parent.position.y;
					mParentTrans.parent.position = _vec3TargetWorldSpace;
				}
				else if (mParentTrans.parent.parent){
					if (mParentTrans.parent.name == "AmomentGamePartent") {
						_vec3TargetWorldSpace.y = mParentTrans.parent.position.y;
						mParentTrans.parent.position = _vec3TargetWorldSpace;
					}
					if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
						_vec3TargetWorldSpace.y = mParentTrans.parent.parent.position.y;
						mParentTrans.parent.parent.position = _vec3TargetWorldSpace;
					}
				}
				else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
					_vec3TargetWorldSpace.y = mParentTrans.position.y;
					mParentTrans.position = _vec3TargetWorldSpace;
				}
			}

			// Waits for the physics step, so the target moves at the fixed timestep rate.
			yield return new WaitForFixedUpdate();//刷新  
		}
	}

	/// <summary>
	/// 仅在AddItemControl生成物体后调用，用于设置当前选中的物体可以移动(跟随鼠标)
	/// </summary>
	public void SetCanMove(bool isMove) {
		Debug.Log("物体" + isMove + "跟随鼠标移动");
		canMove = isMove;
	}

	/// <summary>
	/// Needs mParentTrans to have a parent. Every child of that parent is gathered into levelList,
	/// then each listed child is re-parented under it with worldPositionStays false, which keeps
	/// its local values.
	/// </summary>
	void Sync() {
		Transform grandFather = mParentTrans.parent;
		for (int i = 0; i < grandFather.childCount; i++) {
			var go = grandFather.GetChild(i).gameObject;
			if (!levelList.Contains(go)) {
				levelList.Add(go);
			}
		}

		mParentTrans.parent.rotation = grandFather.rotation;
		mParentTrans.parent.position = grandFather.position;
		levelList.ForEach(childGo => childGo.transform.SetParent(grandFather, false));
	}

	/// <summary>
	/// The press position becomes the drag baseline; the first-click time is taken only when no
	/// click is armed, so the window counts from the first press.
	/// </summary>
	void OnMouseDown() {
		//判断双击
		if (!oneClick) {
			firestClickTime = Time.time;
		}
		 _mousePos = Input.mousePosition;
	}

	/// <summary>
	/// Only a click, not a drag, advances and reports the ItemStatesControl count; then the first
	/// release arms a double click and a second armed release fires Dblclick.
	/// </summary>
	void OnMouseUp() {
		if (!onDrag)
		{
			_itemStatesControl.AutoIncreaseClickCount();
			_itemStatesControl.NotifyController();
		}
		else
		{
			_itemStatesControl.ClickCount = 1;
		}
		
		onDrag = false;
		// A release over UGUI or in CustomAction mode re-arms instead of firing. Example: a press
		// and release at 1.0 arm; a press at 1.2 and release at 1.25 fire Dblclick.
		if (!oneClick || ToolUtils.IsClickUGUI()
			||  PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction) {
			oneClick = true;
			return;
		}
		if (oneClick) {
			oneClick = false;
			Dblclick();
		}
	}
	void OnMouseEnter() {
		isHover = true;
	}

	void OnMouseExit() {
		isHover = false;
	}

	public void Dblclick() {//双击打开衣服界面
		// The field of view is reset even when a guard below then stops.
		if (controller.view.clothingPanel) {
			Debug.Log("双击打开人物屋");
			if (controller.view.clothingPanel.uiCamera.GetComponent<Camera>() ) {
					controller.view.clothingPanel.uiCamera.GetComponent<Camera>().fieldOfView = PublicAttribute.uiCameraFieldofViewValueFirstValue;
			}
			// Returns here and at the next two guards skip Listener.Invoke at the end.
			if (PublicAttribute.isFocusDepth) {
				return;
			}
			if (controller.allItemControl.SelectItemGo == null) {
				return;
			}

			character = controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>();

			// ViceMan and Baby characters never open the panel.
			if (character.gameObject.GetComponent<WonmanClothes>())
			{
				if (character.gameObject.GetComponent<WonmanClothes>().menType == MenType.ViceMan || character.gameObject.GetComponent<WonmanClothes>().menType == MenType.Baby)
				{
					return;
				}
			}
			
			// The lock below runs before the tag and UGUI checks, so the character stays
			// undraggable and locked even when the panel does not open.
			controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
			PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
			character.CanDrag = false;
			character.IsLock = true;

			bool isHit = controller.allItemControl.IsClickUGUI();


			// Only objects tagged Charactor, released off UGUI, open the panel.
			if (character.gameObject.tag.Equals("Charactor") && !isHit) {
				controller.allItemControl.characterItem = character;
				OpenPeopleHousePanel();
				controller.controllerCommon.ChangeLayer(character.transform, "UICamera");

				
				Transform temp = character.transform;
				controller.view.popupWindow.GetComponent<Image>().enabled = true;
				controller.view.ShowUIPanel(EnumController.UIPanelType.PeopleHousePanel);
				Vector3 temPos = temp.position;
				
				// The camera sits 5.118272 units along the character's forward and 1.8 units up;
				// OpenPeopleHousePanel has just reset its local rotation, so forward follows the
				// parent's facing.
				temPos = temp.position + temp.forward * 5.118272f;
				temPos.y = temPos.y + 1.8f;

				Transform temUiCameratraFom = controller.view.clothingPanel.uiCamera;
				temUiCameratraFom.position = temPos;
				// Looking at the character at the camera's own height gives a level view; the next
				// line then pitches it down 10 degrees and keeps the yaw.
				temUiCameratraFom.LookAt(new Vector3(temp.position.x, controller.view.clothingPanel.uiCamera.transform.position.y, temp.position.z));
				temUiCameratraFom.eulerAngles = new Vector3(10f, temUiCameratraFom.eulerAngles.y, temUiCameratraFom.eulerAngles.z);

				controller.peopleDessControl.InitValue(temUiCameratraFom, character);
				// Panel initialization runs 0.02 seconds later, after the panel has been shown.
				ToolsCommon.DelayedTime(0.02f, () => { controller.view.clothingPanel.InitClothingPanel(); });
				controller.lights.ShowLight(false);
				character.EnabledOutline(false);
				PublicAttribute.SetMask = true;

				if (controller.view.clothingPanel.btnSearchPanel) {
					controller.view.clothingPanel.ScrollView.gameObject.SetActive(true);
				}
			}
		}

		// Runs when the panel is absent or the character path completes, including when the tag
		// check fails.
		Listener.Invoke();
	}
	/// <summary>
	/// Opens the panel for the current selection like Dblclick, but without the field-of-view reset
	/// and without the focus, type and UGUI checks; it needs a selected item, since the log reads
	/// its name.
	/// </summary>
	public void ToorDblclick() {
		if (controller.view.clothingPanel) {
			Debug.Log("双击人物" + controller.allItemControl.SelectItemGo.name);

			controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
			PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
			character = controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>();
			character.CanDrag = false;
			character.IsLock = true;
			if (character.gameObject.tag.Equals("Charactor")) {
				controller.allItemControl.characterItem = character;
				OpenPeopleHousePanel();
				controller.controllerCommon.ChangeLayer(character.transform, "UICamera");

				
				Transform temp = character.transform;
				controller.view.popupWindow.GetComponent<Image>().enabled = true;
				controller.view.ShowUIPanel(EnumController.UIPanelType.PeopleHousePanel);
				Vector3 temPos = temp.position;

				temPos = temp.position + temp.forward * 5.118272f;
				temPos.y = temPos.y + 1.8f;

				Transform temUiCameratraFom = controller.view.clothingPanel.uiCamera;
				temUiCameratraFom.position = temPos;
				temUiCameratraFom.LookAt(new Vector3(temp.position.x, controller.view.clothingPanel.uiCamera.transform.position.y, temp.position.z));
					temUiCameratraFom.eulerAngles = new Vector3(10f, temUiCameratraFom.eulerAngles.y, temUiCameratraFom.eulerAngles.z);

				controller.peopleDessControl.InitValue(temUiCameratraFom, character);
				ToolsCommon.DelayedTime(0.02f, () => { controller.view.clothingPanel.InitClothingPanel(); });
				controller.lights.ShowLight(false);
				PublicAttribute.SetMask = true;
				character.EnabledOutline(false);
			}
		}
		Listener.Invoke();
	}

	//打开人物屋调用的方法
	void OpenPeopleHousePanel() {
		// character must be set first; after these steps the local scale is 1 and the local
		// rotation is identity, which the camera placement relies on.
		character.RecordData();
		character.transform.localScale = new Vector3(1, 1, 1);
		character.transform.localRotation = Quaternion.Euler(0, 0, 0);
		character.SetStauts(0);
	}
	//拖动物体
	IEnumerator TwoDMoveHorizontal() {
		// These locals shadow the fields of the same names, so a 2D drag leaves the state
		// MoveHorizontal uses unchanged.
		Vector3 _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(controller.controllerCommon.GetNowTransform(transform).position);
		Vector3 _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
		Vector3 _vec3Offset = controller.controllerCommon.GetNowTransform(transform).position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);

		// Same 1-pixel test as OnMouseDrag, measured against the last press or the end of the last
		// 2D drag.
		Vector3 MousePos = Input.mousePosition - _mousePos;
		if (MousePos.magnitude > 1f) {
            if (controller.allItemControl.CtrlSelectItems.Count > 1) {
                controller.allItemControl.IsSelectAllItem = true;
                controller.allItemControl.IsMoveFlag = false;
            } else {
                controller.allItemControl.IsMoveFlag = true;
            }
            if (!PublicAttribute.NotShowPopWindow) {
                PublicAttribute.NotShowPopWindow = true;
            }
        }

		while (Input.GetMouseButton(0)) {
			// Stops following once the selection is cleared mid-drag.
			if (controller.allItemControl.SelectItemGo == null) {
				Debug.Log("拖拽人物为空");
				break;
			}

			_vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
			Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;

			// Same target choice as the 3D drag, but it moves the selected item's parent, or the
			// item itself in the pool case, and keeps z so motion stays in the XY plane;
			// mParentTrans must have a parent.
			if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
				_vec3TargetWorldSpace.z = mParentTrans.parent.position.z;
				controller.allItemControl.SelectItemGo.gameObject.transform.parent.position = _vec3TargetWorldSpace;
			}else if (mParentTrans.parent.parent){
				if (mParentTrans.parent.name == "AmomentGamePartent") {
					_vec3TargetWorldSpace.z = mParentTrans.parent.position.z;
					controller.allItemControl.SelectItemGo.gameObject.transform.parent.position = _vec3TargetWorldSpace;
				}
				
				if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
					_vec3TargetWorldSpace.z = mParentTrans.parent.parent.position.z;
					controller.allItemControl.SelectItemGo.gameObject.transform.parent.position = _vec3TargetWorldSpace;
				}
			} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
				_vec3TargetWorldSpace.z = mParentTrans.transform.position.z;
				controller.allItemControl.SelectItemGo.gameObject.transform.position = _vec3TargetWorldSpace;
			}

			yield return new WaitForFixedUpdate(); //刷新  
		}
		// Runs when the button is released or the selection is lost, giving the next drag a fresh
		// baseline.
		_mousePos = Input.mousePosition;
	}
}
