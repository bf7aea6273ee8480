using UnityEngine;

using solneLor.Interfaces;


namespace solneLor
{
	/// <summary>
	/// Adds, checks for and removes the BrickWallWithTowersFeature component on a wall object.
	/// </summary>
	public class BrickWallWithTowersFeatureDetails : IUseFeature
	{
	    public BrickWallWithTowersFeatureDetails(){}
		public string FeatureName {
			get {
				// The label comes from the tower feature's own enum names, giving "Gap or Arch".
				return BrickWallWithTowersFeature.BrickWallWithTowersFeatureStyles.Gap+" or "+BrickWallWithTowersFeature.BrickWallWithTowersFeatureStyles.Arch;
			}
		}
		
		
		/// <summary>
		/// this deerives the methods of the button we pressed, we can send in our paramiters here too like
		/// what type of wall we want 
		/// </summary>
		public void AddFeature(GameObject gameObject){
			gameObject.AddComponent<BrickWallWithTowersFeature>();
			BrickWallWithTowersFeature feature = gameObject.GetComponent<BrickWallWithTowersFeature>();
		}// end AddFeature
		
		
		public bool HasFeature(GameObject gameObject){
			BrickWallWithTowersFeature feature = gameObject.GetComponent<BrickWallWithTowersFeature>();
			return (feature!=null);
		}
		
		/// <summary>
		/// this deerives the methods of the button we pressed, we can send in our paramiters here too like
		/// what type of wall we want 
		/// </summary>
		public void RemoveFeature(GameObject gameObject){
			
			// This removes every copy. Each DestroyImmediate takes effect straight away, so the
			// next HasFeature check sees one fewer component and the loop ends.
			while(HasFeature(gameObject)){
				gameObject.GetComponent<BrickWallWithTowersFeature>().enabled = false;
				GameObject.DestroyImmediate(gameObject.GetComponent<BrickWallWithTowersFeature>());
			}

		} // end RemoveFeature
		
		 
	} // end class
} // end solneLor
