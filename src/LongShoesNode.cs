/*
 * Long-shoe slot node. Init collects its pieces and, for each type it checks, registers two model
 * parts under mNodeRoot that HideNode and ShowNode switch together. Types without a branch, such
 * as ViceMan and Baby, register none.
 */
using UnityEngine;

public class LongShoesNode : BaseClothesNode
{
    protected override void Init()
    {
        ClothesAdd();
        // Men, Man1 and OldMan use the same SM_nan_male pair, and Women, Women1 and OldWoman the
        // same SM_nv_famale pair. Girl and Boy have their own part names.
        if (GetComponentInParent<BaseClothes>().menType == MenType.Women)
        {
            // A missing name makes Find return null and the gameObject read throw, so every listed
            // part must exist in the model.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Men)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
            // Girl registers parts here, unlike LongPantNode, where it registers none.
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_jiao02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Boy)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_MAN_qingnian_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_MAN_qingnian_jiao02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Man1)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Women1)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.OldMan)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao02").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao02").gameObject);
        }
    }
}
