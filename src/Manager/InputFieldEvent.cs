/*
 * Commits the text of a rename input field when editing ends. Blank or unchanged input only hides
 * the field, and blank input also restores the label's starting text. Any other input is written
 * to txt_Content and sent to the model as a project or scene name, chosen by the type on the
 * parent SuperTreeViewData. After the update is issued, PublicAttribute.SetMask is set to false
 * through ToolsCommon.DelayedTime with a 0.3 delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MVCS;

namespace Manager
{
    public class InputFieldEvent : MonoBehaviour
    {
        private SuperTreeViewData superTreeViewData;
        public Text txt_Content;

        //输入框输入内容之前的值
        private string firstText;

        void Start()
        {
            superTreeViewData = GetComponentInParent<SuperTreeViewData>();
            InputField inPutField = GetComponent<InputField>();
            // This is captured once at Start, so restoring on blank input always reverts to the
            // label text from that moment, not to a name saved later.
            firstText = txt_Content.GetComponent<Text>().text;
            inPutField.onEndEdit.AddListener(OnEndEditor);
        }

        void OnEndEditor(string content)
        {
            Debug.Log(IsSpace(content));
            if (IsSpace(content))
            {
                Debug.Log("编辑为空");
                txt_Content.text = firstText;
                gameObject.Hide();
                return;
            }
            // The comparison is against the label's current text using ordinal, case-sensitive
            // equality, so "Scene" and "scene" count as a change.
            if (CheckSame(txt_Content.text,content))
            {
                Debug.Log("隐藏");
                gameObject.Hide();
                return;
            }
            // Blank and whitespace-only input has already returned above, so content here is
            // non-empty and execution continues to the model update.
            if (!content.Equals(string.Empty))
            {
                Debug.Log("编辑不为空");
                txt_Content.text = content;
                gameObject.Hide();
            }

            if (content.Equals(string.Empty))
            {
                Debug.Log("编辑为空");
                txt_Content.text = firstText;
                gameObject.Hide();
                return;
            }
            switch (superTreeViewData.type)
            {
                case SuperTreeViewData.DataType.PROJECT:
                    ControllerManager.Instance.mode.UpdateProjectName(Constant.CURRENT_PROJECTID, content);
                    break;
                case SuperTreeViewData.DataType.SCENE:
                    // The scene id is the text after the first underscore in the node's object
                    // name: a node named "Scene_12" splits into ["Scene", "12"] and gives id 12.
                    ControllerManager.Instance.mode.UpdateSceneName(int.Parse(superTreeViewData.gameObject.name.Split('_')[1]), content);
                    break;
                default:
                    break;
            }
            gameObject.Hide();

            //等操作完成之后才解除关闭弹框
            ToolsCommon.DelayedTime(0.3f, () => {
                PublicAttribute.SetMask = false;
            });
        }
        IEnumerator Time(float time,System.Action action)
        {
            yield return new WaitForSeconds(time);
            if (action != null)
            {
                action();
            }
        }
        /// <summary>
        /// 修改名称
        /// </summary>
        /// <param name="name">需要修改的名称</param>
        public static void Rename(string name)
        {
            ControllerManager.Instance.mode.UpdateProjectName(Constant.CURRENT_PROJECTID, name);
        }

        /// <summary>
        /// 比较修改前和修改后的字符串
        /// </summary>
        /// <param name="str1">修改前</param>
        /// <param name="str2">修改后</param>
        /// <returns></returns>
        bool CheckSame(string str1,string str2)
        {

            if (str1.Equals(str2))
            {
               
                return true;
 
            }
            return false;
        }
        /// <summary>
        /// 判断字符串是否为空字符串
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool IsSpace(string name)
        {
            if(name.Trim().Length == 0)
            {
                return true;
            }
            return false;
        }
    }
}
