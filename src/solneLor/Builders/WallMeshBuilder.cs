using System.Collections.Generic;
using UnityEngine;

namespace solneLor.Builders
{
    /// <summary>
    /// Collects a wall's quads, each with its corner UVs, in one list per material name, and turns
    /// them into a Mesh. "Base" (RectangleBuilder's default) is the wall type's own material.
    /// </summary>
    public class WallMeshBuilder
    {
        public const string BaseMaterial = "Base";

        private class MaterialPart
        {
            public readonly List<Vector3> Vertices = new List<Vector3>();
            public readonly List<Vector2> Uvs = new List<Vector2>();
            public readonly List<int> Triangles = new List<int>();
        }

        private readonly Dictionary<string, MaterialPart> _parts = new Dictionary<string, MaterialPart>();
        private readonly List<string> _materialNames = new List<string>();

        /// <summary>
        /// Material names in the order their first quad came.
        /// </summary>
        public List<string> MaterialNames
        {
            get { return new List<string>(_materialNames); }
        }

        /// <summary>
        /// Adds one quad as two triangles, (bottomLeft, topLeft, bottomRight) and (bottomRight,
        /// topLeft, topRight): clockwise, so it faces a viewer who sees the corners as named.
        /// </summary>
        public void BuildQuad(Vector3 bottomLeft, Vector3 topLeft, Vector3 bottomRight, Vector3 topRight,
                              UVSet uvs, string material)
        {
            MaterialPart part;
            if (!_parts.TryGetValue(material, out part))
            {
                part = new MaterialPart();
                _parts.Add(material, part);
                _materialNames.Add(material);
            }

            int first = part.Vertices.Count;
            part.Vertices.Add(bottomLeft);
            part.Vertices.Add(topLeft);
            part.Vertices.Add(bottomRight);
            part.Vertices.Add(topRight);

            part.Uvs.Add(uvs.BL);
            part.Uvs.Add(uvs.TL);
            part.Uvs.Add(uvs.BR);
            part.Uvs.Add(uvs.TR);

            part.Triangles.AddRange(new[] { first, first + 1, first + 2, first + 2, first + 1, first + 3 });
        }

        /// <summary>
        /// One mesh of every material's quads, the materials one after another in MaterialNames order.
        /// </summary>
        public Mesh CreateMesh()
        {
            return CreateMesh(_materialNames);
        }

        private Mesh CreateMesh(IEnumerable<string> materials)
        {
            var vertices = new List<Vector3>();
            var uvs = new List<Vector2>();
            var triangles = new List<int>();
            foreach (string material in materials)
            {
                MaterialPart part;
                if (!_parts.TryGetValue(material, out part))
                    continue;
                int offset = vertices.Count;
                vertices.AddRange(part.Vertices);
                uvs.AddRange(part.Uvs);
                foreach (int index in part.Triangles)
                    triangles.Add(index + offset);
            }

            Mesh mesh = new Mesh();
            mesh.name = "Wall";
            mesh.vertices = vertices.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.triangles = triangles.ToArray();
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            return mesh;
        }
    }
}
