/*
 * On Start, spawns one copy of mTargetGO at the world origin, unrotated.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
	public class TestUIPanel : MonoBehaviour
	{
		public GameObject mTargetGO;

		private void Start ()
		{
			GameObject.Instantiate (mTargetGO, Vector3.zero, Quaternion.identity);
		}
	}
}
