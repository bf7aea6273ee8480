/*
 * Edits the logged-in user's profile. InitData copies Constant.USER_BEAN.userData into input
 * fields, a sex dropdown and a BirthdayHolder, then records an MD5 of the values shown. When a
 * caller asks CheckData before leaving, the current values are hashed again; if they differ, the
 * warning panel appears and its buttons save, discard or close, then run the stored callback.
 * Saving builds a JSON string in GetUserData and passes it, with any chosen icon bytes and file
 * name, to UserInfoPanel.CommitData. SetUserInfo must come before the listeners are bound, because
 * the Cancel button binds to that instance directly.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class EditorUserInfoPanel : MonoBehaviour
{
    BirthdayHolder birthdayHolder;

    UserInfoPanel mUserInfoPanel;

    InputField input_Name;
    InputField input_Adress;
    InputField input_School;
    InputField input_Info;
    Image img_Icon;
    Dropdown dropdown_Sex;
    Button btn_Sure;
    Button btn_Cancel;
    Button btn_ModifyIcon;

    Button btn_WarnClose;
    Button btn_WarnSure;
    Button btn_WarnCancel;

    string md5Result;

    string fileName;
    byte[] buffer;

    GameObject warningPanelGo;

    System.Action callback;

    bool isInitView;
    bool isInitListener;

    #region Mono
    private void Start () {
        InitViews ();
        InitListener ();
    }
    /// <summary>
    /// Tab moves focus from name to the sex dropdown, and from address to school to intro. Tab
    /// pressed in the dropdown or the intro field does nothing here.
    /// </summary>
    public void Update () {
        if (Input.GetKeyDown (KeyCode.Tab)) {
            if (input_Name.isFocused) {
                dropdown_Sex.Select ();
            } else if (input_Adress.isFocused) {
                input_School.ActivateInputField ();
            } else if (input_School.isFocused) {
                input_Info.ActivateInputField ();
            }
        }
    }
    #endregion
    #region Init 

    /// <summary>
    /// Start, Show and InitData all call this, and isInitView makes only the first call look up
    /// widgets. That first call also hides the warning panel.
    /// </summary>
    void InitViews () {
        if (!isInitView) {

            input_Name = transform.Find ("NameHolder/InputField_Name").GetComponent<InputField> ();
            input_Adress = transform.Find ("LocalHolder/InputField_Local").GetComponent<InputField> ();
            input_School = transform.Find ("SchoolHolder/InputField_School").GetComponent<InputField> ();
            input_Info = transform.Find ("IntroHolder/InputField_Intro").GetComponent<InputField> ();

            dropdown_Sex = transform.Find ("SexHolder/Dropdown").GetComponent<Dropdown> ();

            img_Icon = transform.Find ("IconHolder/Img_Icon").GetComponent<Image> ();

            btn_Sure = transform.Find ("Btn_Sure").GetComponent<Button> ();
            btn_Cancel = transform.Find ("Btn_Cancel").GetComponent<Button> ();
            btn_ModifyIcon = transform.Find ("IconHolder/Btn_Icon").GetComponent<Button> ();

            Transform warnPanelTf = transform.Find ("WarningPanel");
            btn_WarnSure = warnPanelTf.Find ("Btn_Sure").GetComponent<Button> ();
            btn_WarnClose = warnPanelTf.Find ("Btn_Close").GetComponent<Button> ();
            btn_WarnCancel = warnPanelTf.Find ("Btn_Cancel").GetComponent<Button> ();

            warningPanelGo = transform.Find ("WarningPanel").gameObject;
            warningPanelGo.Hide ();
            birthdayHolder = transform.Find ("BirthdayHolder").GetComponent<BirthdayHolder> ();

            isInitView = true;
        }

    }
    /// <summary>
    /// The guard adds each listener only once; adding them twice would save or run the callback
    /// twice per click.
    /// </summary>
    void InitListener () {
        if (!isInitListener) {
            btn_Sure.onClick.AddListener (() => {
                SaveData ();
            });
            // mUserInfoPanel is read when the listener is bound, so the method-group conversion
            // throws if SetUserInfo has not run yet.
            btn_Cancel.onClick.AddListener (mUserInfoPanel.Cancel);
            btn_ModifyIcon.onClick.AddListener (ModityIcon);

            // Discard: the warning is hidden and UserInfoPanel.CancelResult takes over. The stored
            // callback is neither run nor cleared here.
            btn_WarnCancel.onClick.AddListener (() => {
                warningPanelGo.Hide ();
                mUserInfoPanel.CancelResult ();
            });
            // The callback is run once and then set to null, so a later click cannot run it again.
            // The warning panel is not hidden in this handler.
            btn_WarnSure.onClick.AddListener (() => {
                SaveData ();
                if (callback != null) {
                    callback.Invoke ();
                    callback = null;
                }
            });
            // Closing runs the callback without saving, so the pending action goes ahead with the
            // edits left unsent.
            btn_WarnClose.onClick.AddListener (() => {
                warningPanelGo.Hide ();
                if (callback != null) {
                    callback.Invoke ();
                    callback = null;
                }
            });
            isInitListener = true;
        }
    }
    #endregion
    public void SetUserInfo (UserInfoPanel userInfoPanel) {
        mUserInfoPanel = userInfoPanel;
    }
    /// <summary>
    /// Show calls this. The baseline hash is taken after every field, placeholders included, has
    /// been filled, so an untouched form compares equal in Compared.
    /// </summary>
    void InitData () {
        if (Constant.USER_BEAN == null) {
            return;
        }
        InitViews ();
        InitListener ();
        input_Name.text = Constant.USER_BEAN.userData.NickName;
        dropdown_Sex.value = Constant.USER_BEAN.userData.Sex;
        // The birthday is converted even when it is zero; DataInfoView shows a placeholder in that
        // case instead.
        string mTime = TimeStamp.GetTime (Constant.USER_BEAN.userData.Birthday.ToString ()).ToString ("yyyy-MM-dd");
        birthdayHolder.SetBirthday (mTime);
        if (!string.IsNullOrEmpty (Constant.USER_BEAN.userData.Province)) {
            input_Adress.text = Constant.USER_BEAN.userData.Province;

        } else {
            // Empty fields are filled with a placeholder text; GetUserData sends that text as an
            // empty value.
            input_Adress.text = "请输入";
        }
        if (!string.IsNullOrEmpty (Constant.USER_BEAN.userData.School)) {
            input_School.text = Constant.USER_BEAN.userData.School;
        } else {
            input_School.text = "请输入";
        }

        if (!string.IsNullOrEmpty (Constant.USER_BEAN.userData.Info)) {
            input_Info.text = Constant.USER_BEAN.userData.Info;
        } else {
            input_Info.text = "请输入";
        }

        // The icon is only loaded when a URL is present; otherwise img_Icon keeps its previous
        // sprite.
        if (!string.IsNullOrEmpty (Constant.USER_BEAN.userData.Img)) {
            AsyncImageLoader.shareInstance ()
                .loadImageCached (this, Constant.USER_BEAN.userData.Img, img_Icon, null, null);

        }
        md5Result = GetMD5 ();
    }
    /// <summary>
    /// Placeholder text is turned back into an empty string, while name and birthday are sent
    /// exactly as typed. city, district and nikeName always carry fixed strings, and sex is the
    /// dropdown index.
    /// </summary>
    void GetUserData (out string jsonStr) {
        string userName = input_Name.text;
        string adress = input_Adress.text == "请输入" ? string.Empty : input_Adress.text;
        string birthday;
        birthdayHolder.GetBirthday (out birthday);
        string school = input_School.text == "请输入" ? string.Empty : input_School.text;
        string info = input_Info.text == "请输入" ? string.Empty : input_Info.text;
        int sel = dropdown_Sex.value;
        JsonData json = new JsonData ();
        json["nickName"] = userName;
        json["province"] = adress;
        json["city"] = "中国";
        json["district"] = "中国";
        json["nikeName"] = "nikeName";
        json["school"] = school;
        json["info"] = info;
        json["birthday"] = birthday;
        json["sex"] = sel;
        jsonStr = json.ToJson ();
    }

    /// <summary>
    /// The file name is the text after the last backslash, so a path with only forward slashes is
    /// kept whole. The preview is loaded at 500x500. buffer and fileName stay set until SaveData
    /// sends and clears them. The icon is not part of GetMD5, so changing only the icon does not
    /// raise the warning.
    /// </summary>
    void ModityIcon () {
        ToolUtils.OpenImageFile ((filePath) => {
            try {
                fileName = filePath.Substring (filePath.LastIndexOf ("\\") + 1);
                buffer = FileUtils.FileToBytes (filePath);
                Debug.LogFormat ("filePath:{0} fileName:{1}", filePath, fileName);

                img_Icon.sprite = ToolUtils.CreateSprite (FileUtils.LoadImageByIO (filePath,500,500,false));

            } catch (System.Exception ex) {
                Debug.Log ("ex上传头像异常:" + ex);
            }
        });
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show () {
        // The parent is shown as well, because Hide and GetStatus treat the parent and this object
        // as a unit. InitViews runs before warningPanelGo is used, since Show may be called before
        // Start.
        transform.parent.gameObject.Show ();
        gameObject.Show ();
        InitViews ();
        warningPanelGo.Hide ();
        InitData ();
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide () {
        transform.parent.gameObject.Hide ();
        gameObject.Hide ();
    }

    /// <summary>
    /// 是否开启
    /// </summary>
    public bool GetStatus () {
        // Checks only the parent's and this object's own active flags; activeSelf ignores
        // ancestors higher up.
        return transform.parent.gameObject.activeSelf && gameObject.activeSelf;
    }
    /// <summary>
    /// 检测数据改变
    /// </summary>
    public bool CheckData (System.Action callback) {
        // The callback is stored in every case but is only run by the warning buttons. When the
        // data is unchanged this returns true and the caller carries on by itself.
        this.callback = callback;
        bool result = Compared ();
        if (!result) {
            warningPanelGo.Show ();
        }
        return result;
    }

    /// <summary>
    /// 检测数据变化
    /// </summary>
    bool Compared () {
        string tmpMD5Result = GetMD5 ();
        // Two empty hashes count as unchanged. Otherwise plain string equality is used, so a null
        // baseline compared with a real hash reports a change.
        if (string.IsNullOrEmpty (md5Result) && string.IsNullOrEmpty (tmpMD5Result)) {
            return true;
        }
        return tmpMD5Result == md5Result;
    }

    string GetMD5 () {
        string userName = input_Name.text;
        string adress = input_Adress.text;
        string birthday;
        birthdayHolder.GetBirthday (out birthday);
        string school = input_School.text;
        string info = input_Info.text;
        int sex = dropdown_Sex.value;
        // The fields are joined without separators, so name "ab" with address "c" hashes the same
        // as "a" with "bc". Sex is appended as its index number.
        string str = string.Format ("{0}{1}{2}{3}{4}{5}",
            userName, adress, birthday, school, info, sex);
        return StringUtils.EncryptionByMD5 (str);
    }

    /// <summary>
    /// buffer and fileName are cleared after the commit, so the next save sends no icon unless a
    /// new one is picked.
    /// </summary>
    void SaveData () {
        string jsonStr = string.Empty;

        GetUserData (out jsonStr);
        mUserInfoPanel.CommitData (jsonStr, buffer, fileName);
        fileName = string.Empty;
        buffer = null;
    }
}
