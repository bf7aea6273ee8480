/*
 * Builds a wall builder for a wall type: the strategy factory picks that type's strategy, whose
 * BuilderFactory gets style 0 and the given units wrapped in a private context.
 */
using UnityEngine;


using solneLor.Builders;
using solneLor.Factories;
using solneLor.Interfaces;

namespace solneLor
{
	public class WallBuilderFactory
	{
		public WallBuilderFactory()
		{
		}

		public static WallBuilderBase Create(WallMeshBuilder _meshBuilder, WallDetails.WallTypes wallType, BuildingUnits builderUnits)
		{
			// The first style (index 0) of the wall type's strategy, sized by builderUnits.
			return WallBuilderStrategyFactory.Create(wallType).BuilderFactory(_meshBuilder, wallType, 0, new UnitsContext(builderUnits));
		}

		/// <summary>
		/// Only hands back the units it was given; TemporaryFenceFactory reads Height and Width
		/// from them.
		/// </summary>
		private class UnitsContext : IWallBuilderContext
		{
			private readonly BuildingUnits _units;

			public UnitsContext(BuildingUnits units)
			{
				_units = units;
			}

			public BuildingUnits BuildingUnitsContext
			{
				get { return _units; }
			}
		}
	}
}
