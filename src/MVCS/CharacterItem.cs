/*
 * Drives one posable character in the scene. It keeps the character's action and expression
 * numbers in step with the Animator, binds the BaseClothes component to itself on first use, and
 * hands its clothes list to every BaseClothesNode below it on Start. Awake must run first, since
 * it caches the Animator and resets the clothes that later calls rely on. RecordData and ReseData
 * form a snapshot pair over the inherited position, rotate, scale and state fields. GetMsgData
 * packs the name, stored pose, action and clothes JSON into one LitJson object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MVCS
{
    public class CharacterItem : ItemStatesControl
    {


        /// <summary>
        /// 角色类型
        /// </summary>
        public EnumController.CharacterType mCharacterType = EnumController.CharacterType.MAN;
        /// <summary>
        /// Passed by reference to every active BaseClothesNode child in Start.
        /// </summary>
        [HideInInspector]
        public System.Collections.Generic.List<ClothesMessage> clothesList = new System.Collections.Generic.List<ClothesMessage>();
        public System.Collections.Generic.List<ClothesMessage> listclothes = new List<ClothesMessage>();
        public ClothesMessage clothes = new ClothesMessage();
        /// <summary>
        /// These five anchors are filled by InitSite from children of a "site" child during Start;
        /// any that is missing stays null.
        /// </summary>
        [HideInInspector]
        public Transform siteHair;
        [HideInInspector]
        public Transform siteBody;
        [HideInInspector]
        public Transform siteHand;
        [HideInInspector]
        public Transform siteLeg;
        [HideInInspector]
        public Transform SiteFoot;

        /// <summary>
        /// 角色控制器
        /// </summary>
        private CharactorController mPrivateCharacterController;
        private Animator mAnimator;

        private List<cakeslice.Outline> mOutlineList = new List<cakeslice.Outline>();



        private GameObject viceHard;
        /// <summary>
        /// Last action value sent to the Animator's "status" parameter; RecordData copies it into
        /// the inherited state field.
        /// </summary>
        public int status = 0;
        /// <summary>
        /// Last expression value sent to the Animator's "face" parameter; it is not part of the
        /// RecordData snapshot.
        /// </summary>
        public int face = 0;

        private BaseClothes mPrivateBaseClothes;

        /// <summary>
        /// 获取衣服组件
        /// </summary>
        private BaseClothes mBaseClothes
        {
            get
            {
                // Unity's null check also treats a destroyed component as missing, so the lookup
                // and the SetBaseItem registration run again in that case; otherwise they run
                // once, on first access.
                if (!mPrivateBaseClothes)
                {

                    // Needs a BaseClothes on the same GameObject; without one the SetBaseItem call
                    // below throws.
                    mPrivateBaseClothes = gameObject.GetComponent<BaseClothes>();
                    mPrivateBaseClothes.SetBaseItem(this);

                }
                return mPrivateBaseClothes;
            }
        }


        void OnMouseOver()
        {
            Debug.Log("悬停");
        }


        void Awake()
        {
            // Every status and face setter uses this; without an Animator on this object those
            // setters throw.
            mAnimator = gameObject.GetComponent<Animator>();
            type = EnumController.ObjectType.Object;
            // Goes through mBaseClothes, so the clothes component is bound to this item during
            // Awake, before Start runs.
            ResetItemData();
        }

        // Use this for initialization
        void Start()
        {
            // GetComponentsInChildren is called without includeInactive, so only active children
            // receive the list.
            BaseClothesNode[] baseClothesNodeList = gameObject.GetComponentsInChildren<BaseClothesNode>();
            foreach (BaseClothesNode node in baseClothesNodeList)
            {
                node.SetClotesAdd(clothesList);
            }
            InitSite();
        }

        private void InitSite()
        {
            // Transform.Find returns null for a missing path, so the anchors stay null rather than
            // throwing.
            Transform site = transform.Find("site");
            if (site)
            {
                siteHair = site.Find("hair");
                siteBody = site.Find("body");
                siteHand = site.Find("hand");
                siteLeg = site.Find("leg");
                SiteFoot = site.Find("foot");
            }
        }


        /// <summary>
        /// 初始化数据
        /// </summary>
        public override void ReseData()
        {

            // Restores the values stored by the last RecordData call.
            transform.position = position;
            transform.rotation = rotate;
            transform.localScale = scale;

            // Re-applies the recorded action to the Animator; the expression is not restored here.
            SetStauts(state);
        }

        /// <summary>
        /// 记录游戏对象数据
        /// </summary>
        public override void RecordData()
        {
            position = transform.position;
            rotate = transform.rotation;
            scale = transform.localScale;
            state = status;
        }

        /// <summary>
        /// 设置描边显示
        /// </summary>
        public void EnabledOutline(bool isOutline)
        {
            // Searches all children on each call, so outline components added after Start are
            // included.
            cakeslice.Outline[] outlines = gameObject.GetComponentsInChildren<cakeslice.Outline>();
            foreach (cakeslice.Outline outline in outlines)
            {
                outline.enabled = isOutline;
            }

        }

        protected override void OpenStream()
        {

        }

        public override LitJson.JsonData GetMsgData()
        {

            // Position and rotation come from the inherited oldPos and oldEuler, not from the live
            // transform. Clothes are nested as the JSON string from GetClothesJson.
            return new LitJson.JsonData
            {

                { "itemName", gameObject.name },
                { "position", ToolUtils.Vec2Str(oldPos) },
                { "rotation", ToolUtils.Vec2Str(oldEuler) },
                { "status", status },
                { "clothes", GetClothesJson() }


            };

        }

        public int GetStaus()
        {
            return status;
        }

        public int GetFace()
        {
            return face;
        }

        /// <summary>
        /// Forwards to the animator setter so that the field and the Animator parameter always
        /// change together.
        /// </summary>
        public void SetStauts(int status)
        {
            SetCharactorAnimatorStatus(status);
        }

        public void SetFace(int face)
        {
            SetFaceAnimatorStatus(face);

        }




        /// <summary>
        /// 重置衣服数据
        /// </summary>
        public void ResetItemData()
        {
            mBaseClothes.ResetClothes();
        }


        /// <summary>
        /// 获取衣服数据
        /// </summary>
        /// <returns></returns>
        public string GetClothesJson()
        {
            // Requires a BaseClothes (WonmanClothes or MenClothes) component; without one this throws.
            return gameObject.GetComponent<BaseClothes>().GetClothesJson();
        }

        /// <summary>
        /// 设置衣服数据
        /// </summary>
        /// <param name="clothesJson"></param>
        public void SetClothesJson(string clothesJson)
        {
            gameObject.GetComponent<BaseClothes>().SetClothesJson(clothesJson);
        }


        #region 人物逻辑(动画状态机)



        /// <summary>
        /// 设置动作状态
        /// </summary>
        /// <param name="value"></param>
        public void SetCharactorAnimatorStatus(int value)
        {
            // GetStaus and RecordData read this field, not the Animator, so both must be updated
            // here.
            status = value;
            mAnimator.SetInteger("status", value);
        }

        /// <summary>
        /// 设置表情
        /// </summary>
        /// <param name="value"></param>
        public void SetFaceAnimatorStatus(int value)
        {
            face = value;
            mAnimator.SetInteger("face", value);
        }



        /// <summary>
        /// 角色数据重置
        /// </summary>
        public void OnReset()
        {
            // Sets the fields and Animator parameters directly, with the same effect as calling
            // both setters with 0.
            face = 0;
            status = 0;
            mAnimator.SetInteger("status", 0);
            mAnimator.SetInteger("face", 0);
        }

        #endregion


        void Update()
        {
            // While the operating mode is InInteractive, the inherited Move is skipped for this
            // frame.
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.InInteractive)
            {
                return;
            }
            Move();


        }
    }
}
