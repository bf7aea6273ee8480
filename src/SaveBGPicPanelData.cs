/*
 * Save handler for the background picture panel: its load ignores its input and its BuildModelData
 * always returns an empty string.
 */
using MVCS;
using UnityEngine;

public class SaveBGPicPanelData
{

    public SaveBGPicPanelData()
    {
    }

    public void LoadSaveData(string modelData,GameObject itemGo)
    {

    }


    //数据为空的时候需要返回
    public string BuildModelData(Transform transform)
    {
        return string.Empty;
    }
}
