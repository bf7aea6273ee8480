/*
 * Posts the login panel's account requests through ServerRequest and answers whichever
 * LoginUIPanel is found in the scene when the reply arrives. Login passes the reply to
 * LoginCommon.ApplyLogin and hides the panel on success. GetMsgCode speaks up only on failure.
 * Register, ResetPwd and failed logins go through Report, which maps the status to a success or
 * failure call.
 */
using LitJson;
using UnityEngine;

namespace Manager
{
    /// <summary>
    /// Account calls of the legacy login panel (LoginUIPanel): log in, verification code, register,
    /// reset password. Replies are reported back to the LoginUIPanel in the scene.
    /// </summary>
    public class LoginManager : MonoSingleton<LoginManager>
    {
        public void Login(string account, string password)
        {
            ServerRequest.Post(InterfaceConstant.GetLog(), ServerRequest.Json("account", account, "password", password), raw =>
            {
                if (LoginCommon.ApplyLogin(raw, account))
                {
                    // FindObjectOfType skips inactive objects, so the panel is found only while it
                    // is shown; without one nothing is hidden.
                    LoginUIPanel panel = FindObjectOfType<LoginUIPanel>();
                    if (panel)
                    {
                        panel.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Report(raw, null);
                }
            }, null, this);
        }

        public void GetMsgCode(string account, int type)
        {
            ServerRequest.Post(InterfaceConstant.GetMsgCode(), ServerRequest.Json("phone", account, "type", type), raw =>
            {
                JsonData data = ServerRequest.Decode(raw);
                // A reply that can't be decoded counts as status 0, a failure.
                int status = data == null ? 0 : ToolsCommon.GetJsonInt(data, "status");
                LoginUIPanel panel = FindObjectOfType<LoginUIPanel>();
                if (status != 1 && panel)
                {
                    // The fixed fallback text is used only when decoding failed; otherwise the
                    // server's info text is shown.
                    panel.GetMsgCodeFail(data == null ? "验证码发送失败" : ToolsCommon.GetJsonString(data, "info"), status);
                }
            }, null, this);
        }

        public void Register(string phone, string pwd, string code, string coupon)
        {
            ServerRequest.Post(InterfaceConstant.GetRegister(), ServerRequest.Json("phone", phone, "password", pwd, "code", code, "coupon", coupon), raw =>
            {
                Report(raw, panel => panel.RegisterSuccess(phone, pwd));
            }, null, this);
        }

        public void ResetPwd(string phone, string pwd, string code, string coupon)
        {
            ServerRequest.Post(InterfaceConstant.GetResetPwd(), ServerRequest.Json("phone", phone, "password", pwd, "code", code, "coupon", coupon), raw =>
            {
                Report(raw, panel => panel.ResetPwdSuccess(phone, pwd));
            }, null, this);
        }

        /// <summary>
        /// Status 1 runs onSuccess on the panel; any other status goes to RequestFail.
        /// </summary>
        private void Report(string raw, System.Action<LoginUIPanel> onSuccess)
        {
            JsonData data = ServerRequest.Decode(raw);
            int status = data == null ? 0 : ToolsCommon.GetJsonInt(data, "status");
            LoginUIPanel panel = FindObjectOfType<LoginUIPanel>();
            // With no active panel the reply is dropped, a success included.
            if (!panel)
            {
                return;
            }
            // With a null onSuccess, as Login passes after ApplyLogin refused the reply, even
            // status 1 ends in RequestFail(1).
            if (status == 1 && onSuccess != null)
            {
                onSuccess(panel);
            }
            else
            {
                panel.RequestFail(status);
            }
        }
    }
}
