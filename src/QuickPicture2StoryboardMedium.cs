/*
 * Static mapping between quick-picture items and storyboard items, shared by all callers through
 * two static dictionaries. GetStoryboardItem and IsExist read mRecordDict, the ExChange overloads
 * swap or reassign its values, and ClearCatch empties both dictionaries. GetPictureItem does not
 * use the dictionaries and scans GameManager.PictureList instead.
 */
using System.Collections.Generic;
using UnityEngine;
using Manager;

/// <summary> 快捷item－分镜item-图片item 对应的中介者 </summary>
public class QuickPicture2StoryboardMedium
{
    private static Dictionary<GameObject, GameObject> mMediumDict = new Dictionary<GameObject, GameObject>();
    private static Dictionary<QuickPictureItem, StoryboardItem> mRecordDict = new Dictionary<QuickPictureItem, StoryboardItem>();

    public static void AddData(GameObject pictureGo, GameObject storyBoardGo)
    {
        
    }

    public static void AddData(QuickPictureItem pictureItem, StoryboardItem storyboardItem)
    {
        Debug.Log("Update  Data");
       
    }

    public static void UpdateData(GameObject pictureGo, GameObject storyBoardGo)
    {
       
    }

    public static void UpdateData(QuickPictureItem pictureItem, StoryboardItem storyboardItem)
    {
        

    }

    public static GameObject GetPictureGo(GameObject storyBoardGo)
    {
        
        return null;
    }

    public static QuickPictureItem GetPictureItem(StoryboardItem storyboardItem)
    {
        // Linear scan that returns the first picture whose id equals the storyboard item's sigId,
        // or null when none does.
        for (int i = 0; i < GameManager.PictureList.Count; i++)
        {
            if (storyboardItem.sigId == GameManager.PictureList[i].id)
            {
                return GameManager.PictureList[i];
            }
        }
        return null;
    }

    public static GameObject GetStoryboardGo(GameObject pictureGo)
    {
        return null;
    }

    public static StoryboardItem GetStoryboardItem(QuickPictureItem pictureItem)
    {
        // An unknown item gives null rather than an exception.
        if (!mRecordDict.ContainsKey(pictureItem))
        {
            return null;
        }
        return mRecordDict[pictureItem];
    }

    public static bool IsExist(GameObject pictureGo)
    {
        return mMediumDict.ContainsKey(pictureGo);
    }

    public static bool IsExist(QuickPictureItem pictureItem)
    {
        return mRecordDict.ContainsKey(pictureItem);
    }

    public static void ClearCatch()
    {
        mMediumDict.Clear();
        mRecordDict.Clear();
    }

    public static void ExChange(QuickPictureItem pictureItem1, QuickPictureItem pictureItem2)
    {
        // Both items must already be keys, since the Dictionary indexer throws
        // KeyNotFoundException on a missing key; e.g. A to S1 and B to S2 becomes A to S2 and B to
        // S1.
        StoryboardItem tempItem = mRecordDict[pictureItem1];
        mRecordDict[pictureItem1] = mRecordDict[pictureItem2];
        mRecordDict[pictureItem2] = tempItem;
    }

    public static void ExChange(QuickPictureItem pictureItem1, QuickPictureItem pictureItem2, StoryboardItem storyboardItem1, StoryboardItem storyboardItem2)
    {
        // Only reassigns items that are already keys and skips null or destroyed ones; an absent
        // item gets no new entry.
        if (pictureItem1 && mRecordDict.ContainsKey(pictureItem1))
        {
            mRecordDict[pictureItem1] = storyboardItem2;
        }
        if (pictureItem2 && mRecordDict.ContainsKey(pictureItem2))
        {
            mRecordDict[pictureItem2] = storyboardItem1;
        }
    }

    public static void RemoveFromDict(GameObject pictureGo)
    {
        
    }

    public static void RemoveFromDict(QuickPictureItem pictureItem)
    {
        // A null or destroyed item returns at once; otherwise only SetRawImgGo(false) is called,
        // and the dictionaries are not changed.
        if (!pictureItem)
        {
            return;
        }
        Debug.Log("删除  ！！！"+ GameManager.PictureList.Count);
        pictureItem.SetRawImgGo(false);
    }

    static void RemoveFromDict(StoryboardItem storyboardItem)
    {
       
    }
}
