/*
 * Long-pant slot node. Besides collecting its pieces, Init registers the body model parts under
 * mNodeRoot that go with this slot for the character's menType, so HideNode and ShowNode can
 * switch them together. Each type uses its own set of part names, and types without a branch, such
 * as ViceMan and Baby, register none.
 */
using UnityEngine;

public class LongPantNode : BaseClothesNode
{
    protected override void Init()
    {
        ClothesAdd();
        // Each named part must exist under mNodeRoot: Transform.Find returns null for a missing
        // name, and reading gameObject on that null throws, stopping Init partway.
        if (GetComponentInParent<BaseClothes>().menType == MenType.Women)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan004").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_tuibu").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao01").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Men)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_tuibu").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao01").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
            // Girl registers no body parts; returning here only skips the remaining checks.
            return;
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Boy)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_MAN_qingnian_tuibu").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_MAN_qingnian_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Man1)
        {
            // Man1 and OldMan register the same three parts. The Women entries also appear in
            // PantsNode, but AddItemToList removes duplicates only within one node.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_tuibu").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.OldMan)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_tuibu").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Women1)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan03").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_tuibu").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan03").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_tuibu").gameObject);
        }
    }
}
