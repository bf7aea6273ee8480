using System.IO;
using UnityEngine;

namespace Manager
{
    /// <summary>
    /// Makes new scene items for GameObjectPool: from a prefab under Resources/Prefabs/Item, or
    /// from an asset bundle file. Each new object is named after its pool key.
    /// </summary>
    public class FactoryGameObject
    {
        public GameObject Create(string itemName)
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Item/" + itemName);
            if (!prefab)
            {
                return null;
            }
            GameObject item = GameObject.Instantiate(prefab);
            item.name = itemName;
            return item;
        }

        /// <summary>Loads the bundle at abPath (a file path) and instantiates its first asset; null if it cannot be read.</summary>
        public GameObject CreateAB(string abPath, string itemName)
        {
            AssetBundle bundle = File.Exists(abPath) ? AssetBundle.LoadFromFile(abPath) : null;
            if (bundle == null)
            {
                return null;
            }
            GameObject asset = bundle.LoadAsset(bundle.GetAllAssetNames()[0]) as GameObject;
            if (asset == null)
            {
                asset = bundle.LoadAsset(bundle.name) as GameObject;
            }
            GameObject item = asset ? GameObject.Instantiate(asset) : null;
            if (item)
            {
                item.name = itemName;
            }
            bundle.Unload(false);
            return item;
        }
    }
}
