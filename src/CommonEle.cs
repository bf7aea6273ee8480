/*
 * Copies the input field's text into the label every frame and exposes the most recently awakened
 * instance through a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonEle : MonoBehaviour
{
    //输入 输出
    public Text m_text;
    public InputField m_input;

    //容器用来存放方块
    public RectTransform m_ItemInitPartent;

    public static CommonEle m_instance;

    void Awake()
    {
        m_instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        m_text.text = m_input.text;
    }

}
