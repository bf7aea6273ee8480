/*
 * Builds and refreshes the tiles of the right-hand asset panel: props, scenes, characters,
 * effects, actions, facial expressions, search results and saved favourites. Most loaders ask
 * controller.mode for database rows through a callback, instantiate one prefab tile per row,
 * attach drag or action components that carry the row's name and path, parent the tile under a
 * scroll view's Viewport/Content, and load a thumbnail from disk when the file exists. Category
 * buttons go through the *Allocate methods, which hide the current tiles with OnRecycle and then
 * either build tiles for a label the first time or reshow the tiles cached under that label in a
 * per-type dictionary. The oneName, twoName, threeName and isOne fields carry the category path
 * from the allocate methods to ItemAsset, which passes it to resourceDownload.ConnectedLoad.
 * Favourite tiles also wire a shared right-click panel for move, rename and delete, and talk to
 * the server through JSON status replies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class RightPanelCommon
{
    /// <summary>
    /// ControllerManager singleton cached by the constructor; every query (mode), view lookup
    /// (view), instantiation, destruction and download request in this class goes through this one
    /// reference.
    /// </summary>
    private MVCS.ControllerManager controller;
    /// <summary>
    /// Category path handed to resourceDownload.ConnectedLoad by ItemAsset. oneName is set by the
    /// allocate methods to a top-level tab name, twoName by SetTwonName or by an allocate call with
    /// isTwo true, and threeName by an allocate call with isTwo false.
    /// </summary>
    private string oneName;
    private string twoName;
    private string threeName;
    /// <summary>
    /// Last prefab, asset type, content transform and label seen by ItemAsset or a LoadCollectItem*
    /// builder. The parameterless ItemAsset() replays them to add one tile for
    /// PublicAttribute.dbBean to the same view without the caller repeating the arguments.
    /// </summary>
    private GameObject mItemAsset;
    private EnumController.AssetType mAssetType;
    private Transform mParentTrans;
    private string mBtnstr;
    /// <summary>
    /// Set by a parent-category case just before a loop of ItemAsset calls made with isTwo false.
    /// The first call in the loop finds it true, clears it and runs ConnectedLoad; the rest find it
    /// false and skip, so a group of several small classes produces one download request instead of
    /// one per class.
    /// </summary>
    private bool isOne;
    /// <summary>
    /// Panel roots keyed by right-panel kind. ShowItemPanel checks the key first, but
    /// ActionPanelShow, FacePanelShow and the *ItemPanelShow methods index it directly, so a
    /// missing Action or Face entry throws KeyNotFoundException there.
    /// </summary>
    [HideInInspector]
    public Dictionary<EnumController.RightPanel, GameObject> mItemDict = new Dictionary<EnumController.RightPanel, GameObject>();
    /// <summary>
    /// Scroll-view roots keyed by asset type; each one needs a Viewport/Content child that holds
    /// the tiles. OnRecycle checks the key, while the loaders index it directly and throw
    /// KeyNotFoundException for a type that was never registered.
    /// </summary>
    [HideInInspector]
    public Dictionary<EnumController.AssetType, GameObject> mAssetDict = new Dictionary<EnumController.AssetType, GameObject>();
    /// <summary>
    /// Tile caches keyed by the button label that built them: characters here, then inside view,
    /// outside view, actions, faces and effects below. A label found in its dictionary is reshown
    /// instead of queried again. No member of this class removes entries, so every tile built for a
    /// label stays listed under it.
    /// </summary>
    private Dictionary<string, List<GameObject>> PersonDic = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Character tiles that the AB build treats as VIP content. Which tiles are added depends on
    /// the theme in ThemeItemAsset or on the label in the per-row ItemAsset.
    /// </summary>
    [HideInInspector]
    public List<GameObject> PerSonIsVipList = new List<GameObject>();
    private Dictionary<string, List<GameObject>> InsideDic = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, List<GameObject>> OutsideDic = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, List<GameObject>> ActionDic = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, List<GameObject>> FaceDic = new Dictionary<string, List<GameObject>>();
    [HideInInspector]
    public List<GameObject> FaceIsVipList = new List<GameObject>();
    private Dictionary<string, List<GameObject>> EffectDic = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Saved favourites read by RefreshCollectView, which filters them by type, and by
    /// CollectItemSearch, which filters them by name. This class only reads the list and never
    /// changes it.
    /// </summary>
    public List<UserDataStoreModel> userDataStoreModels = new List<UserDataStoreModel>();

    public RightPanelCommon()
    {
        // Resolved once at construction; later calls reuse this reference and do not look the
        // singleton up again.
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
    }
    /// <summary>
    /// Exposes the outside-view label cache. Assigning a new dictionary replaces every cached label
    /// at once, so any label missing from the new dictionary is queried again the next time
    /// OutSideAllocate or OutSideAllocate111 receives it.
    /// </summary>
    public Dictionary<string, List<GameObject>> OutsideDic1
    {
        get { return OutsideDic; }
        set { OutsideDic = value; }
    }
    private void Start()
    {
    }
    private void Update()
    {
    }
    public void ExitCustonModel()
    {
        controller.controllerCommon.ExitCustomModel();
    }
    public void ShowItemPanel(EnumController.RightPanel uiType)
    {
        // Unknown keys only log a message. In that case showGo keeps pointing at the previous
        // panel and nothing is shown.
        if (mItemDict.ContainsKey(uiType))
        {
            GameObject temp = mItemDict[uiType].gameObject;
            // The canvas records which panel is current before it is shown. The overload below and
            // every Show* method pass this value back in.
            controller.view.rightPanelCanvas.showGo = temp;
            temp.Show();
        }
        else
        {
            Debug.LogFormat("字典itemDict中不包含键:{0}", uiType);
        }
    }
    /// <summary>
    /// The flag is not read. Calls that pass rightPanelCanvas.showGo bind to this overload because
    /// UnityEngine.Object converts implicitly to bool.
    /// </summary>
    public void ShowItemPanel(EnumController.RightPanel uiType, bool needShowTittlePanel)
    {
        ShowItemPanel(uiType);
    }
    public void SetIKSolver(IKSolverFullBodyControl ikSolver)
    {
    }
    /// <summary>
    /// Switches the right panel to the search view and runs every search for the input field's
    /// text. currentShowGo is passed by ref, so the caller's reference moves to the newly shown
    /// scroll view after the previous one is hidden. If materialType has no entry in mAssetDict,
    /// only the subpanel hiding and the Model panel switch take effect. Resource search is skipped
    /// for Like, but the action, face and favourite searches still run into mResearchContent.
    /// </summary>
    public void ShowSearchItem(EnumController.AssetType materialType, GameObject actionItem, GameObject faceItem, GameObject showGo, ref GameObject currentShowGo, InputField m_ResearchPutField, GameObject mItemAssetGo, GameObject mActionAssetGo, Transform mResearchContent)
    {
        if (actionItem)
        {
            actionItem.SetActive(false);
        }
        if (faceItem)
        {
            faceItem.SetActive(false);
        }
        // Brings up the Model panel. The second argument only picks the overload and is ignored.
        ShowItemPanel(EnumController.RightPanel.Model, controller.view.rightPanelCanvas.showGo);
        if (mAssetDict.ContainsKey(materialType))
        {
            if (currentShowGo)
            {
                currentShowGo.Hide();
            }
            currentShowGo = mAssetDict[materialType].gameObject;
            currentShowGo.Show();
            // The raw text goes to every search, and each search handles whitespace in its own
            // way. The resource and action searches remove every space, while the favourite search
            // only trims the ends.
            string researchStr = m_ResearchPutField.text;
            if (materialType != EnumController.AssetType.Like)
            {
                LoadResearchItemAsset(EnumController.AssetType.Research, researchStr, mItemAssetGo);
            }
            ActionSearchPanelShow(researchStr, mActionAssetGo, mResearchContent);
            FaceItemSearch(researchStr, mActionAssetGo, mResearchContent);
            CollectItemSearch(researchStr, mActionAssetGo, mResearchContent);
        }
    }
    /// <summary>
    /// Fills the Research scroll view with resources whose name contains the query, from two
    /// sources: the built-in resource table and the user's own resources. Rows whose ResourceType
    /// is the string 6 are excluded from both. An empty query returns before OnRecycle, so the
    /// previous results stay visible.
    /// </summary>
    private void LoadResearchItemAsset(EnumController.AssetType assetType, string researchStr, GameObject mItemAssetGo)
    {
        if (researchStr == string.Empty)
        {
            return;
        }
        // A missing prefab falls back to the copy under Resources. The fallback lives only in this
        // by-value parameter, so the caller's field stays null and the Resources lookup repeats on
        // every call.
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        OnRecycle(assetType);
        // Example: the query "red  chair" becomes "redchair". That matches a name containing
        // "redchair" but not one containing "red chair", because names keep their own spaces.
        string researchStr1 = researchStr.Replace(" ", string.Empty);
        // Content of the Research scroll view. This throws KeyNotFoundException if Research was
        // never registered in mAssetDict.
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        // Built-in rows: the thumbnail file is CATCHPATH_PICTURE plus ResourcePath plus ".png".
        // The tiles carry only the name, type and path on their drag components.
        controller.mode.SelectResourceAllAssetItem((List<DB_ResourceBean> dblist) =>
        {
            foreach (DB_ResourceBean resourceBean in dblist)
            {
                if (resourceBean.ResourceName.Contains(researchStr1) && resourceBean.ResourceType != "6")
                {
                    GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
                    ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                    ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                    // The prefab may already carry these components, so they are added only when
                    // missing. A tile therefore never ends up with two copies of either component.
                    if (!itemDrag)
                    {
                        itemDrag = itemGo.AddComponent<ItemDragEvent>();
                    }
                    if (!itemSimulator)
                    {
                        itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                    }
                    itemDrag.type = assetType;
                    itemDrag.Name = resourceBean.ResourceName;
                    itemSimulator.assetName = resourceBean.ResourcePath;
                    itemDrag.mItemAssetName = resourceBean.ResourcePath;
                    itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                    // Tile name is the asset type plus the row Id; for example, Id 42 under
                    // Research gives Research_42. The same scheme is used by the other resource
                    // loaders.
                    itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
                    // Passing false keeps the prefab's local position and scale under the content
                    // transform instead of preserving its world placement.
                    itemGo.transform.SetParent(parentTrans, false);
                    string path = null;

                    {
                        path = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                    }
                    Debug.Log(path);
                    // When no thumbnail file exists the tile keeps the prefab's image. No download
                    // or placeholder is attempted here.
                    if (File.Exists(path))
                    {
                        AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                    }
                }
            }
        });
        // User resources: besides the name and path, both drag components receive ResourcePath as
        // resourcePath and the Reserved1 column as urlPath.
        controller.mode.SelectUserResoureceAllAssetItem((List<DB_ResourceBean> dblist) =>
        {
            foreach (DB_ResourceBean resourceBean in dblist)
            {
                if (resourceBean.ResourceName.Contains(researchStr1) && resourceBean.ResourceType != "6")
                {
                    GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
                    ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                    ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                    if (!itemDrag)
                    {
                        itemDrag = itemGo.AddComponent<ItemDragEvent>();
                    }
                    if (!itemSimulator)
                    {
                        itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                    }
                    itemDrag.resourcePath = resourceBean.ResourcePath;
                    itemSimulator.resourcePath = resourceBean.ResourcePath;
                    itemDrag.urlPath = resourceBean.Reserved1;
                    itemSimulator.urlPath = resourceBean.Reserved1;
                    itemDrag.type = assetType;
                    itemDrag.Name = resourceBean.ResourceName;
                    itemSimulator.assetName = resourceBean.ResourcePath;
                    itemDrag.mItemAssetName = resourceBean.ResourcePath;
                    itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                    itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
                    itemGo.transform.SetParent(parentTrans, false);
                    string path = null;

                    {
                        // Rebuilds ResourcePath with its last extension replaced by png. path
                        // starts as null, and null + "a." is "a.", so "x/y/model.ab" splits into
                        // "x/y/model" and "ab", the loop appends "x/y/model.", and the suffix
                        // gives "x/y/model.png". A path with no dot yields just "png". There is no
                        // cache-folder prefix, so the path is used as stored.
                        for (int i = 0; i < resourceBean.ResourcePath.Split('.').Length - 1; i++)
                        {
                            path += resourceBean.ResourcePath.Split('.')[i] + ".";
                        }
                        path += "png";
                    }
                    Debug.Log(path);
                    if (File.Exists(path))
                    {
                        AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                    }
                }
            }
        });
    }
    /// <summary>
    /// Appends action tiles whose name contains the query, with spaces removed, to
    /// mResearchContent. Nothing here clears that content first. The method returns early on an
    /// empty query and when no character is selected, so the no-character branch in the callback
    /// matters only if CharacterType is cleared by the time the callback runs.
    /// </summary>
    public void ActionSearchPanelShow(string ResearchStr, GameObject mActionAssetGo, Transform mResearchContent)
    {
        if (ResearchStr == string.Empty || !controller.allItemControl.CharacterType)
        {
            return;
        }
        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }
        string researchStr = ResearchStr.Replace(" ", string.Empty);
        controller.mode.SelectActionAllAssetItem((List<DB_ActionBean> dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                // Only layer 0 actions are listed. Action_Type 6 (Face) is excluded from search.
                if (dblist[i].Layer != 0 || dblist[i].Action_Type == (int)EnumController.SmallActionType.Face)
                {
                    continue;
                }
                // Person-type filter: each character type accepts only rows with one PersonType
                // code. Nan or Woman take 1, Girl or Boy 2, YoungWoman or YoungMan 3, OldMan or
                // OldWoman 4, NewMan or NewWoman 5, and Baby 6. Example: for a Girl, a row with
                // PersonType 1 fails the second check and is skipped. A character type outside
                // these pairs accepts every row.
                if (controller.allItemControl.CharacterType)
                {
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) &&
                        dblist[i].PersonType != 1)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) &&
                        dblist[i].PersonType != 2)
                    {
                        continue;
                    }

                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan) &&
                        dblist[i].PersonType != 3)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman) &&
                        dblist[i].PersonType != 4)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman) &&
                        dblist[i].PersonType != 5)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby &&
                        dblist[i].PersonType != 6)
                    {
                        continue;
                    }
                }
                else
                {
                    // Without a selected character, only rows with PersonType 2 are dropped and
                    // every other code is listed.
                    if (dblist[i].PersonType == 2)
                    {
                        continue;
                    }
                }
                // string.Contains is an ordinal, case-sensitive substring test, so "Walk" does not
                // match "walk".
                if (dblist[i].ActionName.Contains(researchStr))
                {
                    // Tiles come from the action-content prefab, not the resource-item prefab, so
                    // they carry the ActionEvent component below instead of drag components.
                    GameObject itemGo = controller.NewInstantiate(mActionAssetGo);
                    itemGo.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                    ActionEvent actionEvent = itemGo.GetComponent<ActionEvent>();
                    if (!actionEvent)
                    {
                        actionEvent = itemGo.AddComponent<ActionEvent>();
                    }
                    // Both the male and the female action id are stored so the tile can serve
                    // either sex. The GameObject is named after NaActionId.
                    actionEvent.NaActionStatus = dblist[i].NaActionId;
                    actionEvent.NvActionStatus = dblist[i].NvActionId;
                    itemGo.transform.SetParent(mResearchContent, false);
                    itemGo.name = dblist[i].NaActionId.ToString();
                    // The thumbnail id follows the character's sex: male types use NaActionId and
                    // female types use NvActionId, both as .png under CATCHPATH_MOTINPICTURE.
                    // Example: for a Woman with NvActionId 17, the file is CATCHPATH_MOTINPICTURE
                    // + "17.png". A type with no branch leaves path null, and File.Exists(null)
                    // returns false, so no image is loaded.
                    string path = null;
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                        }
                    }
                    else
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }

                    if (File.Exists(path))
                    {
                        AsyncImageLoader.shareInstance().LoadImageCached("file:///" + path, itemGo);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Face counterpart of ActionSearchPanelShow. It queries only the Commonly profession with the
    /// Face action type, keeps only layer 1 rows, adds ViceMan to PersonType 7 in the filter,
    /// builds ActionEventFace tiles tagged Face, and loads .jpg thumbnails. Like the action search,
    /// it appends to mResearchContent without clearing it.
    /// </summary>
    public void FaceItemSearch(string ResearchStr, GameObject mActionAssetGo, Transform mResearchContent)
    {
        if (ResearchStr == string.Empty || !controller.allItemControl.CharacterType)
        {
            return;
        }
        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }
        string researchStr = ResearchStr.Replace(" ", string.Empty);
        controller.mode.SelectActionByProfessionTypeAndActionType(EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face,
            (List<DB_ActionBean> dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    // Only layer 1 rows are listed here, whereas the action search keeps layer 0.
                    if (dblist[i].Layer != 1)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType)
                    {
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan ||
                             controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) &&
                            dblist[i].PersonType != 1)
                        {
                            continue;
                        }
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl ||
                             controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) &&
                            dblist[i].PersonType != 2)
                        {
                            continue;
                        }

                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman ||
                             controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan) &&
                            dblist[i].PersonType != 3)
                        {
                            continue;
                        }
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan ||
                             controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman) &&
                            dblist[i].PersonType != 4)
                        {
                            continue;
                        }
                        if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan ||
                             controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman) &&
                            dblist[i].PersonType != 5)
                        {
                            continue;
                        }
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby &&
                            dblist[i].PersonType != 6)
                        {
                            continue;
                        }
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.ViceMan &&
                            dblist[i].PersonType != 7)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (dblist[i].PersonType == 2)
                        {
                            continue;
                        }
                    }
                    if (dblist[i].ActionName.Contains(researchStr))
                    {
                        GameObject itemGo = controller.NewInstantiate(mActionAssetGo);
                        itemGo.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                        ActionEventFace actionEvent = itemGo.GetComponent<ActionEventFace>();
                        if (!actionEvent)
                        {
                            actionEvent = itemGo.AddComponent<ActionEventFace>();
                        }
                        actionEvent.NaActionStatus = dblist[i].NaActionId;
                        actionEvent.NvActionStatus = dblist[i].NvActionId;
                        // The type is fixed to Face rather than taken from the row, and the name
                        // is stored so the tile carries its caption.
                        actionEvent.type = EnumController.SmallActionType.Face;
                        actionEvent.Name = dblist[i].ActionName;
                        itemGo.transform.SetParent(mResearchContent, false);
                        itemGo.name = dblist[i].NaActionId.ToString();
                        string path = null;
                        // These are separate if blocks rather than one else-if chain. A character
                        // type equals at most one of the compared values, so the chosen id is the
                        // same either way. ViceMan and any other unlisted type keep path null and
                        // get no image.
                        if (controller.allItemControl.CharacterType)
                        {
                            if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                            }

                            if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                            }

                            if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                            }
                            if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                            }
                            if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                            }
                            else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                            {
                                path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                            }
                        }
                        else
                        {
                            path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                        }

                        if (File.Exists(path))
                        {
                            AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                        }
                    }
                }
            });
    }
    // 搜索框搜索收藏
    private void CollectItemSearch(string searchStr, GameObject mActionAssetGo, Transform mResearchContent)
    {
        // Hides the Collect scroll view's tiles, although the matches themselves are built under
        // mResearchContent. Trim only strips the ends, so inner spaces must match exactly. An
        // empty or all-space query trims to "", and Contains("") is true, so every favourite is
        // listed even though the other searches return early on empty text.
        OnRecycle(EnumController.AssetType.Collect);
        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }
        searchStr = searchStr.Trim();
        // Each match goes through CollectViewLoadItem, so these tiles get a caption and cover but
        // none of the right-click or drag wiring of the LoadCollectItemWith* tiles.
        userDataStoreModels.ForEach(modelData =>
        {
            if (modelData.name.Contains(searchStr))
            {
                CollectViewLoadItem(mActionAssetGo, modelData, mResearchContent);
            }
        });
    }

    /// <summary>
    /// The panel switch from ShowSearchItem without any search. It hides the action and face
    /// subpanels, shows Model, and moves the caller's currentShowGo by ref to the scroll view for
    /// materialType.
    /// </summary>
    public void ShowMainItem(EnumController.AssetType materialType, GameObject actionItem, GameObject faceItem, GameObject showGo,
                              ref GameObject currentShowGo)
    {
        if (actionItem)
        {
            actionItem.SetActive(false);
        }
        if (faceItem)
        {
            faceItem.SetActive(false);
        }
        ShowItemPanel(EnumController.RightPanel.Model, controller.view.rightPanelCanvas.showGo);
        if (mAssetDict.ContainsKey(materialType))
        {
            if (currentShowGo)
            {
                currentShowGo.Hide();
            }
            currentShowGo = mAssetDict[materialType].gameObject;
            currentShowGo.Show();
        }
    }
    /// <summary>
    /// The same panel switch as ShowMainItem, but it works on the canvas's own actionItem, faceItem
    /// and currentShowGo fields with SetActive. It then loads one small class through
    /// LoadItemAsset, which clears the view first. For Like, the view is shown without loading.
    /// </summary>
    public void ShowItem(EnumController.AssetType materialType, EnumController.AssetSmallType SmallType, GameObject mItemAssetGo)
    {
        if (controller.view.rightPanelCanvas.actionItem)
        {
            controller.view.rightPanelCanvas.actionItem.SetActive(false);
        }
        if (controller.view.rightPanelCanvas.faceItem)
        {
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
        }
        ShowItemPanel(EnumController.RightPanel.Model, controller.view.rightPanelCanvas.showGo);
        if (mAssetDict.ContainsKey(materialType))
        {
            if (controller.view.rightPanelCanvas.currentShowGo)
            {
                controller.view.rightPanelCanvas.currentShowGo.SetActive(false);
            }
            controller.view.rightPanelCanvas.currentShowGo = mAssetDict[materialType].gameObject;
            controller.view.rightPanelCanvas.currentShowGo.SetActive(true);
            if (materialType != EnumController.AssetType.Like)
            {
                LoadItemAsset(materialType, SmallType, mItemAssetGo);
            }
        }
    }
    /// <summary>
    /// Differs from ShowItem only in calling LoadItemAssets, which does not recycle. Repeated calls
    /// therefore add new tiles beside the ones already in the view.
    /// </summary>
    public void ShowItems(EnumController.AssetType materialType, EnumController.AssetSmallType SmallType, GameObject mItemAssetGo)
    {
        if (controller.view.rightPanelCanvas.actionItem)
        {
            controller.view.rightPanelCanvas.actionItem.SetActive(false);
        }
        if (controller.view.rightPanelCanvas.faceItem)
        {
            controller.view.rightPanelCanvas.faceItem.SetActive(false);
        }
        ShowItemPanel(EnumController.RightPanel.Model, controller.view.rightPanelCanvas.showGo);
        if (mAssetDict.ContainsKey(materialType))
        {
            if (controller.view.rightPanelCanvas.currentShowGo)
            {
                controller.view.rightPanelCanvas.currentShowGo.SetActive(false);
            }
            controller.view.rightPanelCanvas.currentShowGo = mAssetDict[materialType].gameObject;
            controller.view.rightPanelCanvas.currentShowGo.SetActive(true);
            if (materialType != EnumController.AssetType.Like)
            {
                LoadItemAssets(materialType, SmallType, mItemAssetGo);
            }
        }
    }
    /// <summary>
    /// Theme counterpart of ShowItem. Unlike ShowItem, it leaves the action and face subpanels as
    /// they are.
    /// </summary>
    public void ShowTheme(EnumController.AssetType materialType, EnumController.AssetTheme SmallType, GameObject mItemAssetGo)
    {
        ShowItemPanel(EnumController.RightPanel.Model, controller.view.rightPanelCanvas.showGo);
        if (mAssetDict.ContainsKey(materialType))
        {
            if (controller.view.rightPanelCanvas.currentShowGo)
            {
                controller.view.rightPanelCanvas.currentShowGo.SetActive(false);
            }
            controller.view.rightPanelCanvas.currentShowGo = mAssetDict[materialType].gameObject;
            controller.view.rightPanelCanvas.currentShowGo.SetActive(true);
            if (materialType != EnumController.AssetType.Like)
            {
                LoadThemeItemAsset(materialType, SmallType, mItemAssetGo);
            }
        }
    }
    /// <summary>
    /// Like ShowTheme, but it goes through LoadThemeItemAssets, which appends without hiding the
    /// existing tiles.
    /// </summary>
    public void ShowThemes(EnumController.AssetType materialType, EnumController.AssetTheme SmallType, GameObject mItemAssetGo)
    {
        ShowItemPanel(EnumController.RightPanel.Model, controller.view.rightPanelCanvas.showGo);
        if (mAssetDict.ContainsKey(materialType))
        {
            if (controller.view.rightPanelCanvas.currentShowGo)
            {
                controller.view.rightPanelCanvas.currentShowGo.SetActive(false);
            }
            controller.view.rightPanelCanvas.currentShowGo = mAssetDict[materialType].gameObject;
            controller.view.rightPanelCanvas.currentShowGo.SetActive(true);
            if (materialType != EnumController.AssetType.Like)
            {
                LoadThemeItemAssets(materialType, SmallType, mItemAssetGo);
            }
        }
    }

    /// <summary>
    /// Rebuilds a scroll view from the rows matching an asset type and theme. Scene tiles get no
    /// drag components. Other types carry their name, type and ResourcePath on both drag
    /// components. Tiles are not recorded in any label cache, so the allocate methods cannot reshow
    /// them.
    /// </summary>
    public void LoadThemeItemAsset(EnumController.AssetType assetType, EnumController.AssetTheme assetTheme, GameObject mItemAssetGo)
    {
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        // Existing tiles are hidden, not destroyed. Each call adds new tile objects under the same
        // content transform.
        OnRecycle(assetType);
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        controller.mode.SelecetResourceDataFromAssetTypeAndTheme(assetType, assetTheme, (List<DB_ResourceBean> dbList) =>
        {
            foreach (DB_ResourceBean resourceBean in dbList)
            {
                GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
                if (assetType != EnumController.AssetType.Scene)
                {
                    ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                    ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                    if (!itemDrag)
                    {
                        itemDrag = itemGo.AddComponent<ItemDragEvent>();
                    }
                    if (!itemSimulator)
                    {
                        itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                    }
                    itemDrag.mItemAssetName = resourceBean.ResourcePath;
                    itemDrag.type = assetType;
                    itemDrag.Name = resourceBean.ResourceName;
                    itemSimulator.assetName = resourceBean.ResourcePath;
                }
                itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
                itemGo.transform.SetParent(parentTrans, false);
                string path = null;
                {
                    path = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                }
                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
        });
    }

    /// <summary>
    /// Identical to LoadThemeItemAsset except that the view is not recycled first, so the new tiles
    /// join whatever is visible.
    /// </summary>
    public void LoadThemeItemAssets(EnumController.AssetType assetType, EnumController.AssetTheme assetTheme, GameObject mItemAssetGo)
    {
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        controller.mode.SelecetResourceDataFromAssetTypeAndTheme(assetType, assetTheme, (List<DB_ResourceBean> dbList) =>
        {
            foreach (DB_ResourceBean resourceBean in dbList)
            {
                GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
                if (assetType != EnumController.AssetType.Scene)
                {
                    ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                    ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                    if (!itemDrag)
                    {
                        itemDrag = itemGo.AddComponent<ItemDragEvent>();
                    }
                    if (!itemSimulator)
                    {
                        itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                    }
                    itemDrag.type = assetType;
                    itemDrag.Name = resourceBean.ResourceName;
                    itemDrag.mItemAssetName = resourceBean.ResourcePath;
                    itemSimulator.assetName = resourceBean.ResourcePath;
                }
                itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
                itemGo.transform.SetParent(parentTrans, false);
                string path = null;
                {
                    path = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                }
                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
        });
    }

    /// <summary>
    /// 装配库
    /// </summary> 
    public void LoadItemAsset(EnumController.AssetType assetType, EnumController.AssetSmallType smallClass, GameObject mItemAssetGo)
    {
        // Rebuilds a scroll view from the rows matching an asset type and small class. Unlike the
        // theme loader, it adds a click handler to each tile whose type is not Action or Face.
        // Every call instantiates fresh tiles, so each handler is attached to a new object.
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        OnRecycle(assetType);
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        controller.mode.SelectResourceDataFromAssetTypeAndSmallClass(assetType, smallClass, (List<DB_ResourceBean> dbList) =>
        {
            foreach (DB_ResourceBean resourceBean in dbList)
            {
                GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
                if (assetType != EnumController.AssetType.Scene)
                {
                    ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                    ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                    if (!itemDrag)
                    {
                        itemDrag = itemGo.AddComponent<ItemDragEvent>();
                    }
                    if (!itemSimulator)
                    {
                        itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                    }
                    itemDrag.type = assetType;
                    itemDrag.Name = resourceBean.ResourceName;
                    itemDrag.mItemAssetName = resourceBean.ResourcePath;
                    itemSimulator.assetName = resourceBean.ResourcePath;
                }
                itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;

                // Tip flash: a click activates the Tip child, and ToolsCommon.DelayedTime hides it
                // again 0.5 seconds later. Find("Tip") runs at click time, so a prefab without a
                // child named Tip throws on click rather than here.
                if (assetType != EnumController.AssetType.Action && assetType != EnumController.AssetType.Face)
                {
                    Button but = itemGo.GetComponent<Button>();
                    but.onClick.AddListener(() =>
                    {
                        GameObject tipObj = itemGo.transform.Find("Tip").gameObject;
                        tipObj.SetActive(true);
                        ToolsCommon.DelayedTime(0.5f, () =>
                        {
                            tipObj.Hide();
                        });

                    });
                }

                itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
                itemGo.transform.SetParent(parentTrans, false);
                string path = null;
                {
                    path = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                }

                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
        });
    }
    /// <summary>
    /// 装配库
    /// </summary> 
    public void LoadItemAssets(EnumController.AssetType assetType, EnumController.AssetSmallType smallClass, GameObject mItemAssetGo)
    {
        // LoadItemAsset without OnRecycle and without the tip handler. Rows are appended to the
        // tiles already in the view.
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        controller.mode.SelectResourceDataFromAssetTypeAndSmallClass(assetType, smallClass, (List<DB_ResourceBean> dbList) =>
        {
            foreach (DB_ResourceBean resourceBean in dbList)
            {
                GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
                if (assetType != EnumController.AssetType.Scene)
                {
                    ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                    ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                    if (!itemDrag)
                    {
                        itemDrag = itemGo.AddComponent<ItemDragEvent>();
                    }
                    if (!itemSimulator)
                    {
                        itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                    }
                    itemDrag.type = assetType;
                    itemDrag.Name = resourceBean.ResourceName;
                    itemDrag.mItemAssetName = resourceBean.ResourcePath;
                    itemSimulator.assetName = resourceBean.ResourcePath;
                }
                itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
                itemGo.transform.SetParent(parentTrans, false);
                string path = null;
                {
                    path = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                }

                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
        });
    }

    /// <summary>
    /// Rebuilds the Action panel's list for one profession and action type. The content is moved
    /// back to its origin, and every existing child is passed to controller.GameDestroy before the
    /// query. Only layer 0 rows pass. The person-type filter covers only the Nan/Woman, Girl/Boy
    /// and YoungWoman/YoungMan pairs, so other character types accept every PersonType and get a
    /// null thumbnail path.
    /// </summary>
    public void ActionItemPanelShow(EnumController.ProfessionType professiontype, EnumController.SmallActionType actiontype, GameObject mActionAssetGo)
    {
        // This panel lives under mItemDict, not mAssetDict, so OnRecycle does not reach it. This
        // method destroys its children itself instead.
        Transform mContentTrans = mItemDict[EnumController.RightPanel.Action].transform.Find("Background/Scroll View_Action/Viewport/Content");
        mContentTrans.localPosition = Vector3.zero;
        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }
        foreach (Transform actionItemTrans in mContentTrans)
        {
            controller.GameDestroy(actionItemTrans.gameObject);
        }
        controller.mode.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, (List<DB_ActionBean> dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].Layer != 0)
                {
                    continue;
                }
                if (controller.allItemControl.CharacterType)
                {
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) &&
                        dblist[i].PersonType != 1)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) &&
                        dblist[i].PersonType != 2)
                    {
                        continue;
                    }

                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman) &&
                        dblist[i].PersonType != 3)
                    {
                        continue;
                    }
                }
                else
                {
                    if (dblist[i].PersonType == 2)
                    {
                        continue;
                    }
                }
                GameObject itemGo = controller.NewInstantiate(mActionAssetGo);
                itemGo.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                ActionEvent actionEvent = itemGo.GetComponent<ActionEvent>();
                if (!actionEvent)
                {
                    actionEvent = itemGo.AddComponent<ActionEvent>();
                }
                actionEvent.NaActionStatus = dblist[i].NaActionId;
                actionEvent.NvActionStatus = dblist[i].NvActionId;
                // The tile keeps the action type that was requested, not a type read from the row.
                // All tiles built by one call share it.
                actionEvent.type = actiontype;
                actionEvent.Name = dblist[i].ActionName;
                itemGo.transform.SetParent(mContentTrans, false);
                itemGo.name = dblist[i].NaActionId.ToString();

                string path = null;
                // Male types use NaActionId and female types use NvActionId. Only the three pairs
                // above have branches, and without a character NaActionId is used.
                if (controller.allItemControl.CharacterType)
                {
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }
                }
                else
                {
                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                }
                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
        });
    }
    /// <summary>
    /// Same as ActionItemPanelShow but without destroying the existing children, so each call
    /// appends another batch of tiles.
    /// </summary>
    public void ActionItemPanelShows(EnumController.ProfessionType professiontype, EnumController.SmallActionType actiontype, GameObject mActionAssetGo)
    {
        Transform mContentTrans = mItemDict[EnumController.RightPanel.Action].transform.Find("Background/Scroll View_Action/Viewport/Content");
        mContentTrans.localPosition = Vector3.zero;
        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }
        controller.mode.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, (List<DB_ActionBean> dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].Layer != 0)
                {
                    continue;
                }
                if (controller.allItemControl.CharacterType)
                {
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) &&
                        dblist[i].PersonType != 1)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) &&
                        dblist[i].PersonType != 2)
                    {
                        continue;
                    }

                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan) &&
                        dblist[i].PersonType != 3)
                    {
                        continue;
                    }
                }
                else
                {
                    if (dblist[i].PersonType == 2)
                    {
                        continue;
                    }
                }
                GameObject itemGo = controller.NewInstantiate(mActionAssetGo);
                itemGo.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                ActionEvent actionEvent = itemGo.GetComponent<ActionEvent>();
                if (!actionEvent)
                {
                    actionEvent = itemGo.AddComponent<ActionEvent>();
                }
                actionEvent.NaActionStatus = dblist[i].NaActionId;
                actionEvent.NvActionStatus = dblist[i].NvActionId;
                actionEvent.type = actiontype;
                actionEvent.Name = dblist[i].ActionName;
                itemGo.transform.SetParent(mContentTrans, false);
                itemGo.name = dblist[i].NaActionId.ToString();

                string path = null;
                if (controller.allItemControl.CharacterType)
                {
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }
                }
                else
                {
                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                }
                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
        });
    }

    /// <summary>
    /// Rebuilds the Face panel. Existing children are destroyed, then rows of the given profession
    /// and action type are listed as ActionEventFace tiles with .jpg thumbnails. The person-type
    /// filter here includes OldMan/OldWoman, NewMan/NewWoman, Baby and ViceMan, but the thumbnail
    /// branches stop at YoungMan/YoungWoman, so those later types get a null path and no image.
    /// </summary>
    public void FaceItemPanelShow(EnumController.ProfessionType professiontype, EnumController.SmallActionType actiontype, GameObject mActionAssetGo)
    {
        Transform mContentTrans = mItemDict[EnumController.RightPanel.Face].transform.Find("Background/Scroll View_Action/Viewport/Content");
        mContentTrans.transform.localPosition = Vector3.zero;
        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }
        foreach (Transform facego in mContentTrans)
        {
            controller.GameDestroy(facego.gameObject);
        }
        controller.mode.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, (List<DB_ActionBean> dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                // A row is skipped only when its Status is not 1 and its Layer is not 1, so either
                // condition is enough to list it. Example: Status 0 with Layer 1 is listed, Status
                // 1 with Layer 0 is listed, and Status 0 with Layer 0 is skipped.
                if (dblist[i].Status != 1 && dblist[i].Layer != 1)
                {
                    continue;
                }
                if (controller.allItemControl.CharacterType)
                {
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) &&
                        dblist[i].PersonType != 1)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) &&
                        dblist[i].PersonType != 2)
                    {
                        continue;
                    }

                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan) &&
                        dblist[i].PersonType != 3)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman) &&
                        dblist[i].PersonType != 4)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman) &&
                        dblist[i].PersonType != 5)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby &&
                        dblist[i].PersonType != 6)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.ViceMan &&
                        dblist[i].PersonType != 7)
                    {
                        continue;
                    }
                }
                else
                {
                    if (dblist[i].PersonType == 2)
                    {
                        continue;
                    }
                }
                GameObject itemGo = controller.NewInstantiate(mActionAssetGo);
                itemGo.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                ActionEventFace actionEvent = itemGo.GetComponent<ActionEventFace>();
                if (!actionEvent)
                {
                    actionEvent = itemGo.AddComponent<ActionEventFace>();
                }
                actionEvent.NaActionStatus = dblist[i].NaActionId;
                actionEvent.NvActionStatus = dblist[i].NvActionId;
                // The tile takes the requested action type, which FaceAllocate and the search
                // always pass as Face.
                actionEvent.type = actiontype;
                actionEvent.Name = dblist[i].ActionName;
                itemGo.transform.SetParent(mContentTrans, false);
                itemGo.name = dblist[i].NaActionId.ToString();
                string path = null;
                if (controller.allItemControl.CharacterType)
                {
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }
                }
                else
                {
                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                }

                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
        });
    }

    /// <summary>
    /// 清除所有物品
    /// </summary>
    /// <param name="assetType"></param>
    private void OnRecycle(EnumController.AssetType assetType)
    {
        // Hides every tile under the type's Viewport/Content without destroying it, then moves
        // that content back to its origin so the list starts at the top. Hidden tiles stay
        // parented there and stay referenced by the label caches, which is what lets the allocate
        // methods reshow them later. A type absent from mAssetDict is ignored.
        if (mAssetDict.ContainsKey(assetType))
        {
            foreach (Transform itemGo in mAssetDict[assetType].transform.Find("Viewport/Content"))
            {
                itemGo.gameObject.Hide();
            }
            mAssetDict[assetType].transform.Find("Viewport/Content").localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Character tab: hides the Charactor view, then either reshows the tiles cached under btnStr
    /// or builds them. Three labels load by theme (ClassRoom, HosPital, Coffee) and four by small
    /// class. PersonDic gets its entry only inside the loaders' callbacks, so a label whose queries
    /// return no rows is queried again on every click. Unknown labels build nothing and leave the
    /// view empty.
    /// </summary>
    public void PerSonAlloCate(string btnStr)
    {
        OnRecycle(EnumController.AssetType.Charactor);
        if (!PersonDic.ContainsKey(btnStr))
        {
            switch (btnStr)
            {
                case "主角":
                    ThemeItemAsset(btnStr, EnumController.AssetType.Charactor, EnumController.AssetTheme.ClassRoom,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "男":
                    ItemAsset(btnStr, EnumController.AssetType.Charactor, EnumController.AssetSmallType.First,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "女":
                    ItemAsset(btnStr, EnumController.AssetType.Charactor, EnumController.AssetSmallType.Sec,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "配角":
                    ThemeItemAsset(btnStr, EnumController.AssetType.Charactor, EnumController.AssetTheme.HosPital,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                // These two labels differ from the earlier single-character labels only by a
                // trailing space. They are distinct switch cases and distinct cache keys, and they
                // map to Third and Fourth instead of First and Sec.
                case "男 ":
                    ItemAsset(btnStr, EnumController.AssetType.Charactor, EnumController.AssetSmallType.Third,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "女 ":
                    ItemAsset(btnStr, EnumController.AssetType.Charactor, EnumController.AssetSmallType.Fourth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "群演":
                    ThemeItemAsset(btnStr, EnumController.AssetType.Charactor, EnumController.AssetTheme.Coffee,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
            }
        }
        else
        {
            // Cached path: no query and no download request. Tiles are shown again exactly as they
            // were built, including any lock overlay state.
            foreach (GameObject perSonItemGo in PersonDic[btnStr])
            {
                perSonItemGo.Show();
            }
        }
    }

    /// <summary>
    /// 游离层按钮添加字典
    /// </summary>
    public void InsideAllocate(string Btnstr)
    {
        // Inside-view tab, using the same cache-or-build pattern over InsideDic. Parent labels
        // loop over ranges: the integers 1 to 4 and 5 to 8 cast to AssetSmallType, and 1 to 3 cast
        // to AssetTheme. Every call adds its rows under the parent label's key, so the parent's
        // cached list is the union of those classes. isOne is not set here, so each ItemAsset call
        // with the default isTwo true issues its own ConnectedLoad, four for the first loop.
        OnRecycle(EnumController.AssetType.InsideView);
        if (!InsideDic.ContainsKey(Btnstr))
        {
            // oneName is assigned only on the uncached path. A cached label leaves whatever
            // top-level name was set last.
            oneName = "场景";
            switch (Btnstr)
            {
                case "建筑":
                    for (int i = 1; i < 5; i++)
                    {
                        ItemAsset(Btnstr, EnumController.AssetType.InsideView, (EnumController.AssetSmallType)i,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                    }
                    break;
                case "居民楼":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.First,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "办公楼":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.Sec,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "别墅":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.Third,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "其它建筑":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.Fourth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "构件":
                    for (int i = 5; i < 9; i++)
                    {
                        ItemAsset(Btnstr, EnumController.AssetType.InsideView, (EnumController.AssetSmallType)i,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                    }
                    break;
                case "道路":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.Fiveth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "植物":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.Sixth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "标识":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.Seventh,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "其它构件":
                    ItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetSmallType.Eighth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "主题":
                    for (int i = 1; i < 4; i++)
                    {
                        ThemeItemAsset(Btnstr, EnumController.AssetType.InsideView, (EnumController.AssetTheme)i,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                    }
                    break;
                case "教室":
                    ThemeItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetTheme.ClassRoom,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "医院":
                    ThemeItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetTheme.HosPital,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "咖啡厅":
                    ThemeItemAsset(Btnstr, EnumController.AssetType.InsideView, EnumController.AssetTheme.Coffee,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
            }
        }
        else
        {
            foreach (GameObject item in InsideDic[Btnstr])
            {
                item.Show();
            }
        }

    }
    /// <summary>
    /// 特效按钮
    /// </summary>
    /// <param name="Btnstr"></param>
    public void EeeectAllocate(string Btnstr)
    {
        // Effect tab over EffectDic. The combined label casts the integers 1 and 2 to
        // AssetSmallType, and the other two labels request First and Sec. Tiles reach EffectDic
        // through the per-row ItemAsset, which records Effect rows there.
        OnRecycle(EnumController.AssetType.Effect);
        if (!EffectDic.ContainsKey(Btnstr))
        {
            oneName = "特效";
            switch (Btnstr)
            {
                case "特效":
                    for (int i = 1; i < 3; i++)
                    {
                        ItemAsset(Btnstr, EnumController.AssetType.Effect, (EnumController.AssetSmallType)i, controller.view.rightPanelCanvas.mItemAssetGo);
                    }
                    break;
                case "静态特效":
                    ItemAsset(Btnstr, EnumController.AssetType.Effect, EnumController.AssetSmallType.First, controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
                case "动态特效":
                    ItemAsset(Btnstr, EnumController.AssetType.Effect, EnumController.AssetSmallType.Sec, controller.view.rightPanelCanvas.mItemAssetGo);
                    break;
            }
        }
        else
        {
            foreach (GameObject item in EffectDic[Btnstr])
            {
                item.Show();
            }
        }

    }

    /// <summary>
    /// Only stores the second-level name. It takes effect on the next ConnectedLoad issued by
    /// ItemAsset, whether or not a label is cached.
    /// </summary>
    public void SetTwonName(string setName)
    {
        twoName = setName;
    }
    /// <summary>
    /// 游离层按钮添加字典
    /// </summary>
    public void OutSideAllocate111(string BtnStr, bool isTwo = false)
    {
        // Outside-view tab using its own label set. Each uncached case loads its rows and then
        // hands the same label to OutSideAllocate, which hides the view again, updates the names
        // and resolves the label against its own case list. Parent labels set isOne and loop
        // ItemAsset with isTwo false, so only the first pass contacts the downloader.
        OnRecycle(EnumController.AssetType.OutsideView);
        // The canvas is told the current label before the cache check, so it is updated for both
        // cached and new labels.
        controller.view.rightPanelCanvas.ButStr = BtnStr;
        if (!OutsideDic.ContainsKey(BtnStr))
        {
            oneName = "道具";
            // isTwo decides which level this label fills: true stores it as the second-level name,
            // false as the third. This happens only on the uncached path here, unlike
            // OutSideAllocate.
            if (isTwo)
            {
                twoName = BtnStr;
            }
            else
            {
                threeName = BtnStr;
            }

            switch (BtnStr)
            {
                case "家居":
                    isOne = true;
                    // Example: this loop casts 1 through 6. The first ItemAsset call finds isOne
                    // true, clears it and calls ConnectedLoad. The other five find isOne false and
                    // isTwo false and skip the request.
                    for (int i = 1; i < 7; i++)
                    {
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                           controller.view.rightPanelCanvas.mItemAssetGo, false);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "桌台":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.First,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "椅凳":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sec,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "床类":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Third,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "柜类":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fourth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "沙发":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fiveth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "其它家居":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sixth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "电器":
                    isOne = true;
                    for (int i = 7; i < 12; i++)
                    {
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                 controller.view.rightPanelCanvas.mItemAssetGo, false);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "灯具":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Seventh,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "电视":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Eighth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "电脑":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Nighth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "音响":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Tenth,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "其它电器":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Eleven,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "陈设饰品":
                    isOne = true;
                    for (int i = 12; i < 16; i++)
                    {
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                           controller.view.rightPanelCanvas.mItemAssetGo, false);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "盆栽":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Twelve,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "挂件":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Thirteen,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "窗帘":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fourteen,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "其它饰品":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fifteen,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "厨卫":
                    isOne = true;
                    for (int i = 16; i < 19; i++)
                    {
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                            controller.view.rightPanelCanvas.mItemAssetGo, false);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "浴具":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sixteen,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "厨具":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Seventeen,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "其它卫具":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Eighteen,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "交通工具":
                    isOne = true;
                    for (int i = 19; i < 23; i++)
                    {
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                            controller.view.rightPanelCanvas.mItemAssetGo, false);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "汽车":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Nineteen,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "飞机":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sixty,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "火车":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyOne,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "其它工具":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyTwo,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "电子设备":
                    isOne = true;
                    for (int i = 23; i < 27; i++)
                    {
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                            controller.view.rightPanelCanvas.mItemAssetGo, false);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "手机":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyThree,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "IPAD":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyFour,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "相机":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyFive,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "耳机":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentySix,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "随身物品":
                    isOne = true;
                    for (int i = 27; i < 30; i++)
                    {
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                            controller.view.rightPanelCanvas.mItemAssetGo, false);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "手表":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentySeven,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "物品":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyEight,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "证件":
                    ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyNine,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "主题道具":
                    isOne = true;
                    for (int i = 1; i < 4; i++)
                    {
                        ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetTheme)i,
                              controller.view.rightPanelCanvas.mItemAssetGo);
                    }
                    OutSideAllocate(BtnStr);
                    break;
                case "教室":
                    ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetTheme.ClassRoom,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "医院":
                    ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetTheme.HosPital,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
                case "咖啡厅":
                    ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetTheme.Coffee,
                        controller.view.rightPanelCanvas.mItemAssetGo);
                    OutSideAllocate(BtnStr);
                    break;
            }
        }
        else
        {
            // Cached tiles are reshown according to PublicAttribute.AssetDownLoadType. Have shows
            // tiles whose RightPanelItemClick.loadType is Have, All shows every tile, and Not
            // shows the rest. Any other value shows nothing. In the Have and Not modes every
            // cached tile must carry RightPanelItemClick. Tiles built by the per-row ItemAsset are
            // marked Have there.
            foreach (GameObject item in OutsideDic[BtnStr])
            {
                if (PublicAttribute.AssetDownLoadType == EnumController.AssetDownLoadType.Have)
                {
                    if (item.GetComponent<RightPanelItemClick>().loadType == EnumController.AssetDownLoadType.Have)
                    {
                        item.Show();
                    }

                }
                else if (PublicAttribute.AssetDownLoadType == EnumController.AssetDownLoadType.All)
                {
                    item.Show();
                }
                else if (PublicAttribute.AssetDownLoadType == EnumController.AssetDownLoadType.Not)
                {
                    if (item.GetComponent<RightPanelItemClick>().loadType != EnumController.AssetDownLoadType.Have)
                    {
                        item.Show();
                    }
                }
            }
        }
        // Recorded for the parameterless ItemAsset(), which adds its tile under this label.
        mBtnstr = BtnStr;
    }
    /// <summary>
    /// Outside-view tab with a second, larger label set. It uses the same cache-or-build pattern
    /// over OutsideDic and the same download-type filter on reshow. Parent labels set isOne and
    /// loop ItemAsset over integer ranges cast to AssetSmallType with isTwo false. A few parents
    /// set isOne before a single call with the default isTwo, which then reaches ConnectedLoad
    /// through the isOne branch and clears the flag.
    /// </summary>
    public void OutSideAllocate(string BtnStr, bool isTwo = false)
    {
        OnRecycle(EnumController.AssetType.OutsideView);
        controller.view.rightPanelCanvas.ButStr = BtnStr;
        // The names are set for a cached category too, as the expand arrow (SetTwonName) sets them, so
        // the next request asks the server for the level the user is in.
        oneName = "道具";
        if (isTwo)
        {
            twoName = BtnStr;
        }
        else
        {
            threeName = BtnStr;
        }
        // A null label throws ArgumentNullException in ContainsKey here, before the null test
        // below is reached, so callers must pass a string.
        if (!OutsideDic.ContainsKey(BtnStr))
        {
            if (BtnStr != null)
            {
                switch (BtnStr)
                {
                    case "建筑":
                        isOne = true;
                        for (int i = 1; i < 5; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "居民楼":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.First,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "办公楼":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sec,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "别墅":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Third,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "其他建筑":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fourth,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "公共设施":
                        isOne = true;
                        for (int i = 5; i < 7; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "公共物品":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fiveth,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "标识":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sixth,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "植物":
                        isOne = true;
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Seventh,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "房屋软装":
                        isOne = true;
                        // This range 8 to 27 spans the ranges of several later parent labels (8-9,
                        // 10-12, 13-14, 15-16) and the single classes after them. One click
                        // therefore issues twenty pairs of queries and files every result under
                        // this one label.
                        for (int i = 8; i < 28; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "桌子":
                        isOne = true;
                        for (int i = 8; i < 10; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "办公桌":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Eighth,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "家居桌":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Nighth,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "椅子":
                        isOne = true;
                        for (int i = 10; i < 13; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "办公椅":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Tenth,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "家居椅":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Eleven,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "公共椅":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Twelve,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "床":
                        isOne = true;
                        for (int i = 13; i < 15; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "家居床":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Thirteen,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "特殊床":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fourteen,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "柜子":
                        isOne = true;
                        for (int i = 15; i < 17; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "办公柜":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fifteen,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "家居柜":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sixteen,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "沙发":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Seventeen,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "门":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Eighteen,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "灯具":
                        isOne = true;
                        for (int i = 19; i < 23; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "吊灯":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Nineteen,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "台灯":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Twenty,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "壁灯":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyOne,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "开关插座":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyTwo,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "枕头":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyThree,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "地毯":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyFour,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "壁画":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyFive,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "窗帘":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentySix,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "宣传画":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentySeven,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "家居装饰":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SeventyTwo,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "日常用品":
                        isOne = true;
                        // The range 28 to 44 covers the single classes listed below it. A later
                        // parent's loop over 43 and 44 queries the top of this range again under
                        // its own label.
                        for (int i = 28; i < 45; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "卫具":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyEight,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "厨具":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.TwentyNine,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "空调":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Thirty,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "音响":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtyOne,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "风扇":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtyTwo,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "冰箱":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtyThree,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "乐器":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtyFour,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "电视":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtyFive,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "箱包":
                        isOne = true;
                        for (int i = 36; i < 40; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "背包":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtySix,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "挎包":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtySeven,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "手提包":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtyEight,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "行李箱":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.ThirtyNine,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "书籍":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Forty,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "雨伞":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortyOne,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "时钟":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortyTwo,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "电吹风":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Seventy,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "证件":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SeventyOne,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "其他物品":
                        isOne = true;
                        for (int i = 43; i < 45; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "游泳圈":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortyThree,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "食物":
                        isOne = true;
                        for (int i = 45; i < 48; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "零食":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortyFive,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "酒水":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortySix,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "菜":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortySeven,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "武器":
                        isOne = true;
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortyEight,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "体育":
                        isOne = true;
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FortyNine,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "交通工具":
                        isOne = true;
                        // The range 50 to 54 matches the five single labels that follow, each of
                        // which queries one of these classes on its own.
                        for (int i = 50; i < 55; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "汽车":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Fifty,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "舰船":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftyOne,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "飞机":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftyTwo,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "火车":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftyThree,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "地铁":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftyFour,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "数码用品":
                        isOne = true;
                        for (int i = 55; i < 65; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "电脑整机":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftyFive,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "显示器":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftySix,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "机箱":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftySeven,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "笔记本电脑":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftyEight,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "平板电脑":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.FiftyNine,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "手机":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SixtyFive,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "其他数码":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.Sixty,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "数码配件":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SixtyOne,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "摄影摄像":
                        isOne = true;
                        for (int i = 62; i < 64; i++)
                        {
                            ItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetSmallType)i,
                                controller.view.rightPanelCanvas.mItemAssetGo, false);
                        }
                        break;
                    case "相机":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SixtyTwo,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "摄影机":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SixtyThree,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "医疗器材":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SixtyEight,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "实验器材":
                        ItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetSmallType.SixtyNine,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "":
                        isOne = true;
                        for (int i = 1; i < 4; i++)
                        {
                            ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, (EnumController.AssetTheme)i,
                                controller.view.rightPanelCanvas.mItemAssetGo);
                        }
                        break;
                    case "教室":
                        ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetTheme.ClassRoom,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "医院":
                        ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetTheme.HosPital,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                    case "咖啡厅":
                        ThemeItemAsset(BtnStr, EnumController.AssetType.OutsideView, EnumController.AssetTheme.Coffee,
                            controller.view.rightPanelCanvas.mItemAssetGo);
                        break;
                }
            }
        }
        else
        {
            // Same download-type filter as in OutSideAllocate111. Tiles whose
            // RightPanelItemClick.loadType was never set count as not Have.
            foreach (GameObject item in OutsideDic[BtnStr])
            {
                if (PublicAttribute.AssetDownLoadType == EnumController.AssetDownLoadType.Have)
                {
                    if (item.GetComponent<RightPanelItemClick>().loadType == EnumController.AssetDownLoadType.Have)
                    {
                        item.Show();
                    }

                }
                else if (PublicAttribute.AssetDownLoadType == EnumController.AssetDownLoadType.All)
                {
                    item.Show();
                }
                else if (PublicAttribute.AssetDownLoadType == EnumController.AssetDownLoadType.Not)
                {
                    if (item.GetComponent<RightPanelItemClick>().loadType != EnumController.AssetDownLoadType.Have)
                    {
                        item.Show();
                    }
                }
            }
        }
        mBtnstr = BtnStr;
    }
    /// <summary>
    /// Hides the Action view's tiles without touching ActionDic. The next ActionAllocate for a
    /// cached label reshows them.
    /// </summary>
    public void RecycleAction()
    {
        OnRecycle(EnumController.AssetType.Action);
    }
    /// <summary>
    /// Action tab over ActionDic. With a character selected, each character group has one combined
    /// label that loops the integers 1 to 5 as SmallActionType, plus five single labels for Walk,
    /// Run, Sit, Stand and Lie. Every case queries the Commonly profession, so the label prefix
    /// does not change the query; the character filter inside ActionPanelShow decides which rows
    /// appear. Without a character, only the first group of labels is handled.
    /// </summary>
    public void ActionAllocate(string BtnStr)
    {
        OnRecycle(EnumController.AssetType.Action);
        if (!ActionDic.ContainsKey(BtnStr))
        {
            if (controller.allItemControl.CharacterType)
            {
                switch (BtnStr)
                {
                    case "男常用":
                        // Five ActionPanelShow calls, each adding its matches under the same
                        // BtnStr key. The combined label's cache ends up as the union of all five
                        // action types.
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "男走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "女走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少年常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "少年走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少年跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少年坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少年站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少年躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少女常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "少女走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少女跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少女坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少女站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少女躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男孩常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "男孩走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男孩跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男孩坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男孩站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男孩躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女孩常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "女孩走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女孩跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女孩坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女孩站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女孩躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "老人走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人女常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "老人女走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人女跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人女坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人女站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人女躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男二常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "男二走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男二跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男二坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男二站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男二躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女二常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "女二走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女二跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女二坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女二站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女二躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "婴儿常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "婴儿走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "婴儿跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "婴儿坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "婴儿站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "婴儿躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                }
            }
            else
            {
                // With no character selected, only the first group's six labels build anything.
                // Other labels fall through, and ActionDic stays without an entry for them.
                switch (BtnStr)
                {
                    case "男常用":
                        for (int i = 1; i < 6; i++)
                        {
                            ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, (EnumController.SmallActionType)i, controller.view.rightPanelCanvas.mActionAssetGo);
                        }
                        break;
                    case "男走姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Walk, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男跑姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Run, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男坐姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Sit, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男站姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Stand, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男躺姿":
                        ActionPanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Lie, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                }
            }
        }
        else
        {
            foreach (GameObject item in ActionDic[BtnStr])
            {
                item.Show();
            }
        }
    }

    /// <summary>
    /// Face tab over FaceDic. Every recognised label issues the same Commonly/Face query, so the
    /// tiles differ only through the character filter in FacePanelShow. Without a character, only
    /// one label is handled.
    /// </summary>
    public void FaceAllocate(string BtnStr)
    {
        OnRecycle(EnumController.AssetType.Face);
        if (!FaceDic.ContainsKey(BtnStr))
        {
            if (controller.allItemControl.CharacterType)
            {
                switch (BtnStr)
                {
                    case "男常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少年常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "少女常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男孩常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女孩常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "老人女常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "男二常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "女二常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                    case "婴儿常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                }
            }
            else
            {
                switch (BtnStr)
                {
                    case "男常用":
                        FacePanelShow(BtnStr, EnumController.ProfessionType.Commonly, EnumController.SmallActionType.Face, controller.view.rightPanelCanvas.mActionAssetGo);
                        break;
                }
            }
        }
        else
        {
            // The reshow uses the list built for this label under whichever character was selected
            // then. Switching characters does not rebuild a cached label.
            foreach (GameObject item in FaceDic[BtnStr])
            {
                item.Show();
            }
        }
    }
    /// <summary>
    /// 主题库
    /// </summary>
    /// <param name="assetType"></param>
    /// <param name="assetTheme"></param>
    /// <param name="mItemAssetGo"></param>
    private void ThemeItemAsset(string Btnstr, EnumController.AssetType assetType, EnumController.AssetTheme assetTheme, GameObject mItemAssetGo)
    {
        // Builds label-cached tiles for one asset type and theme. Unlike LoadThemeItemAsset, it
        // never recycles and it records each tile under Btnstr in PersonDic, InsideDic or
        // OutsideDic according to the type. It also sets the caption only for characters, adds the
        // tip flash, and applies VIP locking to character tiles. Thumbnails use CATCHPATH_PICTURE
        // plus ResourcePath plus ".png".
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        controller.mode.SelecetResourceDataFromAssetTypeAndTheme(assetType, assetTheme, (List<DB_ResourceBean> dbList) =>
        {
            foreach (DB_ResourceBean resourceBean in dbList)
            {
                GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
                if (assetType != EnumController.AssetType.Scene)
                {
                    ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                    ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                    if (!itemDrag)
                    {
                        itemDrag = itemGo.AddComponent<ItemDragEvent>();
                    }
                    if (!itemSimulator)
                    {
                        itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                    }
                    itemDrag.mItemAssetName = resourceBean.ResourcePath;
                    itemDrag.type = assetType;
                    itemDrag.Name = resourceBean.ResourceName;
                    itemSimulator.assetName = resourceBean.ResourcePath;
                }
                // The caption is written only for character tiles; inside- and outside-view theme
                // tiles keep the prefab's text.
                if (assetType == EnumController.AssetType.Charactor)
                {
                    itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
                }
                itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
                itemGo.transform.SetParent(parentTrans, false);

                if (assetType != EnumController.AssetType.Action && assetType != EnumController.AssetType.Face)
                {
                    Button but = itemGo.GetComponent<Button>();
                    but.onClick.AddListener(() =>
                    {
                        GameObject tipObj = itemGo.transform.Find("Tip").gameObject;
                        tipObj.SetActive(true);
                        ToolsCommon.DelayedTime(0.5f, () =>
                        {
                            tipObj.Hide();
                        });

                    });
                }
                // Character VIP handling. In the AB build, ClassRoom characters other than the two
                // base names are locked when the user has no VIP, and HosPital characters are
                // always added to PerSonIsVipList and locked without VIP. Outside the AB build,
                // only the crowd label is gated, and only for users without VIP.
                if (assetType == EnumController.AssetType.Charactor)
                {
                    if (!PersonDic.ContainsKey(Btnstr))
                    {
                        PersonDic.Add(Btnstr, new List<GameObject>());
                    }
                    PersonDic[Btnstr].Add(itemGo);
                    if (PublicAttribute.isABVersions)
                    {
                        if (assetTheme == EnumController.AssetTheme.ClassRoom && resourceBean.ResourceName != "男人" && resourceBean.ResourceName != "女人")
                        {
                            if (!PublicAttribute.IsDredgeVip)
                            {
                                PerSonIsVipList.Add(itemGo);
                                itemGo.transform.Find("UILock").gameObject.SetActive(true);
                            }
                        }
                        else if (assetTheme == EnumController.AssetTheme.HosPital)
                        {
                            PerSonIsVipList.Add(itemGo);
                            if (!PublicAttribute.IsDredgeVip)
                            {
                                PerSonIsVipList.Add(itemGo);
                                itemGo.transform.Find("UILock").gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        // Crowd tiles join PublicAttribute.uiLockList. The overlay is shown unless
                        // isUILock is set. Clicking the overlay runs VipCheck, or opens the user
                        // info panel when isVipLock is set.
                        if (Btnstr == "群演")
                        {
                            if (!PublicAttribute.IsDredgeVip)
                            {
                                PublicAttribute.uiLockList.Add(itemGo);
                                if (!PublicAttribute.isUILock)
                                {
                                    itemGo.transform.Find("UILock").gameObject.SetActive(true);
                                }
                                else
                                {
                                    itemGo.transform.Find("UILock").gameObject.SetActive(false);
                                }
                                itemGo.transform.Find("UILock").GetComponent<Button>().onClick.AddListener(delegate
                                {
                                    Debug.LogError("UILock群演");
                                    if (!PublicAttribute.isVipLock)
                                    {
                                        controller.controllerCommon.VipCheck("群演");
                                    }
                                    else
                                    {
                                        controller.tool.ShowUserInfoPanel();
                                    }
                                });
                            }
                        }
                    }
                }
                else if (assetType == EnumController.AssetType.InsideView)
                {
                    if (!InsideDic.ContainsKey(Btnstr))
                    {
                        InsideDic.Add(Btnstr, new List<GameObject>());
                    }
                    InsideDic[Btnstr].Add(itemGo);
                }
                else if (assetType == EnumController.AssetType.OutsideView)
                {
                    // Theme rows are filed under the label passed in, so the combined theme label
                    // caches all three themes together.
                    if (!OutsideDic.ContainsKey(Btnstr))
                    {
                        OutsideDic.Add(Btnstr, new List<GameObject>());
                    }
                    OutsideDic[Btnstr].Add(itemGo);
                }
                string path = null;
                {
                    path = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
                }

                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().LoadImageCached("file:///" + path, itemGo);
                }
            }
        });
    }
    /// <summary>
    /// 装配库
    /// </summary> 
    public void ItemAsset(string btnstr, EnumController.AssetType assetType, EnumController.AssetSmallType smallClass, GameObject mItemAssetGo, bool isTwo = true)
    {
        // Issues two queries for one asset type and small class: the built-in rows, and the user's
        // ordered rows. The user rows are built with isAB true, so they take their thumbnail from
        // their own path and carry URL data. Both feed the per-row builder under the same label.
        // The method then may ask resourceDownload.ConnectedLoad for the category named by
        // oneName, twoName and threeName, and records its arguments for ItemAsset().
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        controller.mode.SelectResourceDataFromAssetTypeAndSmallClass(assetType, smallClass, (List<DB_ResourceBean> dbList) =>
        {
            ItemAsset(dbList, mItemAssetGo, assetType, parentTrans, btnstr);
        });
        // The user query takes the enum values as integers; the built-in query takes the enums
        // themselves.
        controller.mode.SelectOrderUserDataByResourceTypeAndSmallClass((int)assetType, (int)smallClass, (List<DB_ResourceBean> dbList) =>
        {
            ItemAsset(dbList, mItemAssetGo, assetType, parentTrans, btnstr, true);
        });
        // ConnectedLoad runs when isOne is set, and the flag is consumed here, or when isTwo is
        // true. Example: a parent loop passes isTwo false, so only its first pass, which finds
        // isOne true, calls it. A single-label call with the default isTwo true calls it every
        // time.
        if (isOne)
        {
            isOne = false;
            controller.resourceDownload.ConnectedLoad(assetType, parentTrans, mItemAssetGo, oneName, twoName, threeName, btnstr);
        }
        else
        {
            if (isTwo)
            {
                controller.resourceDownload.ConnectedLoad(assetType, parentTrans, mItemAssetGo, oneName, twoName, threeName, btnstr);
            }
        }
        // These reflect the latest call only. After a parent loop they hold the last small class's
        // arguments, which share the same content transform and label.
        mItemAsset = mItemAssetGo;
        mAssetType = assetType;
        mParentTrans = parentTrans;
        mBtnstr = btnstr;
    }

    private void ItemAsset(List<DB_ResourceBean> dbList, GameObject mItemAssetGo, EnumController.AssetType assetType, Transform parentTrans, string Btnstr, bool isAB = false)
    {
        // Rows are built in list order. An empty list adds nothing and leaves the label's cache
        // entry uncreated.
        foreach (DB_ResourceBean item in dbList)
        {
            ItemAsset(item, mItemAssetGo, assetType, parentTrans, Btnstr, isAB);
        }
    }

    public void ItemAsset()
    {
        // Adds one tile for PublicAttribute.dbBean, treated as a user resource (isAB), to the view
        // and label recorded by the last ItemAsset call. The collect builders update the prefab,
        // type and content but not the label.
        ItemAsset(PublicAttribute.dbBean, mItemAsset, mAssetType, mParentTrans, mBtnstr, true);
    }

    /// <summary>
    /// Builds one resource tile. It marks the tile as downloaded, wires drag components for
    /// non-Scene types, captions and parents the tile, records it in its type's label cache,
    /// applies AB-build VIP locks to characters, loads the thumbnail, and adds the tip flash for
    /// types other than Action and Face.
    /// </summary>
    private void ItemAsset(DB_ResourceBean resourceBean, GameObject mItemAssetGo, EnumController.AssetType assetType, Transform parentTrans, string Btnstr, bool isAB = false)
    {
        GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
        // The prefab must carry RightPanelItemClick. The Have mark set here is what the
        // download-type filter in the outside allocate methods reads on reshow.
        itemGo.GetComponent<RightPanelItemClick>().loadType = EnumController.AssetDownLoadType.Have;
        if (assetType != EnumController.AssetType.Scene)
        {
            ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
            ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
            if (!itemDrag)
            {
                itemDrag = itemGo.AddComponent<ItemDragEvent>();
            }
            if (!itemSimulator)
            {
                itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
            }
            // User rows also carry their own path and the download URL from Reserved1 on both drag
            // components.
            if (isAB)
            {
                itemDrag.resourcePath = resourceBean.ResourcePath;
                itemSimulator.resourcePath = resourceBean.ResourcePath;
                itemDrag.urlPath = resourceBean.Reserved1;
                itemSimulator.urlPath = resourceBean.Reserved1;
            }
            itemDrag.type = assetType;
            itemDrag.Name = resourceBean.ResourceName;
            itemDrag.mItemAssetName = resourceBean.ResourcePath;
            itemSimulator.assetName = resourceBean.ResourcePath;
        }
        if (assetType == EnumController.AssetType.Effect && resourceBean.SmallClass == "2")
        {
            itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
        }
        itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
        if (assetType == EnumController.AssetType.Charactor)
        {
            itemGo.transform.Find("Text").GetComponent<Text>().text = resourceBean.ResourceName;
        }
        itemGo.name = assetType.ToString() + "_" + resourceBean.Id;
        itemGo.transform.SetParent(parentTrans, false);
        // Recording the tile under Btnstr lets a repeat click reshow it instead of querying again.
        // Only Charactor, InsideView, OutsideView and Effect tiles are recorded; other types are
        // not cached here.
        if (assetType == EnumController.AssetType.Charactor)
        {
            if (!PersonDic.ContainsKey(Btnstr))
            {
                PersonDic.Add(Btnstr, new List<GameObject>());
            }
            PersonDic[Btnstr].Add(itemGo);
            // In the AB build, characters under the two single-character labels are locked without
            // VIP, except the base name for each label. For the first label, the tile joins
            // PerSonIsVipList whether or not the user has VIP; for the second, it joins only when
            // it is locked.
            if (PublicAttribute.isABVersions)
            {
                if (Btnstr == "男")
                {
                    if (resourceBean.ResourceName != "男人")
                    {
                        PerSonIsVipList.Add(itemGo);
                        if (!PublicAttribute.IsDredgeVip)
                        {
                            itemGo.transform.Find("UILock").gameObject.SetActive(true);
                            PerSonIsVipList.Add(itemGo);
                        }
                    }
                }
                else if (Btnstr == "女")
                {
                    if (resourceBean.ResourceName != "女人")
                    {
                        if (!PublicAttribute.IsDredgeVip)
                        {
                            itemGo.transform.Find("UILock").gameObject.SetActive(true);
                            PerSonIsVipList.Add(itemGo);
                        }
                    }
                }
            }
        }
        else if (assetType == EnumController.AssetType.InsideView)
        {
            if (!InsideDic.ContainsKey(Btnstr))
            {
                InsideDic.Add(Btnstr, new List<GameObject>());
            }
            InsideDic[Btnstr].Add(itemGo);
        }
        else if (assetType == EnumController.AssetType.OutsideView)
        {
            if (!OutsideDic.ContainsKey(Btnstr))
            {
                OutsideDic.Add(Btnstr, new List<GameObject>());
            }
            OutsideDic[Btnstr].Add(itemGo);
        }
        else if (assetType == EnumController.AssetType.Effect)
        {
            if (!EffectDic.ContainsKey(Btnstr))
            {
                EffectDic.Add(Btnstr, new List<GameObject>());
            }
            EffectDic[Btnstr].Add(itemGo);
        }
        string path = null;
        // User rows use the same extension swap as the search (x/y/model.ab becomes
        // x/y/model.png), with no cache-folder prefix. Built-in rows use CATCHPATH_PICTURE plus
        // ResourcePath plus ".png".
        if (isAB)
        {
            for (int i = 0; i < resourceBean.ResourcePath.Split('.').Length - 1; i++)
            {
                path += resourceBean.ResourcePath.Split('.')[i] + ".";
            }
            path += "png";

        }
        else
        {
            path = Constant.CATCHPATH_PICTURE + resourceBean.ResourcePath + ".png";
        }

        if (File.Exists(path))
        {
            AsyncImageLoader.shareInstance().LoadImageCached("file:///" + path, itemGo);


        }
        if (assetType != EnumController.AssetType.Action && assetType != EnumController.AssetType.Face)
        {
            Button but = itemGo.GetComponent<Button>();
            but.onClick.AddListener(() =>
            {
                GameObject tipObj = itemGo.transform.Find("Tip").gameObject;
                tipObj.SetActive(true);
                ToolsCommon.DelayedTime(0.5f, () =>
                {
                    tipObj.Hide();
                });

            });
        }
    }
    /// <summary>
    /// 动作数据显示
    /// </summary>
    /// <param name="professiontype"></param>
    /// <param name="actiontype"></param>
    public void ActionPanelShow(string BtnStr, EnumController.ProfessionType professiontype, EnumController.SmallActionType actiontype, GameObject mActionAssetGo)
    {
        // Adds action tiles for one profession and action type to the Action panel and records
        // them under BtnStr in ActionDic. Neither the content nor ActionDic is cleared here;
        // ActionAllocate relies on OnRecycle and the cache for that. Filtering matches
        // ActionSearchPanelShow without the name test: layer 0 only, plus the six-code person-type
        // filter.
        Transform mContentTrans = mItemDict[EnumController.RightPanel.Action].transform.Find("Background/Scroll View_Action/Viewport/Content");
        mContentTrans.localPosition = Vector3.zero;

        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }

        controller.mode.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, (List<DB_ActionBean> dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].Layer != 0)
                {
                    continue;
                }

                if (controller.allItemControl.CharacterType)
                {
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) &&
                        dblist[i].PersonType != 1)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) &&
                        dblist[i].PersonType != 2)
                    {
                        continue;
                    }

                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan) &&
                        dblist[i].PersonType != 3)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman) &&
                        dblist[i].PersonType != 4)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman) &&
                        dblist[i].PersonType != 5)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby &&
                        dblist[i].PersonType != 6)
                    {
                        continue;
                    }
                }
                else
                {
                    if (dblist[i].PersonType == 2)
                    {
                        continue;
                    }
                }
                GameObject itemGo = controller.NewInstantiate(mActionAssetGo);
                itemGo.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;

                ActionEvent actionEvent = itemGo.GetComponent<ActionEvent>();
                if (!actionEvent)
                {
                    actionEvent = itemGo.AddComponent<ActionEvent>();
                }
                // Free-tier lock: outside the AB build and without VIP, a row stays unlocked only
                // if its name equals the literal prefix followed by its list index plus one, or
                // equals the second literal. Example: the row at index 0 is free when its name
                // ends in 1. Locked tiles join uiLockList. When isUILock is not set, the overlay
                // shows and the tile's button is disabled; otherwise the overlay hides and the
                // button works.
                if ((!PublicAttribute.isABVersions) && (!PublicAttribute.IsDredgeVip))
                {
                    if (!dblist[i].ActionName.Equals("走路" + (i + 1).ToString()) && !dblist[i].ActionName.Equals("跑1"))
                    {
                        PublicAttribute.uiLockList.Add(itemGo);
                        if (!PublicAttribute.isUILock)
                        {
                            itemGo.transform.Find("UILock").gameObject.SetActive(true);
                            itemGo.GetComponent<Button>().interactable = false;
                        }
                        else
                        {
                            itemGo.GetComponent<Button>().interactable = true;
                            itemGo.transform.Find("UILock").gameObject.SetActive(false);
                        }
                        // The overlay's Image must receive raycasts so its own Button can take the
                        // click while the tile button underneath is disabled.
                        itemGo.transform.Find("UILock").GetComponent<Image>().raycastTarget = true;
                        // The overlay click runs VipCheck, or opens the user info panel when
                        // isVipLock is set.
                        itemGo.transform.Find("UILock").GetComponent<Button>().onClick.AddListener(delegate
                        {
                            if (!PublicAttribute.isVipLock)
                            {
                                controller.controllerCommon.VipCheck("动作");
                            }
                            else
                            {
                                controller.tool.ShowUserInfoPanel();
                            }
                        });
                    }

                }
                actionEvent.NaActionStatus = dblist[i].NaActionId;
                actionEvent.NvActionStatus = dblist[i].NvActionId;
                actionEvent.type = actiontype;
                actionEvent.Name = dblist[i].ActionName;
                itemGo.transform.SetParent(mContentTrans, false);
                itemGo.name = dblist[i].NaActionId.ToString();

                // The entry is created on the first row that passes. If no row passes, ActionDic
                // never gets the key, and the label is queried again on the next click.
                if (!ActionDic.ContainsKey(BtnStr))
                {
                    ActionDic.Add(BtnStr, new List<GameObject>());
                }
                ActionDic[BtnStr].Add(itemGo);
                string path = null;
                if (controller.allItemControl.CharacterType)
                {
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".png";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                    }
                }
                else
                {
                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".png";
                }
                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().LoadImageCached("file:///" + path, itemGo);
                }
            }
        });
    }
    /// <summary>
    /// 表情数据显示
    /// </summary>
    /// <param name="professiontype"></param>
    /// <param name="actiontype"></param>
    public void FacePanelShow(string BtnStr, EnumController.ProfessionType professiontype, EnumController.SmallActionType actiontype, GameObject mActionAssetGo)
    {
        // Face-panel counterpart of ActionPanelShow. It appends ActionEventFace tiles under BtnStr
        // in FaceDic, using the Status/Layer test of FaceItemPanelShow, the seven-code person-type
        // filter and .jpg thumbnails. It applies no VIP lock.
        Transform mContentTrans = mItemDict[EnumController.RightPanel.Face].transform.Find("Background/Scroll View_Action/Viewport/Content");
        mContentTrans.transform.localPosition = Vector3.zero;
        if (!mActionAssetGo)
        {
            mActionAssetGo = Resources.Load<GameObject>("Prefabs/Img_Content");
        }
        controller.mode.SelectActionByProfessionTypeAndActionType(professiontype, actiontype, (List<DB_ActionBean> dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].Status != 1 && dblist[i].Layer != 1)
                {
                    continue;
                }
                if (controller.allItemControl.CharacterType)
                {
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman) &&
                        dblist[i].PersonType != 1)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy) &&
                        dblist[i].PersonType != 2)
                    {
                        continue;
                    }

                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan) &&
                        dblist[i].PersonType != 3)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman) &&
                        dblist[i].PersonType != 4)
                    {
                        continue;
                    }
                    if ((controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan ||
                         controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman) &&
                        dblist[i].PersonType != 5)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby &&
                        dblist[i].PersonType != 6)
                    {
                        continue;
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.ViceMan &&
                        dblist[i].PersonType != 7)
                    {
                        continue;
                    }
                }
                else
                {
                    if (dblist[i].PersonType == 2)
                    {
                        continue;
                    }
                }
                GameObject itemGo = controller.NewInstantiate(mActionAssetGo);
                itemGo.transform.Find("Text").GetComponent<Text>().text = dblist[i].ActionName;
                ActionEventFace actionEvent = itemGo.GetComponent<ActionEventFace>();
                if (!actionEvent)
                {
                    actionEvent = itemGo.AddComponent<ActionEventFace>();
                }
                actionEvent.NaActionStatus = dblist[i].NaActionId;
                actionEvent.NvActionStatus = dblist[i].NvActionId;
                actionEvent.type = actiontype;
                actionEvent.Name = dblist[i].ActionName;
                itemGo.transform.SetParent(mContentTrans, false);
                itemGo.name = dblist[i].NaActionId.ToString();

                if (!FaceDic.ContainsKey(BtnStr))
                {
                    FaceDic.Add(BtnStr, new List<GameObject>());
                }
                FaceDic[BtnStr].Add(itemGo);
                string path = null;
                if (controller.allItemControl.CharacterType)
                {
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Nan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }

                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NvActionId + ".jpg";
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                    {
                        path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                    }
                }
                else
                {
                    path = Constant.CATCHPATH_MOTINPICTURE + dblist[i].NaActionId + ".jpg";
                }

                if (File.Exists(path))
                {
                    AsyncImageLoader.shareInstance().loadImageCached(controller, "file:///" + path, itemGo.GetComponent<Image>(), null);
                }
            }
            // After the rows are built, the active children named 31 and 42 (their NaActionId) are
            // moved to sibling indices 0 and 1, which puts them at the head of the list. Hidden
            // tiles from earlier labels are ignored by the activeSelf test.
            foreach (Transform item in mContentTrans)
            {
                if (item.gameObject.activeSelf && item.gameObject.name == "42")
                {
                    item.transform.SetSiblingIndex(1);
                }
                else if (item.gameObject.activeSelf && item.gameObject.name == "31")
                {
                    item.transform.SetSiblingIndex(0);
                }
            }
        });
    }

    /// <summary>
    /// 刷新收藏界面
    /// </summary>
    public void RefreshCollectView(EnumController.CollectType type)
    {
        // Rebuilds the Collect view from userDataStoreModels, keeping the models whose integer
        // type equals the CollectType value. Old tiles are hidden, not destroyed, so each refresh
        // adds new tile objects under the content.
        OnRecycle(EnumController.AssetType.Collect);
        GameObject mItemAssetGo = controller.view.rightPanelCanvas.mItemAssetGo;
        Transform parentTrans = mAssetDict[EnumController.AssetType.Collect].transform.Find("Viewport/Content");

        foreach (var item in userDataStoreModels)
        {
            if (item.type == (int)type)
            {
                CollectViewLoadItem(mItemAssetGo, item, parentTrans);
            }
        }
    }

    /// <summary>
    /// One favourite tile, named by its id and captioned with its name, with its cover, as the
    /// LoadCollectItemWith* builders make them.
    /// </summary>
    public void CollectViewLoadItem(GameObject mItemAssetGo, UserDataStoreModel userDataStoreModel, Transform parentTrans)
    {
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }
        GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
        itemGo.name = userDataStoreModel.id.ToString();
        UserDataStoreViewItem viewItem = itemGo.GetComponent<UserDataStoreViewItem>();
        if (null == viewItem)
        {
            viewItem = itemGo.AddComponent<UserDataStoreViewItem>();
        }
        viewItem.Name = userDataStoreModel.name;
        itemGo.transform.SetParent(parentTrans, false);
        AsyncImageLoader.shareInstance().LoadImageCached(userDataStoreModel.cover, itemGo);
    }


    /// <summary>
    /// 刷新编辑界面
    /// </summary>
    public void RefreshEditObjtView(EnumController.EditObjType type)
    {
        // Builds the single background-board tile of the EditObj view, backed by the Item_BGPanel
        // asset. assetType is fixed to EditObj, so the Scene and Action/Face tests always pass and
        // the tile always gets drag components and the tip flash. The VIP lock applies only when
        // type is Bgboard and the user has no VIP.
        OnRecycle(EnumController.AssetType.EditObj);
        GameObject mItemAssetGo = controller.view.rightPanelCanvas.mItemAssetGo;
        EnumController.AssetType assetType = EnumController.AssetType.EditObj;
        Transform parentTrans = mAssetDict[assetType].transform.Find("Viewport/Content");
        {
            GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
            if (assetType != EnumController.AssetType.Scene)
            {
                ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
                ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
                if (!itemDrag)
                {
                    itemDrag = itemGo.AddComponent<ItemDragEvent>();
                }
                if (!itemSimulator)
                {
                    itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
                }
                itemDrag.type = assetType;
                itemDrag.Name = "背景板";
                itemDrag.mItemAssetName = "Item_BGPanel";
                itemSimulator.assetName = "Item_BGPanel";
            }
            if (type == EnumController.EditObjType.Bgboard)
            {
                Debug.LogError("背景板初始化");
                if (!PublicAttribute.IsDredgeVip)
                {
                    PublicAttribute.uiLockList.Add(itemGo);
                    if (!PublicAttribute.isUILock)
                    {
                        itemGo.transform.Find("UILock").gameObject.SetActive(true);
                    }
                    else
                    {
                        itemGo.transform.Find("UILock").gameObject.SetActive(false);
                    }
                    // Same overlay rule as the crowd characters: the click runs VipCheck, or opens
                    // the user info panel when isVipLock is set.
                    itemGo.transform.Find("UILock").GetComponent<Button>().onClick.AddListener(delegate
                    {
                        Debug.LogError("UILock背景板");
                        if (!PublicAttribute.isVipLock)
                        {
                            controller.controllerCommon.VipCheck("背景板");
                        }
                        else
                        {
                            controller.tool.ShowUserInfoPanel();
                        }
                    });
                }
            }

            itemGo.transform.Find("Text").GetComponent<Text>().text = "背景板";

            if (assetType != EnumController.AssetType.Action && assetType != EnumController.AssetType.Face)
            {
                Button but = itemGo.GetComponent<Button>();
                but.onClick.AddListener(() =>
                {
                    GameObject tipObj = itemGo.transform.Find("Tip").gameObject;
                    tipObj.SetActive(true);
                    ToolsCommon.DelayedTime(0.5f, () =>
                    {
                        tipObj.Hide();
                    });

                });
            }

            itemGo.transform.SetParent(parentTrans, false);
        }
    }

    public void LoadCollectWithPeople(List<CollectBean> collectList)
    {
        // Replaces the visible character tiles with favourite people: the Charactor view is
        // recycled and one tile is built per CollectBean. The new tiles are not recorded in
        // PersonDic, so a later PerSonAlloCate reshows only its own cached tiles.
        OnRecycle(EnumController.AssetType.Charactor);
        GameObject mItemAssetGo = controller.view.rightPanelCanvas.mItemAssetGo;
        Transform parentTrans = mAssetDict[EnumController.AssetType.Charactor].transform.Find("Viewport/Content");

        foreach (var item in collectList)
        {
            LoadCollectItemWithPeople(mItemAssetGo, item, parentTrans);
        }
    }

    /// <summary>
    /// Builds one favourite-character tile. A right-click rewires the shared
    /// CollectItemRightClickPanel's Move, Rename and Delete actions to this tile before showing the
    /// panel, so the panel acts on whichever tile opened it last. Dragging spawns ModelName and
    /// then applies the saved character data from collectBean.Data to the new object, through
    /// either drag component.
    /// </summary>
    public void LoadCollectItemWithPeople(GameObject mItemAssetGo, CollectBean collectBean, Transform parentTrans)
    {
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }

        GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
        itemGo.name = collectBean.Id.ToString();
        UserDataStoreViewItem viewItem = itemGo.GetComponent<UserDataStoreViewItem>();
        if (null == viewItem)
        {
            viewItem = itemGo.AddComponent<UserDataStoreViewItem>();
        }
        viewItem.Name = collectBean.Name;
        viewItem.mouseRightClickCallback = () =>
        {
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.MoveAction = (id) =>
            {
                controller.view.collectOptiontView.OptionId = id;
                controller.view.collectOptiontView.Show(CollectType.People, CollectOptionType.Move);
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.RenameAction = (id) =>
            {
                viewItem.ShowEditInput(id);
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.DeletedAction = (id) =>
            {
                // Delete hides the tile only when the JSON reply has status 1; any other status
                // leaves it visible. A reply that is not JSON, or whose status is not numeric,
                // throws in JsonMapper.ToObject or int.Parse.
                controller.stores.UserDataStoreDelete(id, (responce) =>
                {
                    JsonData resultJson = JsonMapper.ToObject(responce);
                    int status = int.Parse(resultJson["status"].ToString());
                    if (1 == status)
                    {
                        GameObjectExpansion.Hide(itemGo);
                        controller.view.hintCanvas.ToastPanel("删除成功", 1);
                    }
                });
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.Show(collectBean.Id);
        };
        viewItem.endEditCallback = (val, id) =>
        {
            // Rename ignores empty input, and the caption changes only after the server reports
            // status 1. The id comes from the right-click panel, not from the closure.
            if (String.IsNullOrEmpty(val)) return;
            CollectViewController.shareInstance.UpdateCollectData(id, val, null, null, (responce) =>
            {
                JsonData resultJson = JsonMapper.ToObject(responce);
                int status = int.Parse(resultJson["status"].ToString());
                if (1 == status)
                {
                    viewItem.Name = val;
                }
            });
        };

        ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
        ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
        if (!itemDrag) itemDrag = itemGo.AddComponent<ItemDragEvent>();
        if (!itemSimulator) itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
        // Shared by both drag paths, so a drop through either component restores the same saved
        // data onto the spawned object.
        Action<GameObject> onCreate = (obj) =>
        {
            SaveCharacterData saveData = new SaveCharacterData();
            saveData.LoadSaveData(collectBean.Data, obj);
        };
        itemDrag.needReset = false;
        itemDrag.type = EnumController.AssetType.Collect;
        itemDrag.Name = collectBean.Name;
        itemDrag.mItemAssetName = collectBean.ModelName;
        // assetName is emptied here and set to ModelName a few lines below, so its final value is
        // ModelName.
        itemSimulator.assetName = string.Empty;
        itemDrag.onCreated = (obj) =>
        {
            onCreate.Invoke(obj);
        };
        itemSimulator.NeedReset = false;
        itemSimulator.resourcePath = null;
        itemSimulator.assetName = collectBean.ModelName;
        itemSimulator._OnCreate = (obj) =>
        {
            onCreate.Invoke(obj);
        };
        itemGo.transform.SetParent(parentTrans, false);

        Button but = itemGo.GetComponent<Button>();
        but.onClick.AddListener(() =>
        {
            GameObject tipObj = itemGo.transform.Find("Tip").gameObject;
            tipObj.SetActive(true);
            ToolsCommon.DelayedTime(0.5f, () =>
            {
                tipObj.Hide();
            });

        });
        AsyncImageLoader.shareInstance().LoadImageCached(collectBean.Cover, itemGo);
        // Records this view for ItemAsset(), which would then add a resource tile to the character
        // content. mBtnstr is left unchanged.
        mItemAsset = mItemAssetGo;
        mAssetType = EnumController.AssetType.Charactor;
        mParentTrans = parentTrans;
    }

    public void LoadCollectWithAction(List<CollectBean> collectList)
    {
        // Replaces the Action view's tiles with favourite actions. They are not recorded in
        // ActionDic.
        OnRecycle(EnumController.AssetType.Action);
        GameObject mItemAssetGo = controller.view.rightPanelCanvas.mItemAssetGo;
        Transform parentTrans = mAssetDict[EnumController.AssetType.Action].transform.Find("Viewport/Content");

        foreach (var item in collectList)
        {
            LoadCollectItemWithAction(mItemAssetGo, item, parentTrans);
        }
    }

    /// <summary>
    /// Builds one favourite-action tile. It has no drag components. Its ActionEvent has
    /// IsUpdateAction off, and clicking it applies the saved full-body IK pose to the selected
    /// object. The right-click and rename wiring match the people tile, with Move opening the
    /// Action options.
    /// </summary>
    public void LoadCollectItemWithAction(GameObject mItemAssetGo, CollectBean collectBean, Transform parentTrans)
    {
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }

        GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
        itemGo.name = collectBean.Id.ToString();
        ActionEvent actionEvent = itemGo.GetComponent<ActionEvent>();
        if (!actionEvent)
        {
            actionEvent = itemGo.AddComponent<ActionEvent>();
        }
        actionEvent.Name = collectBean.Name;
        actionEvent.IsUpdateAction = false;

        UserDataStoreViewItem viewItem = itemGo.GetComponent<UserDataStoreViewItem>();
        if (null == viewItem)
        {
            viewItem = itemGo.AddComponent<UserDataStoreViewItem>();
        }
        viewItem.Name = collectBean.Name;
        viewItem.mouseRightClickCallback = () =>
        {
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.MoveAction = (id) =>
            {
                controller.view.collectOptiontView.OptionId = id;
                controller.view.collectOptiontView.Show(CollectType.Action, CollectOptionType.Move);
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.RenameAction = (id) =>
            {
                viewItem.ShowEditInput(id);
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.DeletedAction = (id) =>
            {
                controller.stores.UserDataStoreDelete(id, (responce) =>
                {
                    JsonData resultJson = JsonMapper.ToObject(responce);
                    int status = int.Parse(resultJson["status"].ToString());
                    if (1 == status)
                    {
                        GameObjectExpansion.Hide(itemGo);
                        controller.view.hintCanvas.ToastPanel("删除成功", 1);
                    }
                });
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.Show(collectBean.Id);
        };
        viewItem.endEditCallback = (val, id) =>
        {
            if (String.IsNullOrEmpty(val)) return;
            CollectViewController.shareInstance.UpdateCollectData(id, val, null, null, (responce) =>
            {
                JsonData resultJson = JsonMapper.ToObject(responce);
                int status = int.Parse(resultJson["status"].ToString());
                if (1 == status)
                {
                    viewItem.Name = val;
                }
            });
        };

        Button but = viewItem.GetComponent<Button>();
        // RemoveAllListeners clears only listeners added in code before the pose handler is
        // installed. The selected object is read at click time, and if it has no
        // IKSolverFullBodyControl in its children nothing happens. The pose is applied 0.1 seconds
        // later with the third argument false.
        but.onClick.RemoveAllListeners();
        but.onClick.AddListener(() =>
        {
            GameObject roleGo = controller.allItemControl.SelectItemGo;
            {
                if (roleGo != null && roleGo.GetComponentInChildren<IKSolverFullBodyControl>())
                {
                    IKSolverFullBodyControl fullBody = roleGo.GetComponentInChildren<IKSolverFullBodyControl>();
                    ToolsCommon.DelayedTime(0.1f, () =>
                    {
                        FullIKPreserve.SetFullIKBody(collectBean.Data, fullBody, false);
                    });
                }
            }
        });

        itemGo.transform.SetParent(parentTrans, false);
        AsyncImageLoader.shareInstance().LoadImageCached(collectBean.Cover, itemGo);
        mItemAsset = mItemAssetGo;
        mAssetType = EnumController.AssetType.Action;
        mParentTrans = parentTrans;
    }

    public void LoadCollectView(CollectType collectType, List<CollectBean> collectList)
    {
        // Fills the Collect view with favourites of one CollectType. People, Action and BGPanel
        // each use their own builder; any other type builds no tiles, although the old ones have
        // already been hidden.
        OnRecycle(EnumController.AssetType.Collect);
        GameObject mItemAssetGo = controller.view.rightPanelCanvas.mItemAssetGo;
        Transform parentTrans = mAssetDict[EnumController.AssetType.Collect].transform.Find("Viewport/Content");
        foreach (var item in collectList)
        {
            if (collectType == CollectType.People)
            {
                LoadCollectItemWithPeople(mItemAssetGo, item, parentTrans);
            }
            else if (collectType == CollectType.Action)
            {
                LoadCollectItemWithAction(mItemAssetGo, item, parentTrans);
            }
            else if (collectType == CollectType.BGPanel)
            {
                Debug.LogError("LoadCollectView背景板");
                LoadCollectItemWithMore(mItemAssetGo, item, parentTrans);
            }
        }
    }

    public void LoadCollectWithBGPanel(List<CollectBean> collectList)
    {
        // Background-board favourites go into the EditObj view, alongside the tile that
        // RefreshEditObjtView builds there.
        OnRecycle(EnumController.AssetType.EditObj);
        GameObject mItemAssetGo = controller.view.rightPanelCanvas.mItemAssetGo;
        Transform parentTrans = mAssetDict[EnumController.AssetType.EditObj].transform.Find("Viewport/Content");

        foreach (var item in collectList)
        {
            LoadCollectItemWithMore(mItemAssetGo, item, parentTrans);
        }
    }

    /// <summary>
    /// Builds one favourite background-board tile, with the same right-click and rename wiring as
    /// the people tile and Move opening the BGPanel options. On drop, an object tagged uiselect is
    /// filled from the saved JSON: its data member is parsed by PictureObjItem, the three layer
    /// paths come from F0, F1 and F2, and the result is loaded through LoadDataWithNetwork. Objects
    /// with any other tag are left as spawned.
    /// </summary>
    public void LoadCollectItemWithMore(GameObject mItemAssetGo, CollectBean collectBean, Transform parentTrans)
    {
        if (!mItemAssetGo)
        {
            mItemAssetGo = Resources.Load<GameObject>("Prefabs/Img_Item");
        }

        GameObject itemGo = controller.NewInstantiate(mItemAssetGo);
        itemGo.name = collectBean.Id.ToString();
        UserDataStoreViewItem viewItem = itemGo.GetComponent<UserDataStoreViewItem>();
        if (null == viewItem)
        {
            viewItem = itemGo.AddComponent<UserDataStoreViewItem>();
        }
        viewItem.Name = collectBean.Name;
        viewItem.mouseRightClickCallback = () =>
        {
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.MoveAction = (id) =>
            {
                controller.view.collectOptiontView.OptionId = id;
                controller.view.collectOptiontView.Show(CollectType.BGPanel, CollectOptionType.Move);
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.RenameAction = (id) =>
            {
                viewItem.ShowEditInput(id);
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.DeletedAction = (id) =>
            {
                controller.stores.UserDataStoreDelete(id, (responce) =>
                {
                    JsonData resultJson = JsonMapper.ToObject(responce);
                    int status = int.Parse(resultJson["status"].ToString());
                    if (1 == status)
                    {
                        GameObjectExpansion.Hide(itemGo);
                        controller.view.hintCanvas.ToastPanel("删除成功", 1);
                    }
                });
            };
            controller.view.rightPanelCanvas.CollectItemRightClickPanel.Show(collectBean.Id);
        };
        viewItem.endEditCallback = (val, id) =>
        {
            if (String.IsNullOrEmpty(val)) return;
            CollectViewController.shareInstance.UpdateCollectData(id, val, null, null, (responce) =>
            {
                JsonData resultJson = JsonMapper.ToObject(responce);
                int status = int.Parse(resultJson["status"].ToString());
                if (1 == status)
                {
                    viewItem.Name = val;
                }
            });
        };

        ItemDragEvent itemDrag = itemGo.GetComponent<ItemDragEvent>();
        ItemTwoDimensionDrag itemSimulator = itemGo.GetComponent<ItemTwoDimensionDrag>();
        if (!itemDrag) itemDrag = itemGo.AddComponent<ItemDragEvent>();
        if (!itemSimulator) itemSimulator = itemGo.AddComponent<ItemTwoDimensionDrag>();
        Action<GameObject> onCreate = (obj) =>
        {
            var tag = obj.tag;
            if (tag == "uiselect")
            {
                var pictureItem = obj.GetComponent<PictureObjItem>();
                // The saved JSON must contain a data member. JsonMapper.ToObject throws on
                // malformed text, and a missing member fails in the indexer.
                JsonData data = JsonMapper.ToObject(collectBean.Data);
                JsonData picture = data["data"];
                var picturedata = pictureItem.ParseItemJson(picture.ToJson(), false);
                picturedata.BgPath = collectBean.F0;
                picturedata.GraffitiPath = collectBean.F1;
                picturedata.TextPath = collectBean.F2;

                pictureItem.LoadDataWithNetwork(picturedata);
            }
        };
        itemDrag.needReset = false;
        itemDrag.type = EnumController.AssetType.Collect;
        itemDrag.Name = collectBean.Name;
        itemDrag.mItemAssetName = collectBean.ModelName;
        itemSimulator.assetName = string.Empty;
        itemDrag.onCreated = (obj) =>
        {
            onCreate.Invoke(obj);
        };
        itemSimulator.resourcePath = null;
        itemSimulator.assetName = collectBean.ModelName;
        itemSimulator._OnCreate = (obj) =>
        {
            onCreate.Invoke(obj);
        };

        Button but = itemGo.GetComponent<Button>();
        but.onClick.AddListener(() =>
        {
            GameObject tipObj = itemGo.transform.Find("Tip").gameObject;
            tipObj.SetActive(true);
            ToolsCommon.DelayedTime(0.5f, () =>
            {
                tipObj.Hide();
            });

        });

        itemGo.transform.SetParent(parentTrans, false);
        AsyncImageLoader.shareInstance().LoadImageCached(collectBean.Cover, itemGo);
        // Records this view for ItemAsset() under the Collect type, whichever content transform
        // was passed in.
        mItemAsset = mItemAssetGo;
        mAssetType = EnumController.AssetType.Collect;
        mParentTrans = parentTrans;
    }
}
