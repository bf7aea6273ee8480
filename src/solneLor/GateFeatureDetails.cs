using UnityEngine;

using solneLor.Interfaces;


namespace solneLor
{
	/// <summary>
	/// The label is "Gate", but the component added, checked and removed is PannelFeature.
	/// </summary>
	public class GateFeatureDetails : IUseFeature
	{
	    public GateFeatureDetails(){}
		
		public string FeatureName {
			get {
				return "Gate";
			}
		}



		/// <summary>
		/// this deerives the methods of the button we pressed, we can send in our paramiters here too like
		/// what type of wall we want 
		/// </summary>
		public void AddFeature(GameObject gameObject){
			gameObject.AddComponent<PannelFeature>();
			PannelFeature feature = gameObject.GetComponent<PannelFeature>(); 
		}// end AddFeature
		
		
		public bool HasFeature(GameObject gameObject){
			PannelFeature feature = gameObject.GetComponent<PannelFeature>();
			return (feature!=null);
		}
		/// <summary>
		/// this deerives the methods of the button we pressed, we can send in our paramiters here too like
		/// what type of wall we want 
		/// </summary>
		public void RemoveFeature(GameObject gameObject){
			
			// All PannelFeature components are removed. DestroyImmediate makes each removal
			// visible to the next check, so the loop ends.
			while(HasFeature(gameObject)){
				gameObject.GetComponent<PannelFeature>().enabled = false;
				GameObject.DestroyImmediate(gameObject.GetComponent<PannelFeature>());
			}
			

		} // end RemoveFeature
	} // end WallDetails
}
