/*
 * Tracks which clothing piece a character shows in each slot (hair, cloth, pant, shoes, jewelry,
 * suit), and names each choice by its index in that slot's list of ClothesMessage pieces. Start
 * finds the body child transforms, lets subclasses fill the lists and pick the current pieces,
 * then calls OnBegin on each active BaseClothesNode below it. SetClothes, ResetClothes and
 * SetClothesJson do not change the outfit at once: a UniRx subscription applies it on a later
 * update tick, slot by slot, hiding the old piece and showing the new one. Index snapshots can be
 * stored as a baseline, compared to detect changes, and round-tripped as JSON.
 */
using System;
using System.Collections.Generic;
using LitJson;
using MVCS;
using UniRx;
using UnityEngine;

/// <summary>
/// Snapshot of one outfit as list indices per slot. GetValue puts -1 in a slot that has no current
/// piece in its list.
/// </summary>
public struct ClothesValue
{
    public int hair;

    public int cloth;

    public int pant;

    public int shoes;

    public int jewelry;

    /// <summary>
    /// Compares all five indices. It returns false whenever the argument is default (every field
    /// zero), even if this value is all zero too, so SaveClothesData treats a baseline that was
    /// never stored or was cleared as changed.
    /// </summary>
    public bool IsSame(ClothesValue clothes)
    {
        bool result = false;
        if (clothes.Equals(default(ClothesValue))) return result;
        if (clothes.hair == hair && clothes.cloth == cloth && clothes.pant == pant && clothes.shoes == shoes && clothes.jewelry == jewelry)
        {
            result = true;
        }
        return result;
    }
}

public class BaseClothes : MonoBehaviour {

    /// <summary>
    /// Selects the reset indices in ResetClothes and the model parts the node subclasses register.
    /// ViceMan and Baby skip GetCurrentCloth in Start.
    /// </summary>
    public MenType menType;

    [HideInInspector]
    public ClothesMessage currentHair;

    /// <summary>
    /// Each slot list pairs with its current field. A piece's position in the list is the value
    /// GetValue reads and SetValue takes, so the list order must stay stable for saved JSON to
    /// restore the same look.
    /// </summary>
    public List<ClothesMessage> mHairsList = new List<ClothesMessage>();

    [HideInInspector]
    public ClothesMessage currentPant;

    public List<ClothesMessage> mClothesList = new List<ClothesMessage>();

    [HideInInspector]
    public ClothesMessage currentCloth;

    public List<ClothesMessage> mPantList = new List<ClothesMessage>();

    [HideInInspector]
    public ClothesMessage currentShoes;

    public List<ClothesMessage> mShoesList = new List<ClothesMessage>();

    [HideInInspector]
    public ClothesMessage currentJewelry;

    [HideInInspector]
    public List<ClothesMessage> mJewelryList = new List<ClothesMessage>();

    [HideInInspector]
    public ClothesMessage currentSuit;

    [HideInInspector]
    public List<ClothesMessage> mSuitList = new List<ClothesMessage>();

    protected Transform mHairTrans;

    protected Transform mLongPantTrans;

    protected Transform mLongShoesTrans;

    protected Transform mLongSleeveTrans;

    protected Transform mPantTrans;

    protected Transform mShoesTrans;

    protected Transform mSleeveTrans;

    protected Transform mTrousers;

    protected Transform mUnderClothes;

    protected Transform mUnderpants;

    protected Transform mWaistcoat;

    protected Transform mSuit;

    protected Transform mXizhuang;

    protected int mInitHairIndex;

    protected int mInitPantIndex;

    protected int mInitClothIndex;

    protected int mInitShoesIndex;

    protected int mCurrentJewelry;

    protected int mIntitSuit;

    /// <summary>
    /// Runs in a fixed order: Init finds the child transforms, then the InitList and
    /// GetCurrentCloth hooks run, then each node's OnBegin, whose Init reads menType from this
    /// component. isBegin is set last.
    /// </summary>
    protected virtual void Start()
    {
        Init();
        InitList();
        if (menType != MenType.ViceMan && menType != MenType.Baby)
        {
            GetCurrentCloth();
        }
        // GetComponentsInChildren without includeInactive returns only nodes on active objects, so
        // a node under an inactive child never gets OnBegin and never collects its parts.
        BaseClothesNode[] nodeList = GetComponentsInChildren<BaseClothesNode>();
        foreach (var item in nodeList)
        {
            item.OnBegin();
        }
        isBegin = true;
    }

    /// <summary>
    /// Looks up direct children by exact name. Transform.Find returns null for any child that is
    /// missing, and that field stays null.
    /// </summary>
    private void Init()
    {
        mHairTrans = transform.Find("hairStyle");
        mLongPantTrans = transform.Find("longpants");
        mLongShoesTrans = transform.Find("longshoe");
        mLongSleeveTrans = transform.Find("longSleeve");
        mPantTrans = transform.Find("pants");
        mShoesTrans = transform.Find("shoe");
        mSleeveTrans = transform.Find("sleeve");
        mTrousers = transform.Find("trousers");
        mWaistcoat = transform.Find("waistcoat");
        mXizhuang = transform.Find("xizhuang");
        mUnderClothes = transform.Find("underclothes");
        mUnderpants = transform.Find("underpants");
    }

    /// <summary>
    /// Empty hook where subclasses fill the slot lists. It runs before GetCurrentCloth.
    /// </summary>
    protected virtual void InitList()
    {
    }

    protected virtual void GetCurrentCloth()
    {
    }

    /// <summary>
    /// Appends the ClothesMessage of each direct child of parentTrans in child order. It skips
    /// children without one and pieces already in the list, so a second call adds nothing new.
    /// </summary>
    public void GetClothMessage(List<ClothesMessage> clothList, Transform parentTrans)
    {
        for (int i = 0; i < parentTrans.childCount; i++)
        {
            ClothesMessage item = parentTrans.GetChild(i).GetComponent<ClothesMessage>();
            if (item && !clothList.Contains(item))
            {
                clothList.Add(item);
            }
        }
    }

    /// <summary>
    /// Scans the direct children that have a ClothesMessage: active ones are shown and become the
    /// result, inactive ones are hidden. If several are active, all stay shown and the last in
    /// child order is returned; if none is active, the result is null.
    /// </summary>
    public virtual ClothesMessage GetCurrentShowCloth(Transform parentTrans)
    {
        ClothesMessage currentMsg = null;
        if (currentMsg)
        {
            Debug.Log("当前已选择服饰");
            return currentMsg;
        }
        for (int i = 0; i < parentTrans.childCount; i++)
        {
            ClothesMessage clothes = parentTrans.GetChild(i).GetComponent<ClothesMessage>();
            if (!clothes)
            {
                continue;
            }
            if (clothes.gameObject.activeSelf)
            {
                currentMsg = clothes;
                clothes.Show();
            }
            else
            {
                clothes.Hide();
            }
        }
        return currentMsg;
    }

    public void PrintClothesMsg()
    {
        Debug.LogFormat("hair:{0}\npaint:{1}\ncloth:{2}\nshoes{3}", new object[4] { currentHair, currentPant, currentCloth, currentShoes });
    }

    /// <summary>
    /// Returns the live list for the slot, not a copy, so a caller that changes it also changes the
    /// indices used here. Types with no case return null.
    /// </summary>
    public List<ClothesMessage> GetClothesList(ClothesType type)
    {
        switch (type)
        {
            case ClothesType.Hair:
                return mHairsList;
            case ClothesType.Cloth:
                return mClothesList;
            case ClothesType.Pant:
                return mPantList;
            case ClothesType.Shoes:
                return mShoesList;
            case ClothesType.Jewelry:
                return mJewelryList;
            case ClothesType.Suit:
                return mSuitList;
            default:
                return null;
        }
    }

    /// <summary>
    /// Gives the current piece's position in its list. List.IndexOf returns -1 when the piece is
    /// not in the list, and types with no case also return -1.
    /// </summary>
    public int GetValue(ClothesType type)
    {
        switch (type)
        {
            case ClothesType.Hair:
                return mHairsList.IndexOf(currentHair);
            case ClothesType.Cloth:
                return mClothesList.IndexOf(currentCloth);
            case ClothesType.Pant:
                return mPantList.IndexOf(currentPant);
            case ClothesType.Shoes:
                return mShoesList.IndexOf(currentShoes);
            case ClothesType.Jewelry:
                return mJewelryList.IndexOf(currentJewelry);
            case ClothesType.Suit:
                return mSuitList.IndexOf(currentSuit);
            default:
                return -1;
        }
    }

    /// <summary>
    /// Negative values are ignored. This is how the jewelry value -1 in ResetClothes leaves the
    /// current jewelry as it is.
    /// </summary>
    public void SetValue(int value, ref List<ClothesMessage> Listcloth, ref ClothesMessage currentcloth)
    {
        if (value < 0)
        {
            return;
        }
        SetCurrentCloth(Listcloth, ref currentcloth, value);
    }

    public void SetValue(ClothesType type, int value, ref List<ClothesMessage> Listcloth, ref ClothesMessage currentcloth)
    {
        if (value < 0)
        {
            return;
        }
        SetCurrentCloth(Listcloth, ref currentcloth, value);
    }

    /// <summary>
    /// Returns early when the requested index is already current. Otherwise it hides the old piece
    /// first, and shows the new one and writes it back through the ref only when value is inside
    /// the list. Example: with three pieces and value 5, the old piece is hidden, nothing is shown,
    /// and currentMsg still points to the hidden piece.
    /// </summary>
    private void SetCurrentCloth(List<ClothesMessage> clothesList, ref ClothesMessage currentMsg, int value)
    {
        if (currentMsg)
        {
            int index = clothesList.IndexOf(currentMsg);
            if (index == value)
            {
                return;
            }
            currentMsg.Hide();
        }
        if (clothesList != null && clothesList.Count > value)
        {
            currentMsg = clothesList[value];
            currentMsg.Show();
        }
    }

    /// <summary>
    /// Applies fixed default indices for each type through SetClothes. The jewelry value -1 is
    /// skipped by SetValue, and types without a branch, such as ViceMan and Baby, change nothing.
    /// </summary>
    public void ResetClothes()
    {
        if (menType == MenType.Men)
        {
            SetClothes(7, 5, 15, 0, -1);
        }
        else if (menType == MenType.Women)
        {
            SetClothes(6, 17, 17, 1, -1);
        }
        else if (menType == MenType.Man1)
        {
            SetClothes(14, 22, 26, 0, -1);
        }
        else if (menType == MenType.Women1)
        {
            SetClothes(6, 5, 4, 1, -1);
        }
        else if (menType == MenType.Girl)
        {
            SetClothes(0, 0, 0, 0, -1);
        }
        else if (menType == MenType.Boy)
        {
            SetClothes(0, 0, 0, 0, -1);
        }
        else if (menType == MenType.OldMan)
        {
            SetClothes(0, 0, 14, 7, -1);
        }
        else if (menType == MenType.OldWoman)
        {
            SetClothes(6, 0, 8, 0, -1);
        }
    }

    /// <summary>
    /// sett cloth
    /// </summary>
    public void SetClothes(int hair, int cloth, int pant, int shoes, int jewelry)
    {
        // Disposes any pending apply and sets isBegin to true, so only the last SetClothes call
        // before the next update tick takes effect.
        CloseStream();
        // EveryUpdate filtered on isBegin and cut by First fires once, on an update tick where
        // isBegin is true. It then applies the slots in the order hair, cloth, pant, shoes,
        // jewelry and clears isBegin.
        initStream = Observable.EveryUpdate().Where(_ => isBegin).First().Subscribe(_ =>
        {
            BaseClothes wonmanClothes = GetComponent<BaseClothes>();
            wonmanClothes.SetValue(ClothesType.Hair, hair, ref wonmanClothes.mHairsList, ref wonmanClothes.currentHair);
            wonmanClothes.SetValue(ClothesType.Cloth, cloth, ref wonmanClothes.mClothesList, ref wonmanClothes.currentCloth);
            wonmanClothes.SetValue(ClothesType.Pant, pant, ref wonmanClothes.mPantList, ref wonmanClothes.currentPant);
            wonmanClothes.SetValue(ClothesType.Shoes, shoes, ref wonmanClothes.mShoesList, ref wonmanClothes.currentShoes);
            wonmanClothes.SetValue(ClothesType.Jewelry, jewelry, ref wonmanClothes.mJewelryList, ref wonmanClothes.currentJewelry);
            // Needs a CharacterItem on the same GameObject; its outline is turned off after each
            // applied outfit.
            wonmanClothes.GetComponent<CharacterItem>().EnabledOutline(false);
            isBegin = false;
        });
    }

    public void SetClothes(ClothesValue clothesValue)
    {
        SetClothes(clothesValue.hair, clothesValue.cloth, clothesValue.pant, clothesValue.shoes, clothesValue.jewelry);
    }

    private CharacterItem mCharactorItem;

    /// <summary>
    /// Keeps the first item it is given. Later calls are ignored while the stored item is alive,
    /// because Unity's bool check treats a destroyed object as false.
    /// </summary>
    public void SetBaseItem(CharacterItem charactorItem)
    {
        if (!mCharactorItem)
        {
            mCharactorItem = charactorItem;
        }
    }

    /// <summary>
    /// Builds a snapshot of the current indices; a slot without a current piece yields -1.
    /// </summary>
    private ClothesValue GetClothesValues()
    {
        ClothesValue data = new ClothesValue
        {
            hair = GetValue(ClothesType.Hair),
            cloth = GetValue(ClothesType.Cloth),
            pant = GetValue(ClothesType.Pant),
            shoes = GetValue(ClothesType.Shoes),
            jewelry = GetValue(ClothesType.Jewelry)
        };

        Debug.LogFormat("hair:{0} cloth:{1} pant:{2} shoes:{3} jwelry{4}", data.hair, data.cloth, data.pant, data.shoes,
            data.jewelry);
        return data;
    }

    private ClothesValue clothesValue;

    /// <summary>
    /// Stores the current indices as the baseline that SaveClothesData and GetPreClothesJson read.
    /// </summary>
    public void SaveClothesValue()
    {
        clothesValue = GetClothesValues();
    }
    /// <summary>
    /// Calls SaveData on the linked CharacterItem only when the outfit differs from the baseline.
    /// Example: a baseline with hair 7 and a current hair of 6 triggers a save, while an unchanged
    /// outfit does not. A baseline that was never stored, or was cleared by GetPreClothesJson, is
    /// default, so IsSame returns false and SaveData runs.
    /// </summary>
    public void SaveClothesData()
    {
        ClothesValue data = GetClothesValues();
        bool isSame = data.IsSame(clothesValue);
        if (!isSame && mCharactorItem)
        {
            mCharactorItem.SaveData();
        }
    }

    /// <summary>
    /// Drops a pending outfit change so it is not applied after the object is disabled.
    /// </summary>
    private void OnDisable()
    {
        CloseStream();
    }

    /// <summary>
    /// Disposes the pending subscription if there is one, and resets isBegin to true so the next
    /// SetClothes can fire.
    /// </summary>
    private void CloseStream()
    {
        if (initStream != null)
        {
            initStream.Dispose();
            initStream = null;
        }
        isBegin = true;
    }

    /// <summary>
    /// Gate read by the SetClothes subscription. The end of Start and CloseStream set it to true,
    /// and it is cleared once an outfit has been applied.
    /// </summary>
    private bool isBegin;

    private IDisposable initStream;

    /// <summary>
    /// Serializes the current indices as a JSON object with the keys Hair, Cloth, Pant, Shoes and
    /// Jewelry. For example, after a Men reset with no current jewelry it holds Hair 7, Cloth 5,
    /// Pant 15, Shoes 0 and Jewelry -1.
    /// </summary>
    public string GetClothesJson()
    {
        JsonData dataJson = new JsonData();

        BaseClothes wonman = GetComponent<BaseClothes>();
        dataJson["Hair"] = wonman.GetValue(ClothesType.Hair);
        dataJson["Cloth"] = wonman.GetValue(ClothesType.Cloth);
        dataJson["Pant"] = wonman.GetValue(ClothesType.Pant);
        dataJson["Shoes"] = wonman.GetValue(ClothesType.Shoes);
        dataJson["Jewelry"] = wonman.GetValue(ClothesType.Jewelry);


        return dataJson.ToJson();
    }

    /// <summary>
    /// Serializes the stored baseline, not the live outfit, and then clears it to default. A second
    /// call therefore returns all zeros, and the next SaveClothesData counts any outfit as changed.
    /// </summary>
    public string GetPreClothesJson()
    {
        BaseClothes wonman = GetComponent<BaseClothes>();
        JsonData dataJson = new JsonData();

        dataJson["Hair"] = wonman.clothesValue.hair;
        dataJson["Cloth"] = wonman.clothesValue.cloth;
        dataJson["Pant"] = wonman.clothesValue.pant;
        dataJson["Shoes"] = wonman.clothesValue.shoes;
        dataJson["Jewelry"] = wonman.clothesValue.jewelry;
        clothesValue = default(ClothesValue);
        return dataJson.ToJson();
    }

    /// <summary>
    /// Reverses GetClothesJson: each of the five keys is read as text, parsed with int.Parse and
    /// passed to the deferred SetClothes, so the outfit changes on a later update tick, not before
    /// this method returns. A value of -1 leaves that slot's current piece in place.
    /// </summary>
    public void SetClothesJson(string clothesJson)
    {
        JsonData data = JsonMapper.ToObject(clothesJson);

        int hair = int.Parse(data["Hair"].ToString());
        int cloth = int.Parse(data["Cloth"].ToString());
        int pant = int.Parse(data["Pant"].ToString());
        int shoes = int.Parse(data["Shoes"].ToString());
        int jewelry = int.Parse(data["Jewelry"].ToString());

        GetComponent<BaseClothes>().SetClothes(hair, cloth, pant, shoes, jewelry);
    }
}
