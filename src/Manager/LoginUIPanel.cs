/*
 * Drives the login screen. Awake looks up its child controls by path, restores the saved login
 * data, and logs in at once when auto-login was saved on. It then records which of three child
 * objects (login background, register, forgot-password) is current. ShowUIPanel switches between
 * these sub-panels and keeps one of them current. Requests go out through the LoginManager
 * singleton, and the public check and result methods report to the user through the ToastPanel
 * found on ToastCanvas.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
	public class LoginUIPanel : UIPanel
	{
		
		private InputField input_Phone;
		private InputField input_Password;
		private Button btn_Login;
		private Button btn_Register;
		private Button btn_ForgetPassword;
		private Toggle toggle_AutoLogin;
		private Toggle toggle_RemberPasword;
		private GameObject registerPanelGo;
		private GameObject passwordPanelGo;
		private GameObject loginPanelGo;
        [HideInInspector]
        public static int i=1;

		/// <summary>
		/// Maps each sub-panel type to its GameObject. It is filled in Awake, so ShowUIPanel
		/// ignores any type that was not added there.
		/// </summary>
		private Dictionary<LoginUIPanelType, GameObject> mPanelDict = new Dictionary<LoginUIPanelType, GameObject>();

		/// <summary>
		/// The sub-panel that ShowUIPanel treats as visible. It starts as the login background, so
		/// the first switch away hides that one.
		/// </summary>
		private GameObject mCurrentUIPanel;
		/// <summary>
		/// Looked up by the global name ToastCanvas. If no such object exists at Awake,
		/// GetComponent is called on null and throws.
		/// </summary>
		private ToastPanel toastPanel;

		#region UNITY CALLBACKS

		private void Awake () {
			loginPanelGo = transform.Find ("WhiteBG").gameObject;//background
			input_Phone = transform.Find ("WhiteBG/Background/InputField_UserName").GetComponent<InputField> ();
			input_Password = transform.Find ("WhiteBG/Background/InputField_Password").GetComponent<InputField> ();
			btn_Login = transform.Find ("WhiteBG/Background/Btn_Login").GetComponent<Button> ();
			btn_Register = transform.Find ("WhiteBG/Background/Btn_Register").GetComponent<Button> ();
			btn_ForgetPassword = transform.Find ("WhiteBG/Background/Btn_ForgetPassword").GetComponent<Button> ();
			toggle_AutoLogin = transform.Find ("WhiteBG/Background/Toggle_AutoLogin").GetComponent<Toggle> ();
			toggle_RemberPasword = transform.Find ("WhiteBG/Background/Toggle_RemberPassword").GetComponent<Toggle> ();
			registerPanelGo = transform.Find ("RegisterPanel").gameObject;
			passwordPanelGo = transform.Find ("ForgetPasswordPanel").gameObject;
            toastPanel = GameObject.Find("ToastCanvas").GetComponent<ToastPanel>();
            

            // Auto-login goes through the same empty-field checks as a click. For example, saved
            // data with auto-login on but remember-password off leaves both fields empty, so
            // OnLoginClick stops at the empty account and sends no request.
            SetLoginData (SaveManager.LoadLoginData ());
			if (toggle_AutoLogin.isOn) {
				OnLoginClick ();
			}
            
            mPanelDict.Add (LoginUIPanelType.LoginPanel, loginPanelGo);
			mPanelDict.Add (LoginUIPanelType.RegisterPanel, registerPanelGo);
			mPanelDict.Add (LoginUIPanelType.ForgetPasswordPanel, passwordPanelGo);
			mCurrentUIPanel = loginPanelGo;
		}

        private void OnEnable ()
        {
            // Needs a Canvas on this same object. Order 10 draws it above canvases with a lower
            // sorting order.
            GetComponent<Canvas>().sortingOrder = 10;
        }

        #endregion

        protected override void InitListener ()
        {
            input_Phone.ActivateInputField();
            btn_Login.onClick.AddListener(OnLoginClick);
            btn_Register.onClick.AddListener(OnRegisterClick);
            btn_ForgetPassword.onClick.AddListener(OnForgetPasswordClick);
        }

        protected override void InitViews ()
        {

        }

        private void Update ()
        {
            // Return acts as the login button and passes through the same validation.
            if (Input.GetKeyDown (KeyCode.Return)) {
				OnLoginClick ();
			}
		}

		#region DelegateMethod

		private void OnLoginClick ()
		{
			string account = input_Phone.text;
			string password = input_Password.text;
			if (string.IsNullOrEmpty (account)) {
				UnityEngine.Debug.Log ("账号不能为空");
				return;
			} else if (string.IsNullOrEmpty (password)) {
				UnityEngine.Debug.Log ("密码不能为空");
				return;
			}
			// The entered values and toggle states are saved right after this call. Nothing here
			// waits for the login result before saving.
			MonoSingleton<LoginManager>.Instance.Login (account, password);
			
			SaveManager.SaveLoginData (toggle_AutoLogin.isOn, toggle_RemberPasword.isOn, account, password);
		}

		private void OnRegisterClick ()
		{
            ShowUIPanel (LoginUIPanelType.RegisterPanel);
		}

		private void OnForgetPasswordClick ()
		{
			ShowUIPanel (LoginUIPanelType.ForgetPasswordPanel);
		}

		#endregion


		public void SetLoginData (LoginData data)
		{
			toggle_AutoLogin.isOn = data.isAutoLogin;
			toggle_RemberPasword.isOn = data.isRemberPassword;
			// Account and password are filled only when remember-password was saved; otherwise the
			// fields keep their scene values.
			if (data.isRemberPassword) {
				input_Phone.text = data.account;
				input_Password.text = data.password;
			}
		}

		public void ShowUIPanel (LoginUIPanelType panelType)
		{
			if (mPanelDict.ContainsKey (panelType)) {
				GameObject obj = mPanelDict [panelType];
				// Selecting the panel that is already current does nothing. Otherwise the current
				// panel is hidden before the new one becomes current and is shown.
				if (mCurrentUIPanel != obj) {
					mCurrentUIPanel.Hide ();
					mCurrentUIPanel = obj;
					mCurrentUIPanel.Show ();
				}
			}
		}

		public void ShowToast (string content)
		{
			toastPanel.Show (content);
		}

		public bool CheckGetMsgCode (string accountStr)
		{
			// Returns the account check's verdict and shows its message as a toast only on
			// failure.
			CheckResult result = StringUtils.CheckAccount (accountStr);
			if (!result.isSuccess) {
				ShowToast (result.info);
			}
			return result.isSuccess;
		}

		public bool CheckRegister (string account, string password, string code)
		{
			// The checks run in the order account, code, password and stop at the first failure,
			// so the user sees one toast at a time.
			CheckResult result = StringUtils.CheckAccount (account);
			if (!result.isSuccess) {
				ShowToast (result.info);
				return false;
			}
			if (string.IsNullOrEmpty (code)) {
                
				ShowToast ("验证码不能为空");
				return false;
			}
			result = StringUtils.CheckPassword (password);
			if (!result.isSuccess) {
				ShowToast (result.info);
				return false;
			}
			return true;
		}

		public bool PasswordTwo (InputField input_Password,
				InputField input_PasswordTwo, Text ResponsibilityText)
		{
			// Compares the two texts exactly, so two empty fields count as matching. The mismatch
			// message reuses the caller's tip Text, shown in red.
			if (input_Password.text != input_PasswordTwo.text) {
				ResponsibilityText.text = "输入的两次密码不一致,请确认后再输入";
				ResponsibilityText.color = Color.red;
				ResponsibilityText.gameObject.SetActive (true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// These forwarders pass values straight to the LoginManager singleton with no validation
		/// of their own.
		/// </summary>
		public void GetMsgCode (string account, int type)
		{
			
			MonoSingleton<LoginManager>.Instance.GetMsgCode (account, type);
		}

		public void Register (string phone, string pwd, string code, string coupon)
		{
			MonoSingleton<LoginManager>.Instance.Register (phone, pwd, code, coupon);
		}

		public void ResetPwd (string phone, string pwd, string code, string coupon)
		{
			MonoSingleton<LoginManager>.Instance.ResetPwd (phone, pwd, code, coupon);
		}

		public void RegisterSuccess (string phone, string pwd)
		{
			ShowToast ("注册成功");
			// Marked only now, so RegisterPanel refuses codes for a number once it is registered.
			PlayerPrefs.SetString (phone, phone);
			ShowUIPanel (LoginUIPanelType.LoginPanel);
			input_Phone.text = phone;
			input_Password.text = pwd;
		}

		public void ResetPwdSuccess (string phone, string pwd)
		{
			ShowToast ("重置密码成功");
			ShowUIPanel (LoginUIPanelType.LoginPanel);
			input_Phone.text = phone;
			input_Password.text = pwd;
		}

		public void RequestFail (int errorCode)
		{
			// Only codes 405 and 407 produce a toast, both with the same text; any other code is
			// ignored here.
			switch (errorCode) {
			case 407:
				ShowToast ("验证码错误");
				break;
			case 405:
				ShowToast ("验证码错误");
				break;
			}
		}

		public void GetMsgCodeFail (string desc, int code)
		{
			UnityEngine.Debug.Log ("错误信息");
			// The description passed in is shown as it is.
			ShowToast (desc);
		}
	}
}
