/*
 * Builds the trousers node's list: the base ClothesAdd runs, then models under mNodeRoot are added
 * according to the parent BaseClothes character type.
 */
using UnityEngine;

public class Trousers : BaseClothesNode {

    protected override void Init()
    {
        ClothesAdd();
        // The Women, Girl and Boy branches are empty, so those types get only what ClothesAdd
        // adds.
        if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women)
        {

        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Men)
        {
            // Men add a single model, while Man1 and OldMan add that same model after a second
            // one.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_tuibu").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Girl)
        {
    
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Boy)
	    {

	    }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Man1)//男厨师
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_tuibu").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women1)              //女厨师
        {
            // Women1 and OldWoman share a pair; as everywhere here, a child name not found makes
            // .gameObject throw NullReferenceException.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan03").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_tuibu").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldMan)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_tuibu").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan03").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_tuibu").gameObject);
        }
    }
}
