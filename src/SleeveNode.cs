/*
 * Fills the sleeve node's item list: the base ClothesAdd runs first, then two named models under
 * mNodeRoot are added for the parent BaseClothes character type.
 */
using UnityEngine;

public class SleeveNode : BaseClothesNode {

    protected override void Init()
    {
        // Running this first means the type-specific models are added after the base items.
        ClothesAdd();
        // Each branch re-reads menType through GetComponentInParent, which also searches this
        // GameObject; with no BaseClothes on it or its ancestors, this throws
        // NullReferenceException.
        if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women)//女实验
        {
            // Women, Women1 and OldWoman use the same pair, as do Men, Man1 and OldMan; Girl and
            // Boy have their own pairs, and other types add nothing.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Men)//男实验
        {
            // Each pair is added in the listed order; a missing child makes Find return null, and
            // .gameObject then throws.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Girl)//女学生
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Boy)//男学生
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_MAN_qingnian_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_MAN_qingnian_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Man1)//男厨师
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women1)              //女厨师
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldMan)                //老年男
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)               //老年女
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan02").gameObject);
        }
    }

}
