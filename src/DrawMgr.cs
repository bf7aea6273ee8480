/*
 * Runs the drawing panel for the currently selected scene item, working with the view, a capture
 * helper and the shared item controller. Awake hands this manager to the view. Opening and closing
 * the panel call the optional hooks and switch the selected item's outline off and back on.
 * ShowView restores the selected item's saved background, graffiti and text into the view before
 * showing the panel. SavePicture captures the images, then its callback turns the text objects
 * into JSON with GetTextObjJson, stores the result on the selected item and hides the panel.
 * ParseTextObjJson reads that same JSON format back into DrawTextData entries.
 */
using System.Collections.Generic;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DrawMgr : MonoBehaviour
{
    [SerializeField] private DrawView _drawView;
    [SerializeField] private PictureEditCapture _pictureEditCapture;

    /// <summary>
    /// These hooks let other components run code inside this component's OnEnable, OnDisable and
    /// Update, and each one is called only when it is not null.
    /// </summary>
    public delegate void OnEnableDelegate();

    public OnEnableDelegate onEnableDelegate;

    public delegate void OnDisableDelegate();

    public OnDisableDelegate onDisableDelegate;

    public delegate void OnUpdateDelegate();

    public OnUpdateDelegate onUpdateDelegate;

    void Awake()
    {
        // Awake runs before OnEnable, so the view already has this manager before the enable hook
        // first fires.
        _drawView.init(this);
    }


    void OnEnable()
    {
        if(onEnableDelegate != null)
        {
            onEnableDelegate();
        }

        AllItemControl allItemControl = Singleton<ControllerManager>.Instance.allItemControl;
        GameObject go = allItemControl.SelectItemGo;
        if(go)
        {
            // The selected item's outline stays off while the panel is open, and OnDisable turns
            // it back on with the same second flag.
            allItemControl.EnabledOutline(go, false, true);
        }
    }

    void OnDisable()
    {
        if (onDisableDelegate != null)
        {
            onDisableDelegate();
        }
        
        AllItemControl allItemControl = Singleton<ControllerManager>.Instance.allItemControl;
        GameObject go = allItemControl.SelectItemGo;
        if (go)
        {
            allItemControl.EnabledOutline(go, true, true);
        }
    }

    void Update()
    {
        if (onUpdateDelegate != null)
        {
            onUpdateDelegate();
        }
    }

    //保存图片
    public void SavePicture(Texture2D bgTexture, Texture2D graTexture, List<GameObject> textObjList)
    {
        //截图
        _pictureEditCapture.Capture(bgTexture, graTexture, textObjList, (string bgPath, string graffitiPath, string textPath) =>
        {  
            // The text JSON is built inside the capture callback, after the three image paths
            // exist, so the paths and the text metadata go into one PictureData.
            string textObjJson = GetTextObjJson(textObjList);
            Debug.Log("picture edit text json --- >> " + textObjJson);
            
            PictureData pictureData = new PictureData(bgPath, graffitiPath, textPath, textObjJson);
            
            //获取当前选中对象
            GameObject gameObject = Singleton<ControllerManager>.Instance.allItemControl.SelectItemGo;
            // The result is stored only on a selected object that has a PictureObjItem, but the
            // panel is hidden either way.
            if(gameObject!=null)
            {
                PictureObjItem item = gameObject.GetComponent<PictureObjItem>();
                if (item != null)
                {
                    item.LoadData(pictureData, true);
                }
            }

            //关闭白板界面
            GameObjectExpansion.Hide(this.gameObject);
        });
    }

    public string GetTextObjJson(List<GameObject> textObjList)
    {
        // Any exception leaves this empty string as the result, and ParseTextObjJson treats an
        // empty string as having no text.
        string result = string.Empty;

        try
        {
            JsonData root = new JsonData();

            // The output has the form {"size":n,"data":[...]}, where each entry holds content,
            // color, fontSize, posX and posY for one text object, in list order.
            root["size"] = textObjList.Count;
            JsonData arrayJson = new JsonData();
            // The array type is set before any Add, so an empty list still gives "data" as an
            // empty array.
            arrayJson.SetJsonType(JsonType.Array);
            root["data"] = arrayJson;

            foreach (var textObj in textObjList)
            {
                var item = textObj.GetComponent<Text>();
                var rect = textObj.GetComponent<RectTransform>();

                string content = item.text;

                // The color is written as RGB hex with no '#' and no alpha, for example pure red
                // becomes "FF0000". Alpha is lost, and LoadTextData puts the '#' back.
                string colorHex = ColorUtility.ToHtmlStringRGB(item.color);

                int fontSize = item.fontSize;

                // These are anchored positions, relative to each text's anchors, and LoadTextData
                // writes them back into anchoredPosition.
                float posX = rect.anchoredPosition.x;
                float posY = rect.anchoredPosition.y;


                JsonData data = new JsonData();
                data["content"] = content;
                data["color"] = colorHex;
                data["fontSize"] = fontSize;
                data["posX"] = posX;
                data["posY"] = posY;
                arrayJson.Add(data);
            }

            result = root.ToJson();
        }
        catch (System.Exception e)
        {
            Debug.LogError("DrawMgr Parse Json Data Error:" + e);
        }

        return result;
    }

    //解析文本json
    public List<DrawTextData> ParseTextObjJson(string json)
    {
        List<DrawTextData> result = new List<DrawTextData>();

        // A null or empty string, which includes a failed GetTextObjJson, gives an empty list.
        if (string.IsNullOrEmpty(json))
        {
            return result;
        }

        try
        {
            // If one entry fails to parse, the error is logged and the entries already added are
            // still returned.
            JsonData root = JsonMapper.ToObject(json);

            int size = int.Parse(root["size"].ToString());

            JsonData arrayJson = root["data"];

            foreach (JsonData item in arrayJson)
            {
                int fontSize = int.Parse(item["fontSize"].ToString());
                string colorHex = item["color"].ToString();
                string content = item["content"].ToString();
                float posX = float.Parse(item["posX"].ToString());
                float posY = float.Parse(item["posY"].ToString());

                DrawTextData data = new DrawTextData();
                data.fontSize = fontSize;
                data.content = content;
                data.colorHex = colorHex;
                data.posX = posX;
                data.posY = posY;
                result.Add(data);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("DrawMgr Parse Json Error:" + e);
            Debug.LogError(json);
        }

        return result;
    }

    //加载图片
    public void LoadPicData(Transform mContentTrans, GameObject pictureItemGo)
    {
        Debug.Log("加载历史数据");
        List<DB_UserDataPicture> datalist = new List<DB_UserDataPicture>();
        // The query fills the list that is passed in, rather than returning a new one.
        Singleton<ControllerManager>.Instance.sqliteHelper.SelectFullPictureData(datalist);

        datalist.ForEach((pictureData)=>
        {
            // Records whose source file no longer exists on disk are skipped without any message.
            if (FileUtils.IsFileExist(pictureData.source_path))
            {
                _drawView.GeneratePictureItem(pictureData.source_path);
            }
        });
    }

    //生成图片
    public GameObject GeneratePictureItem(Transform mContentTrans, GameObject pictureItemGo)
    {
        GameObject itemGo = GameObject.Instantiate(pictureItemGo);
        GameObjectExpansion.Show(itemGo);
        // Passing false keeps the clone's local layout values under the content parent instead of
        // keeping its world position.
        itemGo.transform.SetParent(mContentTrans, false);
        return itemGo;
    }

    //显示view
    public void ShowView()
    {
        //获得选中对象
        GameObject gameObject = Singleton<ControllerManager>.Instance.allItemControl.SelectItemGo;
        if(gameObject!=null)
        {
            PictureObjItem item = gameObject.GetComponent<PictureObjItem>();
            // Only an item that has pictureData gets its saved images and text loaded; otherwise
            // the panel opens with whatever the view already holds.
            if(item!=null && item.pictureData!=null)
            {
                string bgPath = item.pictureData.BgPath;
                string graffitiPath = item.pictureData.GraffitiPath;

                List <DrawTextData> textData = ParseTextObjJson(item.pictureData.TextData);
                
                _drawView.LoadPictureData(bgPath, graffitiPath, textData);
            }
        }
        
        // The panel is shown even when nothing is selected.
        GameObjectExpansion.Show(this.gameObject);
    }
}
