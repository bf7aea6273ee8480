/*
 * Runs a test UI for downloadable resource packages. It lists categories from NetworkManager as
 * buttons. Clicking a category replaces the asset list with that category's assets, and clicking
 * an asset downloads its package. The downloaded file is decrypted and unzipped, and its top-level
 * files are moved into a subfolder named in the package's td.json. Start has to run before any
 * request, because it creates the downloader and gets NetworkManager from the same GameObject.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;

public class TestUIManager : MonoBehaviour
{
    private NetworkManager mNetworkManager;
    public GameObject resourceGo;
    public Transform mAssCateporyParent;
    public Transform mAssParent;
    private HttpDownLoad mHttp;

    // Use this for initialization
    void Start()
    {
         
        mHttp = new HttpDownLoad();
        mNetworkManager = GetComponent<NetworkManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //-----------------------------------Resources-------------------------------------------
    void RequestResourceType()
    {
        mNetworkManager.RequestResourceType(assCategoryList => {
            Debug.Log("assCategoryList.Count:" + assCategoryList.Count);
            for (int i = 0; i < assCategoryList.Count; i++)
            {
                GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(resourceGo);
                itemObj.name = "Category_" + assCategoryList[i].id.ToString();
                itemObj.transform.Find("Text").GetComponent<Text>().text = assCategoryList[i].name;
                itemObj.transform.SetParent(mAssCateporyParent,false);
                AsyncImageLoader.shareInstance().loadImageCached(this, assCategoryList[i].url, itemObj.GetComponent<Image>(), null, null);
                // The handler parses the id back from the object name, so "Category_42" gives 42.
                // All handlers share the captured i, so the log shows its value after the loop
                // ends, not this button's index.
                itemObj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Recycle();
                    Debug.Log("assCategoryList.Count:" + assCategoryList.Count + " i:" + i);
                    long id = long.Parse(itemObj.name.Split('_')[1]);
                    Debug.Log("id:" + id);
                    RequestAsset(id);
                });
            }

        });
    }

    void RequestAsset(long id)
    {
        mNetworkManager.RequestResource(id,assetBeanList =>
        {
            for (int i = 0; i < assetBeanList.Count; i++)
            {
                GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(resourceGo);
                itemObj.name = "Asset_" + assetBeanList[i].Id.ToString();
                itemObj.transform.Find("Text").GetComponent<Text>().text = assetBeanList[i].Name;
                itemObj.transform.SetParent(mAssParent,false);
                // AssetBehaviour stores the download URL on the button's own object, and the click
                // handler reads it back from there.
                AssetBehaviour tempAssetBehaviour = itemObj.AddComponent<AssetBehaviour>();
                tempAssetBehaviour.downloadUrl = assetBeanList[i].Url;
                AsyncImageLoader.shareInstance().loadImageCached(this, assetBeanList[i].PostUrl, itemObj.GetComponent<Image>(), null, null);
                itemObj.GetComponent<Button>().onClick.AddListener(() =>
                 {
                     string url = itemObj.GetComponent<AssetBehaviour>().downloadUrl;
                     // The download folder is created if needed before each download.
                     if (!Directory.Exists(Constant.CATCHPATH_RESOURCES))
                     {
                         Directory.CreateDirectory(Constant.CATCHPATH_RESOURCES);
                     }
                     mHttp.DownLoad(url, Constant.CATCHPATH_RESOURCES, TheDownload);
                 }); 
            }
        });
    }

   
    /// <summary>
    /// Download callback for the saved file. The file goes through the AES decrypt helper first, is
    /// then unzipped at the same path, and ExtractComplete runs after extraction.
    /// </summary>
    private void TheDownload(string zipPath)
    {
        AES.AESFileDecrypt(zipPath, "dataSecretKey");
        Debug.Log("下载完毕!" + zipPath);
        if (!Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        }
        Debug.Log(Constant.CATCHPATH_DECOMPRESSION);
        Tools.ZipUtility.UnZipFiles(zipPath, Constant.CATCHPATH_DECOMPRESSION, null, ExtractComplete);
       
    }

    private  void ExtractComplete(string zipPath, string filePath)
    {
        Debug.Log("解压完毕！");
        // filePath is joined directly to file names, so it has to end with a separator. The "name"
        // field in td.json names the subfolder: for example, filePath "x/" and name "chair" give
        // "x/chair/".
        string jsontPath = filePath + "td.json";
        StreamReader reader = File.OpenText(jsontPath);
        JsonData dataObject = JsonMapper.ToObject(reader.ReadToEnd());
        string dirPath = filePath + dataObject["name"].ToString()+"/";
        reader.Dispose();
        reader.Close();

        // Rejects names such as "../other" whose resolved path falls outside filePath; in that
        // case the zip is left in place.
        if (!IsInsideFolder(filePath, dirPath))
        {
            Debug.LogError("Invalid package name: " + dirPath);
            return;
        }

        if (!Directory.Exists(dirPath))
        {
            Directory.CreateDirectory(dirPath);
        }
        string item = string.Empty;
        // Only files directly in filePath are moved, td.json among them. Each file's name is the
        // text after its last '/'.
        foreach (var file in Directory.GetFiles(filePath))
        {
            item = file.Split('/')[file.Split('/').Length - 1];   
            Debug.Log(dirPath + item);     
            File.Move(file,dirPath + item);
        }
        Debug.Log(filePath);
        File.Delete(zipPath);
    }

    /// <summary>
    /// Turns both paths into absolute paths and checks containment by prefix, ignoring case. Adding
    /// a trailing separator to root stops a sibling such as "/data/outside" from matching the base
    /// "/data/out".
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string candidate)
    {
        string root = Path.GetFullPath(baseFolder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(candidate);
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    //--------------------------recyle---------------------
    void Recycle()
    {
        // Clears only the asset list; the category buttons stay.
        foreach (Transform item in mAssParent)
        {
            Destroy(item.gameObject);   
        }
    }
}
