using System.Collections.Generic;
using solneLor.Builders;
using solneLor.Factories;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    /// <summary>
    /// One wall: its type, style, start and end (in this GameObject's space) and the features added
    /// to this GameObject. BuildMesh builds its mesh into this GameObject's MeshFilter.
    /// </summary>
    public class WallDetails : MonoBehaviour
    {
        /// <summary>
        /// The wall types that WallBuilderStrategyFactory.Create knows.
        /// </summary>
        public enum WallTypes
        {
            BrickWall,
            Hedge,
            BrickWallWithTowers,
            WoodenFence,
            KneeRailFence,
            MetalRailings,
            FarmFence,
            PicketFence,
            TemporaryFence
        }

        public WallTypes WallType = WallTypes.BrickWall;

        /// <summary>
        /// Index of the style in the strategy's styles enum.
        /// </summary>
        public int StyleIndex;

        [SerializeField, HideInInspector]
        WallData _wallData = new WallData();

        public Vector3 WallStart
        {
            get { return _wallData.Start; }
            set { _wallData.Start = value; }
        }

        public Vector3 WallEnd
        {
            get { return _wallData.End; }
            set { _wallData.End = value; }
        }

        /// <summary>
        /// Rebuilds the mesh after the ends or a feature moved.
        /// </summary>
        public void UpdatedPositions()
        {
            BuildMesh();
        }

        /// <summary>
        /// Builds the wall's mesh from these details and the BuildingUnits of the WallBuilder on this
        /// GameObject or a parent: the strategy for WallType gives the builder for StyleIndex, the
        /// builder adds its quads, and the mesh goes into this GameObject's MeshFilter. The renderer
        /// gets one material per material name, in mesh order ("Base" is the strategy's Material),
        /// loaded from Resources.
        /// </summary>
        public Mesh BuildMesh()
        {
            IWallBuilderStrategy strategy = WallBuilderStrategyFactory.Create(WallType);
            var meshBuilder = new WallMeshBuilder();
            WallBuilderBase builder = strategy.BuilderFactory(meshBuilder, WallType, StyleIndex, GetComponentInParent<WallBuilder>());
            builder.BuildWall(_wallData, gameObject);

            Mesh mesh = meshBuilder.CreateMesh();
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter == null)
                filter = gameObject.AddComponent<MeshFilter>();
            filter.sharedMesh = mesh;

            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            if (meshRenderer == null)
                meshRenderer = gameObject.AddComponent<MeshRenderer>();
            List<string> names = meshBuilder.MaterialNames;
            var materials = new Material[names.Count];
            for (int i = 0; i < names.Count; i++)
                materials[i] = Resources.Load<Material>(names[i] == WallMeshBuilder.BaseMaterial ? strategy.Material : names[i]);
            meshRenderer.sharedMaterials = materials;
            return mesh;
        }
    }
}
