/*
 * Caps the frame rate at 60 and draws the current frames-per-second value as an on-screen label.
 * The label text is refreshed five times a second by a coroutine.
 */
using System.Collections;
using UnityEngine;

public class FrameRateManager : MonoBehaviour
{
	private float count;

	[Header("OnGUI for frame rate---")]
	public Color textColor = Color.white;

	public int guiFontSize = 50;

	private string label = string.Empty;

	private GUIStyle style = new GUIStyle();

	private void Awake()
	{
		Application.targetFrameRate = 60;
	}

	private IEnumerator Start()
	{
		while (true)
		{
			// One over a single frame's delta, so a 0.0167 s frame gives 59.88 after N2
			// formatting.
			count = 1f / Time.deltaTime;
			label = $"{count:N2}";
			yield return new WaitForSeconds(0.2f);
		}
	}

	private void OnGUI()
	{
		style.fontSize = guiFontSize;
		style.normal.textColor = textColor;
		GUI.Label(new Rect(300f, 200f, 500f, 300f), label, style);
	}
}
