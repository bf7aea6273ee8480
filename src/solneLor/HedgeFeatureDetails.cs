/*
 * Adds, detects and removes a HedgeFeature component on a game object for the feature system.
 */
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class HedgeFeatureDetails : IUseFeature
    {
        public string FeatureName { get { return "Gap"; } }

        public bool HasFeature(GameObject gameObject)
        {
            HedgeFeature wall = gameObject.GetComponent<HedgeFeature>();
            return wall != null;
        }

        public void AddFeature(GameObject gameObject)
        {
            HedgeFeature hedgeFeature = gameObject.AddComponent<HedgeFeature>();
            hedgeFeature = gameObject.GetComponent<HedgeFeature>();
        }

        public void RemoveFeature(GameObject gameObject)
        {
            // Loops until no HedgeFeature is left, so duplicates on one object are all removed.
            // Each one is disabled and then destroyed with DestroyImmediate, which takes effect
            // straight away rather than at the end of the frame.
            while (HasFeature(gameObject))
            {
                gameObject.GetComponent<HedgeFeature>().enabled = false;
                Object.DestroyImmediate(gameObject.GetComponent<HedgeFeature>());
            }
        }
    }
}
