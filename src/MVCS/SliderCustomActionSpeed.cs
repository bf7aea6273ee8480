/*
 * Passes each value change of the Slider on this GameObject to the camera controller as its custom
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace MVCS
{
public class SliderCustomActionSpeed : MonoBehaviour {

    private Slider slider_CustomAction;

	void Start () {
        slider_CustomAction = GetComponent<Slider>();

        slider_CustomAction.onValueChanged.AddListener((float value) => {
            Singleton<AllCameraControl>.Instance.SetCameraCustomSpeed(value);
        });
    }
	
}
}
