/*
 * Marks one piece of clothing under a clothes node: showing it hides the parent node's items
 * through HideNode, and hiding it restores them through ShowNode. The parent BaseClothesNode is
 * looked up lazily and cached.
 */
using UnityEngine;

public class ClothesMessage : MonoBehaviour {


    private BaseClothesNode mPrivateClothesNode = null;

    /// <summary>
    /// 服装大分类
    /// </summary>
    [Header("服装大分类")]
    public ClothesType mClothesType;

    /// <summary>
    /// 服装小分类
    /// </summary>
    [Header("服装小分类")]
    public EnumController.SmallType smallType;

    /// <summary>
    /// 模型名
    /// </summary>
    /// 
    [HideInInspector]
    public string jpgName;
    public string mClothesName;

    /// <summary>
    /// Requires a parent transform, because a null parent throws NullReferenceException; a cached
    /// node that was destroyed fails the Unity null check and is fetched again.
    /// </summary>
    private BaseClothesNode mClothesNode
    {
        get
        {
            if (!mPrivateClothesNode)
            {
                mPrivateClothesNode = transform.parent.GetComponent<BaseClothesNode>();
            }
            return mPrivateClothesNode;
        }
    }

    public void Show()
    {
        gameObject.Show();
        HideModule();
    }

 
    public void Hide()
    {
        gameObject.Hide();
        ShowModule();
    }

    /// <summary>
    /// 隐藏同级衣服
    /// </summary>
    private void HideModule()
    {
        mClothesNode.HideNode();
    }

    /// <summary>
    /// 显示同级衣服
    /// </summary>
    private void ShowModule()
    {
        mClothesNode.ShowNode();
    }
}
