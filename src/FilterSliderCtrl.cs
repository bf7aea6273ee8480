/*
 * Keeps the child TextShow label in step with the slider: Int mode shows the value times ten, so
 * 0.5 reads 5, and Float mode uses the F format, such as 0.50. Any other MathType leaves the label
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class FilterSliderCtrl : MonoBehaviour
{
    private Text mtext;
    public MathType mathType;
    // Use this for initialization
    void Start()
    {
        mtext = transform.Find("TextShow").GetComponent<Text>();
        mtext.text = GetValueString();

        GetComponent<Slider>().onValueChanged.AddListener(OnValueChange);
    }

    private string GetValueString()
    {
        string temp = string.Empty;
        switch (mathType)
        {
            case MathType.Int:
                temp = string.Format("{0}", GetComponent<Slider>().value * 10);
                break;
            case MathType.Float:
                temp = string.Format("{0:F}", GetComponent<Slider>().value);
                break;
        }
        return temp;
    }

    private void OnValueChange(float value)
    {
        mtext.text = GetValueString();
    }

    void Update()
    {

    }
}
