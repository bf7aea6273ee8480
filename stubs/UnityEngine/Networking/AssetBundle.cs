// Stand-in for UnityEngine.AssetBundle (Unity engine): the bundle file is read for real and must be a Unity bundle
// ("Unity..." header); its assets are engine data that is not decoded, so the bundle holds one asset named like the
// bundle, and a load gives what the stand-in can make: an empty GameObject named after the asset, a blank Texture2D.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        internal static AssetBundle FromBytes(byte[] data, string bundleName)
        {
            if (data == null || data.Length < 8 || !Encoding.ASCII.GetString(data, 0, 5).Equals("Unity"))
            {
                Debug.LogError("Failed to decompress data for the AssetBundle '" + bundleName + "'.");
                return null;
            }
            return new AssetBundle { name = bundleName ?? "" };
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return FromBytes(File.ReadAllBytes(path), Path.GetFileName(path));
        }

        public string[] GetAllAssetNames() { return new[] { name.ToLowerInvariant() }; }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            string key = type.Name + ":" + name;
            Object asset;
            if (assets.TryGetValue(key, out asset)) return asset;
            string assetName = Path.GetFileNameWithoutExtension(name);
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                // Like a prefab asset: outside the scene (not found by Find), but it can be instantiated.
                var go = new GameObject(assetName);
                Transform.Roots.Remove(go.transform);
                asset = go;
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(2, 2) { name = assetName };
            if (asset != null) assets[key] = asset;
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var a in assets.Values) Object.Destroy(a);
            assets.Clear();
        }
    }
}
