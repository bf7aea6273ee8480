/*
 * Looks up the 2D and 3D module buttons by child name in InitViews, and InitListener attaches
 * click handlers to both that have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
	public class ModulePanel : UIPanel
	{
		private Button btn_2DModule;
		private Button btn_3DModule;

		protected override void InitViews ()
		{
			btn_2DModule = transform.Find ("Btn_2DModule").GetComponent<Button> ();
			btn_3DModule = transform.Find ("Btn_3DModule").GetComponent<Button> ();
		}
		protected override void InitListener ()
		{
			btn_2DModule.onClick.AddListener (() =>
			{

			});
			btn_3DModule.onClick.AddListener (() =>
			{

			});
		}
	}
}
