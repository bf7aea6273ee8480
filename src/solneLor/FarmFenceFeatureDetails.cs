using UnityEngine;

using solneLor.Interfaces;

/// <summary>
/// Farm fence feature details.
/// This class is the bridge between the FarmFenceFeature and the wallEditor
/// It has an interface for adding and removing features and a 
/// </summary>
namespace solneLor
{
	/// <summary>
	/// Adds, checks for and removes the FarmFenceFeature component on a fence object.
	/// </summary>
	public class FarmFenceFeatureDetails : IUseFeature
	{
	    public FarmFenceFeatureDetails(){}
		
		public string FeatureName {
			get {
				// Farm fences offer a stile rather than an arch, so the label reads "Gap or
				// Stile".
				return FarmFenceFeature.FarmFenceFeatureStyles.Gap+" or "+FarmFenceFeature.FarmFenceFeatureStyles.Stile;
			}
		}


		public bool HasFeature(GameObject gameObject){
			FarmFenceFeature feature = gameObject.GetComponent<FarmFenceFeature>();
			return (feature!=null);
		}
		
		/// <summary>
		/// this deerives the methods of the button we pressed, we can send in our paramiters here too like
		/// what type of wall we want 
		/// </summary>
		public void AddFeature(GameObject gameObject){
			gameObject.AddComponent<FarmFenceFeature>();
			FarmFenceFeature feature = gameObject.GetComponent<FarmFenceFeature>();
		}// end AddFeature
		
		
		/// <summary>
		/// this deerives the methods of the button we pressed, we can send in our paramiters here too like
		/// what type of wall we want 
		/// </summary>
		public void RemoveFeature(GameObject gameObject){
			
			// Repeated adds can leave several components. The loop destroys them one at a time,
			// immediately, until HasFeature finds none.
			while(HasFeature(gameObject)){
				gameObject.GetComponent<FarmFenceFeature>().enabled = false;
				GameObject.DestroyImmediate(gameObject.GetComponent<FarmFenceFeature>());
			}
			
		} // end RemoveFeature
	} // end WallDetails
}
