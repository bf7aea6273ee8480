/*
 * Serializable list of materials with helpers to pick a random index, clamp an index and replace
 * the list with a single loaded material.
 */
using System.Collections.Generic;
using UnityEngine;

namespace solneLor
{
	[System.Serializable]
	public class MaterialOptions
	{
		public List<Material> Materials = new List<Material>();

		public int GetRandomIndex()
		{
			// The integer overload excludes the upper bound, so results run from 0 to Count minus
			// 1.
			return Random.Range(0, Materials.Count);
		}

		public int CheckLimits(int materialIndex)
		{
			// check for limits 
			if (materialIndex < 0)
				materialIndex = 0;

			// Clamps to the last index: with three materials, 5 becomes 2. An empty list yields
			// -1.
			if (materialIndex >= Materials.Count - 1)
				materialIndex = Materials.Count - 1;
			return materialIndex;
		}

		public void SetMaterial(string materialName)
		{
			Materials = new List<Material>();
			// Loads by name from a Resources folder; the list is replaced, not appended to.
			Material material = (Material)Resources.Load(materialName);
			Materials.Add(material);
		}
	}
}
