/*
 * Holds the mesh builder and wall type shared by a wall builder, with BuildWall as the hook that
 * derived builders can override.
 */
using UnityEngine;

namespace solneLor.Builders
{
	public class WallBuilderBase
	{
		private WallMeshBuilder _meshBuilder;
		private WallDetails.WallTypes _wallType;

		public WallBuilderBase(WallMeshBuilder meshBuilder, 
		                       WallDetails.WallTypes wallType)
		{
			_meshBuilder = meshBuilder;
			_wallType = wallType;
		}

		public WallMeshBuilder MeshBuilders
		{
			get { return _meshBuilder; }
		}

		public WallDetails.WallTypes WallType
		{
			get { return _wallType; }
		}

		/// <summary>
		/// Does nothing here.
		/// </summary>
		public virtual void BuildWall(WallData wd, GameObject gameObject)
		{
		}
	}
}
