// Stand-in for RuntimeGizmos.TransformGizmo and TransformType (Runtime Transform Gizmos asset): the gizmo's
// mode, its target list and whether a handle is being dragged. Draws no handles.
using System.Collections.Generic;
using UnityEngine;

namespace RuntimeGizmos
{
    public enum TransformType
    {
        Move,
        Rotate,
        Scale,
        All
    }

    public class TransformGizmo : MonoBehaviour
    {
        // True while any gizmo handle is held.
        public static bool hitGizmo;

        public TransformType transformType = TransformType.Move;
        public readonly List<Transform> targetRootsOrdered = new List<Transform>();

        private bool mIsHit;

        public bool isHit
        {
            get { return mIsHit; }
            set
            {
                mIsHit = value;
                hitGizmo = value;
            }
        }

        public void AddTarget(Transform target, bool addCommand = true)
        {
            if (target != null && !targetRootsOrdered.Contains(target))
            {
                targetRootsOrdered.Add(target);
            }
        }

        public void ClearTargets(bool addCommand = true)
        {
            targetRootsOrdered.Clear();
        }

        public void ClearAndAddTarget(Transform target)
        {
            ClearTargets();
            AddTarget(target);
        }
    }
}
