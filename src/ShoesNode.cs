/*
 * Builds the shoe node's item list: after the base ClothesAdd, one named model under mNodeRoot is
 * added according to the parent BaseClothes character type.
 */
using UnityEngine;

public class ShoesNode : BaseClothesNode {

	protected override void Init()
	{
		ClothesAdd();
        // Women, Women1 and OldWoman share one model, Men, Man1 and OldMan share another, and Girl
        // and Boy each have their own; any other type adds nothing.
        if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women )
        {
            // Transform.Find returns null for a missing child, so a renamed model throws
            // NullReferenceException on .gameObject; the BaseClothes must exist on this object or
            // an ancestor.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Men)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_jiao02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Boy)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_MAN_qingnian_jiao02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Man1)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women1)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldMan)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_jiao02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_jiao02").gameObject);
        }   
    }

}
