/*
 * Dress slot node whose Init fills clothesList from the ClothesMessage pieces under it when its
 * BaseClothes starts.
 */
using UnityEngine;

public class DressNode : BaseClothesNode
{
    protected override void Init()
    {
        ClothesAdd();
        if (GetComponentInParent<BaseClothes>().menType == MenType.Women)
        {
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.Men)
        {
        }

        if (GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.Boy)
        {
        }
    }
}
