using System;
using System.Collections.Generic;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor.Builders
{
    /// <summary>
    /// Builds a wall as a row of panels from WallData.Start to End: each panel is a cuboid
    /// (RectangleBuilder, five quads: top, two ends, two faces) PannelLength long, PannelWidth thick
    /// and PannelHeight tall; the last one of a run is cut short. Optional posts and stone feet
    /// stand at every panel joint. Features on the wall's GameObject open a gap at their Percentage;
    /// a "Gate" feature fills its gap with one panel PannelGateHeight tall.
    /// </summary>
    public class PannelWallBuilder : WallBuilderBase, IWallSizeDetails
    {
        private const float Epsilon = 0.0001f;

        public PannelWallBuilder(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType)
            : base(meshBuilder, wallType)
        {
            PannelWidth = 0.1f;
            GetUVS = GetPannel;
            FootMaterialName = "StoneBase";
            PostMaterialName = WallMeshBuilder.BaseMaterial;
        }

        public float PannelHeight { get; set; }
        public float PannelLength { get; set; }
        public float PannelGateHeight { get; set; }
        public float PannelWidth { get; set; }

        /// <summary>
        /// Posts (towers for a brick wall) PostWidth square and PostHeight tall at each joint; none while PostWidth is 0.
        /// </summary>
        public float PostWidth { get; set; }
        public float PostHeight { get; set; }
        public string PostMaterialName { get; set; }

        /// <summary>
        /// UVs of one panel, given the panel's length as a fraction of PannelLength.
        /// </summary>
        public Func<float, ICuboidUVs> GetUVS { get; set; }

        public ExtraDetails ExtraDetail { get; set; }
        public string FootMaterialName { get; set; }

        public float DetailsHeight
        {
            get { return PannelHeight; }
        }

        public override void BuildWall(WallData wd, GameObject gameObject)
        {
            float length = wd.Length;
            var openings = new List<Vector2>();
            foreach (IFeature feature in gameObject.GetComponents<IFeature>())
            {
                float centre = ((FeatureBase)feature).Percentage * length;
                float halfWidth = feature.GetCalculatedWidth(this) / 2f;
                var opening = new Vector2(Mathf.Clamp(centre - halfWidth, 0, length), Mathf.Clamp(centre + halfWidth, 0, length));
                if (feature.StyleType == "Gate" && opening.y - opening.x > Epsilon)
                    AddPannel(wd, opening.x, opening.y, PannelGateHeight);
                openings.Add(opening);
            }
            openings.Sort((a, b) => a.x.CompareTo(b.x));

            float runStart = 0;
            foreach (Vector2 opening in openings)
            {
                BuildRun(wd, runStart, opening.x);
                runStart = Mathf.Max(runStart, opening.y);
            }
            BuildRun(wd, runStart, length);
        }

        private void BuildRun(WallData wd, float from, float to)
        {
            if (to - from <= Epsilon)
                return;
            float at = from;
            while (to - at > Epsilon)
            {
                float end = Mathf.Min(at + PannelLength, to);
                AddJoint(wd, at);
                AddPannel(wd, at, end, PannelHeight);
                at = end;
            }
            AddJoint(wd, to);
        }

        private static float Angle(WallData wd)
        {
            // RectangleBuilder runs its length along (cos angle, 0, -sin angle).
            Vector3 direction = wd.Direction;
            return Mathf.Atan2(-direction.z, direction.x);
        }

        private void AddPannel(WallData wd, float from, float to, float height)
        {
            Vector3 centre = wd.Start + wd.Direction * ((from + to) / 2f);
            var pannel = new RectangleBuilder(centre, Angle(wd), to - from, PannelWidth, height);
            pannel.UVs = GetUVS(Mathf.Min(1f, (to - from) / PannelLength));
            pannel.AddShape(MeshBuilders);
        }

        private void AddJoint(WallData wd, float at)
        {
            Vector3 position = wd.Start + wd.Direction * at;
            if (PostWidth > 0)
            {
                var post = new RectangleBuilder(position, Angle(wd), PostWidth, PostWidth, PostHeight);
                post.UVs = GetUVS(Mathf.Min(1f, PostWidth / PannelLength));
                post.MaterialName = PostMaterialName;
                post.AddShape(MeshBuilders);
            }
            if (ExtraDetail == ExtraDetails.StoneFeet)
            {
                // A block across the wall, a quarter of the panel height long.
                var foot = new RectangleBuilder(position, Angle(wd) + Mathf.PI / 2f,
                                                PannelHeight * 0.25f, PannelHeight * 0.1f, PannelHeight * 0.06f);
                foot.UVs = new StoneFootUVS();
                foot.MaterialName = FootMaterialName;
                foot.AddShape(MeshBuilders);
            }
        }

        /// <summary>
        /// The fence image across each face, cut short for a short panel; the thin top and ends take
        /// a 2% strip of it (the frame).
        /// </summary>
        public static ICuboidUVs GetTemporaryFence(float fraction)
        {
            return PannelUVs(fraction, 0.02f);
        }

        /// <summary>
        /// The texture across each face, cut short for a short panel; top and ends take a 10% strip.
        /// </summary>
        public static ICuboidUVs GetPannel(float fraction)
        {
            return PannelUVs(fraction, 0.1f);
        }

        private static ICuboidUVs PannelUVs(float fraction, float edge)
        {
            // Faces: u along the wall, v up. Top: u along the wall, v across. Ends: u across, v up.
            var face = new UVSet(new Vector2(0, 1), new Vector2(fraction, 1), new Vector2(0, 0), new Vector2(fraction, 0));
            var end = new UVSet(new Vector2(0, 1), new Vector2(edge, 1), new Vector2(0, 0), new Vector2(edge, 0));
            var top = new UVSet(new Vector2(0, edge), new Vector2(fraction, edge), new Vector2(0, 0), new Vector2(fraction, 0));
            return new CuboidUVs { Top = top, Front = end, Back = end, LeftSide = face, RightSide = face };
        }

        private class CuboidUVs : ICuboidUVs
        {
            public UVSet Top { get; set; }
            public UVSet Back { get; set; }
            public UVSet Front { get; set; }
            public UVSet LeftSide { get; set; }
            public UVSet RightSide { get; set; }
        }
    }
}
