/*
 * Drives the forgotten-password form: an account field, a verification-code field with its send
 * button, and two password fields, with the checks and requests handed to the LoginUIPanel on the
 * parent object. Awake caches the controls and wires the three buttons. OnEnable clears fields and
 * resets the code button each time the panel opens. Start adds Enter and Tab focus movement from
 * account to code to password. Requesting a code starts two UniRx streams that count the button
 * down and then restore it, and ResetGetMsgCode disposes them.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
    /// <summary>
    /// 忘记密码面板
    /// </summary>
    public class ForgetPasswordPanel : MonoBehaviour
    {
        private LoginUIPanel mLoginUIPanel;
        private InputField input_Account;
        private InputField input_Password;
        private InputField input_MsgCode;
        private InputField input_PasswordTwo;
        private Text ResponsibilityText;
        private Button btn_Close;
        private Button btn_MsgCode;
        private Button btn_Sure;
        private Text txt_CountDownTimer;

        /// <summary>
        /// Countdown subscriptions from the latest code request, kept so ResetGetMsgCode can stop
        /// them when the panel opens again.
        /// </summary>
        private IDisposable intervalStream;
        private IDisposable timeStream;

        private void Awake()
        {
            mLoginUIPanel = transform.parent.GetComponent<LoginUIPanel>();
            input_Account = transform.Find("InputField_Account").GetComponent<InputField>();
            input_MsgCode = transform.Find("InputField_VerificationCode").GetComponent<InputField>();
            input_Password = transform.Find("InputField_Password").GetComponent<InputField>();
            input_PasswordTwo = transform.Find("InputField_PasswordTwo").GetComponent<InputField>();
            ResponsibilityText = transform.Find("Tips").GetComponent<Text>();
            btn_Sure = transform.Find("Btn_Sure").GetComponent<Button>();
            btn_Close = transform.Find("Btn_Close").GetComponent<Button>();
            btn_MsgCode = input_MsgCode.transform.Find("Btn_GetVerficationCode").GetComponent<Button>();
            txt_CountDownTimer = btn_MsgCode.transform.Find("Text").GetComponent<Text>();
            btn_Close.onClick.AddListener(() =>
            {
                mLoginUIPanel.ShowUIPanel(LoginUIPanelType.LoginPanel);
            });
            btn_MsgCode.onClick.AddListener(OnGetMsgCodeClick);
            btn_Sure.onClick.AddListener(OnResetPwdClick);

        }

        private void OnEnable()
        {
            input_Account.text = string.Empty;
            input_Password.text = string.Empty;
            input_MsgCode.text = string.Empty;
            ResetGetMsgCode();
            // Focus moves to the account field after a 10 ms delay rather than at once;
            // AddTo(this) disposes the timer if the component is destroyed first.
            Observable.Timer(TimeSpan.FromMilliseconds(10)).Subscribe(_ =>
            {
                input_Account.ActivateInputField();
            }).AddTo(this);
        }

        // Use this for initialization
        void Start()
        {
            InitListener();
            OpenStream();
        }

        /// <summary>
        /// 初始化事件监听
        /// </summary>
        void InitListener()
        {
            input_Account.onEndEdit.AddListener((value) =>
            {
                input_MsgCode.ActivateInputField();
            });

            input_MsgCode.onEndEdit.AddListener((value) =>
            {
                input_Password.ActivateInputField();
            });
        }

        /// <summary>
        /// 打开键盘切换监听
        /// </summary>
        private void OpenStream()
        {
            //TAB切换
            Observable.EveryUpdate().Where(_ => Input.GetKeyDown(KeyCode.Tab)).Subscribe(_ =>
            {
                // Only the first two fields pass focus on; Tab in the password field does nothing,
                // and the second password field is not in this chain.
                if (input_Account.isFocused)
                {
                    input_MsgCode.ActivateInputField();
                }
                else if (input_MsgCode.isFocused)
                {
                    input_Password.ActivateInputField();
                }
                else if (input_Password.isFocused)
                {

                }
            }).AddTo(this);
        }


        /// <summary>
        /// 获取验证码
        /// </summary>
        private void OnGetMsgCodeClick()
        {
            // Nothing starts unless the account passes LoginUIPanel's check.
            if (!mLoginUIPanel.CheckGetMsgCode(input_Account.text))
            {
                return;
            }
            int timer = 60;
            // Each second the filter tests timer before the selector decrements it, so the label
            // reads 60, 59 ... 2 over the first 59 ticks. Once timer reaches 1, later ticks are
            // dropped and the label holds until the 60-second timer below replaces it. The button
            // is disabled on the first tick, one second after the click.
            intervalStream = Observable.Interval(TimeSpan.FromSeconds(1)).Where(value => timer > 1).
                SubscribeToText(txt_CountDownTimer, x =>
                {
                    btn_MsgCode.interactable = false;
                    return timer-- + "秒";
                });

            // Fires once at 60 seconds, making the button clickable again and restoring its
            // original label text.
            timeStream = Observable.Timer(TimeSpan.FromSeconds(60)).
                SubscribeToText(txt_CountDownTimer, _ =>
                {
                    btn_MsgCode.interactable = true;
                    return "获取验证码";
                });
            // RES_PWD_TYPE is passed through as given to GetMsgCode.
            mLoginUIPanel.GetMsgCode(input_Account.text, InterfaceConstant.RES_PWD_TYPE);
        }

        /// <summary>
        /// 找回密码
        /// </summary>
        private void OnResetPwdClick()
        {
            // Both password fields and the tips Text go to LoginUIPanel.PasswordTwo. The reset
            // request is sent only if that check and CheckRegister on account, password and code
            // both pass.
            if (!mLoginUIPanel.PasswordTwo(input_Password, input_PasswordTwo, ResponsibilityText))
            {
                return;
            }
            if (!mLoginUIPanel.CheckRegister(input_Account.text,input_Password.text,input_MsgCode.text))
            {
                return;
            }
            mLoginUIPanel.ResetPwd(input_Account.text,input_Password.text,input_MsgCode.text,null);
        }


        /// <summary>
        /// 重置验证码按钮
        /// </summary>
        public void ResetGetMsgCode()
        {
            // The null checks cover the case where no code has been requested yet; the label and
            // interactable state are reset either way.
            if(intervalStream!=null)
            {
                intervalStream.Dispose();
            }
            if(timeStream!=null)
            {
                timeStream.Dispose();
            }
            
            btn_MsgCode.interactable = true;
            txt_CountDownTimer.text = "获取验证码";
        }
    }
}
