/*
 * Wraps the character's Animator, writing the integer parameters "status" and "face" and keeping
 * their last values in Status and Face for other code to read.
 */
using UnityEngine;
namespace MVCS {
    public class CharactorController : MonoBehaviour {
        private Animator mPriAnimator;
        /// <summary>
        /// 获取角色动画器
        /// </summary>

        private Animator mAnimator {
            // Looked up once from this GameObject and cached, so the Animator must sit on the same
            // object.
            get {
                if (mPriAnimator == null) {
                    mPriAnimator = GetComponent<Animator>();
                }
                return mPriAnimator;
            }
        }

        public int Status { get; private set; }
        public int Face { get; private set; }

        // Use this for initialization
        void Start() {
            mAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        }

        /// <summary>
        /// 修改动画状态
        /// </summary>
        /// <param name="status"></param>
        public void SetCharactorAnimatorStatus(int status) {
            Status = status;
            // Layer 1 is set to full weight on every call, before the status value is written.
            mAnimator.SetLayerWeight(1, 1f);
            mAnimator.SetInteger("status", status);

        }

        public void SetFaceAnimatorStatus(int value) {
            Face = value;
            mAnimator.SetInteger("face", value);
        }

        /// <summary>
        /// 重置
        /// </summary>
        void OnReset() {
            // The property and the Animator parameter are both set to -1 so they stay in step.
            Status = -1;
            mAnimator.SetInteger("status", -1);
        }
    }
}
