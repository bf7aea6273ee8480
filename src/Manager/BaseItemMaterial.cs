/*
 * Stores a material's asset type through SetMaterialType. On Start it subscribes to the
 * DoubleClikeButton on the same object, and the handler only logs.
 */
using UnityEngine;
namespace Manager
{
    public class BaseItemMaterial : MonoBehaviour
    {
        /// <summary>
        /// 材质类型
        /// </summary>
        private AssetType mAssetType;

        DoubleClikeButton btn_DoubleClick;
        void Start()
        {
            btn_DoubleClick = GetComponent<DoubleClikeButton>();
            btn_DoubleClick.OnDoubleClick.AddListener(OnDoubleClickEvent);
        }
        public void SetMaterialType(AssetType materialType)
        {
            mAssetType = materialType;
        }
        void OnDoubleClickEvent()
        {
            Debug.Log("OnDoubleClickEvent");
        }
    }
}
