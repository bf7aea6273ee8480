/*
 * Adds, detects and removes a KneeRailFeature component on a game object for the feature system.
 */
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class KneeRailFeatureDetails : IUseFeature
    {
        public string FeatureName { get { return "Gap"; } }

        public bool HasFeature(GameObject gameObject)
        {
            KneeRailFeature wall = gameObject.GetComponent<KneeRailFeature>();
            return wall != null;
        }

        public void AddFeature(GameObject gameObject)
        {
            KneeRailFeature KneeRailFeature = gameObject.AddComponent<KneeRailFeature>();
            KneeRailFeature = gameObject.GetComponent<KneeRailFeature>();
        }

        public void RemoveFeature(GameObject gameObject)
        {
            // Repeats until HasFeature is false, so every KneeRailFeature copy is removed.
            // DestroyImmediate takes effect at once, which lets the next check find the remaining
            // component.
            while (HasFeature(gameObject))
            {
                gameObject.GetComponent<KneeRailFeature>().enabled = false;
                Object.DestroyImmediate(gameObject.GetComponent<KneeRailFeature>());
            }
        }
    }
}
