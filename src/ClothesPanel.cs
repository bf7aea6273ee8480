/*
 * Connects the hair, clothes, pants, shoes and jewelry Dropdown controls to the
 * CharacterSettingPanel on the parent object. Each selection is forwarded to its OnClothSelect as
 * a ClothesType plus the option index. InitView finds the controls and registers the listeners
 * behind the isInit guard, and OnDropdown and ClearOptions also call it, so they work even before
 * Start. AddOptions appends entries, so refilling a list needs ClearOptions before SetOption.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


//用来换装
public class ClothesPanel:MonoBehaviour
{
    private CharacterSettingPanel mCharacterSettingPanel;
    private Dropdown hairDropDown;
    private Dropdown clothesDropDown;
    private Dropdown pantsDropDown;
    private Dropdown shoesDropDown;
    private Dropdown jewelryDropDown;
    private Dropdown dressDropDowm;
    /// <summary>
    /// Set at the end of InitView so the listeners are added once; without it, every OnDropdown or
    /// ClearOptions call would register another set of handlers, and each selection would be sent
    /// several times.
    /// </summary>
    private bool isInit;

    private void Start()
    {
        InitView();
    }

    private void InitView()
    {
        if (!isInit)
        {
            // Expects the parent to carry CharacterSettingPanel and the child paths below to
            // exist; if one is missing, Find returns null and the chained GetComponent call
            // throws.
            mCharacterSettingPanel = transform.parent.GetComponent<CharacterSettingPanel>();
            Transform contentTrans = transform.Find("Scroll View/Viewport/Content");
            hairDropDown = contentTrans.Find("HairItem/Dropdown").GetComponent<Dropdown>();
            clothesDropDown = contentTrans.Find("ClothesItem/Dropdown").GetComponent<Dropdown>();
            pantsDropDown = contentTrans.Find("PantsItem/Dropdown").GetComponent<Dropdown>();
            shoesDropDown = contentTrans.Find("ShoesItem/Dropdown").GetComponent<Dropdown>();
            jewelryDropDown = contentTrans.Find("JewelryItem/Dropdown").GetComponent<Dropdown>();
            hairDropDown.onValueChanged.AddListener((value) =>
            {
                OnDropdown(ClothesType.Hair, value);
            });

            clothesDropDown.onValueChanged.AddListener((value) =>
            {
                OnDropdown(ClothesType.Cloth, value);
            });

            pantsDropDown.onValueChanged.AddListener((value) =>
            {
                OnDropdown(ClothesType.Pant, value);
            });

            shoesDropDown.onValueChanged.AddListener((value) =>
            {
                OnDropdown(ClothesType.Shoes, value);
            });


            jewelryDropDown.onValueChanged.AddListener((value) =>
            {
                OnDropdown(ClothesType.Jewelry, value);
            });
            isInit = true;
        }

    }

    private void OnDropdown(ClothesType type, int value)
    {
        InitView();
        mCharacterSettingPanel.OnClothSelect(type, value);
    }

    /// <summary>
    /// 设置某部件下拉框数据
    /// </summary>
    /// <param name="type">部件类型</param>
    /// <param name="optionDatas">下拉框数据</param>
    public void SetOption(ClothesType type, List<Dropdown.OptionData> optionDatas)
    {
        // AddOptions appends to the existing entries, so calling this twice without ClearOptions
        // duplicates the list; a type that matches no case is ignored.
        switch (type)
        {
            case ClothesType.Hair:
                hairDropDown.AddOptions(optionDatas);
                break;
            case ClothesType.Cloth:
                clothesDropDown.AddOptions(optionDatas);
                break;
            case ClothesType.Pant:
                pantsDropDown.AddOptions(optionDatas);
                break;
            case ClothesType.Shoes:
                shoesDropDown.AddOptions(optionDatas);
                break;
            case ClothesType.Jewelry:
                jewelryDropDown.AddOptions(optionDatas);
                break;
        }
    }

    /// <summary>
    /// 设置某部件下拉框选中值
    /// </summary>
    public void SetValue(ClothesType type, int value)
    {
        // Setting Dropdown.value clamps it to the option range and, when the index actually
        // changes, fires onValueChanged, so this also reaches OnClothSelect through the listeners
        // from InitView.
        switch (type)
        {
            case ClothesType.Hair:
                hairDropDown.value = value;
                break;
            case ClothesType.Cloth:
                clothesDropDown.value = value;
                break;
            case ClothesType.Pant:
                pantsDropDown.value = value;
                break;
            case ClothesType.Shoes:
                shoesDropDown.value = value;
                break;
            case ClothesType.Jewelry:
                jewelryDropDown.value = value;
                break;
        }
    }

    /// <summary>
    /// 清空下拉框数据
    /// </summary>
    public void ClearOptions()
    {
        // InitView runs first so the dropdown fields are assigned even if this is called before
        // Start.
        InitView();
        hairDropDown.ClearOptions();
        clothesDropDown.ClearOptions();
        pantsDropDown.ClearOptions();
        shoesDropDown.ClearOptions();
        jewelryDropDown.ClearOptions();
    }
}
