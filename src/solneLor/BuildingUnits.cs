/*
 * Serializable building unit dimensions, defaulting to width 10 and height 8.
 */
using System;
using UnityEngine;

namespace solneLor
{
	[Serializable]
	public class BuildingUnits
	{
		public float Width = 10;
		public float Height = 8;
	}
}
