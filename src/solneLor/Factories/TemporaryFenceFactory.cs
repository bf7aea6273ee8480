using UnityEngine;
using System;

using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for temporary fences. It gives the style names, the material name, the feature
    /// details and a configured panel builder.
    /// </summary>
    public class TemporaryFenceFactory : IWallBuilderStrategy
    {

		/// <summary>
		/// There is one feature details object per factory, and every read of GetFeatureDetails
		/// returns that same object.
		/// </summary>
		IUseFeature _feature = new TemporaryFeatureDetails();

		/// <summary>
		/// The values are the style indexes passed to BuilderFactory. Enum.GetNames lists them in
		/// value order, so StyleList positions match these indexes.
		/// </summary>
		public enum TemporaryFenceStyles {
			TemporaryFence=0,
			TemporaryFenceWithFeet
		}

		
		public string[] StyleList {
			get {
				// get the number of styles and return them as a string[]
				return Enum.GetNames(typeof(	TemporaryFenceStyles) );
			}
		}

		public string Material {
			get {
				// using const strings reames mutch easyer 
				// than having to fiddle with enums which you have to convert to strings
				// and you avoid having this string in other places.
				return "TemporaryFence";
			}
		}
		
		public IUseFeature GetFeatureDetails{
			get{
				return _feature;
			}
		} // end GetFeatureDetails
	
	
		/// <summary>
		/// This selects the control for building the designated Style 
		/// <param name="styleIndex">Style index, this is an enum displayed as an int</param>
		/// <param name="_meshBuilder">Mesh builder</param>
		/// <param name="wallType">Wall type</param>
		/// </summary>
		public WallBuilderBase BuilderFactory(WallMeshBuilder _meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
		{
			
			BuildingUnits units = wallBuilderContext.BuildingUnitsContext;
			
			// An index outside these styles matches no case and falls through to return null.
			switch( (TemporaryFenceStyles) styleIndex) {
				case TemporaryFenceStyles.TemporaryFence: {
				        PannelWallBuilder pannelWall = new PannelWallBuilder(_meshBuilder, wallType);
						
						pannelWall.PannelHeight = units.Height;
						pannelWall.PannelLength = units.Width;
		
						// The gate is as tall as the panels it sits between.
						pannelWall.PannelGateHeight = pannelWall.PannelHeight; // the gates height
						
						// we set our UV mappings
						pannelWall.GetUVS = PannelWallBuilder.GetTemporaryFence;

						return pannelWall;
						
				} 			      
				case TemporaryFenceStyles.TemporaryFenceWithFeet: {
				        PannelWallBuilder pannelWall = new PannelWallBuilder(_meshBuilder, wallType);
						
						pannelWall.PannelHeight = units.Height;
						pannelWall.PannelLength = units.Width;
		
						pannelWall.PannelGateHeight = pannelWall.PannelHeight; // the gates height
						
						// Stone feet with the StoneBase material are the only difference from the
						// plain style.
						pannelWall.ExtraDetail = ExtraDetails.StoneFeet;
						pannelWall.FootMaterialName = "StoneBase";

						pannelWall.GetUVS = PannelWallBuilder.GetTemporaryFence;
	
						return pannelWall; 
						
				} 	

			}
			return null;
		}
    }
}
