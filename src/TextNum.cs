/*
 * Counts the characters typed into each storyboard row and stores the totals in PublicAttribute.
 * Pressing X recomputes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextNum : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 统计
    /// </summary>
    public void Statistics()
    {
        // Totals are reset first, so each call recounts from zero. Every direct child needs
        // MirrorNumber/Content, Dialogue and Time input fields. For example, Content "abc" and
        // Time "12" add 3 and 2.
        PublicAttribute.Content = 0;
        PublicAttribute.Dialogue = 0;
        PublicAttribute.Time = 0;
        foreach (Transform item in transform)
        {
            PublicAttribute.Content += item.transform.Find("MirrorNumber/Content").GetComponent<InputField>().text.Length;
            PublicAttribute.Dialogue += item.transform.Find("MirrorNumber/Dialogue").GetComponent<InputField>().text.Length;
            PublicAttribute.Time += item.transform.Find("MirrorNumber/Time").GetComponent<InputField>().text.Length;

        }

    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {

            Statistics();
        }
    }
}
