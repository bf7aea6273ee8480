/*
 * Builds the xizhuang node's list: the base ClothesAdd runs first, then zero to two named models
 * under mNodeRoot are chosen by the parent BaseClothes character type.
 */
using UnityEngine;

public class xizhuang : BaseClothesNode {

    protected override void Init()
    {
        ClothesAdd();
        // Women adds a single model; Boy, Women1 and OldWoman have empty branches and get only the
        // base items.
        if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women)//女实验
        {
            // A child name not found under mNodeRoot makes Find return null, so .gameObject throws
            // NullReferenceException.
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_shoubi").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Men)//男实验
        {
            // Men, Man1 and OldMan add the same two models in the same order, and Girl adds its
            // own pair.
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
       
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Man1)//男厨师
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women1)              //女厨师
        {
          
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldMan)
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan01").gameObject);
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan02").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.OldWoman)
        {

        }
    }
}
