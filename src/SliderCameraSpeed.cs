/*
 * Caches the Slider on this GameObject in Start and attaches a value-changed listener with an
 * empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SliderCameraSpeed : MonoBehaviour
{
    private Slider slider_CustomAction;

    private void Start()
    {
        slider_CustomAction = GetComponent<Slider>();
        slider_CustomAction.onValueChanged.AddListener((float value) => {
            
        });
    }
}
