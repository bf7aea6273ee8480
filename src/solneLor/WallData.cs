using UnityEngine;
using System;

namespace solneLor
{

	/// <summary>
	/// Serializable with SerializeField so Unity stores Start and End with the scene while keeping
	/// them out of the inspector. By default the wall runs 20 units along z, from (0,0,10) to
	/// (0,0,-10).
	/// </summary>
	[Serializable]
	public class WallData
	{
		[SerializeField,HideInInspector]
	    public Vector3 Start = new Vector3(0, 0, 10);
		[SerializeField,HideInInspector]
		public Vector3 End = new Vector3(0, 0, -10);		
		
		public WallData(){
		}
		
		public Vector3 Direction{
			get{
				Vector3 Dir = End - Start;
				// When Start equals End the length is zero, and Unity's Normalize gives a zero
				// vector.
				Dir.Normalize();
				return Dir;
			}
		}// end Direction
		
		public float Length{
			get{
				return (End - Start).magnitude;
			}
		} // end lenth

		
		/// <summary>
		/// fullUnits, size of pannel we want
		/// Space between each Pannel
		/// Length of whole wall, End - start
		/// </summary>
		/// <param name="wallWidth"></param>
		/// <returns></returns>
		public int WallSectionCount(float wallWidth) {
			Vector3 Dir = End - Start;
			float Length = Dir.magnitude;
			// The cast truncates, so only whole panels count. For example, length 20 and width 3
			// gives 6 sections.
			return (int)(Length / wallWidth);
		} // end WallSectionCount
		
		
		/// <summary>
		/// gets the left over length for pannels at the end of the wall
		/// </summary>
		/// <returns>The left over length.</returns>
		/// <param name="wallWidth">Wall width.</param>
		public float EndWallLength(float wallWidth){
			Vector3 Dir = End - Start;
			float Length = Dir.magnitude;
			// This is the leftover after the whole panels. Length 20 and width 3 leaves 2, and an
			// exact multiple leaves 0.
			return Length % wallWidth;
		}
		
	}
}
