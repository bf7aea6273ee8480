/*
 * Downloads one asset bundle from a fixed local URL with UniRx's ObservableWWW and instantiates a
 * GameObject loaded from it.
 */
using System;
using UnityEngine;
using UniRx;
using Tools;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Tools
{
    public class LoadAssetBundles : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
			
			
        }

        void Load()
        {
            string url = "http://localhost/AssetBundles/item/item_chair1.ab";
            // With version 1, LoadFromCacheOrDownload reuses a cached copy of this URL stored
            // under version 1. Raise the number to force a fresh download.
            ObservableWWW
                .LoadFromCacheOrDownload(url, 1)
                .Subscribe(ab =>
                {
                    // The name must match a GameObject asset in the bundle. Otherwise LoadAsset
                    // returns null and the Instantiate call throws.
                    GameObject cube = ab.LoadAsset<GameObject>("Item_Chair1");
						
                    Instantiate(cube);
						
                }, onError =>
                {
                    // Failures are only logged; there is no retry.
                    Debug.LogError("加载错误:" + onError);
                })
                ;
        }

    }
}
