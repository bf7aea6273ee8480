/*
 * Pants slot node. Init collects its pieces and registers exactly one model part under mNodeRoot
 * for each type it checks, which HideNode and ShowNode switch. Types without a branch, such as
 * ViceMan and Baby, register none.
 */
using UnityEngine;

public class PantsNode : BaseClothesNode
{
    protected override void Init()
    {
        ClothesAdd();
        // Women registers SM_nv_famale_qugan004, while Women1 and OldWoman register
        // SM_nv_famale_qugan03. LongPantNode lists the same parts for these types, so one model
        // part can sit in both nodes' lists and be switched by either node.
        if (GetComponentInParent<BaseClothes>().menType == MenType.Women)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan004").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Men)
        {
            // A missing name throws when gameObject is read on the null that Find returns.
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Boy)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_MAN_qingnian_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Man1)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.Women1)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.OldMan)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
        }
        else if (GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan03").gameObject);
        }
    }
}
