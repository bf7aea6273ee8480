/*
 * Base component for wall features, storing where the feature sits along its wall as a fraction
 * from WallStart to WallEnd. DrawUI hands the object's transform to Draw, which reads a
 * WallDetails component on the same object and a WallBuilder on that object or a parent.
 * OnValidate asks the WallDetails to refresh its positions whenever the editor changes a value.
 */
using UnityEngine;

namespace solneLor
{
    public class FeatureBase : MonoBehaviour
    {
        /// <summary>
        /// Serialized so the position survives saves, but hidden from the inspector; the default of
        /// 0.5 puts the feature midway along the wall.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        float _percentage = 0.5f;

        public float Percentage
        {

            get
            {
                return _percentage;
            }

            set
            {
                _percentage = value;
            }
        }

        public void DrawUI()
        {
            Draw(transform.position, transform.rotation);
        }

        void Draw(Vector3 position, Quaternion rotation)
        {
            float percentage = Percentage;

            solneLor.WallDetails wall = gameObject.GetComponent<solneLor.WallDetails>();

            WallBuilder wp = wall.GetComponentInParent<WallBuilder>();

            Vector3 wallVectorStart = wall.WallStart;
            Vector3 wallVectorEnd = wall.WallEnd;

            // Vector3.Lerp clamps the fraction to 0..1, so values outside that range land on an
            // end of the wall.
            var anchorPosition = Vector3.Lerp(wallVectorStart, wallVectorEnd, percentage);

            float markerSize = wp.BuildingUnits.Height * 0.3f;

            var fixedZPosition = anchorPosition;


            if (fixedZPosition != anchorPosition)
            {
                // Snaps the anchor onto the wall segment and stores its distance from
                // WallStart as a fraction, e.g. 2 along an 8-long wall gives 0.25.
                fixedZPosition = MathsHelper.ClosestPointOnLine(
                    wallVectorStart,
                    wallVectorEnd,
                    fixedZPosition);

                float wallLength = (wallVectorStart - wallVectorEnd).magnitude;
                float pos1ToFixedPositionLength = (wallVectorStart - fixedZPosition).magnitude;
                // Scales to a 0..100 percentage first and divides by 100 afterwards, which gives
                // the same fraction as distance over length.
                float ratio = 100 / wallLength;
                float NewPercentage = ((pos1ToFixedPositionLength) * ratio);
                Percentage = NewPercentage / 100;

                wall.UpdatedPositions();
            }
        }

        public void OnValidate()
        {
            // Does nothing when the object has no WallDetails component.
            solneLor.WallDetails wall = GetComponent<solneLor.WallDetails>();
            if (wall != null)
            {
                wall.UpdatedPositions();
            }
        }
    }
}
