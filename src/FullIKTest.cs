/*
 * Loads every asset bundle file with a ".standalonewindows" extension from a fixed folder beside
 * the data folder, and instantiates each bundle's prefab as a child of this object.
 */
using UnityEngine;
using RootMotion;
using RootMotion.FinalIK;
using System.IO;
using UniRx;
using System;

public class FullIKTest : MonoBehaviour
{
    private string bagPath;

    private void Reset()
    {

    }

    // Use this for initialization
    void Awake()
    {
        bagPath = Application.dataPath + "/../CatchFile//AB_Bag/StandaloneWindows/AB_Bag/park/";
    }

    void Start()
    {
        Debug.Log(bagPath);
        foreach (var item in System.IO.Directory.GetFiles(bagPath))
        {
            if (Path.GetExtension(item) == ".standalonewindows")
            {
                // The asset name is the file name up to its first '.':
                // ".../park/man.standalonewindows" gives "man".
                string abName = item.Split('/')[item.Split('/').Length - 1].Split('.')[0];


                // Loads through the cache as version 1; a failed load is only logged.
                ObservableWWW.LoadFromCacheOrDownload("file://" + item, 1).Subscribe(ab =>
                 {

                     GameObject prefab = ab.LoadAsset<GameObject>(abName);
                     GameObject mHuman = GameObject.Instantiate(prefab);
                     // Setting transform.parent keeps the instance's world position.
                     mHuman.transform.parent = this.transform;
                 }, (System.Exception onError) =>
                 {
                     Debug.Log("加载错误:" + onError);
                 });
            }
        }
    }

    void Update()
    {

    }


    private void SetJson(string path)
    {
        System.IO.StreamReader reader = File.OpenText(path);
        string content = reader.ReadToEnd();
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(content);
        string platform = data["platform"].ToString();
        for (int i = 0; i < data["data"].Count; i++)
        {
        }
        reader.Close();
        reader.Dispose();
    }
}
