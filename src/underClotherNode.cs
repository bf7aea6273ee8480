/*
 * Init only calls ClothesAdd; no models are added per character type.
 */
using UnityEngine;

public class UnderClotherNode : BaseClothesNode {


    protected override void Init()
    {
        ClothesAdd(); 
    }
}
