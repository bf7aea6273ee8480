/*
 * Confirm button of an export error window: clicking it, or the button itself being disabled,
 * deactivates the parent window if it is still active.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;
/// <summary>
/// 功能：导出分镜时异常窗口的确定按钮，点击设置关闭
/// </summary>
public class ExportTipConfirm : MonoBehaviour
{

	void Start()
	{
		GetComponent<Button>().onClick.AddListener(CloseTips);
	}


	void Update()
	{

	}

	void OnDisable()
	{
		if (transform.parent.gameObject.activeSelf)
		{
			transform.parent.gameObject.SetActive(false);
		}
	}

	private void CloseTips()
	{
		if (transform.parent.gameObject.activeSelf)
		{
			transform.parent.gameObject.SetActive(false);
		}
	}
}
