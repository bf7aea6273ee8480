using UnityEngine;

using System;

using solneLor.Factories; // nice one i nest my factories.
using solneLor.Interfaces;

namespace solneLor.Factories
{
	/// <summary>
	/// Creates the controller (end user button selecting object) for the requested wall type
	/// See CustomWallEditor
	/// </summary>
	/// <param name="wallType">Wall type.</param>
	public class WallBuilderStrategyFactory
	{
		public WallBuilderStrategyFactory()
		{
		}
	
		/// <summary>
		/// Every call returns a new strategy for the given wall type. A type not listed here is
		/// logged and gives null, so callers must check the result.
		/// </summary>
		public static IWallBuilderStrategy Create(WallDetails.WallTypes wallType){

			if(WallDetails.WallTypes.BrickWall == wallType){
				return new BrickWallFactory();
			}
			else if(WallDetails.WallTypes.Hedge == wallType){
				return new HedgeWallFactory();
			}
			else if(WallDetails.WallTypes.BrickWallWithTowers == wallType){
				return new BrickTowersWallFactory();
			}
			else if(WallDetails.WallTypes.WoodenFence == wallType){
				return new WoodenPannelFenceFactory();
			}
			else if(WallDetails.WallTypes.KneeRailFence == wallType){
				return new KneeRailFenceFactory();
			}
			else if(WallDetails.WallTypes.MetalRailings == wallType){
				return new MetalRailingFactory();
			}
			else if(WallDetails.WallTypes.FarmFence == wallType){
				return new FarmFenceFactory();
			}
			else if(WallDetails.WallTypes.PicketFence == wallType){
				return new PicketFenceFactory();
			}
			else if(WallDetails.WallTypes.TemporaryFence == wallType){
				return new TemporaryFenceFactory();
			}
            else
                Debug.Log("Wall Type Missing " + wallType.ToString());

            return null;
		} // end Create
		
		
	} // end factory

} // end name space
