/*
 * Fills a ClothesPanel's dropdowns from a BaseClothes object's clothing lists and writes dropdown
 * choices back to it. InitClothesPanel caches the target's local scale and resets it to one. It
 * then loads option names for five clothing types and selects each type's current value.
 * restoreSize puts the cached scale back. OnClothSelect changes one type per call. While the panel
 * is enabled the GameManager page type is TwoD, and it becomes ThreeD when the panel is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CharacterSettingPanel : MonoBehaviour
{
    public BaseClothes mBaseClothes;
    private ClothesPanel mClothesPanel;
    private Button btn_ClosePanel;
    private Button ResTBTN;
    private Vector3 scale;

    /// <summary>
    /// Makes the ClothesPanel lookup run once, whichever of Start or InitClothesPanel calls Init
    /// first.
    /// </summary>
    private bool isInit;
    // Use this for initialization
    void Start()
    {
        Init();
        initViews();
    }

    void OnEnable()
    {
		MonoSingleton<Manager.GameManager>.Instance.mPageType = PageType.TwoD;
    }

    void OnDisable()
    {
		MonoSingleton<Manager.GameManager>.Instance.mPageType = PageType.ThreeD;
    }

    private void Init()
    {
        if (!isInit)
        {
            mClothesPanel = transform.Find("ClothesPanel").GetComponent<ClothesPanel>();
            isInit = true;
        }
    }

    private void initViews()
    {
        btn_ClosePanel = transform.Find("Btn_Close").GetComponent<Button>();
    }



    public void SetControllerClothes(BaseClothes baseClothes)
    {
        mBaseClothes = baseClothes;
    }

    public void InitClothesPanel(BaseClothes mBaseClothes)
    {
        // Called here because this method can run before Start, while mClothesPanel is still
        // unassigned.
        Init();

        this.mBaseClothes = mBaseClothes;
        if (!mBaseClothes)
        {
            Debug.Log("请选择物体");
            return;
        }
        // Cached for restoreSize; a second call before restoreSize would cache Vector3.one
        // instead.
        scale = mBaseClothes.transform.localScale;
        mBaseClothes.transform.localScale = Vector3.one;
        //放在需要初始化的地方
        List<Dropdown.OptionData> Hairs = Clothes2OptionData(mBaseClothes.GetClothesList(ClothesType.Hair));
        List<Dropdown.OptionData> Clothes = Clothes2OptionData(mBaseClothes.GetClothesList(ClothesType.Cloth));
        List<Dropdown.OptionData> Pants = Clothes2OptionData(mBaseClothes.GetClothesList(ClothesType.Pant));
        List<Dropdown.OptionData> Shoes = Clothes2OptionData(mBaseClothes.GetClothesList(ClothesType.Shoes));
        List<Dropdown.OptionData> Accessories = Clothes2OptionData(mBaseClothes.GetClothesList(ClothesType.Jewelry));

        mClothesPanel.ClearOptions();

        mClothesPanel.SetOption(ClothesType.Hair, Hairs);
        mClothesPanel.SetOption(ClothesType.Cloth, Clothes);
        mClothesPanel.SetOption(ClothesType.Pant, Pants);
        mClothesPanel.SetOption(ClothesType.Shoes, Shoes);
        mClothesPanel.SetOption(ClothesType.Jewelry, Accessories);


        //设置当前选择的
        mClothesPanel.SetValue(ClothesType.Hair, mBaseClothes.GetValue(ClothesType.Hair));
        mClothesPanel.SetValue(ClothesType.Cloth, mBaseClothes.GetValue(ClothesType.Cloth));
        mClothesPanel.SetValue(ClothesType.Pant, mBaseClothes.GetValue(ClothesType.Pant));
        mClothesPanel.SetValue(ClothesType.Shoes, mBaseClothes.GetValue(ClothesType.Shoes));
        mClothesPanel.SetValue(ClothesType.Jewelry, mBaseClothes.GetValue(ClothesType.Jewelry));
    }

    /// <summary>
    /// Keeps list order, so dropdown index i labels clothes entry i with its mClothesName.
    /// </summary>
    private List<Dropdown.OptionData> Clothes2OptionData(List<ClothesMessage> clothesMessages)
    {
        List<Dropdown.OptionData> optionDatas = new List<Dropdown.OptionData>();
        clothesMessages.ForEach(msg => optionDatas.Add(new Dropdown.OptionData(msg.mClothesName)));
        return optionDatas;
    }

    public void OnClothSelect(ClothesType type, int value)
    {
        if (!mBaseClothes)
        {
            return;
        }
        // Only the selected type receives the value and the other four receive -1. For example,
        // Pant with value 2 passes (-1, -1, 2, -1, -1).
        mBaseClothes.SetClothes(type == ClothesType.Hair ? value : -1, type == ClothesType.Cloth ? value : -1, type == ClothesType.Pant ? value : -1,
            type == ClothesType.Shoes ? value : -1, type == ClothesType.Jewelry ? value : -1);
    }

    /// <summary>
    /// Does nothing without a target; if InitClothesPanel never cached a scale, this writes
    /// Vector3.zero.
    /// </summary>
    public void restoreSize()
    {
        if (mBaseClothes)
        {
            mBaseClothes.transform.localScale = scale;
        }

    }
}
