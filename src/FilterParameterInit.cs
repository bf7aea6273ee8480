/*
 * Holds one filter preset on a filter button: a name and ID, contrast, saturation and brightness
 * for both the color layer and the line layer, a line strength, the ImageFilterType2 to run, and
 * state flags. FilterTypeCommon reads these fields from the chosen button to fill newFilterPanel.
 */
using UnityEngine;
using SynlitecImageFilter;

public class FilterParameterInit : MonoBehaviour
{
    //滤镜基础类型

    [Header("名字")]
    public string filterName;
    [Header("ID")]
    public int filterId;

    /// <summary>
    /// 彩色参数
    /// </summary>
    [Header("彩色层对比度")]
    public float colorContrast;
    [Header("彩色层饱和度")]
    public float colorSaturation;
    [Header("彩色层亮度")]
    public float colorBrightness;

    /// <summary>
    /// 线参数
    /// </summary>
    [Header("线框对比度")]
    public float lineContrast;
    [Header("线框饱和度")]
    public float lineSaturation;
    public float lineBrightness;
    public float lineStrength;

    //滤镜类型
    public ImageFilterType2 imageFilterType;

    public string nowFilterBtn;

    public string FilterTypeBtn;


    /// <summary>
    /// 是否原图
    /// </summary>	
    public bool IsOriginal;

    /// <summary>
    /// 是否开始渲染
    /// </summary>
    public bool IsStartDraw;

}
