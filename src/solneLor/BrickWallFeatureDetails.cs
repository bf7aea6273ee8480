using UnityEngine;

using solneLor.Interfaces;

/// <summary>
/// Brick wall feature details.
/// This class is the bridge between the BrickwallFeature and the wallEditor
/// It has an interface for adding and removing features and a 
/// </summary>
namespace solneLor
{
	/// <summary>
	/// Adds, checks for and removes the BrickWallFeature component on a wall's GameObject for the
	/// editor.
	/// </summary>
	public class BrickWallFeatureDetails : IUseFeature
	{
	    public BrickWallFeatureDetails(){}

		public string FeatureName {
			get {
				// The label is built from the enum names, so it reads "Gap or Arch" and follows
				// any rename.
				return BrickWallFeature.BrickWallFeatureStyles.Gap+" or "+BrickWallFeature.BrickWallFeatureStyles.Arch;
			}
		}
		
		/// <summary>
		/// Check if the gameObject we are editing already has this feature attached
		/// </summary>
		/// <param name="gameObject">Game object.</param>
		public bool HasFeature(GameObject gameObject){
			BrickWallFeature feature = gameObject.GetComponent<BrickWallFeature>();
			return (feature!=null);
		}// end HasFeature
		

		/// <summary>
		/// Adds the feature script2. (BrickWallFeature)
		/// </summary>
		/// <param name="gameObject">Game object.</param>
		public void AddFeature(GameObject gameObject){
			gameObject.AddComponent<BrickWallFeature>();
			BrickWallFeature feature = gameObject.GetComponent<BrickWallFeature>();
		}// end AddFeature
		
		
		/// <summary>
		/// this deerives the methods of the button we pressed, we can send in our paramiters here too like
		/// what type of wall we want 
		/// </summary>
		public void RemoveFeature(GameObject gameObject){
			
			// The loop keeps going until no component is left, so duplicates added by repeated
			// AddFeature calls are removed too. DestroyImmediate takes effect at once, which lets
			// HasFeature see each removal. A deferred Destroy would keep this loop running.
			while(HasFeature(gameObject)){
				gameObject.GetComponent<BrickWallFeature>().enabled = false;
				GameObject.DestroyImmediate(gameObject.GetComponent<BrickWallFeature>());
			}

	
		} // end RemoveFeature
	} // end WallDetails
}
