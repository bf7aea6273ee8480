/*
 * Builds a two-level download menu in Unity: on Start it requests resource categories and creates
 * one button per category under assCateporyParent, and each of these clears assParent and fills it
 * with one button per asset in that category. Clicking an asset button downloads its file into
 * Constant.CATCHPATH_RESOURCES, passes it to AES.AESFileDecrypt and unzips it into
 * Constant.CATCHPATH_DECOMPRESSION. After extraction the files are moved into a subfolder named by
 * the package's td.json. Each entry of that manifest becomes a DB_ResourceBean handed to
 * GameManager.SelectSetDataFromType. Start must run first, since it sets up mHttp, mNetwork and
 * the button prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;


public class DownloadScenes : MonoBehaviour {
    /// <summary>
    /// Button prefab loaded in Start and cloned for both category and asset buttons, so it must
    /// have a child "Text" plus Image and Button components.
    /// </summary>
    private GameObject resource;

    public Transform assCateporyParent;
    /// <summary>
    /// Container for asset buttons; Recycle empties it before another category's assets are added.
    /// </summary>
    public Transform assParent;

    private NetworkManager mNetwork;
    private HttpDownLoad mHttp;
   
    /// <summary>
    /// Written only by RequestResourceType(int), once per asset, so it ends up holding the lookup
    /// for the last asset in the list.
    /// </summary>
    private DB_ResourceBean mBean;


	// Use this for initialization
	void Start () {
        mHttp = new HttpDownLoad();
        mNetwork = this.GetComponent<NetworkManager>();
        resource = Resources.Load<GameObject>("Prefabs/Btn_SampleSceneItem");
        // Depends on mNetwork and resource being assigned on the lines above.
        RequestResourceType();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// 请求资源类型下的数据
    /// </summary>
    void RequestResourceType() {
        mNetwork.RequestResourceType((assCategoryList) =>
        {
            for (int i = 0; i < assCategoryList.Count; i++)
            {
                GameObject itemObj = GameObject.Instantiate(resource);
                // The id is stored in the name so the click handler can recover it, e.g.
                // "Category_42" splits on '_' into "42".
                itemObj.name = "Category_" + assCategoryList[i].id;
                itemObj.transform.Find("Text").GetComponent<Text>().text = assCategoryList[i].name;
                itemObj.transform.SetParent(assCateporyParent, false);
                AsyncImageLoader.shareInstance().loadImageCached(this, assCategoryList[i].url, itemObj.GetComponent<Image>(), null, null);
                itemObj.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    // Clears the previous category's asset buttons so that they do not pile up.
                    Recycle();
                    Debug.Log("assCategoryList.Count:" + assCategoryList.Count + " i:" + i);
                    long id = long.Parse(itemObj.name.Split('_')[1]);
                    Debug.Log("id:"+id);
                    RequestAsset(id);
                });
            }
        });
    }

    /// <summary>
    /// 检查资源类型
    /// </summary>
    public void RequestResourceType(int id) {
        mNetwork.RequestResource(id, (assetBeanList)=> {
            for (int i = 0; i < assetBeanList.Count; i++)
            {
                // A null result means the GameManager has no record under that name, which counts
                // as not downloaded.
                mBean = MonoSingleton<Manager.GameManager>.Instance.GetResourceName(assetBeanList[i].Name);
                Debug.Log(mBean?.ResourceType);
                // An asset counts as downloaded only if a record exists and its ResourceType
                // string equals the numeric value of ResourceType.Scene.
                if (mBean == null || !mBean.ResourceType.Equals(((int)ResourceType.Scene).ToString()))
                {
                    Debug.Log("未下载！");
                }
                else
                {
                    Debug.Log("已下载!");
                }
            }
        });
    }

    void RequestAsset(long id)
    {
        mNetwork.RequestResource(id, (assetBeanList) =>
        {
            for (int i = 0; i < assetBeanList.Count; i++)
            {
                GameObject itemObj = GameObject.Instantiate(resource);
                itemObj.name = "Asset_" + assetBeanList[i].Id;
                itemObj.transform.Find("Text").GetComponent<Text>().text = assetBeanList[i].Name;
                itemObj.transform.SetParent(assParent, false);
                AssetBehaviour ab = itemObj.AddComponent<AssetBehaviour>();
                // The URL is kept on the button's own component so each click handler reads the
                // URL of its own button.
                ab.downloadUrl = assetBeanList[i].Url;
                AsyncImageLoader.shareInstance().loadImageCached(this, assetBeanList[i].PostUrl, itemObj.GetComponent<Image>(), null, null);
                itemObj.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    string url = itemObj.GetComponent<AssetBehaviour>().downloadUrl;
                    // The cache folder is created on demand so the download has a target
                    // directory.
                    if (!System.IO.Directory.Exists(Constant.CATCHPATH_RESOURCES))
                    {
                        System.IO.Directory.CreateDirectory(Constant.CATCHPATH_RESOURCES);
                    }
                    // TheDownload receives the path of the downloaded file and continues the
                    // decrypt-and-unzip chain.
                    mHttp.DownLoad(url, Constant.CATCHPATH_RESOURCES, new Action<string>(TheDownload));
                });
            }
        });
    }

    void TheDownload(string zipPath) {

        AES.AESFileDecrypt(zipPath, "dataSecretKey");
        Debug.Log("下载完毕!"+zipPath);
        if (!System.IO.Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            System.IO.Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        }
        Debug.Log(Constant.CATCHPATH_DECOMPRESSION);
        // ExtractComplete gets two strings and treats the second as the folder that holds td.json.
        ZipUtility.UnZipFiles(zipPath, Constant.CATCHPATH_DECOMPRESSION, null, ExtractComplete);
    }

    void ExtractComplete(string zipPath, string filePath) {
        Debug.Log("解压完毕！");
        // Plain concatenation, so filePath must already end with a separator for this to name a
        // file inside it.
        string jsonPath = filePath + "td.json";
        Debug.Log(filePath);
        System.IO.StreamReader reader= System.IO.File.OpenText(jsonPath);
        string content = reader.ReadToEnd();
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(content);
        // The manifest's "name" field picks the subfolder; e.g. "pack1" gives filePath + "pack1/".
        string dataPath = filePath+ data["name"].ToString()+"/";
        reader.Dispose();
        reader.Close();
        // Keeps the target inside the extraction folder; with "name" set to "../x" the resolved
        // path leaves filePath and the method stops.
        if (!IsUnderDirectory(filePath, dataPath))
        {
            Debug.Log("资源目录无效：" + dataPath);
            return;
        }
        if (!System.IO.Directory.Exists(dataPath)) {
            System.IO.Directory.CreateDirectory(dataPath);
        }
        string fileName = string.Empty;
        // Only top-level files are moved, including td.json itself, which is why it is read again
        // from dataPath below.
        foreach (var item in System.IO.Directory.GetFiles(filePath))
        {
            // Takes the text after the last '/', e.g. "/cache/td.json" gives "td.json".
            fileName = item.Split('/')[item.Split('/').Length - 1];
            System.IO.File.Move(item, dataPath + fileName);
        }

        Debug.Log(filePath);

        System.IO.StreamReader mreader = System.IO.File.OpenText(dataPath + "td.json");
        string mLineString = mreader.ReadToEnd();
        LitJson.JsonData mData = LitJson.JsonMapper.ToObject(mLineString);
        Debug.Log(dataPath + "td.json");

        // mreader is closed only through this callback, after every manifest entry has been
        // processed.
        GetJsonData(mData, dataPath, delegate ()
        {
            mreader.Dispose();
            mreader.Close();
        });
    }
    /// <summary>
    /// Both paths are resolved and given exactly one trailing separator, so "/cache/x/" is the root
    /// for "/cache/x/a/" but not for "/cache/xy/"; an equal path also counts as inside.
    /// </summary>
    private static bool IsUnderDirectory(string baseDir, string path)
    {
        string root = System.IO.Path.GetFullPath(baseDir).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        string full = System.IO.Path.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// 移除 
    /// </summary>
    void Recycle() {
        // Destroy is deferred to the end of the frame, so the children can still be enumerated
        // safely here.
        foreach (Transform item in assParent)
        {
            GameObject.Destroy(item.gameObject);
        }
    }

    void GetJsonData(LitJson.JsonData data, string bagPath, System.Action action)
    {

        // Lower-cased and used as the file extension, e.g. resourcePath "scene1" with platform
        // "Android" gives bagPath + "scene1.android".
        string platform = data["platform"].ToString().ToLower();
        string resourcePath;
        string path=null;

        // One bean object is reused for every entry, so each optional field is reset to null when
        // absent to keep the previous entry's values from carrying over.
        DB_ResourceBean mBean = new DB_ResourceBean();
        for (int i = 0; i < data["data"].Count; i++)
        {
            resourcePath = data["data"][i]["resourcePath"].ToString();
            path = bagPath + resourcePath + "." + platform;
            if (data["data"][i]["resourcePath"].ToString() != null
                && data["data"][i]["resourcePath"].ToString() != string.Empty)
            {
                // The manifest entry is rewritten in memory with the encrypted full path; the file
                // on disk is not rewritten.
                data["data"][i]["resourcePath"] = EncryptionAES.AESEncrypts(path, Constant.ENCRYPTKEY);

            }
            mBean.ResourceName = data["data"][i]["resourceName"].ToString();
            mBean.ResourceType = data["data"][i]["resourceType"].ToString();
            if (path != null)
            {
                mBean.ResourcePath = EncryptionAES.AESEncrypts(path, Constant.ENCRYPTKEY);
            }
            mBean.SmallClass = data["data"][i]["smallClass"].ToString();

            // A preview image is optional and is looked for as a .png next to the resource with
            // the same base name.
            if (System.IO.File.Exists(bagPath + resourcePath + ".png"))
            {
                path = bagPath + resourcePath + ".png";
                data["data"][i]["resourecPicturePath"] = EncryptionAES.AESEncrypts(path, Constant.ENCRYPTKEY);
                mBean.ResourcePicturePath = EncryptionAES.AESEncrypts(path, Constant.ENCRYPTKEY);
            }
            else
            {
                mBean.ResourcePicturePath = null;
            }
            // int.Parse throws if "status" is not an integer, and that stops the rest of the
            // entries.
            mBean.Status = int.Parse(data["data"][i]["status"].ToString());
            mBean.Data = data["data"][i]["data"].ToString();
            // Cast to IDictionary so optional keys can be checked for before they are read.
            IDictionary item = (IDictionary)data["data"][i];
            if (item.Contains("descriptiion") && data["data"][i]["descriptiion"].ToString() != null)
            {
                mBean.Description = data["data"][i]["descriptiion"].ToString();
            }
            else
            {
                mBean.Description = null;
            }
            if (item.Contains("customName") && data["data"][i]["customName"].ToString() != null)
            {
                mBean.CustomName = data["data"][i]["customName"].ToString();
            }
            else
            {
                mBean.CustomName = null;
            }
            if (item.Contains("sceneType"))
            {
                mBean.SceneType = data["data"][i]["sceneType"].ToString();
            }
            else
            {
                mBean.SceneType = null;
            }
            if (item.Contains("smallSceneType"))
            {
                mBean.SmallSceneType = data["data"][i]["smallSceneType"].ToString();
            }
            else
            {
                mBean.SmallSceneType = null;
            }
            mBean.Weight = int.Parse(data["data"][i]["weight"].ToString());
            MonoSingleton<Manager.GameManager>.Instance.SelectSetDataFromType(mBean);
        }

        // Runs only after every entry has been passed to the GameManager.
        if (action != null)
        {
            action.Invoke();
        }
    }
}
