using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Moves focus through inputFields in array order on Tab, wrapping after the last; index must be a
/// valid slot before Start.
/// </summary>
public class InputFieldController : MonoBehaviour
{
    EventSystem eventsystem;
    public InputField[] inputFields;

    //记录当前的索引，方便进行切换
    public int index;

 

    // Use this for initialization
    void Start()
    {
        //获取到当前EventSystem系统
        eventsystem = EventSystem.current;
        //默认选择第一个输入框
        eventsystem.SetSelectedGameObject (inputFields [index].gameObject,new BaseEventData(eventsystem));
    }
    // Update is called once per frame
    void Update()
    {
        //每次按下tab键
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            //索引递增
            index++;
            //当索引的值和数组的长度相等时，进行索引重置，重新从第一个开始
            //防止出现数组越界
            if (index >= inputFields.Length)
            {
                index = 0;
            }

            //tab切换输入框
            eventsystem.SetSelectedGameObject(inputFields[index].gameObject, new BaseEventData(eventsystem));
        }
    }
}
