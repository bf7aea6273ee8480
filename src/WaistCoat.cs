/*
 * Registers this clothing node. For Girl characters it then adds two named child models from
 * mNodeRoot to its list; the other types add nothing.
 */
using UnityEngine;

public class WaistCoat : BaseClothesNode
{
    protected override void Init()
    {
        ClothesAdd();
        if (GetComponentInParent<BaseClothes>().menType == MenType.Women) { }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Men) { }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
            // Both names must exist under mNodeRoot, or .gameObject on the null Find result
            // throws.
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Boy) { }
    }
}
