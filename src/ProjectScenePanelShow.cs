/*
 * Unity component that deactivates its own GameObject whenever the component is disabled; Start
 * and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectScenePanelShow : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
		base.gameObject.SetActive(false);
	}
}
