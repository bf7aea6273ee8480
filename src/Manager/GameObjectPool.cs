using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Manager
{
    /// <summary>
    /// Pool of scene items keyed by name, for the legacy GameManager. Allocate reuses an idle
    /// object of that name or has the factory make one; Recycle hides an object and keeps it for
    /// reuse. Objects live under the scene's "ObjectPool" root.
    /// </summary>
    public class GameObjectPool
    {
        private readonly FactoryGameObject factory;
        private readonly Dictionary<string, List<GameObject>> idle = new Dictionary<string, List<GameObject>>();
        private Transform root;

        public GameObjectPool(FactoryGameObject factory)
        {
            this.factory = factory;
        }

        private Transform Root
        {
            get
            {
                if (!root)
                {
                    GameObject found = GameObject.Find("ObjectPool");
                    root = found ? found.transform : new GameObject("ObjectPool").transform;
                }
                return root;
            }
        }

        /// <summary>Takes an idle object of that name out of the pool, shown; null if there is none.</summary>
        private GameObject TakeIdle(string key)
        {
            List<GameObject> list;
            if (!idle.TryGetValue(key, out list))
            {
                idle.Add(key, new List<GameObject>());
                return null;
            }
            list.RemoveAll(go => !go);
            if (list.Count == 0)
            {
                return null;
            }
            GameObject item = list[0];
            list.RemoveAt(0);
            item.SetActive(true);
            return item;
        }

        public GameObject Allocate(string itemName)
        {
            GameObject item = TakeIdle(itemName);
            if (!item)
            {
                item = factory.Create(itemName);
                if (item)
                {
                    item.transform.SetParent(Root);
                }
            }
            return item;
        }

        /// <summary>Allocates the item of the bundle file abPath (pooled under the file name without extension).</summary>
        public GameObject AllocateAB(string abPath, Action<GameObject> action)
        {
            string key = Path.GetFileNameWithoutExtension(abPath);
            GameObject item = TakeIdle(key);
            if (!item)
            {
                item = factory.CreateAB(abPath, key);
                if (item)
                {
                    item.transform.SetParent(Root);
                }
            }
            if (item && action != null)
            {
                action(item);
            }
            return item;
        }

        /// <summary>
        /// Allocates the item a transfer describes and places it (parent, position, euler angles,
        /// scale); then sets transfer.obj and calls action, then done. Nothing is called when the
        /// bundle cannot be loaded.
        /// </summary>
        public void AllocateAB(ObjectInformationTransfer transfer, Action<ObjectInformationTransfer> action, Action done)
        {
            string key = string.IsNullOrEmpty(transfer.abName) ? Path.GetFileNameWithoutExtension(transfer.abPath) : transfer.abName;
            GameObject item = TakeIdle(key);
            if (!item)
            {
                item = factory.CreateAB(transfer.abPath, key);
            }
            if (!item)
            {
                return;
            }
            item.transform.SetParent(transfer.parent ? transfer.parent : Root);
            item.transform.position = transfer.position;
            item.transform.eulerAngles = transfer.rotation;
            item.transform.localScale = transfer.scale;
            transfer.obj = item;
            if (action != null)
            {
                action(transfer);
            }
            if (done != null)
            {
                done();
            }
        }

        /// <summary>Hides an object this pool handed out and keeps it for reuse; other objects are left alone.</summary>
        public void Recycle(GameObject obj)
        {
            List<GameObject> list;
            if (!obj || !idle.TryGetValue(obj.name, out list))
            {
                return;
            }
            obj.SetActive(false);
            obj.transform.localScale = Vector3.one;
            if (!list.Contains(obj))
            {
                list.Add(obj);
            }
        }
    }
}
