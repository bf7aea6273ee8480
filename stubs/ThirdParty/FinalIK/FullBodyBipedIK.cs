// Stand-in for Final IK's full-body biped IK (RootMotion.FinalIK: FullBodyBipedIK, IKSolverFullBodyBiped,
// IKEffector): plain holders of the effector values. Solves nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    public class IKSolverFullBodyBiped
    {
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
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }
}
