using UnityEngine;

namespace solneLor.Interfaces
{
    /// <summary>
    /// Adds, finds and removes one wall type's feature component on a wall's GameObject.
    /// </summary>
    public interface IUseFeature
    {
        string FeatureName { get; }
        bool HasFeature(GameObject gameObject);
        void AddFeature(GameObject gameObject);
        void RemoveFeature(GameObject gameObject);
    }
}
