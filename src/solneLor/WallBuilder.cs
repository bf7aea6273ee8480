using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    /// <summary>
    /// Owner of a set of walls: the size units its walls' builders scale to. WallDetails (on this
    /// GameObject or a child) and FeatureBase find it with GetComponentInParent.
    /// </summary>
    public class WallBuilder : MonoBehaviour, IWallBuilderContext
    {
        public BuildingUnits BuildingUnits = new BuildingUnits();

        public BuildingUnits BuildingUnitsContext
        {
            get { return BuildingUnits; }
        }
    }
}
