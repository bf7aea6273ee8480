/*
 * Holds the runtime graphics switches: vertical sync, a light's shadow mode, a light object
 * together with the scene's ambient colour, and the main camera's ambient occlusion effect. The
 * constructor looks up the ambient occlusion component once, and the other methods write straight
 * to Unity's global settings or to the objects they are given.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;

public class ConfigurationOptions
{
	private AmbientOcclusion ambient;

	public ConfigurationOptions()
	{
		// Needs a scene object named "MainCamera" at construction time, because the lookup is
		// chained without a null check.
		ambient = GameObject.Find("MainCamera").GetComponent<AmbientOcclusion>();
	}

	public void DontSync(int value)
	{
		QualitySettings.vSyncCount = value;
	}

	public void DontSync(bool isSync)
	{
		// true maps to one vertical blank per frame and false turns vertical sync off.
		if (isSync)
		{
			QualitySettings.vSyncCount = 1;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
	}

	public void SetShadowType(Light light, LightShadows shadows)
	{
		light.shadows = shadows;
	}

	public void SetShadowType(Light light, bool isShadow)
	{
		if (!light)
		{
			return;
		}
		if (isShadow)
		{
			light.shadows = LightShadows.Soft;
		}
		else
		{
			light.shadows = LightShadows.None;
		}
	}

	public void SetLight(GameObject light, bool isLight)
	{
		if (!(null == light))
		{
			Debug.Log("Color 值：" + RenderSettings.ambientLight);
			// Turning the light on also dims the ambient colour to mid grey, and turning it off
			// raises ambient to full white.
			if (isLight)
			{
				light.SetActive(value: true);
				RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}
			else
			{
				light.SetActive(value: false);
				RenderSettings.ambientLight = new Color(1f, 1f, 1f, 0f);
			}
		}
	}

	public void SetAmbient(bool isAmbient)
	{
		// Does nothing when the camera had no AmbientOcclusion component.
		if (ambient)
		{
			ambient.enabled = isAmbient;
		}
	}
}
