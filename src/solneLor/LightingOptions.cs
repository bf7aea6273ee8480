/*
 * Serializable baked lighting settings, off by default, with angle, margin and error values.
 */
using System;

namespace solneLor
{
	[Serializable]
	public class LightingOptions
	{
		public Boolean BakedLighting = false;
		public float HardAngle = 88;
		public float PackMargin = 4;
		public float AngleError = 8;
		public float AreaError = 15;
	}
}
