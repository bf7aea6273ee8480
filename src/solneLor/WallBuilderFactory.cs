using UnityEngine;


using solneLor.Builders;

namespace solneLor
{
	/// <summary>
	/// Create is static, so callers never need an instance of this class.
	/// </summary>
	public class WallBuilderFactory
	{
		public WallBuilderFactory()
		{
		}

		public static WallBuilderBase Create(WallMeshBuilder _meshBuilder, WallDetails.WallTypes wallType, BuildingUnits builderUnits)
		{
			return null;	
		}
	}
}
