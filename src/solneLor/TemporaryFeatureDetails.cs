/*
 * Adds, detects and removes a TemporaryFeature component on a game object, naming its feature Gap.
 */
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class TemporaryFeatureDetails : IUseFeature
    {
        public string FeatureName { get { return "Gap"; } }

        public bool HasFeature(GameObject gameObject)
        {
            TemporaryFeature wall = gameObject.GetComponent<TemporaryFeature>();
            return wall != null;
        }

        public void AddFeature(GameObject gameObject)
        {
            TemporaryFeature TemporaryFeature = gameObject.AddComponent<TemporaryFeature>();
            TemporaryFeature = gameObject.GetComponent<TemporaryFeature>();
        }

        public void RemoveFeature(GameObject gameObject)
        {
            // Keeps removing until HasFeature finds none, disabling each component before
            // destroying it immediately, so attached duplicates are all cleared.
            while (HasFeature(gameObject))
            {
                gameObject.GetComponent<TemporaryFeature>().enabled = false;
                Object.DestroyImmediate(gameObject.GetComponent<TemporaryFeature>());
            }
        }
    }
}
