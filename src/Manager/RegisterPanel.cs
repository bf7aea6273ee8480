/*
 * Runs the registration sub-panel: Awake wires its fields and buttons, OnEnable clears the form
 * and any running countdown, and Tab moves focus between fields. A code request must first pass
 * LoginUIPanel's account check and then Limit. Limit refuses numbers already marked as registered
 * in PlayerPrefs and caps requests per day of the month, using the line count of num.txt and the
 * PlayerPrefs keys "FileTime" and "i". Only after both checks does a 60-second countdown start and
 * the request go out. Registering checks the password pair, then LoginUIPanel.CheckRegister,
 * before the form is forwarded.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Manager
{
	public class RegisterPanel : MonoBehaviour
	{
		/// <summary>
		/// Taken from the parent in Awake, so this object must sit directly under the LoginUIPanel
		/// object.
		/// </summary>
		private LoginUIPanel mLoginUIPanel;

		private InputField input_Account;
		private InputField input_Password;
		private InputField input_MsgCode;
		private InputField input_PasswordTwo;
		private Button btn_Register;
		private Button btn_Close;
		private Button btn_GetMsgCode;
		private StreamWriter writer;
        private StreamReader reader;
		#region 注册协议
		private Toggle toggle_Responsibility;
		private Button Img_Register;
		/// <summary>
		/// Shared tip text: white for the agreement reminder, red for a password mismatch reported
		/// by LoginUIPanel.PasswordTwo.
		/// </summary>
		private Text ResponsibilityText;
		#endregion

		//倒计时
		private Text txt_CountDownTimer;
		/// <summary>
		/// Countdown subscriptions are kept so that ResetGetMsgCode can dispose them.
		/// </summary>
		private IDisposable intervalStream;
		private IDisposable timeStream;
        /// <summary>
        /// After ReadOutTxt this list holds a single element, the file's line count. Sorting it and
        /// reading its last element therefore both yield that count.
        /// </summary>
        private List<int> Allmytxt = new List<int>();
        /// <summary>
        /// Value written as each new line of the file. The limit depends only on how many lines
        /// there are, not on these values.
        /// </summary>
        private int useNum = 1;
		#region UNITY CALLBACKS

		private void Awake ()
		{
			mLoginUIPanel = transform.parent.GetComponent<LoginUIPanel> ();

			input_Account = transform.Find ("InputField_Account").GetComponent<InputField> ();
            input_MsgCode = transform.Find("InputField_VerificationCode").GetComponent<InputField>();
			input_Password = transform.Find ("InputField_Password").GetComponent<InputField> ();
			input_PasswordTwo = transform.Find ("InputField_PasswordTwo").GetComponent<InputField> ();
            btn_Register = transform.Find ("Btn_Register").GetComponent<Button> ();
			btn_Close = transform.Find ("Btn_Close").GetComponent<Button> ();
			btn_GetMsgCode = input_MsgCode.transform.Find ("Btn_GetVerficationCode").GetComponent<Button> ();
			txt_CountDownTimer = btn_GetMsgCode.transform.Find ("Text").GetComponent<Text> ();
			toggle_Responsibility = transform.Find ("Responsibility/Toggle").GetComponent<Toggle> ();
			//注册按钮和提示语
			Img_Register = transform.Find ("Responsibility/Img_Register").GetComponent<Button> ();
			ResponsibilityText = transform.Find ("Responsibility/Tips").GetComponent<Text> ();

            btn_Register.onClick.AddListener (OnRegisterClick);
			btn_Close.onClick.AddListener (() => {
				mLoginUIPanel.ShowUIPanel (LoginUIPanelType.LoginPanel);
			});
			btn_GetMsgCode.onClick.AddListener (OnGetMsgCodeClick);
			// Img_Register is visible only while the agreement is unticked. Clicking it then shows
			// the white reminder.
			toggle_Responsibility.onValueChanged.AddListener ((bool isOn) => {
				if (isOn) {

					Img_Register.gameObject.SetActive (false);

				}
				if (!isOn) {
					Img_Register.gameObject.SetActive (true);
				}
			});
			Img_Register.onClick.AddListener (() => {
				if (!toggle_Responsibility.isOn) {
					ResponsibilityText.text = "请勾选同意上方用户注册协议";
					ResponsibilityText.color = Color.white;
					ResponsibilityText.gameObject.SetActive (true);
				}
			});
		}

		private void OnEnable ()
		{
			input_Account.text = string.Empty;
			input_Password.text = string.Empty;
			input_MsgCode.text = string.Empty;
			ResetGetMsgCode ();
			// Focus is requested 10 ms later instead of directly in OnEnable. AddTo disposes the
			// timer together with this component's GameObject.
			Observable.Timer (TimeSpan.FromMilliseconds (10))
				.Subscribe (_ => {
					input_Account.ActivateInputField ();
				})
				.AddTo (this);

		}

		private void Start ()
		{
			OpenStream ();
			//注册协议
			if (toggle_Responsibility.isOn) {
				Img_Register.gameObject.SetActive (false);
				ResponsibilityText.gameObject.SetActive (false);
			}
			if (!toggle_Responsibility.isOn) {
				Img_Register.gameObject.SetActive (true);
			}
		}

		#endregion

		private void OpenStream ()
		{
			// Tab moves focus from account to code and from code to password; from the password
			// field it does nothing. AddTo ends this per-frame stream when the object is
			// destroyed.
			Observable.EveryUpdate ().
			Where (_ => Input.GetKeyDown (KeyCode.Tab)).Subscribe (_ => {
				if (input_Account.isFocused) {
					input_MsgCode.ActivateInputField ();
				} else if (input_MsgCode.isFocused) {
					input_Password.ActivateInputField ();
				} else if (input_Password.isFocused) {
					
				}
			}).AddTo (this);
		}

		private void OnRegisterClick ()
		{
			// The password pair is compared first. A mismatch shows the red tip and skips the
			// other checks and the request.
			if (!mLoginUIPanel.PasswordTwo (input_Password, input_PasswordTwo, ResponsibilityText)) {
				return;
			}
			if (!mLoginUIPanel.CheckRegister (input_Account.text, input_Password.text, input_MsgCode.text)) {
				return;
			}
			// No coupon is sent from this panel.
			mLoginUIPanel.Register (input_Account.text, input_Password.text, input_MsgCode.text, null);
		}

		/// <summary>
		/// 获取验证码点击
		/// </summary>
		string set_phonenum;
		string get_phonenum;
		private void OnGetMsgCodeClick ()
		{
			if (!mLoginUIPanel.CheckGetMsgCode (input_Account.text)) {
                UnityEngine.Debug.Log("没有输入");
                return;
			}

            // Stored for Limit, which uses the number itself as a PlayerPrefs key.
            set_phonenum = input_Account.text + "";
			
			// True means the request is refused; Limit has already shown the reason as a toast.
			if (Limit()) {
                UnityEngine.Debug.Log("返回true");
				return;
			}

            UnityEngine.Debug.Log ("开始获取验证码");
            // The Where filter runs before the selector, so the ticks show 60秒 down to 2秒. Once
            // timer reaches 1, further ticks are filtered out, and the 60-second timer restores
            // the label and re-enables the button. The interval itself keeps running until
            // ResetGetMsgCode disposes it.
            int timer = 60;
			intervalStream = Observable.Interval (TimeSpan.FromSeconds (1))
				.Where (value => timer > 1)
				.SubscribeToText (txt_CountDownTimer, value => {
					btn_GetMsgCode.interactable = false;
					return (timer--) + "秒";
				});

			timeStream = Observable.Timer (TimeSpan.FromSeconds (60)).SubscribeToText (txt_CountDownTimer, _ => {
					btn_GetMsgCode.interactable = true;
					return "获取验证码";
				});

			mLoginUIPanel.GetMsgCode (input_Account.text, InterfaceConstant.REG_TYPE);
		}
        /// <summary>
        /// Returns true to block a code request. Each allowed call appends a line and sets "i" to
        /// the new line count. For example, the first request of a day gives 1 line and a toast of
        /// 3 − 1 = 2 left. The third gives 0 left, and the fourth finds i = 3 &gt; 2 and is
        /// refused.
        /// </summary>
        private bool Limit()
        {
            if (PlayerPrefs.HasKey(set_phonenum))
            {
                mLoginUIPanel.ShowToast("号码已经被注册过！");
                return true;
            }

            System.DateTime dt = DateTime.Now;

            System.DateTimeOffset dto = DateTimeOffset.Now;
            string limitTime = dt.Day + "";
            string path = Application.dataPath + "/num.txt";
            FileInfo file = new FileInfo(path);
            // On first run the file is created with its creation time set to now, and both
            // FileTime and the counter are seeded.
            if (!file.Exists)
            {
                file.CreateText().Close();
                file.CreationTimeUtc = dto.UtcDateTime;
                UnityEngine.Debug.Log("第一次创建" + file.CreationTimeUtc);
                // Month/day/year in every culture, so the second part is the day that limitTime holds.
                string filetime = file.CreationTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                char[] separator = { '/' };
                string[] substrings = filetime.Split(separator);
                UnityEngine.Debug.Log(substrings[1]);
                PlayerPrefs.SetInt("FileTime", Convert.ToInt32(substrings[1]));
                PlayerPrefs.SetInt("i", 0);
            }
            try
            {
                UnityEngine.Debug.Log("现在时间" + Convert.ToInt32(limitTime) + "创建时间" + PlayerPrefs.GetInt("FileTime"));
            }
            catch (Exception)
            {

            }

            // Only the day number is compared. For example, a stored 5 against today's 6 empties
            // num.txt and sets the counter back to 0 before the check below.
            if (Convert.ToInt32(limitTime) != Convert.ToInt32(PlayerPrefs.GetInt("FileTime")))
            {
                UnityEngine.Debug.Log("刷新");
                FileStream fs = File.Open(path, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Seek(0, SeekOrigin.Begin);
                fs.SetLength(0);
                fs.Close();
                PlayerPrefs.SetInt("i", 0);
                PlayerPrefs.SetInt("FileTime", Convert.ToInt32(limitTime));
            }
            if (Convert.ToInt32(PlayerPrefs.GetInt("FileTime")) == Convert.ToInt32(limitTime))
            {
                UnityEngine.Debug.Log("执行");

                if (PlayerPrefs.GetInt("i") > 2)
                {
                   UnityEngine.Debug.Log("次数已达上限");
                    mLoginUIPanel.ShowToast("次数已达上限，请明天再来！");
                    return true;
                }
                WriteIntoTxt(useNum, path, file);

                ReadOutTxt(path);

                Allmytxt.Sort();
                PlayerPrefs.SetInt("i", Allmytxt[Allmytxt.Count - 1]);
                useNum++;
                int sg = 3 - Allmytxt[Allmytxt.Count - 1];
                mLoginUIPanel.ShowToast("今天还剩下" + sg + "次注册机会");
                UnityEngine.Debug.Log(PlayerPrefs.GetInt("i"));
                return false;
            }
            return false;
        }
        private void OnDisable ()
		{
		}

		public void ResetGetMsgCode ()
		{
			// Disposing both streams stops a running countdown. The label and button are then
			// restored here because the stopped timer no longer will.
			if (intervalStream != null) {
				intervalStream.Dispose ();
			}
			if (timeStream != null) {
				timeStream.Dispose ();
			}

			btn_GetMsgCode.interactable = true;
			txt_CountDownTimer.text = "获取验证码";
		}
		//写入txt
		public void WriteIntoTxt (int message,String filename,FileInfo file) {
			
			// Appends one line holding message. It then overwrites FileTime with the second
			// '/'-separated part of the file's last access time, as formatted by the current
			// culture.
			if (!file.Exists)
			{
				writer = file.CreateText();
			}
			else
			{
				writer = file.AppendText();
			}

			writer.WriteLine(message );
			writer.Flush();
			writer.Dispose();
			writer.Close();
			
			string lastWriteTime = file.LastAccessTime.ToString();
			char[] separator = { '/' };
			string[] substrings = lastWriteTime.Split(separator);
			UnityEngine.Debug.Log(substrings[1]);
			PlayerPrefs.SetInt("FileTime", Convert.ToInt32(substrings[1]));
		}
		//读取txt
		public void ReadOutTxt (string filename) {
			
			// Counts lines only; their contents are ignored.
			Allmytxt.Clear ();
            reader = new StreamReader(filename, Encoding.UTF8);
            string line;
            int i= 0;
            while ((line = reader.ReadLine()) != null)
            {
                i++;
            }
			Allmytxt.Add(i);
            UnityEngine.Debug.Log(i);
            reader.Dispose();
            reader.Close();
		}
	}
}
