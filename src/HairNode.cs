/*
 * Hair slot node whose Init only collects the pieces under it.
 */
using UnityEngine;

public class HairNode : BaseClothesNode
{
    protected override void Init()
    {
        ClothesAdd();
    }
}
