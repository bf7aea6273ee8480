/*
 * Holds the editable state of one scene item and drives how the user moves it. It snapshots and
 * restores a transform, tracks selection, lock, drag and click state, and adds Outline components
 * to the item's renderers in Start. While the item is selected, Update moves or yaws it from the
 * keyboard. OnMouseDrag starts coroutines that make the item, or one of its parents, follow the
 * mouse. Every move reports back to controller.allItemControl through IsMoveFlag and
 * IsSelectAllItem. Start must run before Move or any drag, because it fills controller and
 * mParentTrans.
 */
using UnityEngine;
using UniRx;
using LitJson;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using cakeslice;

namespace MVCS {
	//存储物件当前数据
	public class ItemStatesControl : MonoBehaviour
	{	
		/// <summary>
		/// Snapshot of the transform returned by GetNowTransform, which may differ from this
		/// object's own transform. RecordData writes it and ReseData reads it back; position and
		/// rotation are world values, scale is local.
		/// </summary>
		[HideInInspector]
		public Vector3 position;
		[HideInInspector]
		public Quaternion rotate;
		[HideInInspector]
		public Vector3 scale;
		public int state;	
		public string abPath;
		/// <summary>
		/// Written only by OnTriggerEnter: the item's position at the moment it touched a collider
		/// tagged "Wall".
		/// </summary>
		[HideInInspector]
		public Vector3 pos;
		public bool isAB;

		/// <summary>
		/// Read-only view of type, which Awake sets to Object; subclasses can assign the protected
		/// field themselves.
		/// </summary>
		public EnumController.ObjectType publicType {
			get {
				return type;
			}
		}

		protected EnumController.ObjectType type;
		protected float rotateStepValue;  //旋转步进值
		protected float scaleStepValue;   //缩放步进值

		private bool isSelect;  //是否为选中状态
		/// <summary>
		/// Clearing the selection also zeroes clickCount, so the first click after the item is
		/// selected again counts as 1.
		/// </summary>
		public bool IsSelect {
			get {
				return isSelect;
			}
			set {
				isSelect = value;
				if (isSelect == false) {
					clickCount = 0;//物体未被选中时，成员变量clickCount = 0；
				}
			}
		}

		bool isLock = false;
		bool canDrag;  //是否可选中状态
		bool canMove; //是都可移动状态
		/// <summary>
		/// While locked, CanDrag reads false and ignores writes to canDrag.
		/// </summary>
		public bool IsLock {
			get {
				return isLock;
			}
			set {
				isLock = value;
			}
		}
		/// <summary>
		/// The getter is false whenever the item is locked. The setter skips canDrag while locked
		/// but always passes the value to IsSelect. So setting CanDrag = false on a locked item
		/// still deselects it and resets clickCount.
		/// </summary>
		public bool CanDrag {
			get {
				return (!isLock && canDrag);

			}
			set {
				if (!isLock) {
					canDrag = value;
				}

				IsSelect = value;
			}
		}
		public bool CanMove {
			get {
				return canMove;
			}
			set {
				canMove = value;
			}
		}
		public bool NeedRecord{ get; set;}

		int clickCount;
		public int ClickCount {
			get {
				return clickCount;
			}
			set {
				clickCount = value;
			}
		}

		/// <summary>
		/// 点击次数加一
		/// </summary>
		public void AutoIncreaseClickCount ()
		{
			clickCount++;
		}

		/// <summary>
		/// Skipped until Start has filled controller. Unity's bool conversion also treats a
		/// destroyed ControllerManager as absent.
		/// </summary>
		public void NotifyController(){
			if (controller) {
				//调用控制器来改变操作激活和被选中item状态
				controller.allItemControl.SetSelectItemsStates (this);
			}
		}


		#region Variable
		/// <summary>
		/// Outline components that Start added, or found, on child renderers; ShowOrHideOutline
		/// toggles exactly these.
		/// </summary>
		List<Outline> mOutlineArray = new List<Outline>();
		bool isCreate = true; //是否为新增加的物件
		/// <summary>
		/// downTimer counts up from 1 while a movement key is held, and speed is the ramp factor;
		/// ResetDownTimer and PlusPlusDownTimer keep both.
		/// </summary>
		float downTimer=1;
		float speed=1;
		LayerMask mask = 1;
		/// <summary>
		/// ShowOrHideIcon does nothing while this is null.
		/// </summary>
		FollowWorldObject mFollowUGUI;//引用FollowWorldObject.cs
		Vector3 _mousePos;//记录鼠标的坐标
		/// <summary>
		/// Horizontal distance from the camera to the dragged transform, set in OnMouseDrag and
		/// clamped to 0..20.
		/// </summary>
		float distance;//记录摄像头移动距离
		/// <summary>
		/// Set once in Start from GetNowTransform; the drag code moves this transform, its parent
		/// or its grandparent depending on the hierarchy.
		/// </summary>
		Transform mParentTrans;//物件父物体
		protected ControllerManager controller;//引用ControllerManager.cs
		/// <summary>
		/// Screen depth and grab offset used by MoveHorizontal; TwoDMoveHorizontal uses its own
		/// locals with the same names instead.
		/// </summary>
		Vector3 _vec3TargetScreenSpace;
		Transform tran;//引用挂载该脚本的Transform组件
		Vector3 _vec3Offset;
		#endregion

		/// <summary>
		/// Awake runs before any Start, so publicType already reads Object when other components
		/// start.
		/// </summary>
		void Awake(){
			type = EnumController.ObjectType.Object;//初始化type为物件类型
		}
		
		/// <summary>
		/// The controller and parent lookups happen here. Move, the drag handlers and the
		/// coroutines all dereference them, so none may run before Start.
		/// </summary>
		void Start()
		{
			controller = ControllerManager.Instance;//初始化控制器引用

			mParentTrans = controller.controllerCommon.GetNowTransform (transform);

			// An object named "BindPartent" gets no outlines at all.
			if (name != "BindPartent") {
				//添加outline组件
				if (GetComponentsInChildren<MeshRenderer> ().Length > 0) {
					// Only enabled MeshRenderers without an Outline get one, and only those new
					// Outlines go into mOutlineArray. An Outline that already existed on a mesh is
					// never toggled by ShowOrHideOutline. The array is queried again on every
					// pass, but adding an Outline adds no renderer, so its length and order stay
					// the same.
					for (int i = 0; i < GetComponentsInChildren<MeshRenderer> ().Length; i++) {
						if (GetComponentsInChildren<MeshRenderer> () [i].enabled == true && GetComponentsInChildren<MeshRenderer> () [i].GetComponent<cakeslice.Outline> () == null) {
							GetComponentsInChildren<MeshRenderer> () [i].gameObject.AddComponent<cakeslice.Outline> ();
							mOutlineArray.Add (GetComponentsInChildren<MeshRenderer> () [i].GetComponent<cakeslice.Outline> ());
						}
					}
					// New outlines start hidden until the item is selected.
					ShowOrHideOutline(false);
				}

			
				// Unlike the mesh branch, an Outline that already exists on a sprite is still
				// added to the list. Inactive sprite objects are excluded because the default
				// overload skips them.
				if (GetComponentsInChildren<SpriteRenderer> ().Length > 0) {
					//针对背景添加高亮组件（非3D物件）
					Debug.Log("图片背景添加高亮组件");
					SpriteRenderer[] s =GetComponentsInChildren<SpriteRenderer> ();

					for (int i = 0; i < s.Length; i++) {
						if (s[i].gameObject.GetComponent<cakeslice.Outline> () == null) {
							s[i].gameObject.AddComponent<cakeslice.Outline> ();
						}
						mOutlineArray.Add (s[i].GetComponent<cakeslice.Outline> ());
						ShowOrHideOutline(false);
					}
				}


				// The test counts only active skinned renderers, but the array below includes
				// inactive ones. Inactive characters' parts get outlines only when at least one
				// active skinned renderer exists.
				if (GetComponentsInChildren<SkinnedMeshRenderer> ().Length > 0) {
					Debug.Log("人物高亮");
					SkinnedMeshRenderer[] sk =GetComponentsInChildren<SkinnedMeshRenderer> (true);
					for (int i =0 ;i < sk.Length; i ++ ) {
						if (sk[i].GetComponent<cakeslice.Outline> () == null) {
							sk[i].gameObject.AddComponent<cakeslice.Outline> ();
						}
					
						mOutlineArray.Add (sk[i].GetComponent<cakeslice.Outline> ());
					}
				    
				
				   //人物
					mDragItemArray = GetComponentsInChildren<MouseDragItem>();
					// Outline visibility for characters is handed to allItemControl, with this
					// whole GameObject passed in.
					controller.allItemControl.EnabledOutline (gameObject, false,true);
			
				}
			}
		}



		/// <summary>
		/// Keyboard movement is off entirely in the InInteractive operating mode.
		/// </summary>
		void Update() {
			if (PublicAttribute.mOperatingType == EnumController.OperatingType.InInteractive) {
				return;
			}
			else {
				Move ();
			}
		}
		
		#region Data Set

		/// <summary>
		/// Applies the last RecordData snapshot, so RecordData must have run first or the default
		/// field values are applied.
		/// </summary>
		public virtual void ReseData ()
		{
			ControllerManager.Instance.controllerCommon.GetNowTransform (transform).position = position;
			ControllerManager.Instance.controllerCommon.GetNowTransform (transform).rotation = rotate;
			ControllerManager.Instance.controllerCommon.GetNowTransform (transform).localScale = scale;
		}

		/// <summary>
		/// Stores world position and rotation but local scale, matching what ReseData writes back.
		/// </summary>
		public virtual void RecordData ()
		{
			position = ControllerManager.Instance.controllerCommon.GetNowTransform (transform).position;
			rotate = ControllerManager.Instance.controllerCommon.GetNowTransform (transform).rotation;
			scale = ControllerManager.Instance.controllerCommon.GetNowTransform (transform).localScale;
		}
		#endregion
		
		#region Key
        /// <summary>
        /// Acts only on a selected item whose CanMove is true. The two dimension tests exclude each
        /// other, so exactly one branch runs per frame.
        /// </summary>
        public void Move()
        {
            if (IsSelect)
            {
                if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
                {
                    controller = ControllerManager.Instance;
                    if (CanMove)
                    {
                        // Any press or release of a movement key restarts the speed ramp, so every
                        // new tap starts slow. Z and C are not in this list and do not reset it.
                        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.W) ||
                             Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) ||
                             Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Keypad1) ||
                                                    Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.Q) || Input.GetKeyUp(KeyCode.W) ||
                             Input.GetKeyUp(KeyCode.E) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow) ||
                             Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.Keypad0) || Input.GetKeyUp(KeyCode.Keypad1))
                            ResetDownTimer();

                        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
                        {
                            // downTimer scales the direction, so holding longer grows the step
                            // both through this factor and through speed inside Translate.
                            Translate(-Camera.main.transform.right * downTimer);
                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
                        {
                            Translate(Camera.main.transform.right * downTimer);

                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
                        {
                            // The camera's forward vector is flattened but not renormalised, so W
                            // and S keep the item's height. A camera pitched down moves it slower:
                            // forward (0,-0.6,0.8) becomes (0,0,0.8), length 0.8.
                            Vector3 dir = -Camera.main.transform.forward;
                            dir.y = 0;
                            Translate(dir * downTimer);
                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
                        {
                            Vector3 dir = Camera.main.transform.forward;
                            dir.y = 0;
                            Translate(dir * downTimer);
                            controller.allItemControl.IsMoveFlag = true;
                        }

                        // Q and E move along world up and down without the downTimer factor, and
                        // they do not set IsMoveFlag.
                        if (Input.GetKey(KeyCode.Q) || Input.GetKey(KeyCode.Keypad0))
                        {
                            Translate(Vector3.up);
                        }
                        if (Input.GetKey(KeyCode.E) || Input.GetKey(KeyCode.Keypad1))
                        {
                            Translate(Vector3.down);
                        }

                        // LeftControl is excluded so that Ctrl+Z and Ctrl+C do not rotate the
                        // item; rotation is about world Y at 10 degrees per second.
                        if (Input.GetKey(KeyCode.Z) && !Input.GetKey(KeyCode.LeftControl))
                        {
                            Rotation(new Vector3(0, 1, 0));
                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.C) && !Input.GetKey(KeyCode.LeftControl))
                        {
                            Rotation(new Vector3(0, -1, 0));
                            controller.allItemControl.IsMoveFlag = true;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // In 2D, movement uses fixed world axes at 0.5 units per second and calls
                // Transform.Translate directly, so the speed ramp has no effect. Q and E are
                // ignored here.
                if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                {
                    if (CanMove)
                    {
                        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.W) ||
                      Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) ||
                      Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Keypad1) ||
                                            Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.Q) || Input.GetKeyUp(KeyCode.W) ||
                      Input.GetKeyUp(KeyCode.E) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow) ||
                      Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.Keypad0) || Input.GetKeyUp(KeyCode.Keypad1))
                            ResetDownTimer();

                        controller = ControllerManager.Instance;
                        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
                        {
                            controller.controllerCommon.GetNowTransform(transform).Translate(new Vector3(0, 1, 0) * 0.5f * Time.deltaTime, Space.World);
                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
                        {
                            controller.controllerCommon.GetNowTransform(transform).Translate(new Vector3(-1, 0, 0) * 0.5f * Time.deltaTime, Space.World);
                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
                        {
                            controller.controllerCommon.GetNowTransform(transform).Translate(new Vector3(0, -1, 0) * 0.5f * Time.deltaTime, Space.World);
                            controller.allItemControl.IsMoveFlag = true;

                        }
                        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
                        {
                            controller.controllerCommon.GetNowTransform(transform).Translate(new Vector3(1, 0, 0) * 0.5f * Time.deltaTime, Space.World);
                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.Z) && !Input.GetKey(KeyCode.LeftControl))
                        {
                            Rotation(new Vector3(0, 1, 0));
                            controller.allItemControl.IsMoveFlag = true;
                        }
                        if (Input.GetKey(KeyCode.C) && !Input.GetKey(KeyCode.LeftControl))
                        {
                            Rotation(new Vector3(0, -1, 0));
                            controller.allItemControl.IsMoveFlag = true;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
		}


		/// <summary>
		/// Makes the item follow the mouse in the screen plane while the left button is held. The
		/// offset between the object and the grab point is kept so the object does not jump to the
		/// cursor. Each target keeps its z, so its depth layer stays the same.
		/// </summary>
		IEnumerator TwoDMoveHorizontal(){
			
			Vector3 _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint (controller.controllerCommon.GetNowTransform (transform).position);
			Vector3 _vec3MouseScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y,_vec3TargetScreenSpace.z);
			Vector3 _vec3Offset = controller.controllerCommon.GetNowTransform (transform).position - Camera.main.ScreenToWorldPoint (_vec3MouseScreenSpace);

			while(Input.GetMouseButton(0)){
				
				// Stops following as soon as the selection is cleared.
				if (controller.allItemControl.SelectItemGo == null) {
					Debug.Log("  "+1111111);
					break;
				}

				_vec3MouseScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y,_vec3TargetScreenSpace.z);

				Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint (_vec3MouseScreenSpace) + _vec3Offset;

				//判断父节点为PartentCtrl
				if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool) {
					_vec3TargetWorldSpace.z = mParentTrans.position.z;
					// Shifts the parent by the same delta the item needs, so the item lands under
					// the cursor and its siblings keep their layout.
					mParentTrans.parent.position += _vec3TargetWorldSpace - mParentTrans.position;
				//判断父节点为Back(ABPartentCtrl)
				} else if (mParentTrans.parent.parent) {
					if (mParentTrans.parent.name == "AmomentGamePartent") {
						_vec3TargetWorldSpace.z = mParentTrans.parent.position.z;
						controller.controllerCommon.GetNowTransform(transform).parent.position = _vec3TargetWorldSpace;
					}
					if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
						_vec3TargetWorldSpace.z = mParentTrans.parent.parent.position.z;
						controller.controllerCommon.GetNowTransform(transform).parent.position = _vec3TargetWorldSpace;
					}
				}
					//判断父节点为ObjectPool
				else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
					
					_vec3TargetWorldSpace.z = mParentTrans.position.z;
					controller.controllerCommon.GetNowTransform(transform).position = _vec3TargetWorldSpace;
				}
			
				// Waits for the next physics step, so the position updates at the fixed-step rate
				// rather than every frame.
				yield return new WaitForFixedUpdate();
			}
		}

        /// <summary>
        /// Back to the slow start of the ramp: downTimer 1, speed 1. PlusPlusDownTimer drops speed
        /// to 0.3 on the first held frame.
        /// </summary>
        private void ResetDownTimer()
        {
            downTimer = 1;
            speed = 1;

        }
        /// <summary>
        /// While downTimer is below 3, that is for about the first 2 seconds of holding, speed
        /// stays at 0.3. Above 3 it rises by deltaTime per frame and is capped at 1, so full speed
        /// comes about 0.7 s later. A frame landing exactly on 3 leaves speed unchanged.
        /// </summary>
        private void PlusPlusDownTimer()
        {
            downTimer += Time.deltaTime;
            if (downTimer < 3)
            {
                speed = 0.3f;
            }
            if (downTimer > 3)
            {
                speed += Time.deltaTime;
                if (speed >1)
                {
                    speed = 1;
                }
            }

        }

        /// <summary>
        /// Step per frame is direction * deltaTime * 0.45 * speed in world space. Holding D for 1 s
        /// at deltaTime 0.02 gives downTimer 2 and speed 0.3, so the step is 2 * 0.02 * 0.45 * 0.3
        /// = 0.0054. After 5 s, downTimer is 6 and speed is 1, giving 0.054.
        /// </summary>
        protected virtual void Translate(Vector3 direction)
        {
            PlusPlusDownTimer();
            Debug.Log("时间：" + speed);
            controller.controllerCommon.GetNowTransform(transform).Translate(direction * Time.deltaTime * 0.45f * speed, Space.World);
        }

        /// <summary>
        /// Turns by direction * 10 degrees per second about world axes.
        /// </summary>
        protected virtual void Rotation(Vector3 direction)
        {
            controller.controllerCommon.GetNowTransform(transform).Rotate(direction*Time.deltaTime*10 , Space.World);
        }
		#endregion
		#region  显示或者隐藏父物体图标
		/// <summary>
		/// Applies only to the Outlines gathered in Start.
		/// </summary>
		public void ShowOrHideOutline(bool isShow){
			for (int i = 0; i < mOutlineArray.Count; i++) {
				mOutlineArray[i].enabled = isShow;
			}
		}
        /// <summary>
        /// 是否显示选中状态图片
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowOrHideIcon(bool isShow)
        {
            if (!mFollowUGUI)
            {
                return;
            }
            mFollowUGUI.ShowOrHide(isShow);
        }
		#endregion

		#region 监控变化

        /// <summary>
        /// The snapshot is built from oldPos and oldEuler, the values from before this edit, so the
        /// stack holds the state to return to. The baseline is then moved to the current transform,
        /// and keyUp is cleared so the next save needs a new mouse-up or key release.
        /// </summary>
        public virtual void SaveData() {
            keyUp = false;
            RecordStepManager.AddLastStack(SaveManager.SaveSceneData(gameObject, GetMsgData()));

            oldPos = transform.position;
			oldEuler = transform.eulerAngles;

        }

        /// <summary>
        /// Serialises the stored baseline, not the current transform, as name plus position and
        /// Euler strings.
        /// </summary>
        public virtual JsonData GetMsgData() {
            JsonData data = new JsonData();
            data["itemName"] = gameObject.name;
            data["position"] = ToolUtils.Vec2Str(oldPos);
            data["rotation"] = ToolUtils.Vec2Str(oldEuler);
            return data;
        }


        /// <summary>
        /// OpenStream's filter treats true as a finished keyboard edit; SaveData sets it back to
        /// false.
        /// </summary>
        protected bool keyUp;
        protected Vector3 oldPos, oldEuler;

        protected IDisposable monitorStream;
		/// <summary>
		/// Two per-frame streams pass only on frames where position or Euler angles differ from the
		/// stored baseline. After merging, a save happens only on a frame with a left mouse release
		/// or with keyUp set. AddTo ties the subscription to this component, so it is disposed
		/// along with it.
		/// </summary>
		protected virtual void OpenStream() {
            oldPos = transform.position;
            oldEuler = transform.eulerAngles;
            var isMousePress = Observable.EveryUpdate().Where(_ => gameObject.transform.position != oldPos);
            var isScaleChange = Observable.EveryUpdate().Where(_ => gameObject.transform.eulerAngles != oldEuler);
            monitorStream = Observable.Merge(isMousePress, isScaleChange).Where(_ => Input.GetMouseButtonUp(0) || keyUp).Subscribe(x => SaveData()).AddTo(this);
        }

		#endregion

		#region 鼠标或键盘操作相关
		RaycastHit planePoint;//鼠标点击的点
		/// <summary>
		/// Set only by the 3D drag path once the mouse has moved more than 1 pixel, so drags in 2D
		/// count as clicks on release.
		/// </summary>
		bool onDrag;
		/// <summary>
		/// A plain click counts up and asks the controller to update the selection. A release after
		/// a drag only sets ClickCount to 1, without notifying the controller.
		/// </summary>
		void OnMouseUp() {
			if (onDrag == false) {
				AutoIncreaseClickCount ();
				NotifyController ();
			}
			else {
				ClickCount = 1;
			}
			onDrag = false;
		}
		/// <summary>
		/// Start point for the first drag delta.
		/// </summary>
		void OnMouseDown() {			
			_mousePos = Input.mousePosition;
		}

		Vector3 vec;
		MouseDragItem[] mDragItemArray;
		/// <summary>
		/// Gated in order by operating mode, then CanMove, then dimension. The 2D path starts
		/// TwoDMoveHorizontal; the 3D path moves the target in depth by vertical mouse motion and
		/// starts MoveHorizontal.
		/// </summary>
		void OnMouseDrag() {

			if (PublicAttribute.mOperatingType == EnumController.OperatingType.UGUI) {
				return;
			}

			if (PublicAttribute.mOperatingType == EnumController.OperatingType.InInteractive) {
				return;
			} 
				if (CanMove == false) {
					//如果无法选中活动部件，则不执行该方法
					return;
				}


			if (PublicAttribute.mDimension == EnumController.Dimension.TWO)  //2D平键移动OnMouseDrag（）
			{
			
				if (PublicAttribute.mOperatingType == EnumController.OperatingType.UGUI) {
					return;
				}

				if (CanDrag == false) {
					return;
				}
				// _mousePos is reset at the end of every call, so this is the movement since the
				// previous drag frame, not since the press.
				vec = Input.mousePosition - _mousePos;
				if (vec.magnitude > 1) {//如果鼠标偏移量大于1 说明开始移动了
					
					if (controller.allItemControl.NewMomentCtrlSelectItems.Count == 0) {
						if (PublicAttribute.isEneterMove == true) {
							controller.allItemControl.BindCtrlPartetPos ();
						}

					}
				
					Debug.Log ("二维拖动");
					// With more than one item selected, the group flag is set and the single-item
					// move flag is cleared.
					if (controller.allItemControl.CtrlSelectItems.Count > 1) {
						controller.allItemControl.IsSelectAllItem = true;
						controller.allItemControl.IsMoveFlag = false;
					} else {
						controller.allItemControl.IsMoveFlag = true;
					}
					if (PublicAttribute.NotShowPopWindow == false) {
						PublicAttribute.NotShowPopWindow = true;
					}
				}

				// Started on every drag frame, whether or not the mouse passed the 1-pixel
				// threshold.
				StartCoroutine (TwoDMoveHorizontal ());
				_mousePos = Input.mousePosition; 
				return;
			
			}
			if (CanDrag==true) {
				controller.view.popupWindow.IsTransWindow (true);

				vec = Input.mousePosition - _mousePos;
				if (vec.magnitude > 1) {//如果鼠标偏移量大于1 说明开始移动了
					onDrag = true;

					if (controller.allItemControl.NewMomentCtrlSelectItems.Count == 0) {
						if (PublicAttribute.isEneterMove == true) {
							controller.allItemControl.BindCtrlPartetPos ();
						}

					}

					if (controller.allItemControl.CtrlSelectItems.Count > 1) {
						controller.allItemControl.IsSelectAllItem = true;
						controller.allItemControl.IsMoveFlag = false;
					} else {
						controller.allItemControl.IsMoveFlag = true;
					}
					if (PublicAttribute.NotShowPopWindow == false) {
						PublicAttribute.NotShowPopWindow = true;
					}
				
					// Angle in degrees between the drag direction and screen up. At 45 or less the
					// drag is mostly upward; at 135 or more it is mostly downward.
					float angle =  Mathf.Acos(Vector3.Dot(vec.normalized,Vector2.up))*Mathf.Rad2Deg;
					float angle2 =  Mathf.Acos(Vector3.Dot(vec.normalized,Vector2.right))*Mathf.Rad2Deg;


					Vector3 cameraPos = Camera.main.transform.position;
					if(mParentTrans.parent){


						PublicAttribute.IsMouseDragEnd = true;
						// Same choice of target as the coroutines: a non-pool parent not under
						// "AmomentGamePartent", then one of the "AmomentGamePartent" cases, else
						// the item itself under a root-level pool.
						if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
							cameraPos.y = mParentTrans.parent.position.y;
							distance = Vector3.Distance (cameraPos, mParentTrans.parent.position);
						}else if (mParentTrans.parent.parent) {
							if (mParentTrans.parent.name == "AmomentGamePartent") {
								cameraPos.y = mParentTrans.parent.transform.position.y;
								distance = Vector3.Distance (cameraPos, mParentTrans.parent.position);
							}
							else if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
								cameraPos.y = mParentTrans.parent.parent.transform.position.y;
								distance = Vector3.Distance (cameraPos, mParentTrans.parent.parent.position);
							}
						} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
							cameraPos.y = mParentTrans.position.y;
							distance = Vector3.Distance (cameraPos, mParentTrans.position);
						}
					}
					// Depth speed grows with how far away the target is and how fast the mouse
					// moves vertically. With deltaTime 0.02, a 50-pixel vertical move and distance
					// 10, moveOffset is 0.02 * 50 * 10 * 0.1 = 1.0 units.
					distance = Mathf.Clamp (distance,0,20);
					float verticalOffset = Mathf.Abs (Input.mousePosition.y - _mousePos.y);
					verticalOffset = Mathf.Clamp (verticalOffset,0,100);
					float moveOffset = Time.deltaTime * verticalOffset * distance * 0.1f;

					// Dragging upward pushes the target away from the camera along the flattened
					// view direction.
					if (angle <= 45) {
						
						if(mParentTrans.parent){
							
							
							if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
								
								Vector3 dir = (mParentTrans.parent.position - Camera.main.transform.position).normalized;
								dir.y = 0;
								mParentTrans.parent.Translate (dir * moveOffset, Space.World);
							}else if (mParentTrans.parent.parent) {
								if (mParentTrans.parent.name == "AmomentGamePartent") {
									
									Vector3 dir = (mParentTrans.parent.position - Camera.main.transform.position).normalized;
									dir.y = 0;
									mParentTrans.parent.Translate (dir * moveOffset, Space.World);
								}
								if (mParentTrans.parent.parent.name == "AmomentGamePartent")
								{
									
									Vector3 dir = (mParentTrans.parent.parent.position - Camera.main.transform.position).normalized;
									dir.y = 0;
									mParentTrans.parent.parent.Translate (dir * moveOffset, Space.World);
								}
							}else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool){
								
								Vector3 dir = ( mParentTrans.position - Camera.main.transform.position).normalized;
								dir.y = 0;
								mParentTrans.Translate (dir * moveOffset, Space.World);
							}
						}

					} else if (angle >= 135) {
						// Dragging downward pulls the target toward the camera, but only while it
						// is farther than 0.5 units away.
						if (distance > 0.5f) {
						if(mParentTrans.parent){

							if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
									
									Vector3 dir = (mParentTrans.parent.position - Camera.main.transform.position).normalized;
									dir.y = 0;
									mParentTrans.parent.Translate (-dir * moveOffset, Space.World);
								} else if (mParentTrans.parent.parent) {
								if (mParentTrans.parent.name == "AmomentGamePartent") {
										
										Vector3 dir = (mParentTrans.parent.position - Camera.main.transform.position).normalized;
										dir.y = 0;
										mParentTrans.parent.Translate (-dir * moveOffset, Space.World);
									}
								if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
										
										Vector3 dir = (mParentTrans.parent.parent.position - Camera.main.transform.position).normalized;
										dir.y = 0;
									mParentTrans.parent.parent.Translate (-dir * moveOffset, Space.World);
									}
								} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool){
									
									Vector3 dir =  (mParentTrans.position - Camera.main.transform.position).normalized;
									dir.y = 0;
									mParentTrans.Translate (-dir * moveOffset, Space.World);
								}
							
							}
						}
						}
					// MoveHorizontal runs alongside, so the target also follows the cursor across
					// the horizontal plane.
					StartCoroutine (MoveHorizontal ());
				}
				_mousePos = Input.mousePosition;
			}
		}
        /// <summary>
        /// Finds the screen depth of the moved transform and the grab offset at that depth. It then
        /// keeps placing the transform under the cursor, holding its y, while the left button is
        /// down and CanDrag stays true. If mParentTrans has no parent, the fields keep earlier
        /// values and nothing moves.
        /// </summary>
        IEnumerator MoveHorizontal() {
			
			if (mParentTrans.parent) {
				if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
					_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint (mParentTrans.parent.position);
				} else if (mParentTrans.parent.parent) {
					if (mParentTrans.parent.name == "AmomentGamePartent") {
						_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint (mParentTrans.parent.position);
					}
					if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
						_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint (mParentTrans.parent.parent.position);
					}
				} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
					_vec3TargetScreenSpace = Camera.main.WorldToScreenPoint (mParentTrans.position);
				}
			}

			Vector3 _vec3MouseScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y,_vec3TargetScreenSpace.z);
			if (mParentTrans.parent) {
				if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
					_vec3Offset = mParentTrans.parent.position - Camera.main.ScreenToWorldPoint (_vec3MouseScreenSpace);
				} else if (mParentTrans.parent.parent) {
					if (mParentTrans.parent.name == "AmomentGamePartent") {
						_vec3Offset = mParentTrans.parent.position - Camera.main.ScreenToWorldPoint (_vec3MouseScreenSpace);
					}
					if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
						_vec3Offset = mParentTrans.parent.parent.position - Camera.main.ScreenToWorldPoint (_vec3MouseScreenSpace);
					}
				} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
					_vec3Offset = mParentTrans.position - Camera.main.ScreenToWorldPoint (_vec3MouseScreenSpace);
				}
			}
            while (Input.GetMouseButton(0) && CanDrag)
            {
				
				_vec3MouseScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y,_vec3TargetScreenSpace.z);

				Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint (_vec3MouseScreenSpace) + _vec3Offset;

				if (mParentTrans.parent) {
					if (mParentTrans.parent.gameObject != controller.mode.m_ObjectPool && (!mParentTrans.parent.parent || mParentTrans.parent.parent.name != "AmomentGamePartent")) {
						_vec3TargetWorldSpace.y = mParentTrans.parent.position.y;
						mParentTrans.parent.position = _vec3TargetWorldSpace;

					} else if (mParentTrans.parent.parent) {
						if (mParentTrans.parent.name == "AmomentGamePartent") {
							_vec3TargetWorldSpace.y = mParentTrans.parent.position.y;
							mParentTrans.parent.position = _vec3TargetWorldSpace;
						}
						if (mParentTrans.parent.parent.name == "AmomentGamePartent") {
							_vec3TargetWorldSpace.y = mParentTrans.parent.parent.position.y;
							mParentTrans.parent.parent.position = _vec3TargetWorldSpace;
						}
					} else if (mParentTrans.parent.gameObject == controller.mode.m_ObjectPool) {
						_vec3TargetWorldSpace.y = mParentTrans.position.y;
						mParentTrans.position = _vec3TargetWorldSpace;
					}

				}
					yield return new WaitForFixedUpdate();
			}
        }
		#endregion  

		/// <summary>
		/// 获取物体当前所在的层位
		/// </summary>
		public float getPositionZ (){
			return transform.position.z;
		}

		/// <summary>
		/// 首末入口设置为顶层或底层
		/// </summary>
		/// <param name="posZ">Position Z.</param>
		public virtual void setTopOrBottomFloor(float posZ){

			Vector3 tempPos = controller.controllerCommon.GetNowTransform(transform).position;
			tempPos.z = posZ;
			controller.controllerCommon.GetNowTransform(transform).position = tempPos;

			if (controller.allItemControl.CtrlSelectItems.Count > 1) {
				controller.allItemControl.IsSelectAllItem = true;
				controller.allItemControl.IsMoveFlag = false;
			} else {
				controller.allItemControl.IsMoveFlag = true;
			}

		}

		/// <summary>
		/// 水平平面旋转(dir = 1||-1)
		/// </summary>
		/// <param name="dir">Dir.1||-1.</param>
		public virtual void horizontalRotation(int dir){
			// Turns this object's own transform by rotateStepValue * dir degrees about its current
			// right axis.
			transform.Rotate(transform.right,rotateStepValue*dir,Space.World);
		}

		/// <summary>
		/// 垂直平面旋转(dir = 1||-1)
		/// </summary>
		/// <param name="dir">Dir.</param>
		public virtual void verticalRotation(int dir){
			// Turns about world up by rotateStepValue * dir degrees.
			transform.Rotate(Vector3.up,rotateStepValue*dir,Space.World);
		}

		/// <summary>
		/// 缩放
		/// </summary>
		/// <param name="offset">Offset.</param>
		public virtual void scaleUpdate(int offset){
			// Adds the same amount on each axis: step 0.1 with offset -1 turns (1,1,1) into
			// (0.9,0.9,0.9).
			Vector3 tempScale = transform.localScale;
			tempScale = tempScale + Vector3.one * scaleStepValue * offset;
			transform.localScale = tempScale;
		}

		/// <summary>
		/// 设置物体位于哪层显示
		/// </summary>
		/// <param name="offset">Offset.1||-1</param>
		public virtual void Setfloor(int offset){
			Vector3 tempPos = controller.controllerCommon.GetNowTransform (transform).position;

			if (offset == -1) {
				
				tempPos.z = FloorManager.floorDecreaseObj(tempPos.z);
			} else if (offset == 1){
			
				tempPos.z = FloorManager.floorIncreaseObj(tempPos.z);

			}

			controller.controllerCommon.GetNowTransform (transform).position = tempPos;

			if (controller.allItemControl.CtrlSelectItems.Count > 1) {
				controller.allItemControl.IsSelectAllItem = true;
				controller.allItemControl.IsMoveFlag = false;
			} else {
				controller.allItemControl.IsMoveFlag = true;
			}

			Debug.Log("Z轴大小"+transform.position.z);
		}

		/// <summary>
		/// 获取场景边框大小
		/// </summary>
		public void ViewRanage(Transform cameraParent){
			Transform minPosition = cameraParent.Find ("LeftBottom");
			Transform maxPosition = cameraParent.Find ("RightTop");
			int width = (int)Mathf.Abs (maxPosition.position.x - minPosition.position.x);
			int height = (int)Mathf.Abs (maxPosition.position.y - minPosition.position.y);
		}

		/// <summary>
		/// Fires only when one of the colliders involved is a trigger; it stores the position at
		/// which a "Wall"-tagged collider was touched.
		/// </summary>
		void OnTriggerEnter (Collider other){
			if (other.tag == "Wall") {
				//碰触墙壁则记录以下数据
				pos = transform.position;
			}
		}
	}
}
