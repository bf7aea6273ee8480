/*
 * Moves keyboard focus from the login username field to the password field when Tab is pressed
 * while the username field is focused. Start finds both fields by fixed paths under this object.
 * The per-frame check is tied to this component's lifetime through AddTo.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
namespace Manager
{
    public class InputNavigator : MonoBehaviour
    {

        /// <summary>
        /// 登录界面输入框 账号输入框
        /// </summary>
        private InputField input_Username;
        /// <summary>
        /// 密码输入框
        /// </summary>
        private InputField input_Password;
        // Use this for initialization
        void Start()
        {
            input_Username = transform.Find("WhiteBG/Background/InputField_UserName").GetComponent<InputField>();
            input_Password = transform.Find("WhiteBG/Background/InputField_Password").GetComponent<InputField>();
            Tab();
        }

        /// <summary>
        /// 系统默认的tab键跳转有bug，暂时自定义，在账号输入框按下tab键，光标可以直接跳转到密码输入框；
        /// </summary>
        private void Tab()
        {
            //update（按键监测）
            Observable.EveryUpdate()
                //账号输入框激活
                .Where(_ => input_Username.isFocused)
                //按下Tab键
                .Where(_ => Input.GetKeyDown(KeyCode.Tab))
                //激活输入
                .Subscribe(_ =>
                {
                    input_Password.ActivateInputField();
                })
                .AddTo(this);
        }
    }
}
