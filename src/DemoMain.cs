/*
 * Drives an image filter demo UI in which sliders, a toggle and a dropdown supply the values
 * copied into a FilterParameter on every ImageFilter call. Loading a preview image shows it in
 * previewImg and asks the library for colour and line layers, which are kept in fields.
 * ApplyPreview later feeds those layers and the current settings to ConfigPreview and shows the
 * decoded result in previewFilter. A dropdown change recomputes the layers, and previewLoaded
 * gates ApplyPreview until they exist. Click filters a separate file into a save folder, reporting
 * progress through CallBack, which Update turns into the width of a bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.Synlitec;
using System.IO;

using UnityEngine.UI;

public class DemoMain : MonoBehaviour
{
    public InputField previewFileName;
    public Dropdown filterType;
    public Slider colorContrast;
    public Slider colorSaturation;
    public Slider colorBrightness;
    public Toggle colorEnable;
    public Slider lineContrast;
    public Slider lineSaturation;
    public Slider lineBrightness;
    public Slider lineStrength;

    public RawImage previewImg;
    public RawImage previewFilter;

    public InputField fileName;
    public InputField saveName;

    //进度
    public Image percentage;

    /// <summary>
    /// Layers returned by GetPreviewFilter for the current preview file and filter type, reused by
    /// every ApplyPreview call so that only ConfigPreview runs when sliders change.
    /// </summary>
    byte[] colorLayer;
    byte[] lineLayer;

    /// <summary>
    /// False while layers are being rebuilt or when no preview file was found, so ApplyPreview does
    /// nothing.
    /// </summary>
    bool previewLoaded = false;
    /// <summary>
    /// Dropdown index used to skip recomputing layers when the selected type did not change; it is
    /// only updated once a preview texture exists.
    /// </summary>
    int lastType = 0;

    /// <summary>
    /// Fraction reported by the filter callback; a value of 0.25 is logged as 25% and scales the
    /// bar to a quarter of its width.
    /// </summary>
    float progress = 0;

    // Use this for initialization
    void Start()
    {
        Debug.LogError("DemoMain::ImageFilterError");
        ImageFilter.Init("IMAGE_FILTER_LICENSE_KEY");
        // Registering after Init means a dropdown change is only handled once the library has been
        // initialised here.
        filterType.onValueChanged.AddListener(OnTypeChange);
    }

    public void OnTypeChange(int value)
    {
        // Without a loaded preview there is nothing to recompute, so the type change is not
        // recorded either.
        if (previewImg.texture != null)
        {
            if (value != lastType)
            {
                previewLoaded = false;
                FilterParameter pra = new FilterParameter();
                pra.fileName = previewFileName.text;
                pra.colorContrast = colorContrast.value;
                pra.colorBrightness = colorBrightness.value;
                pra.colorSaturation = colorSaturation.value;
                pra.colorEnable = colorEnable.isOn;
                pra.lineBrightness = lineBrightness.value;
                pra.lineContrast = lineContrast.value;
                pra.lineSaturaion = lineSaturation.value;
                pra.lineStrength = lineStrength.value;
                // The dropdown index is cast straight to the enum, so the option order must match
                // the enum order.
                pra.type = (ImageFilterType)filterType.value;

                Debug.LogError("OnTypeChange::ImageFilterError");
                ImageFilterError error = ImageFilter.GetPreviewFilter(pra, out colorLayer, out lineLayer);
                Debug.Log(error);
                previewLoaded = true;
            }
            lastType = value;
        }
    }

    public void LoadPreviewImage()
    {
        previewLoaded = false;
        // A missing file leaves previewLoaded false, disabling ApplyPreview until a valid image
        // loads.
        if (File.Exists(previewFileName.text))
        {
            StartCoroutine(LoadImage(previewFileName.text));
        }
    }

    IEnumerator LoadImage(string fileName)
    {
        // The local path is turned into a file URL so WWW can read it from disk.
        WWW www = new WWW("file:///" + fileName);
        yield return www;
        if (www.isDone)
        {
            Texture2D texture = www.texture;
            //适应大小
            float width = 415 * (float)texture.width / texture.height;
            // Fits the image into a 615 by 415 box. For 800x600, width is about 553, which fits,
            // giving (553, 415). For 1600x600, width is about 1107, so height is about 231, giving
            // (615, 231). For any positive size one branch applies, since a too-wide width implies
            // a height under 415.
            float height = 615 * (float)texture.height / texture.width;
            if (width <= 615)
            {
                previewImg.GetComponent<RectTransform>().sizeDelta = new Vector2((width), 415);
                previewFilter.GetComponent<RectTransform>().sizeDelta = new Vector2((width), 415);
            }
            else if (height <= 415)
            {
                previewImg.GetComponent<RectTransform>().sizeDelta = new Vector2((615), height);
                previewFilter.GetComponent<RectTransform>().sizeDelta = new Vector2((615), height);
            }

            if (this.previewImg.texture != null)
            {
                Texture2D preTexture = (Texture2D)this.previewImg.texture;
                // Destroys the previous preview texture before it is replaced, so it is not left
                // alive in memory.
                DestroyImmediate(preTexture);
            }

            previewImg.texture = texture;

            FilterParameter pra = new FilterParameter();
            pra.fileName = previewFileName.text;
            pra.colorContrast = colorContrast.value;
            pra.colorBrightness = colorBrightness.value;
            pra.colorSaturation = colorSaturation.value;
            pra.colorEnable = colorEnable.isOn;
            pra.lineBrightness = lineBrightness.value;
            pra.lineContrast = lineContrast.value;
            pra.lineSaturaion = lineSaturation.value;
            pra.lineStrength = lineStrength.value;
            pra.type = (ImageFilterType)filterType.value;

            Debug.LogError("加载预览图片::ImageFilterError");
            ImageFilterError error = ImageFilter.GetPreviewFilter(pra, out colorLayer, out lineLayer);
            if (error != ImageFilterError.OK)
            {
                Debug.Log("错误:" + error);
            }
            previewLoaded = true;
        }
    }

    public void ApplyPreview()
    {
        if (previewLoaded)
        {
            FilterParameter pra = new FilterParameter();
            pra.fileName = previewFileName.text;
            pra.colorContrast = colorContrast.value;
            pra.colorBrightness = colorBrightness.value;
            pra.colorSaturation = colorSaturation.value;
            pra.colorEnable = colorEnable.isOn;
            pra.lineBrightness = lineBrightness.value;
            pra.lineContrast = lineContrast.value;
            pra.lineSaturaion = lineSaturation.value;
            pra.lineStrength = lineStrength.value;
            pra.type = (ImageFilterType)filterType.value;

            byte[] filter;
            Debug.LogError("ApplyPreview::ImageFilterError");
            ImageFilterError error = ImageFilter.ConfigPreview(colorLayer, lineLayer, pra, out filter);
            if (error == ImageFilterError.OK)
            {
                Texture2D pre = (Texture2D)this.previewFilter.texture;
                if (pre != null)
                {
                    DestroyImmediate(pre);
                }
                // LoadImage resizes the texture to the decoded image, so these starting dimensions
                // are only placeholders.
                pre = new Texture2D(previewImg.texture.width, previewImg.texture.height);
                pre.LoadImage(filter);
                previewFilter.texture = pre;
            }
            Debug.Log("应用滤镜" + error);
        }
    }


    void CallBack(float prog, ImageFilterError error)
    {
        progress = prog;
        Debug.Log((progress * 100) + "%   ：" + error);
    }
    /// <summary>
    /// Filters fileName into saveName rather than the preview file; progress arrives through
    /// CallBack.
    /// </summary>
    public void Click()
    {
        FilterParameter pra = new FilterParameter();
        pra.fileName = fileName.text;
        pra.saveFolder = saveName.text;
        pra.callback = CallBack;
        pra.colorContrast = colorContrast.value;
        pra.colorBrightness = colorBrightness.value;
        pra.colorSaturation = colorSaturation.value;
        pra.colorEnable = colorEnable.isOn;
        pra.lineBrightness = lineBrightness.value;
        pra.lineContrast = lineContrast.value;
        pra.lineSaturaion = lineSaturation.value;
        pra.lineStrength = lineStrength.value;
        pra.type = (ImageFilterType)filterType.value;

        Debug.LogError("Click::ImageFilterError");
        ImageFilterError error = ImageFilter.ApplyFilter(pra);
        Debug.Log(error);
    }


    void Update()
    {
        // Only the x scale changes, so the bar grows from its pivot as progress moves from 0
        // toward 1.
        this.percentage.GetComponent<RectTransform>().localScale = new Vector3(progress, 1f, 1f);
    }
}
