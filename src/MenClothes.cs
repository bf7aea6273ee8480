/*
 * Sets up the male clothing set: InitList feeds each transform group into one of four lists, and
 * GetCurrentCloth fills the current hair, pant, cloth and shoes slots from whichever group yields
 * a shown item.
 */
using UnityEngine;

public class MenClothes : BaseClothes {

  

	protected override void InitList()
    {
        // Several groups share a list: clothes gets both sleeve groups, waistcoat and xizhuang;
        // pants gets pant, long pant and trousers; shoes gets both shoe groups.
        GetClothMessage(mHairsList, mHairTrans);
        GetClothMessage(mClothesList, mLongSleeveTrans);
        GetClothMessage(mClothesList, mSleeveTrans);
        GetClothMessage(mPantList, mPantTrans);
        GetClothMessage(mPantList, mLongPantTrans);
        GetClothMessage(mShoesList, mShoesTrans);
        GetClothMessage(mShoesList, mLongShoesTrans);
        GetClothMessage(mPantList, mTrousers);
        GetClothMessage(mClothesList, mWaistcoat);
        GetClothMessage(mClothesList, mXizhuang);
    }

    protected override void GetCurrentCloth()
    {
        // Each slot is filled only while still unset, so the first group in this order that
        // returns an item wins; for example, a result from mLongPantTrans means mPantTrans and
        // mTrousers are never tried.
        if (!currentHair)
        {
            currentHair = GetCurrentShowCloth(mHairTrans);
        }
        if (!currentPant)
        {
            currentPant = GetCurrentShowCloth(mLongPantTrans);
        }
        if (!currentPant)
        {
            currentPant = GetCurrentShowCloth(mPantTrans);
        }
        if (!currentCloth)
        {
            currentCloth = GetCurrentShowCloth(mSleeveTrans);
        }
        if (!currentCloth)
        {
            currentCloth = GetCurrentShowCloth(mLongSleeveTrans);
        }
        if (!currentShoes)
        {
            currentShoes = GetCurrentShowCloth(mLongShoesTrans);
        }
        if (!currentShoes)
        {
            currentShoes = GetCurrentShowCloth(mShoesTrans);
        }
        if (!currentPant)
        {
            currentPant = GetCurrentShowCloth(mTrousers);
        }
        if (!currentCloth)
        {
            currentCloth = GetCurrentShowCloth(mWaistcoat);
        }
        if (!currentCloth)
        {
            currentCloth = GetCurrentShowCloth(mXizhuang);
        }
    }
}
