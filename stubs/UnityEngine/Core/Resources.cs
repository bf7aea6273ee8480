// Stand-in for UnityEngine.Resources (Unity engine): art under Application.dataPath/Resources, blank placeholders for missing art; no prefabs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

        // Gives Load an asset for a path (for the start and the tests: prefabs are not part of this build).
        public static void Register(string path, Object asset) { registered[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// Where no registered or cached asset fits, this returns a blank placeholder for a missing
        /// Sprite, Texture2D or Material, unlike Unity, which returns null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found;
            if (registered.TryGetValue(path, out found) && found && systemTypeInstance.IsInstanceOfType(found))
                return found;
            var key = systemTypeInstance.FullName + "|" + path;
            if (cache.TryGetValue(key, out found) && found)
                return found;
            found = Create(path, systemTypeInstance);
            if (found != null)
                cache[key] = found;
            return found;
        }

        static Object Create(string path, Type type)
        {
            string file = null;
            foreach (var ext in imageExtensions)
                if (File.Exists(Application.dataPath + "/Resources/" + path + ext))
                    file = Application.dataPath + "/Resources/" + path + ext;
            var name = path.Substring(path.LastIndexOf('/') + 1);
            bool texture = type.IsAssignableFrom(typeof(Texture2D));
            if (type == typeof(Sprite) || texture && (file != null || type != typeof(Object)))
            {
                var tex = new Texture2D(4, 4);
                if (file != null)
                    tex.LoadImage(File.ReadAllBytes(file));
                tex.name = name;
                if (type != typeof(Sprite))
                    return tex;
                var sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (type == typeof(Material))
                return new Material((Shader)null) { name = name };
            return null;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(Load<T>(path)); }

        /// <summary>
        /// Nothing is unloaded here, and the operation is already done; Unity frees unused assets
        /// during the operation.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
    }
}
