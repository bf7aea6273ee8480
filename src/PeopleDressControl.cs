/*
 * Runs the clothing panel for one character. InitValue records the character's current hair,
 * cloth, pant, shoes and suit indices from its BaseClothes component and asks for the clothing
 * rows of its type; those rows later fill dbClothing. The listing methods filter those rows and
 * hand each one to Allocate. Allocate makes a button from the Btn_Clothing prefab once per image
 * name, keeps it in dictionary, and after that only shows it again and rebinds it. A click dresses
 * the model through BaseClothes.SetValue and moves the highlight, while confirm or cancel closes
 * the panel and may put back the recorded outfit.
 */
using DG.Tweening;
using MVCS;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
  /// <summary>
  /// One instance serves one open panel; the button cache, the recorded indices and the highlighted
  /// button stay until the instance is dropped.
  /// </summary>
  public class PeopleDressControl
{
    /// <summary>
    /// 过渡时间
    /// </summary>
    private float speed = -0.5f;
    /// <summary>
    /// 看向的头部位置
    /// </summary>
    public Transform headPosition;
    /// <summary>
    /// 是否卡轮
    /// </summary>
    public bool isIdlerWheel;
    /// <summary>
    /// 控制器管理
    /// </summary>
    private ControllerManager controller;
    /// <summary>
    /// 摄像头位置
    /// </summary>
    private Transform cameraPosition;
    /// <summary>
    /// 记录画布坐标
    /// </summary>
    private Vector3 siteCanvase;
    /// <summary>
    /// 保存生成jpg的字典
    /// </summary>
    private Dictionary<string, GameObject> dictionary = new Dictionary<string, GameObject>();
    /// <summary>
    /// 人物模型
    /// </summary>
    public CharacterItem player;
    /// <summary>
    /// 记录旋转值
    /// </summary>
    private Vector3 rotationValues;
    /// <summary>
    /// 距离
    /// </summary>
    private float distance;
    /// <summary>
    /// 服装按钮预制体
    /// </summary>
    private GameObject btnClothing;
    /// <summary>
    /// 服装
    /// </summary>
    private GameObject clothing;
    /// <summary>
    /// 当前按钮
    /// </summary>
    public Button currentTopbtn;

    /// <summary>
    /// The prefab is loaded once here and shared by every Allocate and SearchAllocate call; because
    /// of the "as" cast, a missing or non-GameObject resource leaves btnClothing null.
    /// </summary>
    public PeopleDressControl()
    {
           controller = Singleton<ControllerManager>.Instance;
          btnClothing = Resources.Load("Prefabs/Btn_Clothing") as GameObject;
    }
    /// <summary>
    /// 初始化服装界面
    /// </summary>
    public void InitValue(Transform canvase, CharacterItem player)
    {
        ///获取画布位置
        siteCanvase = canvase.position;
        // The canvas transform is kept as cameraPosition, while its position in siteCanvase is the
        // target OnUICameraSite uses for the Player view.
        cameraPosition = canvase;
        this.player = player;
        wonmanClothes = player.GetComponent<BaseClothes>();
        // The starting rotation lets OnUICameraSite turn the character back before it moves the
        // camera.
        rotationValues = player.transform.eulerAngles;
        // These five indices are the outfit as it was when the panel opened, and SetValue uses
        // them to put that outfit back.
        hair = wonmanClothes.GetValue(ClothesType.Hair);
        cloth = wonmanClothes.GetValue(ClothesType.Cloth);
        pant = wonmanClothes.GetValue(ClothesType.Pant);
        shoes = wonmanClothes.GetValue(ClothesType.Shoes);
        suit = wonmanClothes.GetValue(ClothesType.Suit);
        // dbClothing is only filled when this callback runs, so a listing method called before
        // that loops over an empty list and makes no buttons.
        controller.mode.SelectOrderClothingTableData((int)wonmanClothes.menType, dbList =>{
            dbClothing = dbList;
        });
    }
    private void FixedUpdate()
    {
    }
    /// <summary>
    /// 人物切换服装
    /// </summary>
    private void SetValue()
    {
        // Each slot is reset from its recorded index, and the ref arguments let BaseClothes change
        // its own list and current-item fields.
        wonmanClothes.SetValue(hair, ref wonmanClothes.mHairsList, ref wonmanClothes.currentHair);
        wonmanClothes.SetValue(cloth, ref wonmanClothes.mClothesList, ref wonmanClothes.currentCloth);
        wonmanClothes.SetValue(pant, ref wonmanClothes.mPantList, ref wonmanClothes.currentPant);
        wonmanClothes.SetValue(shoes, ref wonmanClothes.mShoesList, ref wonmanClothes.currentShoes);
        wonmanClothes.SetValue(suit, ref wonmanClothes.mSuitList, ref wonmanClothes.currentSuit);
    }
    /// <summary>
    /// 分配
    /// </summary>
    private void Allocate(ClothesMessage clothes, bool isHide = false)
    {
        // Buttons are keyed by clothes.name, so a second call with the same name reuses the cached
        // button and creates nothing new.
        if (!dictionary.ContainsKey(clothes.name))
        {
            clothing = controller.NewInstantiate(btnClothing);
            clothing.transform.parent = controller.view.clothingPanel.btnPanel;
            clothing.name = clothes.name;
            clothing.transform.localScale = Vector3.one;
            if (isHide)
            {
                clothing.SetActive(false);
            }
            // The name must contain a colon or the [1] index throws; for "model:coat" the image
            // file is "coat.jpg" under the folder for the character type number.
            string photoName = Constant.CATCHPATH_CLOTHINF + (int)player.mCharacterType + "/" + clothes.name.Split(':')[1] + ".jpg";
            Debug.Log("路径：：" + photoName);
            AsyncImageLoader.shareInstance().LoadImageCached("file:///" + photoName, clothing);
            BtnBinding(clothing.GetComponent<Button>(), clothes);
            dictionary.Add(clothes.name, clothing);
        }
        else
        {
            // When isHide is set and the button already exists, it returns at once, leaving that
            // button's visibility and listener as they were.
            if (isHide)
            {
                return;
            }
            clothing = dictionary[clothes.name];
            BtnBinding(clothing.GetComponent<Button>(), clothes);
            clothing.SetActive(true);
        }
    }
    /// <summary>
    /// Same caching as the ClothesMessage overload, except the whole string is the key and the
    /// image file name, with no colon split.
    /// </summary>
    private void Allocate(string clothes)
    {
        if (!dictionary.ContainsKey(clothes))
        {
            clothing = controller.NewInstantiate(btnClothing);
            clothing.transform.parent = controller.view.clothingPanel.btnPanel;
            clothing.name = clothes;
            clothing.transform.localScale = Vector3.one;
            string photoName = Constant.CATCHPATH_CLOTHINF + (int)player.mCharacterType + "/" + clothes + ".jpg";
            AsyncImageLoader.shareInstance().LoadImageCached("file:///" + photoName, clothing);
            BtnBinding(clothing.GetComponent<Button>(), clothes);
            dictionary.Add(clothes, clothing);
        }
        else
        {
            clothing = dictionary[clothes];
            BtnBinding(clothing.GetComponent<Button>(), clothes);
            clothing.SetActive(true);
        }
    }
    /// <summary>
    /// 判断当前服装开启状态
    /// </summary>
    public void SetClothState(GameObject btnClothing, long id, int charactertype)
    {
        // There are three outcomes: in the AB build the lock follows VIP status and a fixed set of
        // free ids; otherwise a VIP user gets no lock; otherwise the lock follows
        // PublicAttribute.isUILock.
        if (PublicAttribute.isABVersions)
        {
            ///服装限免 判断id和“角色类型”charactertype
            if (PublicAttribute.IsDredgeVip != true)
            {
                // In this branch the lock overlay is the only thing set; the Button's interactable
                // state is left as it was.
                btnClothing.transform.Find("UILock").gameObject.SetActive(true);
                ///找限免id
                if ((charactertype == 1 && (id == 19 || id == 24 || id == 34 || id == 42 || id == 354 || id == 355 || id == 51 || id == 8))
                    || (charactertype == 2 && (id == 373 || id == 245 || id == 370 || id == 238 || id == 370 || id == 428 || id == 247 || id == 227 || id == 246)))
                {
                    // The list is walked from its end to its start and each entry is moved to
                    // first sibling, so the entry at index 0 ends up first and the free buttons
                    // keep the order they were added in.
                    listbtncloth.Add(btnClothing);
                    btnClothing.transform.Find("UILock").gameObject.SetActive(false);
                    for (int i = listbtncloth.Count - 1; i >= 0; i--)
                    {
                        if (listbtncloth[i].gameObject != null)
                        {
                            listbtncloth[i].gameObject.transform.SetAsFirstSibling();
                        }
                    }
                }
            }
            //解锁vip服装
            if (PublicAttribute.IsDredgeVip == true)
            {
                btnClothing.transform.Find("UILock").gameObject.SetActive(false);
            }
        }
        else if (PublicAttribute.IsDredgeVip == true)
        {
            btnClothing.transform.Find("UILock").gameObject.SetActive(false);
        }
        else
        {
            ///是鉴权包就加锁
            PublicAttribute.uiLockList.Add(btnClothing);
            if (!PublicAttribute.isUILock)
            {
                btnClothing.transform.Find("UILock").gameObject.SetActive(true);
                btnClothing.GetComponent<Button>().interactable = false;
            }
            else
            {
                btnClothing.GetComponent<Button>().interactable = true;
                btnClothing.transform.Find("UILock").gameObject.SetActive(false);
            }
            // Old listeners are removed before a new one is added, because the same button is
            // checked again each time it is reallocated.
            btnClothing.transform.Find("UILock").GetComponent<Button>().onClick.RemoveAllListeners();
            btnClothing.transform.Find("UILock").GetComponent<Button>().onClick.AddListener(() =>
            {
                //弹出开vip窗口,如果没登录，登录
                if (!PublicAttribute.isVipLock)
                {
                    controller.controllerCommon.VipCheck("服装");
                }
                else
                {
                    controller.tool.ShowUserInfoPanel();
                }
            });
        }
    }
    /// <summary>
    /// The key is imagName, so rows that share an image name share one button, and the later row's
    /// listener replaces the earlier one.
    /// </summary>
    private void Allocate(DB_ClothingTable dbClothing)
    {
        
        if (!dictionary.ContainsKey(dbClothing.imagName))
        {
            clothing = controller.NewInstantiate(btnClothing);
            clothing.transform.parent = controller.view.clothingPanel.btnPanel;
            clothing.name = dbClothing.imagName;
            clothing.transform.Find("Text").GetComponent<Text>().text = dbClothing.ClothName;
            
            // The lock state is set when the button is made and set again on reuse, so it follows
            // the current VIP and lock flags.
            SetClothState(clothing, dbClothing.id, dbClothing.charactorType);
            clothing.transform.localScale = Vector3.one;
            string path = Constant.CATCHPATH_CLOTHINF + (int)player.mCharacterType + "/" + dbClothing.imagName + ".jpg";
            // The thumbnail is read from the cached file at once at 248 by 140, unlike the
            // ClothesMessage overload, which loads its image asynchronously.
            clothing.GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadCloth(path, 248, 140));
            BtnBinding(clothing.GetComponent<Button>(), dbClothing);
            dictionary.Add(dbClothing.imagName, clothing);
        }
        else
        {
            clothing = dictionary[dbClothing.imagName];
            // A reused button may belong to a different row than before, so its lock and listener
            // are refreshed before it is shown.
            SetClothState(clothing, dbClothing.id, dbClothing.charactorType);
            BtnBinding(clothing.GetComponent<Button>(), dbClothing);
            clothing.SetActive(true);
        }
    }
    /// <summary>
    /// 按钮添加监听
    /// </summary>
    private void BtnBinding(Button btn, DB_ClothingTable dbClothing)
    {

        // Buttons are reused between listings, so old listeners are removed to make sure a click
        // applies only the current row.
        btn.onClick.RemoveAllListeners();
        ///套装调用
        ///suitType 类型）服装1,首饰2
        if (dbClothing.isSuit == 1&&dbClothing.status==1)//套装按钮
        {
            
            btn.onClick.AddListener(() =>
            {
                ShowTopButton(btn);
                // The suit parts are stored as 1-based numeric strings, so "3" selects index 2; a
                // value that is not numeric makes int.Parse throw inside the click handler.
                wonmanClothes.SetValue(ClothesType.Hair, int.Parse(dbClothing.suitHairStyle) - 1, ref wonmanClothes.mHairsList, ref wonmanClothes.currentHair);
                wonmanClothes.SetValue(ClothesType.Cloth, int.Parse(dbClothing.suitClothing) - 1, ref wonmanClothes.mClothesList, ref wonmanClothes.currentCloth);
                wonmanClothes.SetValue(ClothesType.Pant, int.Parse(dbClothing.suitTrousers) - 1, ref wonmanClothes.mPantList, ref wonmanClothes.currentPant);
                wonmanClothes.SetValue(ClothesType.Shoes, int.Parse(dbClothing.suitShoe) - 1, ref wonmanClothes.mShoesList, ref wonmanClothes.currentShoes);
            });
        }
        else
        {
            btn.onClick.AddListener(() =>
            {
                Debug.Log(dbClothing.id);
                ShowTopButton(btn);
                // suitBingType 1 to 4 maps to hair, cloth, pant and shoes, and clothingSort is
                // 1-based; any other type only moves the highlight.
                if (dbClothing.suitBingType == 1)
                {
                    wonmanClothes.SetValue(ClothesType.Hair, dbClothing.clothingSort - 1, ref wonmanClothes.mHairsList, ref wonmanClothes.currentHair);
                }
                else if (dbClothing.suitBingType == 2)
                {
                    wonmanClothes.SetValue(ClothesType.Cloth, dbClothing.clothingSort - 1, ref wonmanClothes.mClothesList, ref wonmanClothes.currentCloth);
                }
                else if (dbClothing.suitBingType == 3)
                {
                    wonmanClothes.SetValue(ClothesType.Pant, dbClothing.clothingSort - 1, ref wonmanClothes.mPantList, ref wonmanClothes.currentPant);
                }
                else if (dbClothing.suitBingType == 4)
                {
                    wonmanClothes.SetValue(ClothesType.Shoes, dbClothing.clothingSort - 1, ref wonmanClothes.mShoesList, ref wonmanClothes.currentShoes);
                }
            });
        }
    }
   
    /// <summary>
    /// 搜索服装
    /// </summary>
    public void SearchCloth(string chars)
    {
        // An empty query returns before anything is cleared, so the current results stay on
        // screen.
        if (string.IsNullOrEmpty(chars))
        {
            return;
        }
        // Cached category buttons are hidden and the previous search buttons destroyed before new
        // results are made.
        RecycleJpg();
        RecycleSearch();
        SearchClothlist.Clear();
        ///根据输入找到相对应的DB_ClothingTable的类，添加到SearchClothlist集合里
        foreach (DB_ClothingTable dbClothing in dbClothing)
        {
            if (dbClothing.status==1)
            {
                for (int i = 0; i < chars.Length; i++)
                {
                    for (int j = 0; j < dbClothing.ClothName.Length; j++)
                    {
                        if (chars[i] == dbClothing.ClothName[j] && !SearchClothlist.Contains(dbClothing))
                        {
                            SearchClothlist.Add(dbClothing);
                        }
                    }
                }
            }
               
        }
        //假如SearchClothlist里名称和搜索框输入相同，将该元素转到集合第一个
        for (int i = 0; i < SearchClothlist.Count; i++)
        {
            if (chars == SearchClothlist[i].ClothName)
            {
                DB_ClothingTable temp = SearchClothlist[i];
                SearchClothlist.Remove(SearchClothlist[i]);
                SearchClothlist.Insert(0, temp);
            }
        }
        ///将集合里的元素拿去实例化搜索按钮
        foreach (var item in SearchClothlist)
        {
            Debug.Log(item.ClothName);
            SearchAllocate(item);
        }
        // The tips text is visible only when nothing matched.
        if (SearchClothlist.Count <= 0)
        {
            controller.view.clothingPanel.TipsText.gameObject.SetActive(true);
        }
        if (SearchClothlist.Count > 0)
        {
            controller.view.clothingPanel.TipsText.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 搜索分配
    /// </summary>
    private void SearchAllocate(DB_ClothingTable dbClothing)
    {
        // Search buttons are not cached: every search makes new objects under btnSearchPanel, and
        // only RecycleSearch removes them.
        clothing = controller.NewInstantiate(btnClothing);
        clothing.transform.parent = controller.view.clothingPanel.btnSearchPanel;
        clothing.name = dbClothing.imagName;
        clothing.transform.Find("Text").GetComponent<Text>().text = dbClothing.ClothName;
        clothing.transform.localScale = Vector3.one;
        string path = Constant.CATCHPATH_CLOTHINF + (int)player.mCharacterType + "/" + dbClothing.imagName + ".jpg";
        clothing.GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadCloth(path, 248, 140));
        SetClothState(clothing, dbClothing.id, dbClothing.charactorType);
        BtnBinding(clothing.GetComponent<Button>(), dbClothing);
    }
    /// <summary>
    /// 回收物体,搜索界面内容，重新开始显示
    /// </summary>
    public void RecycleSearch()
    {
        // The scroll view is turned back on and every search button is destroyed, so later
        // searches start from an empty panel.
        controller.view.clothingPanel.ScrollView.gameObject.SetActive(true);
        foreach (Transform trans in controller.view.clothingPanel.btnSearchPanel)
        {
            controller.GameDestroy(trans.gameObject);
        }
    }
    /// <summary>
    /// 按钮添加监听
    /// </summary>
    private void BtnBinding(Button btn, string clothes)
    {
        // The string is split on '&' and every part after the first names models; "x&a&b" applies
        // the clothesList entries named "model:a" and "model:b" through OnButton.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            for (int i = 1; i < clothes.Split('&').Length; i++)
            {
                var list = player.clothesList.Where(clothing => clothing.name == "model:" + clothes.Split('&')[i]).ToList();
                for (int j = 0; j < list.Count; j++)
                {
                    OnButton(list[j], btn);
                }
            }
        });
    }
    /// <summary>
    /// 渲染服装按钮
    /// </summary>
    public void OnPeopleDress()
    {
        // Only active suit rows are listed, and nothing is hidden first, so buttons already shown
        // stay visible.
        foreach (DB_ClothingTable item in dbClothing)
        {
            if (item.isSuit == 1 && item.status == 1)
            {
                Allocate(item);
            }
        }
    }
    /// <summary>
    /// 按钮添加监听
    /// </summary>
    private void BtnBinding(Button btn, ClothesMessage clothes)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            OnButton(clothes, btn);
        });
    }
    /// <summary>
    /// Each type looks up the item's index in its own list; IndexOf gives -1 when the item is not
    /// in that list, and that -1 is passed to SetValue unchanged. Types not handled below only move
    /// the highlight.
    /// </summary>
    private void OnButton(ClothesMessage clothes, Button btn )
    {
        ShowTopButton(btn);
        // This index into the whole clothes list is replaced by the index in each type's own list.
        int line = player.clothesList.IndexOf(clothes);
        switch (clothes.mClothesType)
        {
            case ClothesType.Hair:
                line = wonmanClothes.mHairsList.IndexOf(clothes);
                wonmanClothes.SetValue(clothes.mClothesType, line, ref wonmanClothes.mHairsList, ref wonmanClothes.currentHair);
                break;

            case ClothesType.Cloth:
                line = wonmanClothes.mClothesList.IndexOf(clothes);
                wonmanClothes.SetValue(clothes.mClothesType, line, ref wonmanClothes.mClothesList, ref wonmanClothes.currentCloth);
                break;

            case ClothesType.Pant:
                line = wonmanClothes.mPantList.IndexOf(clothes);
                wonmanClothes.SetValue(clothes.mClothesType, line, ref wonmanClothes.mPantList, ref wonmanClothes.currentPant);
                break;

            case ClothesType.Shoes:
                line = wonmanClothes.mShoesList.IndexOf(clothes);
                wonmanClothes.SetValue(clothes.mClothesType, line, ref wonmanClothes.mShoesList, ref wonmanClothes.currentShoes);
                break;

            case ClothesType.Jewelry:
                line = wonmanClothes.mJewelryList.IndexOf(clothes);
                wonmanClothes.SetValue(clothes.mClothesType, line, ref wonmanClothes.mJewelryList, ref wonmanClothes.currentJewelry);
                break;
            case ClothesType.Suit:
                line = wonmanClothes.mSuitList.IndexOf(clothes);
                wonmanClothes.SetValue(clothes.mClothesType, line, ref wonmanClothes.mSuitList, ref wonmanClothes.currentSuit);
                break;
        }
    }
    /// <summary>
    /// 回收物体
    /// </summary>
    public void RecycleJpg()
    {
        // Buttons are only deactivated, not destroyed, so dictionary keeps them for Allocate to
        // show again.
        foreach (var trans in dictionary)
        {
            trans.Value.SetActive(false);
        }
    }
    /// <summary>
    /// 人物全部服装
    /// </summary>
    public void OnPeoPleAllCloth()
    {
        // The scrollbar is set to 1, the top, before listing. Any non-suit row with a status other
        // than 0 is shown, and no earlier buttons are hidden first.
        controller.view.clothingPanel.scrollbar.value = 1;
        ///找到和点击男或女角色相同的服装类型
        ///循环输出服装
        foreach (DB_ClothingTable item in dbClothing)
        {
            if (item.status != 0&&item.isSuit==0)
            {
                Allocate(item);
            }
        }
    }
    /// <summary>
    /// 人物全部服装
    /// </summary>
    public void OnPeoPleDressAll(EnumController.ClothesType clothesType)
    {
        controller.view.clothingPanel.scrollbar.value = 1;
        RecycleJpg();
        //suitBingType类型（绑定不同部位class）1，发型2，上衣3，裤子4，鞋子
        foreach (DB_ClothingTable item in dbClothing)
        {
            // The enum is zero-based and suitBingType is 1-based, so enum value 0 selects
            // suitBingType 1, which is hair.
            if (item.isSuit == 0 && item.suitBingType == (int)clothesType + 1 && item.status ==1)
            {
                Allocate(item);
            }
        }
    }
    /// <summary>
    /// 人物选中对应服装
    /// </summary>
    public void OnPeopleDress(EnumController.ClothesType clothesType, EnumController.SmallType smallType)
    {
        controller.view.clothingPanel.scrollbar.value = 1;
        RecycleJpg();
        //suitType类型（）服装1， 首饰2
        //clothingClass服装分类1，长裙子2，短裙子3，长裤4，短裤5，首饰9
        //suitBingType类型（绑定不同部位class）1，发型2，上衣3，裤子4，鞋子
        foreach (DB_ClothingTable item in dbClothing)
        {
            // The same part filter as OnPeoPleDressAll, narrowed further by suitType equal to the
            // small-type enum plus one.
            if (item.isSuit == 0 && item.suitBingType == (int)clothesType+1 && item.suitType == (int)smallType+1 && item.status == 1)
            {
                Allocate(item);
            }
        }
    }
    /// <summary>
    /// 摄像头控制相机朝新方向
    /// </summary>
    public void OnUICameraSite(EnumController.CameraSiteType siteType)
    {
        // Nothing happens unless the character has a hair anchor; the Unity object check treats a
        // missing or destroyed anchor as false.
        Transform cameraSite = controller.view.clothingPanel.uiCamera.transform;
        if (player.siteHair)
        {
            // If the character was turned, it rotates back over one second and the camera move
            // waits that long; otherwise the move happens with no delay.
            if (player.transform.eulerAngles == rotationValues)
            {
                delayedTime = 0;
            }
            else
            {
                player.transform.DORotate(rotationValues, 1);
                delayedTime = 1.0f;
            }
            ToolsCommon.DelayedTime(delayedTime, () =>
            {
                switch (siteType)
                {
                    case EnumController.CameraSiteType.Hair:
                        // A DOMove duration of 0 places the camera on the anchor with no visible
                        // tween.
                        cameraSite.DOMove(player.siteHair.position, 0);
                        break;

                    case EnumController.CameraSiteType.Body:
                        cameraSite.DOMove(player.siteBody.position, 0);
                        break;

                    case EnumController.CameraSiteType.Hand:
                        cameraSite.DOMove(player.siteHand.position, 0);
                        break;

                    case EnumController.CameraSiteType.Leg:
                        cameraSite.DOMove(player.siteLeg.position, 0);
                        break;

                    case EnumController.CameraSiteType.Foot:
                        cameraSite.DOMove(player.SiteFoot.position, 0);
                        break;

                    case EnumController.CameraSiteType.Player:
                        // The Player view goes back to the canvas position recorded in InitValue.
                        cameraSite.DOMove(siteCanvase, 0);
                        break;
                }
            });
        }
    }
    private string jpgName;
    /// <summary>
    /// The BaseClothes found on the player in InitValue; every dressing call goes through it.
    /// </summary>
    BaseClothes wonmanClothes;
    int hair = 0;
    int cloth = 0;
    int pant = 0;
    int shoes = 0;
    int suit = 0;
    /// <summary>
    /// These are read only in OnConfirmBtn, to build the outfit code.
    /// </summary>
    int finalhair = 0;
    int finalcloth = 0;
    int finalpant = 0;
    int finalshoes = 0;
    int finalsuit = 0;

    public void OnConfirmBtn()
    {
        listbtncloth.Clear();
        // Every path closes the panel in the same way; the paths differ only in whether they also
        // call DredgeUpdateVip and put back the outfit recorded at open.
        if (PublicAttribute.isABVersions)
        {
            if (PublicAttribute.IsDredgeVip)
            {
                controller.view.popupWindow.GetComponent<Image>().enabled = false;
                controller.view.HideUIPanel(EnumController.UIPanelType.PeopleHousePanel);
                controller.controllerCommon.ChangeLayer(player.transform, "Default");
                controller.allItemControl.EnabledOutline(player.gameObject, false, true);
                player.CanDrag = true;
                player.IsLock = false;
                controller.lights.ShowLight(true);
                PublicAttribute.SetMask = false;
                player.ReseData();
                RecycleSearch();
            }
            else if (!PublicAttribute.IsDredgeVip)
            {
                finalhair = wonmanClothes.GetValue(ClothesType.Hair);
                finalcloth = wonmanClothes.GetValue(ClothesType.Cloth);
                finalpant = wonmanClothes.GetValue(ClothesType.Pant);
                finalshoes = wonmanClothes.GetValue(ClothesType.Shoes);
                finalsuit = wonmanClothes.GetValue(ClothesType.Suit);
                Debug.Log(finalhair + "" + finalcloth + "" + finalpant + "" + finalshoes + "" + finalsuit);
                // The five indices are joined with no separator, so hair 7, cloth 5, pant 15,
                // shoes 0 and suit -1 give "75150-1".
                string outfitCode= finalhair + "" + finalcloth + "" + finalpant + "" + finalshoes + "" + finalsuit;
                //假如日常或休闲退出面板时回归到默认套装，就进入
                if (outfitCode == "75150-1" || outfitCode == "713100-1" || outfitCode == "75100-1" || outfitCode == "713150-1" || outfitCode == "617171-1" || outfitCode == "610141-1" || outfitCode == "617140-1" || outfitCode == "610171-1" || outfitCode == "610140-1" || outfitCode == "617141-1" || outfitCode == "617170-1" || outfitCode == "610170-1")
                {
                    controller.view.popupWindow.GetComponent<Image>().enabled = false;
                    controller.view.HideUIPanel(EnumController.UIPanelType.PeopleHousePanel);
                    controller.controllerCommon.ChangeLayer(player.transform, "Default");
                    controller.allItemControl.EnabledOutline(player.gameObject, false, true);
                    player.CanDrag = true;
                    player.IsLock = false;
                    controller.lights.ShowLight(true);
                    PublicAttribute.SetMask = false;
                    player.ReseData();
                    RecycleSearch();
                }
                else
                {
                    Debug.Log("不是默认套装点击确认按钮");
                    controller.view.popupWindow.GetComponent<Image>().enabled = false;
                    // For any other outfit, DredgeUpdateVip is called with function text 6, and
                    // the recorded outfit is put back by the SetValue call below.
                    controller.personalCenter.DredgeUpdateVip(controller.SetFunctionText(6));
                    controller.view.HideUIPanel(EnumController.UIPanelType.PeopleHousePanel);
                    controller.controllerCommon.ChangeLayer(player.transform, "Default");
                    controller.allItemControl.EnabledOutline(player.gameObject, false, true);
                    player.CanDrag = true;
                    player.IsLock = false;
                    controller.lights.ShowLight(true);
                    PublicAttribute.SetMask = false;
                    player.ReseData();
                    RecycleSearch();
                    SetValue();
                    RecycleSearch();
                }
            }
        }
        else
        {
            // Outside the AB build, confirming always keeps the outfit the user chose.
            controller.view.popupWindow.GetComponent<Image>().enabled = false;
            controller.view.HideUIPanel(EnumController.UIPanelType.PeopleHousePanel);
            controller.controllerCommon.ChangeLayer(player.transform, "Default");
            controller.allItemControl.EnabledOutline(player.gameObject, false, true);
            player.CanDrag = true;
            player.IsLock = false;
            controller.lights.ShowLight(true);
            PublicAttribute.SetMask = false;
            player.ReseData();
            RecycleSearch();
        }
    }
    /// <summary>
    /// Holds the free-trial buttons that SetClothState moves to the front; it is cleared on confirm
    /// and on cancel so a new session starts empty.
    /// </summary>
    List<GameObject> listbtncloth = new List<GameObject>();
    /// <summary>
    /// Closes the panel the same way as confirm, then always puts back the outfit recorded in
    /// InitValue.
    /// </summary>
    public void OnCancelBtn()
    {
        controller.view.popupWindow.GetComponent<Image>().enabled = false;
        listbtncloth.Clear();
        controller.view.HideUIPanel(EnumController.UIPanelType.PeopleHousePanel);
        controller.controllerCommon.ChangeLayer(player.transform, "Default");
        controller.allItemControl.EnabledOutline(player.gameObject, false, true);
        player.CanDrag = true;
        player.IsLock = false;
        controller.lights.ShowLight(true);
        PublicAttribute.SetMask = false;
        player.ReseData();
        RecycleSearch();
        SetValue();
        RecycleSearch();
    }
    /// <summary>
    /// 显示顶部按钮
    /// </summary>
    private void ShowTopButton(Button btn)
    {
        // The Unity object check is false for a destroyed button, so a highlighted search button
        // that RecycleSearch destroyed is skipped here.
        if (currentTopbtn)
        {
            currentTopbtn.transform.Find("Image").gameObject.SetActive(false);
        }
        currentTopbtn = btn;
        // The child named "Image" is the selection marker, and only one button shows it at a time.
        currentTopbtn.transform.Find("Image").gameObject.SetActive(true);
    }
    /// <summary>
    /// 数据库数据
    /// </summary>
    private List<DB_ClothingTable> dbClothing = new List<DB_ClothingTable>();
    /// <summary>
    /// 搜索得到的数据
    /// </summary>
    private List<DB_ClothingTable> SearchClothlist = new List<DB_ClothingTable>();
    /// <summary>
    /// Set by OnUICameraSite to 0 or 1 second, depending on whether the character must first rotate
    /// back.
    /// </summary>
    private float delayedTime;
}
