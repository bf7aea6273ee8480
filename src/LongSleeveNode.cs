/*
 * Long-sleeve slot node. Init collects its pieces and registers three model parts under mNodeRoot
 * for the character's menType, which HideNode and ShowNode then switch together. Types without a
 * block, such as ViceMan and Baby, register none.
 */
using UnityEngine;

public class LongSleeveNode : BaseClothesNode
{
    protected override void Init()
    {
        ClothesAdd();
        // These checks are separate ifs, not an else-if chain, but menType holds a single value,
        // so at most one block adds parts. Each GetComponentInParent call repeats the same lookup.
        if (GetComponentInParent<BaseClothes>().menType == MenType.Women)
        {
            // Every named part must exist: Transform.Find returns null for a missing name, and
            // reading gameObject on that null throws, ending Init before later parts are added.
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan01").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan02").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_shoubi").gameObject);
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.Men)
        {
            // The order of parts differs between types, which only changes the order of mNodeList;
            // HideNode and ShowNode treat all entries alike.
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_shoubi").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_NV_shaonv_shoubi").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan02").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan01").gameObject);
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.Boy)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_MAN_qingnian_shoubi").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_MAN_qingnian_qugan01").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_MAN_qingnian_qugan02").gameObject);
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.Man1)
        {
            // Man1 and OldMan register the same three parts as Men, and Women1 and OldWoman the
            // same as Women. Each node component still keeps its own mNodeList.
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_shoubi").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.Women1)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_shoubi").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan01").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan02").gameObject);
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.OldMan)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_shoubi").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
        }
        if (GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)
        {
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_shoubi").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan01").gameObject);
            AddItemToList(this.mNodeRoot.transform.Find("model:SM_nv_famale_qugan02").gameObject);
        }
    }
}
