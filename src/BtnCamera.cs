/*
 * Colours a camera button's background, its optional child icon and its label on hover and click,
 * and lets other code force the highlighted or default look through EnterCameraMode and
 * ExitCameraMode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BtnCamera : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler {
	// 背景Image以及txt内容
	private Image img;
	/// <summary>
	/// Stays null when there is no child named Image, and setImgColor skips null images.
	/// </summary>
	private Image childImg;
	private Text txtContent;

	/** 是否点击 */
	private bool isClick = false;
	// 背景img颜色
	public Color imgColor;
	public Color imgHighlightColor;
	// 文字颜色
	public Color defaultColor;
	public Color highLightColor;

	// Use this for initialization
	void Start () {
		// 初始化拍照按钮
		img = GetComponent<Image> ();
		isClick = false;

		if (transform.Find ("Image")) {
			childImg = transform.Find ("Image").GetComponent<Image> ();
		}

		txtContent = transform.Find("Text").GetComponent<Text>();
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		setTxtColor (highLightColor);
		setImgColor (childImg, highLightColor);
		setImgColor (img, imgHighlightColor);
		this.isClick = true;
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		// isClick is true only after an enter with no click since, so a clicked button stays
		// highlighted when the pointer leaves: enter sets true, click sets false, and exit then
		// skips the reset until ExitCameraMode or the next enter.
		if (this.isClick) {
			setTxtColor (defaultColor);
			setImgColor (childImg, defaultColor);
			setImgColor (img, imgColor);
		}
	}

	private void setTxtColor(Color color) {
		if (txtContent) {
			txtContent.color = color;
		}
	}

	private void setImgColor(Image image, Color color) {
		if (image) {
			image.color = color;
		}
	}

	// ============================================ 用于切换命令 ===============================
	public void OnPointerClick (PointerEventData eventData)
	{
		this.isClick = false;
		setTxtColor (highLightColor);
		setImgColor (childImg, highLightColor);
		setImgColor (img, imgHighlightColor);
	}

	public void EnterCameraMode() {
		setTxtColor (highLightColor);
		setImgColor (childImg, highLightColor);
		setImgColor (img, imgHighlightColor);
	}

	public void ExitCameraMode() {
		setTxtColor (defaultColor);
		setImgColor (childImg, defaultColor);
		setImgColor (img, imgColor);
	}
}
