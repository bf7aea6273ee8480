/*
 * Init only runs the base ClothesAdd, adding no type-specific models.
 */
using UnityEngine;

public class UnderPantsNode : BaseClothesNode {

    protected override void Init()
    {
        ClothesAdd();
    }
}
