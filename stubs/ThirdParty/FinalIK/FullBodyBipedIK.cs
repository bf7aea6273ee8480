// Stand-in for Final IK's full-body biped IK (RootMotion.FinalIK: FullBodyBipedIK, IKSolverFullBodyBiped,
// IKEffector; RootMotion.BipedReferences): plain holders of the rig's references and effector values. Solves nothing.
using UnityEngine;

namespace RootMotion
{
    public class BipedReferences
    {
        public Transform root;
        public Transform pelvis;
        public Transform head;
        public Transform leftHand;
        public Transform rightHand;
        public Transform leftFoot;
        public Transform rightFoot;
    }
}

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour
    {
        public BipedReferences references = new BipedReferences();
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    public class IKSolverFullBodyBiped
    {
        public float IKPositionWeight = 1f;

        // Body, left/right shoulder, left/right thigh, left/right hand, left/right foot.
        public IKEffector[] effectors =
        {
            new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector(),
            new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector()
        };
    }

    public class IKEffector
    {
        public Transform bone;
        public Transform target;
        public float positionWeight;
        public float rotationWeight;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 positionOffset;
    }
}
