/*
 * Runs a feedback form with a description, an email and a phone field, up to three attached images
 * and a hint line. Awake looks up the child controls by name. Start wires the buttons and the live
 * description check. Submitting validates the fields, packs them into JSON and passes that, with
 * the collected image bytes, to the controller's store before it clears and hides the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using MVCS;
using LitJson;
using UnityEngine;

public class SuggestPanel : MonoBehaviour
{
    InputField inpDescribe;
	InputField inpMailbox;
	InputField inpPhone;

	Button btnAddImage;
	/// <summary>
	/// There are three preview slots. A slot counts as taken while its sprite is set, which is what
	/// both the free-slot search and the full check test.
	/// </summary>
	Image[] images = new Image[3];
    Button btnSubmit;
    Button btnOfficial;
    /// <summary>
    /// Holds the file bytes and name of each picked image in pick order; they are sent with the
    /// feedback and emptied on clear.
    /// </summary>
    List<ImgData> dataList = new List<ImgData>();
    Text textHint;
    Button CloseButton;


    private void Awake()
    {

        Transform grey = transform.Find("greyPanel");
        this.inpDescribe = grey.transform.Find("inputDescribe").GetComponent<InputField>();
        this.inpMailbox = grey.transform.Find("inputMailbox").GetComponent<InputField>();
        this.inpPhone = grey.transform.Find("inputPhone").GetComponent<InputField>();
        this.CloseButton = transform.Find("Btn_Close").GetComponent<Button>();
        this.btnSubmit = grey.transform.Find("btnSubmit").GetComponent<Button>();
        this.btnOfficial = grey.transform.Find("btnOfficial").GetComponent<Button>();
        this.textHint = grey.transform.Find("hint").GetComponent<Text>();

        Transform images = grey.transform.Find("addImage");
        this.btnAddImage = images.Find("btnAddImage").GetComponent<Button>();
        // Takes the children of addImage in order, stops at the array length and hides each slot
        // until an image fills it.
        for (int i = 0; i < images.childCount; i++)
        {
            if (i >= this.images.Length)
            {
                break;
            }
            this.images[i] = (images.GetChild(i).GetComponent<Image>());
            this.images[i].gameObject.Hide();
        }
    }
    void Start ()
    {
        Init();
        SetHint();
    }

    private void Init()
    {
        btnAddImage.onClick.AddListener(delegate ()
        {
            ToolUtils.OpenImageFile(filePath =>
            {
                ImgData data = new ImgData();
                try
                {
                    Debug.Log(filePath);

                    // Keeps the text after the last backslash, so C:\pics\a.png gives a.png. A
                    // path with no backslash is kept whole, because LastIndexOf gives -1 and -1 +
                    // 1 is 0.
                    data.fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);

                    Debug.Log(data.fileName);

                    data.buffer = FileUtils.FileToBytes(filePath);
                    int idx = getEmptyImageIndex();

                    if (idx != -1)
                    {
                        // The loaded picture becomes the sprite of the first slot that has none,
                        // which also marks that slot as taken.
                        this.images[idx].sprite = ToolUtils.CreateSprite(FileUtils.LoadImageByIO(filePath, 500, 500, false));
                        this.images[idx].gameObject.Show();
                    }
                    dataList.Add(data);
                    // Once all three slots hold sprites the add button is hidden, and only
                    // clearImgs shows it again.
                    if (isMaxCount())
                    {
                        this.btnAddImage.gameObject.Hide();
                    }

                }
                catch (Exception ex)
                {
                    // A failure while reading or loading the file is only logged. An exception
                    // before dataList.Add leaves the list unchanged.
                    Debug.Log("打开头像异常:" + ex);

                }
            });
        });
        btnSubmit.onClick.AddListener(commitData);
        
        btnOfficial.onClick.AddListener(delegate()
        {
            WWW www = new WWW("http://www.product-site.example/");
            Application.OpenURL(www.url);
            this.HideThisPanel();
        });
        CloseButton.onClick.AddListener(HideThisPanel);
        // Checks the description while typing: empty text shows the default prompt, more than 500
        // characters shows the length warning, and anything else hides the hint. The field stays
        // interactable in all three cases.
        this.inpDescribe.onValueChanged.AddListener(delegate(string value)
        {
            if (value.Length <= 0)
            {
                this.inpDescribe.interactable = true;
                SetHint();
            }
            else if (value.Length > 500)
            {
                this.inpDescribe.interactable = true;
                SetHint("字数大于500！");
            }
            else
            {
                this.inpDescribe.interactable = true;
                this.textHint.gameObject.SetActive(false);
            }
        });
    }

    void SetHint(string hint = null)
    {
        this.textHint.gameObject.SetActive(true);
        if (hint == null)
        {
            this.textHint.text = "请输入描述";
        }
        else
        {
            this.textHint.text = hint;
        }
    }
    
    /// <summary>
    /// Returns false when exactly one of email and phone is filled, and true when both or neither
    /// are.
    /// </summary>
    public bool isBool()
    {
        bool look;
        if (string.IsNullOrEmpty(inpMailbox.text) && !string.IsNullOrEmpty(inpPhone.text) || !string.IsNullOrEmpty(inpMailbox.text) && string.IsNullOrEmpty(inpPhone.text))
            look = false;
        else
            look = true;
        return look;
    }

    /// <summary>
    /// Passes when at least one of email and phone has any text; the contents themselves are not
    /// examined.
    /// </summary>
    private bool CheckPhoneOrMailFormat()
	{
		bool bIsChkEmail = false;
		bool bIsChkMob = false;
		if(!string.IsNullOrEmpty(inpMailbox.text))
		{
			bIsChkEmail = true;
		}

		if(!string.IsNullOrEmpty(inpPhone.text))
		{
			bIsChkMob = true;
		}
		return bIsChkEmail || bIsChkMob;
	}

	private void commitData()
	{
		// An empty description, or both contact fields empty, opens the shared hint window with
		// three callbacks that just return, and the submit stops.
		if(string.IsNullOrEmpty(inpDescribe.text)||!CheckPhoneOrMailFormat())
		{
			MVCS.Singleton<ControllerManager>.Instance.view.hintCanvas.HintWindo(true, () => 
			{
				return;
			}, () => 
			{
				return;
			}, () => 
			{
				return;
			}, "描述信息,手机号或邮箱其一不能为空");
			return;
		}

		// The 500-character limit is checked again here because the typing check only shows a hint
		// and does not block input.
		if(inpDescribe.text.Length > 500)
		{
			SetHint("字数大于500！");
			return;
		}

		string email = inpMailbox.text;
		
		// Empty contact fields are sent as a dash, so both keys always carry a non-empty value.
		if(string.IsNullOrEmpty(email))
		{
			email = "-";
		}
		
		string phone = inpPhone.text ;
		if(string.IsNullOrEmpty(phone))
		{
			phone = "-";
		}

		JsonData data = new JsonData();
		data["email"] = email;
		data["phone"] = phone;
		data["content"] = inpDescribe.text;

		string json = data.ToJson();

		// The JSON carries email, phone and content, while the image bytes travel separately in
		// dataList.
		MVCS.Singleton<ControllerManager>.Instance.stores.FeedbackAdd(json, dataList);
		
		// FeedbackAdd receives the same list object that clearData then empties, so anything
		// holding that reference sees it cleared.
		clearData();
        HideThisPanel();
    }

	private bool isMaxCount()
	{
		for(int i = 0; i < this.images.Length; i++)
		{
			if(!this.images[i].sprite)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the index of the first slot without a sprite, or -1 when every slot is filled.
	/// </summary>
	private int getEmptyImageIndex()
	{
		int idx = -1;
		for(int i = 0; i < this.images.Length; i++)
		{
			if(!this.images[i].sprite)
			{
				idx = i;
				break;
			}
		}
		return idx;
	}

	private void clearData()
	{
		clearImgs();
		dataList.Clear();

		inpDescribe.text = string.Empty;
		inpMailbox.text = string.Empty;
		inpPhone.text = string.Empty;
	}

	private void clearImgs()
	{
		for(int i = 0; i < this.images.Length; i++)
		{
			this.images[i].sprite = null;
			this.images[i].gameObject.Hide();
		}
		this.btnAddImage.gameObject.Show();
	}

    /// <summary>
    /// Hides the panel and turns the mask off both through the common controller and in
    /// PublicAttribute.
    /// </summary>
    public void HideThisPanel()
    {
        this.gameObject.SetActive(false);
        Singleton<ControllerManager>.Instance.controllerCommon.SetMask(false);
        PublicAttribute.SetMask = false;
    }
}
