/*
 * Marked obsolete. CreateScene instantiates the Btn_Scene prefab under the Context child, names it
 * by the scene id, shows the scene name in its Text and attaches an empty click handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Manager;

namespace Manager
{
	[Obsolete ("弃用")]
	public class ScenesPanel : UIPanel
	{
		private RectTransform mContextRectTrans;

		protected override void InitListener ()
		{
		}

		protected override void InitViews ()
		{
			mContextRectTrans = transform.Find ("Context").GetComponent<RectTransform> ();
		}

		private void OnScenesClicked ()
		{

		}

		public void CreateScene (string sceneName, int sceneId)
		{
			GameObject objPrefab = Resources.Load<GameObject> ("Prefabs/Btn_Scene");
			GameObject GO = GameObject.Instantiate (objPrefab);
			// Passing false keeps the prefab's local layout rather than its world position.
			GO.transform.SetParent (mContextRectTrans, false);
			GO.name = sceneId.ToString ();
			GO.GetComponentInChildren<Text> ().text = sceneName;
			GO.GetComponent<Button> ().onClick.AddListener (() =>
			{

			});

		}
	}
}
