/*
 * Shows the Slider's value, truncated to an int, in a Text on its handle, and deactivates its own
 * GameObject at the end of Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Manager;

namespace Manager
{
public class SliderTextEvent : MonoBehaviour {

    private Slider slider_Progress;
    private Text txt_Value;


    // Use this for initialization
    void Start()
    {
        txt_Value = transform.Find("Handle Slide Area/Handle/Text").GetComponent<Text>();

        slider_Progress = GetComponent<Slider>();
        slider_Progress.onValueChanged.AddListener((float value) =>
        {
            // The cast truncates, so a value of 4.9 shows as "4".
            txt_Value.text = ((int)slider_Progress.value).ToString();
        });
        gameObject.SetActive(false);
    }
	
}

}
