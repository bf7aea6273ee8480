/*
 * Bundles four public Vector3 values, A to D, with no behaviour of its own.
 */
using UnityEngine;

namespace solneLor
{
	public class VectorSet
	{
		public Vector3 A;
		public Vector3 B;
		public Vector3 C;
		public Vector3 D;
	}
}
