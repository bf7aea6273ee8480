/*
 * Downloads server-listed scene packages and single asset packages, shows a progress tile for each
 * in the UI, then decrypts, unzips and records them in the local resource database. Scene tiles
 * are built by RequestConnectedLoad through DisplayDownload, single-asset tiles by ConnectedLoad
 * through OneResourceDownload, and HttpAssets starts a download directly with an ABValue. Each
 * route hands mHttp.DownLoad a TheDownload overload as its completion callback, and that overload
 * passes the matching ExtractComplete overload to ZipUtility.UnZipFiles. ExtractComplete regroups
 * the extracted files under the name read from td.json, writes the entries through WriteJsonData,
 * moves the folder to its final name and deletes the zip. The DownloadProgress coroutine polls the
 * shared mHttp meanwhile, and isDowonLoing keeps a second scene download from starting while one
 * is running.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using MVCS;
using UnityEngine.UI;
using Tools;
using System.Linq;

/// <summary>
/// 下载方法 的实现类
/// </summary>
public class ResourceDownload
{
    /// <summary>
    /// Source of the data stores, the local model, the UI panels and the coroutine runner used
    /// throughout.
    /// </summary>
    private ControllerManager controller;
    private DB_ResourceBean mBean;
    /// <summary>
    /// Every download started here goes through this one instance, and DownloadProgress reads its
    /// progress field, so the bar follows whichever transfer mHttp is running.
    /// </summary>
    private HttpDownLoad mHttp;//HTTP下载
    private GameObject mSampleSceneAsset;//场景预制体
    /// <summary>
    /// Reassigned to the progress image of the tile built most recently; the click handlers keep
    /// their own locals rather than reading this field.
    /// </summary>
    private GameObject mObjContent;//绑定的下载显示的物体
    /// <summary>
    /// 判断下载后的各种资源是否已经解压
    /// </summary>
    private bool mIsImage = false;
    private GameObject mItemAssetGo;
    private Button setBtn;
    /// <summary>
    /// True while no scene download runs. A scene click clears it, and DownloadProgress sets it
    /// back once the transfer reaches 100%, before decryption and unzipping have finished.
    /// </summary>
    public bool isDowonLoing = true;

    /// <summary>
    /// Every scene tile built by DisplayDownload. GerImage searches it for a second tile of the
    /// same scene so that both tiles show the same progress.
    /// </summary>
    public List<SceneItemEnterShow> sceneItemList = new List<SceneItemEnterShow>();

    /// <summary>
    /// ResourceDownload构造方法
    /// </summary>
    public ResourceDownload()
    {
        controller = Singleton<ControllerManager>.Instance;
        // The controller's HttpDownLoad is reused when it has one, so this class and the
        // controller poll the same transfer.
        if (controller.mHttp != null)
        {
            mHttp = controller.mHttp;
        }
        else
        {
            mHttp = new HttpDownLoad();
        }
    }

    /// <summary>
    /// 获取关联场景资源之后下载
    /// </summary>
    /// <param name="parentTrans"></param>
    public void ConnectedLoad(EnumController.AssetType assetType,Transform parentTrans, GameObject btn,string one,string two,string three,string btnstr,int pageNumber=1 )
    {
        // Both upper category levels are required; a call without them ends silently and builds no
        // tiles.
        if (one == null || two == null)
        {
            return;
        }
        // With no third level, the third levels are fetched first and this method is called again
        // once for each of them. Example: a list with levels "a" and "b" gives two calls with
        // three = "a" and three = "b"; both go to the else branch, so recursion stops there.
        if (three == null)
        {
            // An empty level2 is sent in the query, which asks the server for the list of levels
            // under one and two.
            three = string.Empty;
            controller.stores.SingleResource(GetValue( pageNumber,one, two,three), (data) =>
            {
                JsonData dataOne = JsonMapper.ToObject(data);
                // The response carries an encoded "data" field and a "seqId"; DecodeData turns
                // them into JSON text, and an empty result ends the call with no tiles.
                string jsonDataStr = ToolsCommon.DecodeData(dataOne["data"].ToString(), dataOne["seqId"].ToString(), true);
                if (string.IsNullOrEmpty(jsonDataStr))
                {
                    return;
                }

                JsonData first = JsonMapper.ToObject(jsonDataStr);

                for (int i = 0; i < first["list"].Count; i++)
                {
                    ConnectedLoad(assetType, parentTrans,btn, one, two, first["list"][i]["level"].ToString(), btnstr, pageNumber);
                }
            });
        }
        else
        {
            controller.stores.SingleResource(GetValue(pageNumber, one, two, three), (data) =>
            {
                AssetBeanOne beanOne;
                JsonData dataOne = JsonMapper.ToObject(data);
                string jsonDataStr = ToolsCommon.DecodeData(dataOne["data"].ToString(), dataOne["seqId"].ToString(), true);
                if (string.IsNullOrEmpty(jsonDataStr))
                {
                    return;
                }
                JsonData second = JsonMapper.ToObject(jsonDataStr);

                for (int i = 0; i < second["list"].Count; i++)
                {
                    beanOne = new AssetBeanOne(second["list"][i]);
                    // The local model is queried by the AES-encrypted download URL, and a tile is
                    // built only when it returns no record, so assets already stored get no
                    // download tile here.
                    controller.mode.GetHttpDownload(StringUtils.AESEncrypt(beanOne.Url), (db) =>
                    {
                       if(db == null)
                        {
                            OneResourceDownload(assetType,parentTrans, btn, beanOne, btnstr);
                        }
                    });                   
                }
            });            
        }
    }

    /// <summary>
    /// Builds the query for SingleResource. Example: GetValue(1, "x", "y", "") gives
    /// {"page":1,"level0":"x","level1":"y","level2":""}.
    /// </summary>
    public string GetValue(int page,string level0,string level1,string level2)
    {
        JsonData json = new JsonData();
        json["page"] = page;
        json["level0"] = level0;
        json["level1"] = level1;
        json["level2"] = level2;
        return json.ToJson();
    }

    /// <summary>
    /// 获取请求下载的方法
    /// </summary>
    /// <param name="parentTrans"></param>
    /// <param name="sceneType"> 设置场景类型</param>
    /// <param name="itemGo">需要从中实例并从服务器请求出来的预制体</param>
    /// <param name="action">回调方法</param>
    public void RequestConnectedLoad(Transform parentTrans, EnumController.SceneType sceneType, GameObject itemGo,List<GameObject> listObj,List<GameObject> AllItems, Action action = null,bool isProject = true)
    {
        
        // Maps the scene type to the resource type code passed to RequestResource: OutSide 21,
        // Inside 20, Specail 22. Any other value sends 0.
        int type = 0;
        switch (sceneType)
        {
            case EnumController.SceneType.OutSide:
                type = 21;
                break;
            case EnumController.SceneType.Inside:
                type = 20;
                break;
            case EnumController.SceneType.Specail:
                type = 22;
                break;
            default:
                break;
        }
        controller.stores.RequestResource(type, (assetBeanList) =>
        {
            // A null list from the store ends the call without building any tiles.
            if (assetBeanList == null)
            {
                return;
            }
            if (assetBeanList.Count < 0)
            {
                return;
            }

            for (int i = 0; i < assetBeanList.Count; i++)
            {
                // Each callback captures its own copy of the index, so it reads its own list
                // element even if it runs after the loop has moved on.
                int index = i; 
                // Scenes are looked up by name in the local model, and only a scene with no record
                // gets a tile.
                controller.mode.GetSceneResourceName(assetBeanList[i].Name, (db) =>
                {
                    if (db == null)
                    {
                        Debug.Log("未下载！" + assetBeanList[index].Url);
                        DisplayDownload(parentTrans, assetBeanList[index], itemGo, listObj, AllItems, action, isProject,sceneType);
                    }
                });
            }

        });

    }

    /// <summary>
    /// Scans the folders of the decompression cache for one whose name ends in "_" plus assetId,
    /// the form ExtractComplete gives finished packages. Example: ".../Forest_42" splits to
    /// "Forest_42", then to "42", and matches assetId 42. On a match obj is hidden and the folder
    /// path is returned; a missing cache folder or no match returns null.
    /// </summary>
    private string IsDownload(long assetId, GameObject obj,string url=null)
    {
        string folderName = null;
        int assetIds = 0;
        if(!Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            return null;
        }
        /**
     * 查看文件夹里面的所有文件夹返回一个字符串数组
     **/
        string[] paths = Directory.GetDirectories(Constant.CATCHPATH_DECOMPRESSION);
        //判断该文件夹里面是否存在文件夹
        foreach (var path in paths)
        {
            try
            {
                folderName = path.Split('/')[path.Split('/').Length - 1];
                folderName = folderName.Split('_')[folderName.Split('_').Length - 1];
                // A folder whose last "_" segment is not a number is logged and skipped, and the
                // scan goes on with the next folder.
                if (!int.TryParse(folderName, out assetIds))
                {
                    Debug.Log("string 类型转换 int类型失败！");
                }
                else
                {
                    if (assetIds == assetId)
                    {
                        Debug.Log("已下载" + assetIds);
                        obj.SetActive(false);
                        return path;
                    }
                }
            }catch(Exception e)
            {
                Debug.Log("Error：" + e.ToString());
                continue;
            }
        }
        return null;
    }

    /// <summary>
    /// 下载或解压显示栏的方法
    /// </summary>
    /// <param name="parentTrans"></param>
    /// <param name="assetBean"></param>
    /// <param name="sampleScene"></param>
    /// <param name="action"></param>
    private void DisplayDownload(Transform parentTrans, AssetBean assetBean, GameObject sampleScene, List<GameObject> listObj,List<GameObject> AllItems, Action action, bool isProject ,EnumController.SceneType sceneType)
    {
        // The new tile is added to both caller lists. listObj is what ItemGoClick later resets, so
        // it must hold every tile of the same panel.
        GameObject itemGo = controller.NewInstantiate(sampleScene);
        listObj.Add(itemGo);
        AllItems.Add(itemGo);
        if (parentTrans)
        {
            itemGo.transform.SetParent(parentTrans);
            // SetParent keeps the world transform by default, which can change the local scale, so
            // it is set back to one under the new parent.
            itemGo.transform.localScale = Vector3.one;
        }
        string filePath = assetBean.PostUrl;
        AsyncImageLoader.shareInstance().LoadImageCached(filePath, itemGo.transform.Find("Img_Icon").gameObject);
        itemGo.transform.Find("Txt_Name").GetComponent<Text>().text = assetBean.Name;
        SceneItemEnterShow sceneItem = itemGo.GetComponent<SceneItemEnterShow>();
        sceneItem.scenesName = assetBean.Name;

        // isProject is stored as 1 or 0. GerImage treats two tiles with the same scene name and
        // different values as the same scene shown in two lists.
        if (isProject)
        {
            sceneItem.isProject = 1;
        }
        else
        {
            sceneItem.isProject = 0;
        }
        sceneItem.sceneType = sceneType;
        sceneItemList.Add(sceneItem);

        /**
         * 显示下载列表
         * */
        string downloadUrl = assetBean.Url;
        Debug.Log(downloadUrl);
        // The cached zip is named after the last URL segment. Example: ".../pkg/scene01.zip" is
        // checked as CATCHPATH_RESOURCES + "scene01.zip".
        string name = downloadUrl.Split('/')[downloadUrl.Split('/').Length - 1];
        Image image = itemGo.transform.Find("schedule").GetComponent<Image>();
        assetBean.image = image;
        mObjContent = image.gameObject;
        Text download = image.GetComponentInChildren<Text>();
        assetBean.text = download;
        // An extracted folder already present for this id is located and then deleted below, so
        // the scene is offered for extraction or download again instead of being used as it
        // stands.
        string frontPath = IsDownload(assetBean.Id, mObjContent, assetBean.Url);
        if (frontPath != null)
        {
            if(Directory.Exists(frontPath))
            {
                Directory.Delete(frontPath, true);
            }
        }
        string btnName = "点击下载";
        // A zip left in the resource cache gets the extract label and a missing one gets the
        // download label; btnName is captured by callback1 for the panel button text.
        if (File.Exists(Constant.CATCHPATH_RESOURCES + name))
        {
            //解压
            mObjContent.SetActive(true);
            download.text = "双击解压";
            btnName = "点击解压";
        }
        else
        {
            //下载
            mObjContent.SetActive(true);
            download.text = "双击下载";
            btnName = "点击下载";
        }
        mIsImage = false;
        // Cleared here and set to true by the AssetBean ExtractComplete once the database write
        // and folder move are done.
        PublicAttribute.isDownload = false;

        assetBean.btnScene = itemGo.GetComponent<Button>();
        UISceneEvent itemEvent = itemGo.GetComponent<UISceneEvent>();
        DoubleClikeButton clickButton = itemGo.GetComponent<DoubleClikeButton>();
        // Single-click listeners from earlier setups are removed; the tile's behaviour comes from
        // the UISceneEvent callbacks set below.
        clickButton.OnSigleClick.RemoveAllListeners();
        assetBean.itemGo = itemGo.GetComponent<UISceneEvent>();
        // Selecting the tile fills the introduction panel with this scene's pictures and text.
        // While NewProjectPanel is active the new-project panel is used; otherwise the project
        // panel is used and ItemGoClick highlights this tile among listObj.
        assetBean.itemGo.callback1 = delegate
        {
            controller.view.newPanel.mCurrentSelectSceneItme = itemGo;
            controller.view.newPanel.mCurrentSelectSceneItme.name = itemGo.name;
            if (controller.view.newPanel.NewProjectPanel.activeSelf)
            {
                GameObjectExpansion.Show( controller.view.newPanel.SceneIntroducePanel.gameObject);
                controller.view.newPanel.mBtnSceneCreateEnterText.text = btnName;
                AsyncImageLoader.shareInstance().LoadImageCached(assetBean.Img0, controller.view.newPanel.SceneIntroducePictureOne.gameObject);
                AsyncImageLoader.shareInstance().LoadImageCached(assetBean.Img1, controller.view.newPanel.SceneIntroducePictureTwo.gameObject);
                controller.view.newPanel.SceneIntroudceText.text = assetBean.Info;
            }
            else
            {
                GameObjectExpansion.Show( controller.view.newPanel.ProjectSceneIntroducePanel.gameObject);
                controller.view.newPanel.btnText.text = btnName;
                AsyncImageLoader.shareInstance().LoadImageCached(assetBean.Img0, controller.view.newPanel.ProjectSceneIntroducePictureOne.gameObject);
                AsyncImageLoader.shareInstance().LoadImageCached(assetBean.Img1, controller.view.newPanel.ProjectSceneIntroducePictureTwo.gameObject);
                controller.view.newPanel.ProjectSceneIntroduceText.text = assetBean.Info;
                ItemGoClick(listObj,itemGo.transform);
            }
            image.gameObject.SetActive(true);
        };
        // Copied into a local so the download callback can pass the scene name to the upgrade
        // prompt.
        string sceneName = assetBean.Name;
        assetBean.itemGo.callback = delegate {
            Debug.Log("点击下载");
            // In the A version a sample scene is for members: a non-member is offered the upgrade.
            if (PublicAttribute.isABVersions && !PublicAttribute.IsDredgeVip)
            {
                controller.controllerCommon.SetIsUpdateVip(sceneName);
                return;
            }
            // Only one scene download may run at a time for this instance. The flag is cleared
            // here and set back when the download ends (DownloadProgress).
            if (isDowonLoing)
            {
                isDowonLoing = false;
                // The tile button and the project create button are disabled while the download
                // runs; nothing in this class enables them again.
                assetBean.btnScene.enabled = false;
                controller.view.newPanel.BtnProjectCreateEnter.enabled = false;

                if (!Directory.Exists(Constant.CATCHPATH_RESOURCES))
                {
                    Directory.CreateDirectory(Constant.CATCHPATH_RESOURCES);
                }
                // The method group converts to the TheDownload(string, AssetBean) overload, so the
                // scene route continues in the AssetBean ExtractComplete.
                mHttp.DownLoad(downloadUrl, Constant.CATCHPATH_RESOURCES, assetBean, TheDownload);
                // ResourceDownload is not a MonoBehaviour, so the progress coroutine runs on the
                // controller.
                controller.StartCoroutine(DownloadProgress(mHttp, image, download, sceneItem));
                Debug.Log("开始下载");
            }

        };
        image.gameObject.SetActive(true);
        // The optional action runs once for every tile built, after its callbacks are in place.
        if (action != null)
        {
            action.Invoke();
        }

    }

    /// <summary>
    /// Resets every tile in the list to the unselected look (line shown, marker image off, white
    /// name) and then gives the clicked tile the selected look. The reset runs first so the clicked
    /// tile keeps its highlight, which holds when itemGo is in the list.
    /// </summary>
    private void ItemGoClick(List<GameObject> list ,Transform itemGo)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].GetComponent<SceneItemEnterShow>().IsShowLine = true;
            list[i].transform.Find("Image").gameObject.SetActive(false);
            list[i].transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;

        }
        itemGo.GetComponent<SceneItemEnterShow>().IsShowLine = false;
        itemGo.transform.Find("Image").gameObject.SetActive(true);
        itemGo.transform.Find("Txt_Name").GetComponent<Text>().color = Color.yellow;
    }

    /// <summary>
    /// 实时修改显示列表的数并显示下载进度(场景)
    /// </summary>
    /// <param name="http"></param>
    /// <param name="image"></param>
    /// <param name="text"></param>
    /// <param name="sceneItem"></param>
    /// <returns></returns>
    private IEnumerator DownloadProgress(HttpDownLoad http, Image image, Text text,SceneItemEnterShow sceneItem =null)
    {
        // Polls the shared transfer every 0.02 seconds and draws the bar as 1 minus progress.
        // Example: progress 0.25 gives fillAmount 0.75 and "25.00%" in the text. The loop ends
        // only when progress equals exactly 1, after which the label switches to the extraction
        // message.
        image.gameObject.SetActive(true);
        Image sceneImage=null;
        Text sceneText=null;

        bool isSync = false;

        // A twin tile may not exist yet, so the search is repeated on every tick until GerImage
        // finds one.
        isSync = GerImage(sceneItem, out sceneImage, out sceneText);
        do
        {
            yield return new WaitForSeconds(0.02f);

            if (isSync)
            {
                sceneImage.fillAmount = 1;
                sceneImage.fillAmount -= http.progress;
                sceneText.text = "下载中" + (http.progress * 100).ToString("0.00") + "%";
            }
            else
            {
                isSync = GerImage(sceneItem, out sceneImage, out sceneText);
            }

            image.fillAmount = 1;
            image.fillAmount -= http.progress;
            text.text = "下载中" + (http.progress * 100).ToString("0.00") + "%";
        } while (http.progress != 1);
        // The scene gate reopens when the transfer ends, while decryption and extraction may still
        // be running.
        isDowonLoing = true;
        text.text = "解压中请稍后";
        if (isSync)
            sceneText.text = "解压中请稍后";
    }

    /// <summary>
    /// Finds another tile in sceneItemList with the same scenesName but a different isProject value
    /// and returns its progress image and text. Example: the tile for "Forest" with isProject 1
    /// finds the "Forest" tile with isProject 0. A null sceneItem, as passed by the single-asset
    /// and HttpAssets routes, returns false with both outputs null.
    /// </summary>
    private bool GerImage(SceneItemEnterShow sceneItem,out Image sceneImage, out Text sceneText)
    {
        if (sceneItem)
        {
            for (int i = 0; i < sceneItemList.Count; i++)
            {
                if (sceneItemList[i].scenesName == sceneItem.scenesName && sceneItemList[i].isProject != sceneItem.isProject)
                {
                    sceneImage = sceneItemList[i].transform.Find("schedule").GetComponent<Image>();
                    sceneText = sceneImage.GetComponentInChildren<Text>();

                    return true;
                }
            }
        }
        sceneImage = null;
        sceneText = null;
        return false;
    }

    /// <summary>
    /// 下载方法
    /// </summary>
    /// <param name="zipPath"></param>
    /// <param name="bean"></param>
    private void TheDownload(string zipPath, AssetBean bean)
    {

        // The downloaded archive is decrypted in place with a fixed key string before it is
        // unzipped.
        AES.AESFileDecrypt(zipPath, "dataSecretKey");

        Debug.Log("下载完毕!" + zipPath);
        if (!Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        }
        
        // The target folder is created first because UnZipFiles extracts into it. ExtractComplete
        // later appends "td.json" directly to the folder path it receives, so that path must end
        // with a separator.
        ZipUtility.UnZipFiles(zipPath, Constant.CATCHPATH_DECOMPRESSION, null, bean, ExtractComplete);

    }

    /// <summary>
    /// 解压方法
    /// </summary>
    /// <param name="zipPath">压缩包路径</param>
    /// <param name="filePath">解压包路径</param>
    private void ExtractComplete(string zipPath, string filePath, AssetBean bean)
    {
        Debug.Log("解压完毕！");
        // td.json at the top of the extraction folder names the package folder; the file is read
        // before the package folder is created.
        string jsonPath = filePath + "td.json";
        StreamReader reader = File.OpenText(jsonPath);
        JsonData data = JsonMapper.ToObject(reader.ReadToEnd());
        string packageName = PackageFolderName(filePath, data["name"]);
        string newFilePath = filePath + packageName + "/";
        reader.Dispose();
        reader.Close();
        // A stale package folder is removed so the move below starts from an empty folder.
        if (Directory.Exists(newFilePath))
        {
            Directory.Delete(newFilePath, true);
        }
        Directory.CreateDirectory(newFilePath);
        string names = string.Empty;
        // Moves every file lying directly in the extraction folder, td.json included, into the
        // package folder; subfolders stay where they are. td.json is therefore read again from its
        // new path.
        foreach (string item in Directory.GetFiles(filePath))
        {
            names = item.Split('/')[item.Split('/').Length - 1];
            File.Move(item, newFilePath + names);
        }
        //数据缺失,重新读取json文件
        Debug.Log(filePath);
        StreamReader readers = File.OpenText(newFilePath + "td.json");
        JsonData datas = JsonMapper.ToObject(readers.ReadToEnd());
        Debug.Log(newFilePath + "td.json");
        // The final folder is the package name plus "_" plus the asset id, the form IsDownload
        // parses. Example: name "Forest" and id 42 give "Forest/" now and "Forest_42/" after the
        // write.
        string folderPath = filePath + packageName + "_" + bean.Id + "/";
        Debug.Log("开始写入数据：" + folderPath);
        // Paths are stored under folderPath, the final location, while newFilePath is where the
        // files sit now and is used to check which pictures exist.
        WriteJsonData(datas, folderPath, newFilePath, bean.Url, (dbBean) =>
        {
            readers.Dispose();
            readers.Close();
            Debug.Log("数据写入完毕");
            mIsImage = true;

            newFilePath = filePath + packageName;
            Debug.Log(newFilePath + "  ::  " + folderPath);
            if (Directory.Exists(newFilePath))
            {
                // Directory.Move fails if folderPath already exists; DisplayDownload deletes the
                // folder for this id when the tile is built.
                Directory.Move(newFilePath, folderPath);
            }
            ///删除压缩包
            File.Delete(zipPath);
            PublicAttribute.isDownload = true;
        });
    }

    /// <summary>
    /// 简化后存储数据库的方法
    /// </summary>
    /// <param name="data"></param>
    private void WriteJsonData(JsonData data,string bagPath,string newFilePatn,string urlPath, Action<DB_ResourceBean> action)
    {
        // The platform name is lower-cased and used as the resource file extension. A non-empty
        // "data" key in td.json holds several entries; otherwise td.json itself is the single
        // entry.
        string platform = data["platform"].ToString().ToLower();
        DB_ResourceBean db_Bean = new DB_ResourceBean();
        if (ToolsCommon.IsJsonDataKey(data, "data") && data["data"] !=null && !data["data"].ToString().Equals(string.Empty))
        {
            Debug.Log("数据写入::" + data["data"].ToJson());
            for(int i=0; i < data["data"].Count;i++)
            {
                // Every entry is written into the same db_Bean, so the bean passed to action holds
                // the last entry's values, plus any optional fields that earlier entries set and
                // later ones lacked.
                OneWriteJsonData(data["data"][i], db_Bean, bagPath,newFilePatn,platform,urlPath);
            }
        }
        else
        {
            Debug.Log("单条数据写入::" + data.ToJson());
            OneWriteJsonData(data, db_Bean, bagPath, newFilePatn, platform, urlPath);
        }
        if (action != null)
        {
            action(db_Bean);
        }
    }

    private void OneWriteJsonData(JsonData data, DB_ResourceBean db_Bean, string bagPath,string newFilePatn, string platform,string urlPath,Action<DB_ResourceBean> action = null)
    {
        // The resource file is resourcePath plus "." plus the platform under bagPath. Example:
        // bagPath ".../Forest_42/", resourcePath "tree" and platform "android" give
        // ".../Forest_42/tree.android", stored AES-encrypted.
        string tempPath = data["resourcePath"].ToString();//文件名字
        string filePath = null;
        // WriteJsonData always passes a non-null platform, so the first branch is the one taken
        // from there.
        if (platform!=null)
        {
            filePath=bagPath + tempPath + "." + platform;
        }
        else
        {
            filePath = bagPath + tempPath + "." + data["platform"].ToString().ToLower();
        }
        if ((data["resourcePath"].ToString() !=null) && (data["resourcePath"].ToString() != string.Empty))
        {
            data["resourcePath"] = EncryptionAES.AESEncrypts(filePath, Constant.ENCRYPTKEY);
        }
        db_Bean.ResourceName = data["resourceName"].ToString();
        db_Bean.ResourceType = data["resourceType"].ToString();
        if (filePath!=null)
        {
            db_Bean.ResourcePath =EncryptionAES.AESEncrypts(filePath, Constant.ENCRYPTKEY);
        }
        if (data["smallClass"] !=null)
        {
            db_Bean.SmallClass = data["smallClass"].ToString();
        }

        // A .png preview takes precedence over a .jpg. The check looks in the current folder
        // newFilePatn, but the stored path points under bagPath, where the file will be after the
        // move.
        if (File.Exists(newFilePatn + tempPath + ".png"))
        {
            filePath = bagPath + tempPath + ".png";
            data["resourecPicturePath"] = EncryptionAES.AESEncrypts(filePath, Constant.ENCRYPTKEY);
            db_Bean.ResourcePicturePath = EncryptionAES.AESEncrypts(filePath, Constant.ENCRYPTKEY);
        }
        else if (File.Exists(newFilePatn + tempPath + ".jpg"))
        {
            filePath = bagPath + tempPath + ".jpg";
            data["resourecPicturePath"] = EncryptionAES.AESEncrypts(filePath, Constant.ENCRYPTKEY);
            db_Bean.ResourcePicturePath = EncryptionAES.AESEncrypts(filePath, Constant.ENCRYPTKEY);
        }
        // status, and weight when present, go through int.Parse, which throws FormatException for
        // non-integer text and stops the write.
        db_Bean.Status = int.Parse(data["status"].ToString());
        db_Bean.Data = data["data"].ToString();
        if (data["description"] != null)
        {
            db_Bean.Description = data["description"].ToString();
        }
        if (data["customName"] != null)
        {
            db_Bean.CustomName = data["customName"].ToString();
        }
        if (data["sceneType"] != null)
        {
            db_Bean.SceneType = data["sceneType"].ToString();
        }
        if (data["smallSceneType"] != null)
        {
            db_Bean.SmallSceneType = data["smallSceneType"].ToString();
        }
        if (data["weight"] != null)
        {
            db_Bean.Weight = int.Parse(data["weight"].ToString());
        }

        if (data["assetTheme"] != null)
        {
            db_Bean.AssetTheme = data["assetTheme"].ToString();
        }

        if (data["sceneIntroducePicturePathOne"] != null)
        {
            // The introduction picture paths are prefixed with bagPath and stored unencrypted,
            // unlike the resource and preview paths.
            db_Bean.IntroduceScenePicturePathOne = bagPath + data["sceneIntroducePicturePathOne"].ToString();
        }

        if (data["sceneIntroducePicturePathTwo"] != null)
        {
            db_Bean.IntroduceScenePicturePathTwo = bagPath + data["sceneIntroducePicturePathTwo"].ToString();
        }

        if (data["sceneIntroducePicturePathThree"] != null)
        {
            db_Bean.IntroduceScenePicturePathThree = bagPath + data["sceneIntroducePicturePathThree"].ToString();
        }

        if (data["sceneIntroduceText"] != null)
        {
            db_Bean.IntroduceSceneText = data["sceneIntroduceText"].ToString();
        }
        // Reserved1 keeps the download URL, AES-encrypted with the same key.
        db_Bean.Reserved1 = EncryptionAES.AESEncrypts(urlPath, Constant.ENCRYPTKEY);

        controller.mode.UserDataResourceInterposition(db_Bean);//数据库数据插入，分为插入、修改两种方式
        if (action != null)
        {
            action(db_Bean);
        }
    }

    /// <summary>
    /// 获取资源下载方法，单个
    /// </summary>
    /// <param name="assetType">资源类型</param>
    /// <param name="parentTrans">生成的实例放的父物体</param>
    /// <param name="sampleScene">样品预制件</param>
    /// <param name="btnstr">按钮名</param>
    private void OneResourceDownload(EnumController.AssetType assetType, Transform parentTrans, GameObject sampleScene, AssetBeanOne assetBean, string btnstr)
    {
        // Both flags stay false until the AssetBeanOne ExtractComplete sets them after the
        // database write.
        assetBean.IsDownload = false;
        PublicAttribute.isObjDownload = false;
        GameObject itemGo = controller.NewInstantiate(sampleScene);
        // The icon is loaded onto the tile root itself, unlike scene tiles, which use their
        // Img_Icon child.
        itemGo.GetComponent<RightPanelItemClick>().loadType = EnumController.AssetDownLoadType.Not;
        if (parentTrans)
        {
            itemGo.transform.SetParent(parentTrans);
            itemGo.transform.localScale = Vector3.one;
        }
        string filePath = assetBean.PostUrl;
        AsyncImageLoader.shareInstance().LoadImageCached(filePath, itemGo);
        string downloadUrl = assetBean.Url;
        Debug.Log(downloadUrl);
        string name = downloadUrl.Split('/')[downloadUrl.Split('/').Length - 1];

        Image image = itemGo.transform.Find("schedule").GetComponent<Image>();
        mObjContent = image.gameObject;
        Text download = image.GetComponentInChildren<Text>();
        string frontPath = IsDownload(assetBean.Id, mObjContent, downloadUrl);
        assetBean.SingleITem = itemGo;
        assetBean.CategoryName = btnstr;
        // OutsideView tiles are grouped under the category name btnstr, and the list is created on
        // first use.
        if (assetType==EnumController.AssetType.OutsideView)
        {
            if (!controller.rightPanel.OutsideDic1.ContainsKey(btnstr))
            {
                controller.rightPanel.OutsideDic1.Add(btnstr, new List<GameObject>());
            }
            controller.rightPanel.OutsideDic1[btnstr].Add(itemGo);
        }
       
        if (frontPath != null)
        {
            if (Directory.Exists(frontPath))
            {
                Directory.Delete(frontPath, true);
            }

        }
        // With the zip cached, the progress image stays hidden when an extracted folder was found,
        // although that folder was just deleted, and is shown otherwise; without the zip it is
        // shown with the download label.
        if (File.Exists(Constant.CATCHPATH_RESOURCES + name))
        {
            if (frontPath != null)
            {
                mObjContent.SetActive(false);
            }
            else
            {
                mObjContent.SetActive(true);
            }
            download.text = "点击解压";
        }
        else
        {
            mObjContent.SetActive(true);
            download.text = "点击下载";
        }
        mIsImage = false;

        // The click disables this button and starts the download from the URL in either label
        // state; no twin tile is passed, so only this tile's bar moves.
        Button btnOne = mObjContent.GetComponent<Button>();
        btnOne.onClick.AddListener(delegate {
            btnOne.enabled = false;
            if (!Directory.Exists(Constant.CATCHPATH_RESOURCES))
            {
                Directory.CreateDirectory(Constant.CATCHPATH_RESOURCES);
            }
            mHttp.DownLoad(downloadUrl, Constant.CATCHPATH_RESOURCES, assetBean, TheDownload);
            controller.StartCoroutine(DownloadProgress(mHttp, image, download));

        });

    }

    /// <summary>
    /// 下载方法
    /// </summary>
    /// <param name="zipPath"></param>
    /// <param name="assetBeanOne"></param>
    private void TheDownload(string zipPath, AssetBeanOne assetBeanOne)
    {

        // Same steps as the AssetBean overload, but with AssetBeanOne, so extraction ends in the
        // single-asset ExtractComplete.
        AES.AESFileDecrypt(zipPath, "dataSecretKey");

        Debug.Log("下载完毕!" + zipPath);
        if (!Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        }

        ZipUtility.UnZipFiles(zipPath, Constant.CATCHPATH_DECOMPRESSION, null, assetBeanOne, ExtractComplete);

    }

    /// <summary>
    /// 解压方法
    /// </summary>
    /// <param name="zipPath">压缩包路径</param>
    /// <param name="filePath">解压包路径</param>
    private void ExtractComplete(string zipPath, string filePath, AssetBeanOne assetBeanOne)
    {
        // Follows the scene steps, then hands the result to the right panel: the stored paths are
        // decrypted into the bean, published through PublicAttribute, the panel is rebuilt and the
        // download tile is destroyed.
        Debug.Log("解压完毕！");
        string jsonPath = filePath + "td.json";
        StreamReader reader = File.OpenText(jsonPath);
        JsonData data = JsonMapper.ToObject(reader.ReadToEnd());
        string packageName = PackageFolderName(filePath, data["name"]);
        string newFilePath = filePath + packageName + "/";
        reader.Dispose();
        reader.Close();
        if (Directory.Exists(newFilePath))
        {
            Directory.Delete(newFilePath, true);
        }
        Directory.CreateDirectory(newFilePath);
        string names = string.Empty;
        foreach (string item in Directory.GetFiles(filePath))
        {
            names = item.Split('/')[item.Split('/').Length - 1];
            File.Move(item, newFilePath + names);
        }
        //数据缺失,重新读取json文件
        Debug.Log(filePath);
        StreamReader readers = File.OpenText(newFilePath + "td.json");
        JsonData datas = JsonMapper.ToObject(readers.ReadToEnd());
        Debug.Log(newFilePath + "td.json");
        string folderPath = filePath + packageName + "_" + assetBeanOne.Id + "/";
        Debug.Log("开始写入数据：" + folderPath);
        WriteJsonData(datas, folderPath, newFilePath,assetBeanOne.Url, (db_bean) =>
        {
            readers.Dispose();
            readers.Close();
            Debug.Log("数据写入完毕");
            mIsImage = true;
            newFilePath = filePath + packageName;
            if (Directory.Exists(newFilePath))
            {
                Directory.Move(newFilePath, folderPath);
            }

            // The paths are decrypted only after OneWriteJsonData's database call has run, and
            // PublicAttribute.dbBean receives them in plain form.
            if (db_bean.ResourcePicturePath != null)
            {
                db_bean.ResourcePicturePath = Tools.EncryptionAES.AESDecrypts(db_bean.ResourcePicturePath, Constant.ENCRYPTKEY);
            }
            if (db_bean.ResourcePath != null)
            {
                db_bean.ResourcePath = Tools.EncryptionAES.AESDecrypts(db_bean.ResourcePath, Constant.ENCRYPTKEY);
            }

            assetBeanOne.IsDownload= true;

            PublicAttribute.btnObject = assetBeanOne.SingleITem;
            PublicAttribute.dbBean = db_bean;
            PublicAttribute.isObjDownload = assetBeanOne.IsDownload;
            // The finished item is taken out of its category list, which OneResourceDownload
            // keeps for OutsideView assets only; a local tile of the downloaded bean takes its place.
            if (controller.rightPanel.OutsideDic1.ContainsKey(assetBeanOne.CategoryName))
                controller.rightPanel.OutsideDic1[assetBeanOne.CategoryName].Remove(assetBeanOne.SingleITem);
            controller.rightPanel.ItemAsset();
            // btnObject was just set to this asset's tile, so the download tile is removed after
            // ItemAsset has rebuilt the panel.
            controller.GameDestroy(PublicAttribute.btnObject);
            
            File.Delete(zipPath);
            
        });
    }

    /// <param name="downloadUrl">下载地址</param>
    /// <param name="fileName">解压后存放文件名</param>
    /// <param name="assetBean">回调</param>
    public void HttpAssets(string downloadUrl,string fileName,Action assetBean)
    {
        // The ABValue carries the final folder name, the URL to store and the callback; progress
        // is shown on the hint canvas instead of a tile.
        ABValue values = new ABValue(fileName, downloadUrl,assetBean);
        mHttp.DownLoad(downloadUrl, Constant.CATCHPATH_RESOURCES, values, TheDownload);
        controller.StartCoroutine(DownloadProgress(mHttp, controller.view.hintCanvas.ImagHandle, controller.view.hintCanvas.TextPercentage));
    }

    /// <summary>
    /// 下载方法
    /// </summary>
    /// <param name="zipPath"></param>
    /// <param name="bean"></param>
    private void TheDownload(string zipPath, ABValue bean)
    {

        // Same steps as the other overloads; the ABValue route ends in the third ExtractComplete.
        AES.AESFileDecrypt(zipPath, "dataSecretKey");

        Debug.Log("下载完毕!" + zipPath);
        if (!Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        }
        ZipUtility.UnZipFiles(zipPath, Constant.CATCHPATH_DECOMPRESSION, null, bean, ExtractComplete);

    }

    /// <summary>
    /// 解压方法
    /// </summary>
    /// <param name="zipPath">压缩包路径</param>
    /// <param name="filePath">解压包路径</param>
    private void ExtractComplete(string zipPath, string filePath, ABValue bean)
    {
        Debug.Log("解压完毕！");
        string jsonPath = filePath + "td.json";
        StreamReader reader = File.OpenText(jsonPath);
        JsonData data = JsonMapper.ToObject(reader.ReadToEnd());
        string packageName = PackageFolderName(filePath, data["name"]);
        string newFilePath = filePath + packageName + "/";
        reader.Dispose();
        reader.Close();
        if (Directory.Exists(newFilePath))
        {
            Directory.Delete(newFilePath, true);
        }
        Directory.CreateDirectory(newFilePath);
        string names = string.Empty;
        foreach (string item in Directory.GetFiles(filePath))
        {
            names = item.Split('/')[item.Split('/').Length - 1];
            File.Move(item, newFilePath + names);
        }
        //数据缺失,重新读取json文件
        Debug.Log(filePath);
        StreamReader readers = File.OpenText(newFilePath + "td.json");
        JsonData datas = JsonMapper.ToObject(readers.ReadToEnd());
        Debug.Log(newFilePath + "td.json");
        // Here the final folder is the caller's pathName, with no id suffix, so IsDownload does
        // not match it by id.
        string folderPath = filePath + bean.pathName + "/";
        Debug.Log("开始写入数据：" + folderPath);
        WriteJsonData(datas, folderPath, newFilePath, bean.urlPath, (dbBean) =>
        {
            readers.Dispose();
            readers.Close();
            Debug.Log("数据写入完毕");
            mIsImage = true;

            newFilePath = filePath + packageName;
            if (Directory.Exists(newFilePath))
            {
                Directory.Move(newFilePath, folderPath);
            }
            if (bean.action!= null)
            {
                // The callback is not run here; it is handed to controller.action.
                controller.action = bean.action;
            }
            ///删除压缩包
            File.Delete(zipPath);

        });
    }

    /// <summary>
    /// 读取td.json中的包名，并确认其目录位于解压目录之内
    /// </summary>
    private static string PackageFolderName(string baseFolder, JsonData name)
    {
        // Rejects a td.json name that is empty, resolves outside the extraction folder, or
        // resolves to that folder itself. Example: base "/cache/dec/" with "Forest" gives
        // "/cache/dec/Forest", which passes; ".." gives "/cache" and "." gives "/cache/dec", and
        // both throw. The throw stops ExtractComplete before any file is moved.
        string folderName = name == null ? string.Empty : name.ToString();
        // The base gets exactly one trailing separator, so a sibling such as "/cache/decX" does
        // not pass the ordinal, case-sensitive prefix test.
        string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(Path.Combine(baseFolder, folderName));
        if (string.IsNullOrEmpty(folderName) || !fullPath.StartsWith(basePath, StringComparison.Ordinal) || fullPath.Length <= basePath.Length)
        {
            throw new InvalidDataException("td.json name: " + folderName);
        }
        return folderName;
    }

    /// <summary>
    /// Carries an HttpAssets request through the download: pathName names the final folder, urlPath
    /// is stored in Reserved1, and action is passed to the controller after the write.
    /// </summary>
    public class ABValue
    {
        public string pathName;
        public string urlPath;
        public Action action;
        public ABValue(string pathName, string urlPath, Action action)
        {
            this.pathName = pathName;
            this.urlPath = urlPath;
            this.action = action;
        }
    }
}
