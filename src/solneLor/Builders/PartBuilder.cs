/*
 * Plain data holder that groups a wall segment's start, direction, length, end caps, callback and
 * the objects used to build it.
 */
using System;
using solneLor;
using UnityEngine;

namespace solneLor.Builders
{
	public class PartBuilder
	{
		public Vector3 Start;
		public Vector3 Direction;
		public float Length;
		public Boolean StartCap;
		public Boolean EndCap;
		public Action<PartBuilder> Builder;
		public WallData WallData;
		public WallBuilderBase WallBuilderBase;
		public IMeshVers MeshVertices;
	}
}
