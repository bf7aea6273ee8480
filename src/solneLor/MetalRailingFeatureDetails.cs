/*
 * Adds, detects and removes a MetalRailingFeature component on a game object, reporting its
 * feature name as Gap.
 */
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class MetalRailingFeatureDetails : IUseFeature
    {
        public string FeatureName { get { return "Gap"; } }

        public bool HasFeature(GameObject gameObject)
        {
            MetalRailingFeature wall = gameObject.GetComponent<MetalRailingFeature>();
            return wall != null;
        }

        public void AddFeature(GameObject gameObject)
        {
            MetalRailingFeature MetalRailingFeature = gameObject.AddComponent<MetalRailingFeature>();
            MetalRailingFeature = gameObject.GetComponent<MetalRailingFeature>();
        }

        public void RemoveFeature(GameObject gameObject)
        {
            // Each pass disables and immediately destroys one component, so the loop ends once no
            // MetalRailingFeature remains, however many were attached.
            while (HasFeature(gameObject))
            {
                gameObject.GetComponent<MetalRailingFeature>().enabled = false;
                Object.DestroyImmediate(gameObject.GetComponent<MetalRailingFeature>());
            }
        }
    }
}
