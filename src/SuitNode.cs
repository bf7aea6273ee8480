/*
 * Adds at most one named suit model under mNodeRoot, for Women, Men or Girl only; it does not call
 * ClothesAdd, and other character types add nothing here.
 */
using UnityEngine;

public class SuitNode : BaseClothesNode {
 
	
	protected override void Init()
	{
        if (this.GetComponentInParent<BaseClothes>().menType == MenType.Women)//女实验
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nv_famale_qugan004").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Men)//男实验
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_nan_male_qugan03").gameObject);
        }
        else if (this.GetComponentInParent<BaseClothes>().menType == MenType.Girl)//女学生
        {
            AddItemToList(mNodeRoot.transform.Find("model:SM_NV_shaonv_qugan03").gameObject);
        }
	}
}
