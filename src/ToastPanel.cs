/*
 * Shows one toast message at a time and hides it three seconds after the latest Show. Awake
 * registers the instance statically and hides the content, and Start keeps the object across scene
 * loads. MakeToast and getInstane reach the instance from anywhere, falling back to a scene
 * search. Because each Show disposes the previous hide timer before starting a new one, repeated
 * toasts each get the full delay.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ToastPanel : MonoBehaviour
{
    private static ToastPanel _instance;
    private GameObject mToastContent;
    private Text txt_PrivateContent;
    private Text txt_PrivateTittle;
    private Text txt_Content
    {
        get
        {
            // Found on first access and then reused.
            if (!txt_PrivateContent)
            {
                txt_PrivateContent = transform.Find("ToastPanel/Text").GetComponent<Text>();
            }
            return txt_PrivateContent;
        }
    }

    private Text txt_Tittle
    {
        get
        {
            if (!txt_PrivateTittle)
            {
                txt_PrivateTittle = transform.Find("ToastPanel/Txt_Tittle").GetComponent<Text>();
            }
            return txt_PrivateTittle;
        }
    }

    IDisposable stream;

    private void Awake()
    {
        _instance = this;
        mToastContent = transform.Find("ToastPanel").gameObject;
        mToastContent.Hide();
    }
    public static ToastPanel getInstane()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<ToastPanel>();
        }
        return _instance;
    }
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    /// <param name="content"></param>
    public void Show(string content)
    {
        mToastContent.Show();
        txt_Content.text = content;
        InitStream();
    }

    public void Hide()
    {
        mToastContent.Hide();
    }

    private void InitStream()
    {
        CloseStream();
        // Delay shifts the per-frame ticks by three seconds, so the first tick arrives three
        // seconds after Show; it hides the toast and disposes the subscription, and AddTo ties the
        // subscription to this component's lifetime.
        stream = Observable.Delay(Observable.EveryUpdate(), TimeSpan.FromSeconds(3))
            .Subscribe(_ =>
            {
                Hide();
                CloseStream();
            })
            .AddTo(this);
    }
    void OnDisable()
    {
        CloseStream();
    }

    private void CloseStream()
    {
        if (stream != null)
            stream.Dispose();
    }
    public static void MakeToast(string content)
    {
       getInstane().Show(content);
    }

}
