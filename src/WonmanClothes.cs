/*
 * Builds the female clothing lists from clothing table rows: InitList asks ControllerManager for
 * rows of this character type, sorts them into four dictionaries keyed by clothingSort, then
 * resolves each row's clothingName to a child object and stores its ClothesMessage.
 * GetCurrentCloth picks the current slots from the transform groups, with underclothes and
 * underpants as the last fallbacks.
 */
using System.Collections.Generic;
using System.Linq;


using UnityEngine;
using MVCS;
using LitJson;

/// <summary>
/// The four dictionaries below are keyed by clothingSort and are never cleared here, so loading the
/// same rows twice makes Dictionary.Add throw on duplicate keys.
/// </summary>
public class WonmanClothes : BaseClothes
{
    /// <summary>
    /// 头发字典
    /// </summary>
    public Dictionary<int, DB_ClothingTable> mHairs = new Dictionary<int, DB_ClothingTable>();

    /// <summary>
    /// 衣服字典
    /// </summary>
    public Dictionary<int, DB_ClothingTable> mClothes = new Dictionary<int, DB_ClothingTable>();
    /// <summary>
    /// 裤子字典
    /// </summary>
    public Dictionary<int, DB_ClothingTable> mPant = new Dictionary<int, DB_ClothingTable>();
    /// <summary>
    /// 鞋子列表
    /// </summary>
    public Dictionary<int, DB_ClothingTable> mShoes = new Dictionary<int, DB_ClothingTable>();


    protected override void InitList()
    {
        // All list filling happens inside this callback, so the lists stay unchanged until
        // SelectOrderClothingTableData invokes it.
        ControllerManager.Instance.mode.SelectOrderClothingTableData((int)menType,
            clothingList =>
            {
                for (int i = 0; i < clothingList.Count; i++)
                {
                    // Rows of another character type, or with isSuit other than 0, are skipped;
                    // suitBingType 1 to 4 picks hair, clothes, pant or shoes, and other values are
                    // dropped.
                    if (clothingList[i].charactorType == (int)menType && clothingList[i].isSuit == 0)//头像数据
                    {
                        if (clothingList[i].suitBingType == 1)
                        {
                            // Two rows in one category with the same clothingSort make Add throw
                            // ArgumentException.
                            mHairs.Add(clothingList[i].clothingSort, clothingList[i]);
                        }
                        else if (clothingList[i].suitBingType ==2)//衣服数据
                        {

                            mClothes.Add(clothingList[i].clothingSort, clothingList[i]);
                        }
                        else if (clothingList[i].suitBingType == 3)
                        {

                            mPant.Add(clothingList[i].clothingSort, clothingList[i]);
                        }
                        else if (clothingList[i].suitBingType == 4)
                        {

                            mShoes.Add(clothingList[i].clothingSort, clothingList[i]);

                        }
                    }
                }
                // Each category is ordered by key and copied to a new dictionary before its values
                // are read; for keys 3, 1, 2 the query yields 1, 2, 3.
                var sortDict1 = from objDict in mHairs
                                orderby objDict.Key
                                select objDict;
                Dictionary<int, DB_ClothingTable> dict1 = sortDict1.ToDictionary(o => o.Key, p => p.Value);
                foreach (DB_ClothingTable l in dict1.Values)
                {
                    // FindCloth must find a child named by clothingName; the fetched
                    // ClothesMessage is added even if that child lacks one, giving a null entry.
                    mHairsList.Add(FindCloth(l.clothingName).GetComponent<ClothesMessage>());
                }
                dict1.Clear();

                var sortDict2 = from objDict in mPant
                                orderby objDict.Key
                                select objDict;
                Dictionary<int, DB_ClothingTable> dict2 = sortDict2.ToDictionary(o => o.Key, p => p.Value);
                foreach (DB_ClothingTable l2 in dict2.Values)
                {
                    mPantList.Add(FindCloth(l2.clothingName).GetComponent<ClothesMessage>());
                }
                dict2.Clear();

                var sortDict3 = from objDict in mClothes
                                orderby objDict.Key
                                select objDict;
                Dictionary<int,DB_ClothingTable> dict3 = sortDict3.ToDictionary(o=>o.Key,p=>p.Value);
                foreach (DB_ClothingTable l3 in dict3.Values)
                {
                    mClothesList.Add(FindCloth(l3.clothingName).GetComponent<ClothesMessage>());

                }
                dict3.Clear();
                var sortDict4 = from objDict in mShoes
                                orderby objDict.Key
                                select objDict;
                var dict4 = sortDict4.ToDictionary(o => o.Key, p => p.Value);
                foreach (DB_ClothingTable l4 in dict4.Values)
                {
                    mShoesList.Add(FindCloth(l4.clothingName).GetComponent<ClothesMessage>());
                }

                Debug.Log(mHairsList.Count);
            });

       

    }

    /// <summary>
    /// Uses the same first-found rule as the male set, but trousers are tried right after the other
    /// pant groups, and mUnderClothes and mUnderpants fill only slots that nothing else filled.
    /// </summary>
    protected override void GetCurrentCloth()
    {
        if (!currentHair)
        currentHair = GetCurrentShowCloth(mHairTrans);
        if (!currentPant)
        currentPant = GetCurrentShowCloth(mLongPantTrans);
        if (!currentPant)
        currentPant = GetCurrentShowCloth(mPantTrans);
        if (!currentPant)
        currentPant = GetCurrentShowCloth(mTrousers);
        if (!currentCloth)
        currentCloth = GetCurrentShowCloth(mSleeveTrans);
        if (!currentCloth)
        currentCloth = GetCurrentShowCloth(mLongSleeveTrans);
        if (!currentShoes)
        currentShoes = GetCurrentShowCloth(mLongShoesTrans);
        if (!currentShoes)
            currentShoes = GetCurrentShowCloth(mShoesTrans);
        if (!currentCloth)
            currentCloth = GetCurrentShowCloth(mWaistcoat);
        if (!currentCloth)
            currentCloth = GetCurrentShowCloth(mXizhuang);
        if (!currentCloth)
            currentCloth = GetCurrentShowCloth(mUnderClothes);
        if (!currentPant)
            currentPant = GetCurrentShowCloth(mUnderpants);

    }

    public GameObject FindCloth(string Cloth)
    {
        // Transform.Find returns null for a missing name, so this throws NullReferenceException
        // instead of returning null.
        return transform.Find(Cloth).gameObject;
    }
}
