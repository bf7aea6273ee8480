/*
 * Shared geometry builder for wall hole profiles. AddVectoreToLists turns each edge segment into a
 * triangle from a corner origin in the top lists, a copy mirrored across x 0.5, matching bottom
 * triangles with y replaced by 1 - y, and depth quads from z 0 to 1. AddVectoreToBottomLists does
 * only the bottom part. Derived constructors set MinY, MaxY, the origins and
 * _updateMaxGreaterThenZero before adding segments, because the tests read them at call time.
 */
using UnityEngine;
using solneLor.Builders;

namespace solneLor
{
    public class BrickWallHolesBase : IMeshVers
    {
        protected VerticesHolders _verticesHolder = new VerticesHolders();
        protected bool _updateMaxGreaterThenZero = false;
        /// <summary>
        /// Largest end-point x among segments that passed the top-list test. Derived classes add a
        /// depth strip along y 0 out to this x when it is above zero.
        /// </summary>
        protected float _maxOffSet = 0;

        public float MinY
        {
            set { _verticesHolder.MinY = value; }
        }

        public float MaxY
        {
            set { _verticesHolder.MaxY = value; }
        }

        /// <summary>
        /// Shared first vertex of every top triangle. x is 1 for the mirrored copy and y is 1 for
        /// the bottom lists; an instance can move these, as the tower arch does.
        /// </summary>
        protected Vector2 Origin = new Vector2(0, 0);
        protected Vector2 OriginFlip = new Vector2(1, 0);

        protected Vector2 OriginBottom = new Vector2(0, 1);
        protected Vector2 OriginBottomFlip = new Vector2(1, 1);

        protected void AddVectoreToLists(Vector2 lastPos, Vector2 current, float offSetY, bool sideOnly = false, bool lockBottom = false)
        {
            // we only draw one side not both sides. 

            float offSetY1 = offSetY;
            float offSetY2 = offSetY;
            // lockBottom with a positive offset pins the current point's bottom-list y to 1 - y.
            // With a negative offset it moves the current point's top-list y down by a full 1, so
            // (0.5, 0) becomes (0.5, -1).
            if (lockBottom && offSetY > 0)
            {
                offSetY1 = 0;
            }

            if (lockBottom && offSetY < 0)
            {
                offSetY2 = 1f;
            }

            // A segment enters the top lists if either end, after subtracting the offset, is at or
            // above MinY.
            if (lastPos.y - offSetY >= _verticesHolder.MinY || current.y - offSetY >= _verticesHolder.MinY)
            {
                if (current.x > _maxOffSet )
                {
                    if (!_updateMaxGreaterThenZero || current.y - offSetY > 0)
                    {
                        _maxOffSet = current.x;
                    }
                }

                _verticesHolder.CircleAdd(Origin);
                _verticesHolder.CircleAdd(new Vector2(lastPos.x, lastPos.y - offSetY));
                _verticesHolder.CircleAdd(new Vector2(current.x, current.y - offSetY2));
                // The mirrored x is 1 - x, and the two points swap order so the mirrored triangle
                // keeps the same facing.
                _verticesHolder.CircleFlipAdd(OriginFlip);
                _verticesHolder.CircleFlipAdd(new Vector2(1f - current.x, current.y - offSetY2));
                _verticesHolder.CircleFlipAdd(new Vector2(1f - lastPos.x, lastPos.y - offSetY));
            }

            // Bottom copy: y becomes 1 - y - offset, and the point order is reversed from the top
            // lists because that flip also reverses winding.
            if (1f - lastPos.y - offSetY < _verticesHolder.MaxY || 1f - current.y - offSetY < _verticesHolder.MaxY)
            {

                _verticesHolder.CircleBottomAdd(OriginBottom);
                    _verticesHolder.CircleBottomAdd(new Vector2(current.x, 1f - current.y - offSetY1));
                    _verticesHolder.CircleBottomAdd(new Vector2(lastPos.x, 1f - lastPos.y - offSetY));

                    _verticesHolder.CircleBottomFlipAdd(OriginBottomFlip);
                    _verticesHolder.CircleBottomFlipAdd(new Vector2(1f - lastPos.x, 1f - lastPos.y - offSetY));
                    _verticesHolder.CircleBottomFlipAdd(new Vector2(1f - current.x, 1f - current.y - offSetY1));
           }

            if (sideOnly)
            {
                return;
            }

            // Depth quad built as two triangles from z 0 to z 1, added only when some end lies
            // above zero after the offset.
            if (lastPos.y - offSetY > 0 || current.y - offSetY > 0)
            {
                _verticesHolder.InnerAdd(new Vector3(current.x, current.y - offSetY, 0));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y - offSetY, 0));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y - offSetY, 1));

                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y - offSetY, 1));
                _verticesHolder.InnerAdd(new Vector3(current.x, current.y - offSetY, 1));
                _verticesHolder.InnerAdd(new Vector3(current.x, current.y - offSetY, 0));
            }

            // This equals lastPos.y + offSetY > 0 for either end; the vertex order differs from
            // the top quad to match the flipped y.
            if ((1f - lastPos.y - offSetY < 1f) || 1f - current.y - offSetY < 1f)
            {
                _verticesHolder.InnerBottomAdd(new Vector3(current.x, 1f - current.y - offSetY, 0));
                _verticesHolder.InnerBottomAdd(new Vector3(lastPos.x, 1f - lastPos.y - offSetY, 1));
                _verticesHolder.InnerBottomAdd(new Vector3(lastPos.x, 1f - lastPos.y - offSetY, 0));

                _verticesHolder.InnerBottomAdd(new Vector3(lastPos.x, 1f - lastPos.y - offSetY, 1));
                _verticesHolder.InnerBottomAdd(new Vector3(current.x, 1f - current.y - offSetY, 0));
                _verticesHolder.InnerBottomAdd(new Vector3(current.x, 1f - current.y - offSetY, 1));
            }

        }

        /// <summary>
        /// Bottom-only version of AddVectoreToLists: same lockBottom handling and MaxY test, but
        /// nothing enters the top lists and _maxOffSet is left unchanged.
        /// </summary>
        protected void AddVectoreToBottomLists(Vector2 lastPos, Vector2 current, float offSetY, bool sideOnly = false, bool lockBottom = false)
        {
            // we only draw one side not both sides. 

            float offSetY1 = offSetY;
            float offSetY2 = offSetY;
            if (lockBottom && offSetY > 0)
            {
                offSetY1 = 0;
            }

            if (lockBottom && offSetY < 0)
            {
                offSetY2 = 1f;
            }

            if (1f - lastPos.y - offSetY < _verticesHolder.MaxY || 1f - current.y - offSetY < _verticesHolder.MaxY)
            {
                _verticesHolder.CircleBottomAdd(OriginBottom);
                _verticesHolder.CircleBottomAdd(new Vector2(current.x, 1f - current.y - offSetY1));
                _verticesHolder.CircleBottomAdd(new Vector2(lastPos.x, 1f - lastPos.y - offSetY));

                _verticesHolder.CircleBottomFlipAdd(OriginBottomFlip);
                _verticesHolder.CircleBottomFlipAdd(new Vector2(1f - lastPos.x, 1f - lastPos.y - offSetY));
                _verticesHolder.CircleBottomFlipAdd(new Vector2(1f - current.x, 1f - current.y - offSetY1));
            }

            if (sideOnly)
            {
                return;
            }



            if ((1f - lastPos.y - offSetY < 1f) || 1f - current.y - offSetY < 1f)
            {

                _verticesHolder.InnerBottomAdd(new Vector3(current.x, 1f - current.y - offSetY, 0));
                _verticesHolder.InnerBottomAdd(new Vector3(lastPos.x, 1f - lastPos.y - offSetY, 1));
                _verticesHolder.InnerBottomAdd(new Vector3(lastPos.x, 1f - lastPos.y - offSetY, 0));

                _verticesHolder.InnerBottomAdd(new Vector3(lastPos.x, 1f - lastPos.y - offSetY, 1));
                _verticesHolder.InnerBottomAdd(new Vector3(current.x, 1f - current.y - offSetY, 0));
                _verticesHolder.InnerBottomAdd(new Vector3(current.x, 1f - current.y - offSetY, 1));
            }
        }

        public Vector2[] Array
        {
            get
            {
                return _verticesHolder.GetMainArray();
            }

        }

        public Vector3[] ArrayInner
        {
            get { return _verticesHolder.GetInnerArray(); }

        }

        public Vector3[] ArrayInnerExtra
        {
            // Always returns a new empty array.
            get { return new Vector3[] { }; }
        }
    }

}
