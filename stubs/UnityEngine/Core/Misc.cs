// Stand-in for UnityEngine.LayerMask, ScriptableObject and ISerializationCallbackReceiver (Unity engine).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layer names; other names get the next free user layer (8..31) when first asked for.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly string[] layers = new string[32];

        static LayerMask() { Array.Copy(names, layers, names.Length); }

        int m_Mask;

        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            lock (layers)
            {
                int i = Array.IndexOf(layers, layerName);
                if (i >= 0)
                    return i;
                i = Array.IndexOf(layers, null, 8);
                if (i >= 0)
                    layers[i] = layerName;
                return i;
            }
        }
    }

    public class ScriptableObject : Object { }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
