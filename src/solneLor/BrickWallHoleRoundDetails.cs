/*
 * Builds a hole profile with a quarter-ellipse corner. The constructor samples DetailsLevel points
 * along the curve and passes each consecutive pair to AddVectoreToLists. It then adds a side-only
 * vertical edge down to y 0. When any segment raised _maxOffSet above zero, it also adds a depth
 * strip along y 0.
 */
using UnityEngine;
using solneLor.Builders;
using solneLor.Interfaces;


namespace solneLor
{
    public class BrickWallHoleRoundDetails : BrickWallHolesBase, IMeshVers
    {

        
        public BrickWallHoleRoundDetails(IFeature featureDetails)
        {
            // feature details = per section
            var detailsLevel = featureDetails.DetailsLevel;
            // Angle step that splits a quarter turn into DetailsLevel segments; with a
            // DetailsLevel of zero the loop adds nothing and only the closing edge remains.
            var stepDegree = Mathf.PI / 2f / detailsLevel;

            // shape details = per wall 
            var offSetY = featureDetails.FeatureOffSetY;

            // Width details are calculated per hole
            var width = featureDetails.FeatureWidth;
            var startRadians = -Mathf.PI / 2f;

            // start point

            var lastPos = new Vector2(.5f, .5f);
            var sRad = Mathf.PI/ -2f;
            var vCos1 = Mathf.Sin(sRad)/2.0f;
    var vCos2 = Mathf.Cos(sRad)/2.0f;
                vCos2*=width;
                // At -PI/2 the sine is -1 and the cosine is 0, so the first point is (0, 0.5)
                // whatever the width.
                var v1f = new Vector2(vCos1+0.5f, vCos2+0.5f);
            startRadians -= stepDegree;

            lastPos = v1f;
            for (int i = 0; i < detailsLevel; i++)
            {
                 vCos1 = Mathf.Sin(startRadians)/2.0f;
     vCos2 = Mathf.Cos(startRadians)/2.0f;
                vCos2 *= width;
                // x follows the sine and y follows the cosine scaled by width. Example with
                // DetailsLevel 2 and width 1: the points are (0, 0.5), (0.146, 0.146) and (0.5,
                // 0).
                v1f = new Vector2(vCos1 + 0.5f, vCos2 + 0.5f);
                
                startRadians -= stepDegree;

                AddVectoreToLists(lastPos, v1f, offSetY);
                lastPos = v1f;
            }

            startRadians = -Mathf.PI;

            vCos1 = Mathf.Sin(startRadians)/2.0f;
             vCos2 = Mathf.Cos(startRadians)/2.0f;
                vCos2 *= width;
                v1f = new Vector2(vCos1 + 0.5f, vCos2 + 0.5f);
            lastPos = v1f;


            // The same angle without the width scale gives (0.5, 0), so this side-only,
            // bottom-locked edge joins the arc end at y 0.5 - width/2 to y 0.
            vCos1 = Mathf.Sin(startRadians)/2.0f;
             vCos2 = Mathf.Cos(startRadians)/2.0f;
                
                v1f = new Vector2(vCos1 + 0.5f, vCos2 + 0.5f);
            AddVectoreToLists(lastPos, v1f, offSetY,true,true);

            if (_maxOffSet > 0)
            {
                v1f = new Vector2(0f, 0f);
                //auto generate this if we are doing stuff with offsets in x
                lastPos = new Vector2(_maxOffSet, 0);
                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));

                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));
                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));
                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
            }
        }
    }

}
