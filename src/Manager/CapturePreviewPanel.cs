/*
 * Keeps a strip of screenshot thumbnails: a capture is saved through mUIRootManager, taken from
 * the main camera and added as a button under Parent, which is widened by one cell when the
 * thumbnails outgrow the panel; clicking a thumbnail asks mUIRootManager to restore the scene with
 * that id.
 */
using DG.Tweening;
using Manager;
using UnityEngine;
using UnityEngine.UI;
namespace Manager
{
	public class CapturePreviewPanel : UIPanel
	{
		private Button btn_Left;
		private Button btn_Right;
		private RectTransform mParent;
		private float spacingX;
		private int xCellSize;
		private int yCellSize;

		public CapturePreviewPanel ()
		{
		}

		protected override void InitViews ()
		{
			btn_Left = transform.Find ("Btn_Left").GetComponent<Button> ();
			btn_Right = transform.Find ("Btn_Right").GetComponent<Button> ();
			mParent = transform.Find ("Parent") as RectTransform;

			GridLayoutGroup gridLayoutGroup = GetComponentInChildren<GridLayoutGroup> ();
			spacingX = gridLayoutGroup.spacing.x;
			xCellSize = (int)gridLayoutGroup.cellSize.x;
			yCellSize = (int)gridLayoutGroup.cellSize.y;
		}

		protected override void InitListener ()
		{
			btn_Left.onClick.AddListener (OnLeftClick);
			btn_Right.onClick.AddListener (OnRightClick);
		}

		public void CreateCapture (Texture2D texture, long beanId)
		{
			// Counts the thumbnail about to be added, so the strip widens before it is parented.
			Adapter (1);



			GameObject objPrefab = Resources.Load<GameObject> ("Prefabs/Btn_Capture");
			GameObject GO = GameObject.Instantiate (objPrefab);
			GO.name = beanId.ToString ();

			GO.transform.SetParent (mParent, false);
			GO.GetComponent<Image> ().sprite = ToolUtils.CreateSprite (texture);
			GO.GetComponent<Button> ().onClick.AddListener (() =>
			{
				mUIRootManager.RecoverScene (beanId);
			});
		}

		private void Adapter (int increment)
		{
			float width = Mathf.Abs ((transform as RectTransform).rect.width);

			// Cells that fit across: width 800, cell 200 and spacing 10 give 800/210 = 3 after
			// truncation, so adding a fourth thumbnail widens Parent by 210.
			int tmp_CrossNum = (int)(width / (xCellSize + spacingX));

			int currentChildNum = mParent.childCount + increment;

			if (tmp_CrossNum < currentChildNum)
			{
				var tmp_SizeDelta = mParent.sizeDelta;
				tmp_SizeDelta.x += xCellSize + spacingX;
				mParent.sizeDelta = tmp_SizeDelta;
			}
		}

		public void OnCaptureClick ()
		{
			mUIRootManager.SaveSigPictureDB (
				(DB_SigPictrureBean bean) =>
				{
					// The capture uses a fixed 1920x1080 rect and the saved record's shot_path_3d;
					// the record id then names the thumbnail and keys its click.
					CreateCapture (ToolUtils.CaptureCamera (Camera.main,
						new Rect (0, 0, 1920, 1080), bean.shot_path_3d), bean.id);
				});
		}

		public void GetCapturePicTextureSize (out int x, out int y)
		{
			x = xCellSize;
			y = yCellSize;
		}

		public void OnRecycle ()
		{
			// Destroy takes effect at the end of the frame, so childCount still includes these
			// children until then.
			foreach (Transform child in mParent)
			{
				GameObject.Destroy (child.gameObject);
			}
		}

		private void OnLeftClick ()
		{
		}

		private void OnRightClick ()
		{
		}
	}
}
