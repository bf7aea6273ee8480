/*
 * Binds four toggles in the options panel to the shared ConfigurationOptions. The toggle
 * references are found in Awake, and the listeners are added in Start once the controller
 * singleton is available. Each listener forwards the new toggle state together with the light or
 * setting it applies to.
 */
using MVCS;
using UnityEngine;
using UnityEngine.UI;

public class OptionsPanel : MonoBehaviour
{
	private Toggle syncToggle;

	private Toggle shadowToggle;

	private Toggle lightToggle;

	private Toggle ambientToggle;

	private ControllerManager controller;

	private void Awake()
	{
		// Requires a child "Options" with children named exactly syncToggle, shadowToggle,
		// lightToggle and ambientToggle.
		Transform options = base.transform.Find("Options");
		syncToggle = options.Find("syncToggle").GetComponent<Toggle>();
		shadowToggle = options.Find("shadowToggle").GetComponent<Toggle>();
		lightToggle = options.Find("lightToggle").GetComponent<Toggle>();
		ambientToggle = options.Find("ambientToggle").GetComponent<Toggle>();
	}

	private void Start()
	{
		controller = Singleton<ControllerManager>.Instance;
		// Listeners fire only on later changes, so each toggle's initial state is not pushed into
		// the settings here.
		InitToggle();
	}

	private void Update()
	{
	}

	private void InitToggle()
	{
		syncToggle.onValueChanged.AddListener(delegate(bool isOn)
		{
			Debug.Log("垂直同步！");
			controller.configuration.DontSync(isOn);
		});
		shadowToggle.onValueChanged.AddListener(delegate(bool isOn)
		{
			// The light is read from the view at the moment of the click, so whichever FillLight
			// is current at that time is used.
			controller.configuration.SetShadowType(controller.view.skyBox.FillLight, isOn);
		});
		lightToggle.onValueChanged.AddListener(delegate(bool isOn)
		{
			// Also passes lights.currentLight at click time, and SetLight ignores a null light.
			controller.configuration.SetLight(controller.lights.currentLight, isOn);
		});
		ambientToggle.onValueChanged.AddListener(delegate(bool isOn)
		{
			controller.configuration.SetAmbient(isOn);
		});
	}
}
