/*
 * Handles the filter type buttons. Picking one saves the selected shot's parameters, loads its
 * stored ones, moves the highlight and sets the filter type on newFilterPanel, while
 * ParameterReset copies a button's FilterParameterInit preset back into the panel. Highlighting
 * toggles FilterOutLine.IsShowLine and the Image, Name and NameClick children of each button. The
 * selected shot is StoryBoardPanel.NowSelectGameObj, whose name is parsed as its shot ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MVCS;
using System;
using SynlitecImageFilter;
using LitJson;

public class FilterTypeCommon
{
    ControllerManager controller;
    public FilterTypeCommon()
    {
        controller = Singleton<ControllerManager>.Instance;

    }

    void Start()
    {

    }

    /// <summary>
    /// 设置参数
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="btnList"></param>
    public void ParameterPanelShow(Button btn, List<Button> btnList)
    {

    }

    /// <summary>
    /// 参数重置
    /// </summary>
    /// <returns></returns>
    public void ParameterReset(string mChooseFiterTypePreName)
    {
        // A null or empty name resets nothing.
        if (String.IsNullOrEmpty(mChooseFiterTypePreName))
        {
            return;
        }
        for (int i = 0; i < controller.view.filterTypePanel.btnTypeList.Count; i++)
        {
            // Buttons are matched by GameObject name, and the break stops at the first match, so
            // with duplicate names only the first button's preset is applied.
            if (controller.view.filterTypePanel.btnTypeList[i].name == mChooseFiterTypePreName)
            {
                FilterParameterInit x = controller.view.filterTypePanel.btnTypeList[i].GetComponent<FilterParameterInit>();
                //彩色层参数重置
                //Color参数
                controller.view.newFilterPanel.colorContrast.value = x.colorContrast;
                controller.view.newFilterPanel.colorSaturation.value = x.colorSaturation;
                controller.view.newFilterPanel.colorBrightness.value = x.colorBrightness;
                //Line参数重置
                controller.view.newFilterPanel.lineContrast.value = x.lineContrast;
                controller.view.newFilterPanel.lineSaturation.value = x.lineSaturation;
                controller.view.newFilterPanel.lineBrightness.value = x.lineBrightness;
                controller.view.newFilterPanel.lineStrength.value = x.lineStrength;
                controller.view.newFilterPanel.filterType = x.imageFilterType;
                Debug.LogError("设置filterType::" + controller.view.newFilterPanel.filterType);

                //清除并保存参数
                if (StoryBoardPanel.NowSelectGameObj)
                {
                    // With a shot selected, the reset values are saved at once under this type
                    // name, which is passed as both the previous and the new choice.
                    var getShotId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
                    Debug.Log("tag");
                    controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, getShotId, mChooseFiterTypePreName, true, mChooseFiterTypePreName);
                }
                break;
            }
        }
    }


    /// <summary>
    /// 点击滤镜Btn
    /// </summary>
    /// <param name="btn"></param>
    public void FilterTypeBtnClick(Button btn, List<Button> btnList)
    {
        //上一个按钮参数保存
        if (StoryBoardPanel.NowSelectGameObj)
        {
            // Saves under the type chosen before this click, with btn's name as the new choice,
            // before any other state changes.
            var getShotId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
            Debug.Log("tag");
            controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, getShotId, controller.view.newFilterPanel.mChooseFiterTypePre, true, btn.name);
        }
        // Clears the drawing flag and leaves original mode.
        controller.view.newFilterPanel.isStartDraw = false;
        PublicAttribute.isOriginal = false;
        if (StoryBoardPanel.NowSelectGameObj)
        {
            // Loads stored parameters for the selected shot, using mChooseFiterTypePre as it
            // stands after the save above.
            var getShotId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
            //调用数据
            controller.controllerCommon.GetFilterParameter(getShotId, controller.view.newFilterPanel.mChooseFiterTypePre);
        }
        // Clearing every outline and then highlighting btn leaves btn as the only selected button.
        ClickOutLineClose(btnList);
        ClickOutLine(btn, btnList);
        //渲染变动 颜色代码同步
        if (!controller.view.newFilterPanel.parameterPanel.gameObject.activeSelf)
        {
            GameObjectExpansion.Show(controller.view.newFilterPanel.parameterPanel.gameObject);
        }
        // The filter type comes from the clicked button's preset.
        controller.view.newFilterPanel.filterType = btn.GetComponent<FilterParameterInit>().imageFilterType;
        Debug.Log("设置filterType::" + controller.view.newFilterPanel.filterType);

        Debug.Log("btn::" + btn.name);
    }

    //点击outLine
    public void ClickOutLine(Button btn, List<Button> mList)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            mList[i].GetComponent<FilterOutLine>().IsShowLine = true;
            GameObjectExpansion.Hide(mList[i].transform.Find("Image").gameObject);
            GameObjectExpansion.Show(mList[i].transform.Find("Name").gameObject);
            GameObjectExpansion.Hide(mList[i].transform.Find("NameClick").gameObject);
        }
        // The clicked button ends with IsShowLine false, Image and NameClick shown and Name
        // hidden, while all other buttons get the opposite.
        btn.GetComponent<FilterOutLine>().IsShowLine = false;
        GameObjectExpansion.Show(btn.transform.Find("Image").gameObject);
        GameObjectExpansion.Hide(btn.transform.Find("Name").gameObject);
        GameObjectExpansion.Show(btn.transform.Find("NameClick").gameObject);
    }
    //所有关闭OutLine
    public void ClickOutLineClose(List<Button> mList)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            mList[i].GetComponent<FilterOutLine>().IsShowLine = true;
            GameObjectExpansion.Hide(mList[i].transform.Find("Image").gameObject);
            GameObjectExpansion.Show(mList[i].transform.Find("Name").gameObject);
            GameObjectExpansion.Hide(mList[i].transform.Find("NameClick").gameObject);
        }
    }
    //点击TypePanel显示清除
    public void ClickTypePanelShow(GameObject typePanel, List<GameObject> mList, bool isShow = true)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            // Hides every panel first, so typePanel ends visible even when it is also in mList;
            // with isShow false all panels simply close.
            GameObjectExpansion.Hide(mList[i]);
        }
        if (isShow)
        {
            GameObjectExpansion.Show(typePanel);
        }

    }
    //点击TypePanel显示清除
    public void ClickTypePanelClose(List<GameObject> mList)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            GameObjectExpansion.Hide(mList[i]);
        }

    }

    void Update()
    {

    }
}
