/*
 * Base component for scene models. Awake gathers child outlines and MouseDragItem children, and
 * the lock, drag and move flags are passed down to those drag items. Move reads the keyboard and
 * translates or rotates the object, speeding up while keys are held. Once NeedRecord is set, a
 * recording subscription opens. It saves position and rotation to the step stack when either has
 * changed and the left mouse button is released or a movement key has come up.
 */
using System;
using System.Collections.Generic;
using cakeslice;
using LitJson;
using UniRx;
using UnityEngine;
namespace Manager
{

    /// <summary>
    /// 场景中模型物体基类
    /// </summary>
    [RequireComponent(typeof(ItemFlag))]
    public class BaseItem : MonoBehaviour, ISaveData
    {
        /// <summary>
        /// 该物体是否被锁定
        /// </summary>
        private bool isLock = false;

        /// <summary>
        /// 能否被拖拽
        /// </summary>
        private bool canDrag = false;
        bool canMove = false;

        /// <summary>
        /// Filled in Awake; the IsLock, CanDrag and CanMove setters loop over it, so Awake must run
        /// before they are used.
        /// </summary>
        private MouseDragItem[] mDragItemArray;
        private FollowWorldObject mFollowUGUI;
        /// <summary>
        /// 记录模型显示的轮廓模块
        /// </summary>
        private List<Outline> mOutlineArray = new List<Outline>();
        public bool IsLock
        {
            get { return isLock; }
            // Locking clears canDrag on every drag item, and unlocking restores the stored
            // canDrag, which neither branch changes.
            set { isLock = value; for (int i = 0; i < mDragItemArray.Length; i++) { mDragItemArray[i].canDrag = canDrag && !value; } }
        }
        public bool CanDrag
        {
            get { if (isLock) { return false; } return canDrag; }
            set
            {
                // While locked, the value is neither stored nor forwarded, but the ItemFlag
                // selection below still follows it.
                if (!isLock)
                {
                    for (int i = 0; i < mDragItemArray.Length; i++)
                    {
                        mDragItemArray[i].canDrag = value;
                    }
                    canDrag = value;
                }
                GetComponent<ItemFlag>().isSelect = value;
            }
        }
        /// <summary>
        /// Unlike CanDrag, this ignores the lock.
        /// </summary>
        public bool CanMove { get { return canMove; } set { for (int i = 0; i < mDragItemArray.Length; i++) { mDragItemArray[i].SetCanMove(value); } canMove = value; } }
        /// <summary>
        /// 记步开关
        /// </summary>
        public bool NeedRecord { get; set; }
        protected virtual void Awake()
        {
            // Passing true includes inactive children, so their outlines are found too;
            // mDragItemArray below gets only active ones.
            Transform[] modelsArray = GetComponentsInChildren<Transform>(true);
            //获取当前对象是否可显示轮廓线的模块
            for (int i = 0; i < modelsArray.Length; i++)
            {
                if (modelsArray[i].GetComponent<Outline>())
                {
                    mOutlineArray.Add(modelsArray[i].GetComponent<Outline>());
                }
            }
            mDragItemArray = GetComponentsInChildren<MouseDragItem>();
            ShowOrHideOutline(false);
        }
        void OnEnable()
        {
            // Every enable sets move permission on all drag items.
            CanMove = true;
            // Polls every frame until NeedRecord is true and then opens the recording stream.
            // isCreate prevents a second open until CloseStream resets it.
            Observable.EveryUpdate().Where(_ => NeedRecord).Where(_ => isCreate).Subscribe(_ =>
            {
                isCreate = false;
                OpenStream();
            }).AddTo(this);
        }
        bool isCreate = true;
        protected Vector3 oldPos;
        protected Vector3 oldEuler;
        protected bool keyUp = false;
        protected virtual void OpenStream()
        {
            // Both watches compare against this baseline, and SaveData moves it forward after each
            // save.
            oldPos = transform.position;
            oldEuler = transform.eulerAngles;
            IObservable<long> positionChanged = Observable.Where<long>(Observable.EveryUpdate(), _ => transform.position != oldPos);
            IObservable<long> rotationChanged = Observable.Where<long>(Observable.EveryUpdate(), _ => transform.eulerAngles != oldEuler);
            // A save needs a change from the baseline plus either a left-button release or keyUp,
            // which Move sets.
            monitorStream = Observable.Merge(new IObservable<long>[] { positionChanged, rotationChanged }).Where(_ => Input.GetMouseButtonUp(0) || keyUp).Subscribe(_ =>
            {
                SaveData();
            }).AddTo(this);
        }
        void CloseStream()
        {
            if (null != monitorStream)
            {
                // Clearing both means recording restarts only after NeedRecord is set again and
                // the object is re-enabled.
                NeedRecord = false;
                isCreate = true;
                monitorStream.Dispose();
            }
        }
        protected System.IDisposable monitorStream;
        void OnDisable()
        {
            CloseStream();
        }
        /// <summary>
        /// downTimer is a speed factor kept between 1 and 5.
        /// </summary>
        float downTimer = 1;
        float speed = 1;
        ///<summary>
        ///物体移动方法
        ///</summary>
        public virtual void Move()
        {
            // While the item is locked or Right Control is held, no keyboard movement or rotation
            // happens.
            if (isLock || Input.GetKey(KeyCode.RightControl)) { return; }
            if (canDrag)
            {
                // A fresh press restarts acceleration at factor 1.
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.S))
                {
                    resetDownTimer();
                }
                if (Input.GetKey(KeyCode.A))
                {
                    // Horizontal moves scale by downTimer twice: once here and once inside
                    // Translate.
                    Translate(-Camera.main.transform.right * downTimer);
                }
                if (Input.GetKey(KeyCode.D))
                {
                    Translate(Camera.main.transform.right * downTimer);
                }
                if (Input.GetKey(KeyCode.S))
                {
                    // Zeroing y keeps W/S motion level. The vector is not rescaled, so a steeper
                    // camera pitch gives slower W/S motion.
                    Vector3 dir = -Camera.main.transform.forward;
                    dir.y = 0;
                    Translate(dir * downTimer);
                }
                if (Input.GetKey(KeyCode.W))
                {
                    Vector3 dir = Camera.main.transform.forward;
                    dir.y = 0;
                    Translate(dir * downTimer);
                }
            }
            // Q/E vertical moves and Z/C rotation run even when drag is off, as long as the item
            // is not locked.
            if (Input.GetKey(KeyCode.Q))
            {
                Translate(Vector3.up);
            }
            if (Input.GetKey(KeyCode.E))
            {
                Translate(Vector3.down);
            }
            if (Input.GetKey(KeyCode.Z))
            {
                Rotation(new Vector3(0, 1, 0));
            }
            if (Input.GetKey(KeyCode.C))
            {
                Rotation(new Vector3(0, -1, 0));
            }
            if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.Q) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.E) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.Z) || Input.GetKeyUp(KeyCode.C))
            {
                // Lets the recording stream save without a mouse release; SaveData clears it
                // again.
                keyUp = true;
                resetDownTimer();
            }
        }
        private void plusPlusDownTimer()
        {
            // Grows by elapsed time on each Translate call and is capped at 5. For example,
            // holding one key for 2 seconds from 1 gives 3.
            downTimer += Time.deltaTime;
            if (downTimer>5)
            {
                downTimer = 5;
            }
        }
        private void resetDownTimer()
        {
            downTimer = 1;
        }
        protected virtual void Translate(Vector3 direction)
        {
            plusPlusDownTimer();
            // The move is 0.45 × downTimer units per second along the given direction. For
            // example, with downTimer at 3 and the camera-right vector already multiplied by 3 in
            // Move, that is 0.45 × 3 × 3 = 4.05 units per second.
            this.transform.Translate(direction * Time.deltaTime * 0.45f * downTimer, UnityEngine.Space.World);
        }
        protected virtual void Rotation(Vector3 direction)
        {
            // Turns 10 degrees per second about the given world axis.
            this.transform.Rotate(direction * Time.deltaTime * 10, Space.World);
        }
        ///<summary>
        ///显示或者隐藏模型轮廓
        ///</summary>
        public void ShowOrHideOutline(bool isShow)
        {
            for (int i = 0; i < mOutlineArray.Count; i++)
            {
                mOutlineArray[i].enabled = isShow;
            }
        }

        ///<summary>
        ///显示或者隐藏模型icon
        ///</summary>
        public void ShowOrHideIcon(bool isShow)
        {
            // Does nothing when there is no follow component.
            if (!mFollowUGUI) { return; }
            mFollowUGUI.ShowOrHide(isShow);
        }

        public void setCanMove(bool isMove)
        {
            CanMove = isMove;
        }
        /// <summary>
        /// 存储数据
        /// </summary>
        public virtual void SaveData()
        {
            // Cleared first so that one key release yields at most one save.
            keyUp = false;
            RecordStepManager.AddLastStack(SaveManager.SaveSceneData(gameObject, GetMsgData()));
            // Moving the baseline to the current pose stops both watches until the next change.
            oldPos = transform.position;
            oldEuler = transform.eulerAngles;
        }
        /// <summary>
        /// 获取模型的存储信息
        /// </summary>
        public virtual JsonData GetMsgData()
        {
            JsonData json = new JsonData();
            json["itemName"] = gameObject.name;//模型名字
            // When SaveData calls this, oldPos and oldEuler still hold the pose from before the
            // change, so the step records that earlier pose.
            json["position"] = ToolUtils.Vec2Str(oldPos);
            json["rotation"] = ToolUtils.Vec2Str(oldEuler);
            return json;
        }

    }
}
