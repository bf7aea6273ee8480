/*
 * Drives a menu bar whose buttons each open one context panel under Context_Parent: InitViews
 * finds the buttons and texts by path and collects the context panels in child order, InitListener
 * wires each button to a list index, and Show hides everything before activating the chosen panel
 * and the close button. It also displays and compares the current project and scene names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Manager;

namespace Manager
{
	public class ToolPanel : UIPanel
	{
		private Button btn_New;
		private Button btn_Editor;
		private Button btn_Tool;
		private Button btn_Grid;
		private Button btn_Sequence;
		private Button btn_Communtiy;
		private Button btn_Storyboard;
		private Button btn_Window;
		private Button btn_Help;
		private Button btn_Close;
		private Button btn_NewProject;
		private Button btn_NewScene;
		private Text txt_ProjectName;
		private Text txt_SceneName;
		/// <summary>
		/// Filled in Context_Parent's child order; the button handlers index it 0–8, so at least
		/// nine children are needed, in the matching order.
		/// </summary>
		private List<GameObject> contextList = new List<GameObject> ();

		protected override void InitViews ()
		{
			btn_New = transform.Find ("Parent/Btn_New").GetComponent<Button> ();
			btn_Editor = transform.Find ("Parent/Btn_Editor").GetComponent<Button> ();
			btn_Tool = transform.Find ("Parent/Btn_Tool").GetComponent<Button> ();
			btn_Grid = transform.Find ("Parent/Btn_Grid").GetComponent<Button> ();
			btn_Sequence = transform.Find ("Parent/Btn_Sequence").GetComponent<Button> ();
			btn_Storyboard = transform.Find ("Parent/Btn_Storyboard").GetComponent<Button> ();
			btn_Window = transform.Find ("Parent/Btn_Window").GetComponent<Button> ();
			btn_Help = transform.Find ("Parent/Btn_Help").GetComponent<Button> ();
			btn_Communtiy = transform.Find ("Parent/Btn_Community").GetComponent<Button> ();
			btn_Close = transform.Find ("Btn_Close").GetComponent<Button> ();
			btn_NewProject = transform.Find ("Context_Parent/Context_New/Btn_NewProject").GetComponent<Button> ();
			btn_NewScene = transform.Find ("Context_Parent/Context_New/Btn_NewScene").GetComponent<Button> ();
			txt_ProjectName = transform.Find ("Txt_ProjectName").GetComponent<Text> ();
			txt_SceneName = transform.Find ("Txt_SceneName").GetComponent<Text> ();

			Transform context_Parent = transform.Find ("Context_Parent");
			foreach (Transform child in context_Parent)
			{
				contextList.Add (child.gameObject);
			}
		}
		protected override void InitListener ()
		{
			// Indices map New→0, Editor→1, Tool→2, Grid→3, Sequence→4, Storyboard→5, Community→6,
			// Window→7, Help→8.
			btn_New.onClick.AddListener (() =>
			{
				Show (contextList[0]);
			});
			btn_Editor.onClick.AddListener (() =>
			{
				Show (contextList[1]);
			});
			btn_Tool.onClick.AddListener (() =>
			{
				Show (contextList[2]);
			});
			btn_Grid.onClick.AddListener (() =>
			{
				Show (contextList[3]);
			});
			btn_Sequence.onClick.AddListener (() =>
			{
				Show (contextList[4]);
			});
			btn_Storyboard.onClick.AddListener (() =>
			{
				Show (contextList[5]);
			});
			btn_Communtiy.onClick.AddListener (() =>
			{
				Show (contextList[6]);
			});
			btn_Window.onClick.AddListener (() =>
			{
				Show (contextList[7]);
			});
			btn_Help.onClick.AddListener (() =>
			{
				Show (contextList[8]);
			});



			btn_NewScene.onClick.AddListener (() =>
			{
				ShowPopUpPanel (NewType.Scene);
			});

			btn_NewProject.onClick.AddListener (() =>
			{
				ShowPopUpPanel (NewType.Project);
			});

			// Close hides every context panel and then the close button itself.
			btn_Close.onClick.AddListener (Hide);
		}

		public void ShowPopUpPanel (NewType inputType)
		{

		}

		public void SetProjectName (string projectName)
		{
			txt_ProjectName.text = projectName;
		}

		public void SetSceneName (string sceneName)
		{
			txt_SceneName.text = sceneName;
		}

		/// <summary>
		/// Compares by plain string equality against whatever the label currently shows, as set by
		/// SetProjectName.
		/// </summary>
		public bool IsCurrentProject (string projectName)
		{
			return projectName == txt_ProjectName.text;
		}

		public bool IsCurrentScene (string sceneName)
		{
			return sceneName == txt_SceneName.text;
		}

		public void Show (GameObject contextGo)
		{
			Debug.LogFormat ("显示:{0}", contextGo.name);

			// Hiding first makes the chosen panel replace any open one.
			Hide ();

			btn_Close.gameObject.SetActive (true);
			if (contextGo != null)
			{
				contextGo.SetActive (true);
			}
		}

		public void Hide ()
		{
			btn_Close.gameObject.SetActive (false);

			// Only panels in contextList are touched; the activeSelf check skips redundant
			// SetActive calls.
			for (int i = 0; i < contextList.Count; i++)
			{
				if (contextList[i].activeSelf)
				{
					contextList[i].SetActive (false);
				}
			}
		}
	}
}
