using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Mirrors its Slider's value into a label.
/// </summary>
public class SliderControl : MonoBehaviour
{

    public Text valueTxt;

    // Use this for initialization
    void Start()
    {
        // Shows the starting value, since the listener only fires on later changes.
        valueTxt.text = this.GetComponent<Slider>().value.ToString();
        this.GetComponent<Slider>().onValueChanged.AddListener(ValueChange);

    }

    void ValueChange(float value)
    {
        valueTxt.text = value.ToString();
    }


    // Update is called once per frame
    void Update()
    {

    }
}
