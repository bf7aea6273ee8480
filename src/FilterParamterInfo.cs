/*
 * Holds image-filter settings as plain data types nested inside FilterParamterInfo. FilterType
 * carries the current filter button selection and two flags. FilterData and DataItem carry the
 * same seven float adjustments (contrast, saturation and brightness for colour and for line, plus
 * line strength) together with an ImageFilterType2 value, and Root groups a list of DataItem with
 * the selection state. Every property passes straight through to its backing field with no
 * validation, so any float, null string or duplicate name is stored as given. The outer class
 * pairs a name with one FilterData instance.
 */
using UnityEngine;
using SynlitecImageFilter;
using System.Collections.Generic;

public class FilterParamterInfo
{

    /// <summary>
    /// Selection state only; Root carries the same four values again, and nothing here keeps the
    /// two copies in step.
    /// </summary>
    public class FilterType
    {
        /// <summary>
        /// 当前选择的滤镜效果
        /// </summary>
        private string nowFilterBtn;
        /// <summary>
        /// Second selection string, kept beside nowFilterBtn; any value, including null, is
        /// accepted.
        /// </summary>
        private string filterTypeBtn;
        /// <summary>
        /// Both flags start as false until a caller sets them.
        /// </summary>
        private bool isOriginal;
        private bool isStartDraw;

        /// <summary>
        /// The getter and setter pass the field through unchanged, as every property in this file
        /// does.
        /// </summary>
        public string NowFilterBtn
        {
            get
            {
                return nowFilterBtn;
            }

            set
            {
                nowFilterBtn = value;
            }
        }

        public string FilterTypeBtn
        {
            get
            {
                return filterTypeBtn;
            }

            set
            {
                filterTypeBtn = value;
            }
        }

        public bool IsOriginal
        {
            get
            {
                return isOriginal;
            }

            set
            {
                isOriginal = value;
            }
        }

        public bool IsStartDraw
        {
            get
            {
                return isStartDraw;
            }

            set
            {
                isStartDraw = value;
            }
        }
    }

    /// <summary>
    /// One set of seven adjustment values; ImageFilterType is a public field rather than a
    /// property, is set by neither constructor, and keeps its default until assigned directly.
    /// </summary>
    public class FilterData
    {
        /// <summary>
        /// 颜色的对比度
        /// </summary>
        private float colorContrast;
        /// <summary>
        /// 颜色的饱和度
        /// </summary>
        private float colorSaturation;
        /// <summary>
        /// 颜色的亮度
        /// </summary>
        private float colorBrightNess;

        /// <summary>
        /// The line fields form a second group beside the colour values, plus a strength value; no
        /// range is enforced on any of them, so negative or very large floats are kept as given.
        /// </summary>
        private float lineContrast;


        private float lineSaturation;

        private float lineBrightNess;

        private float lineStrength;

        public ImageFilterType2 ImageFilterType;

        /// <summary>
        /// Leaves every float at 0 and ImageFilterType at its default.
        /// </summary>
        public FilterData()
        {

        }

        /// <summary>
        /// Assigns the float arguments in order through their property setters, e.g.
        /// FilterData(1.2f, 0.8f, 1f, ...) gives ColorcContrast 1.2, ColorSaturation 0.8 and
        /// ColorBrightNess 1.
        /// </summary>
        public FilterData(
            float colorContrast, 
            float colorSaturation,
            float colorBrightNess,
            float lineContrast, 
            float lineSaturation,
            float lineBrightNess,
            float lineStrength,
            string nowFilterBtn,
            string filterTypeBtn,
            bool isOriginal,bool isStartDraw)
        {
            this.ColorcContrast = colorContrast;
            this.ColorSaturation = colorSaturation;
            this.ColorBrightNess = colorBrightNess;
            this.LineContrast = lineContrast;
            this.LineSaturation = lineSaturation;
            this.LineBrightNess = lineBrightNess;
            this.LineStrength = lineStrength;
        }

        /// <summary>
        /// Spelled ColorcContrast here and in DataItem, and callers must use that exact name.
        /// </summary>
        public float ColorcContrast
        {
            get
            {
                return colorContrast;
            }

            set
            {
                colorContrast = value;
            }
        }

        public float ColorSaturation
        {
            get
            {
                return colorSaturation;
            }

            set
            {
                colorSaturation = value;
            }
        }

        public float ColorBrightNess
        {
            get
            {
                return colorBrightNess;
            }

            set
            {
                colorBrightNess = value;
            }
        }

        public float LineContrast
        {
            get
            {
                return lineContrast;
            }

            set
            {
                lineContrast = value;
            }
        }

        public float LineSaturation
        {
            get
            {
                return lineSaturation;
            }

            set
            {
                lineSaturation = value;
            }
        }

        public float LineBrightNess
        {
            get
            {
                return lineBrightNess;
            }

            set
            {
                lineBrightNess = value;
            }
        }

        public float LineStrength
        {
            get
            {
                return lineStrength;
            }

            set
            {
                lineStrength = value;
            }
        }
    }

    /// <summary>
    /// Top-level container: data holds the DataItem entries and the remaining properties hold the
    /// current selection and flags.
    /// </summary>
    public class Root
    {
        private string nowFilterBtn;
        
        /// <summary>
        /// These two strings hold filter and type button names separately from nowFilterBtn and
        /// filterTypeBtn; the class never copies one pair into the other.
        /// </summary>
        private string mHasFilterdNowFilterBtn;
        private string mHasFilterdNowTypeBtn;
        
        private string filterTypeBtn;
        private bool isOriginal;
        private bool isStartDraw;

        /// <summary>
        /// An auto-property that stays null until assigned, because no list is created here.
        /// </summary>
        public List <DataItem> data { get; set; }   
        public string NowFilterBtn
        {
            get
            {
                return nowFilterBtn;
            }

            set
            {
                nowFilterBtn = value;
            }
        }

        public string HasFilterdNowFilterBtn
        {
            get
            {
                return mHasFilterdNowFilterBtn;
            }

            set
            {
                mHasFilterdNowFilterBtn = value;
            }
        }

        public string HasFilterdNowTypeBtn
        {
            get
            {
                return mHasFilterdNowTypeBtn;
            }

            set
            {
                mHasFilterdNowTypeBtn = value;
            }
        }

        public string FilterTypeBtn
        {
            get
            {
                return filterTypeBtn;
            }

            set
            {
                filterTypeBtn = value;
            }
        }

        public bool IsOriginal
        {
            get
            {
                return isOriginal;
            }

            set
            {
                isOriginal = value;
            }
        }

        public bool IsStartDraw
        {
            get
            {
                return isStartDraw;
            }

            set
            {
                isStartDraw = value;
            }
        }
    }

    /// <summary>
    /// Same seven adjustments and ImageFilterType as FilterData, plus a Name; nothing checks that
    /// names within one list are unique.
    /// </summary>
    public class DataItem
    {
        /// <summary>
        /// 名称
        /// </summary>
        private string name;

        /// <summary>
        /// 颜色的对比度
        /// </summary>
        private float colorContrast;
        /// <summary>
        /// 颜色的饱和度
        /// </summary>
        private float colorSaturation;
        /// <summary>
        /// 颜色的亮度
        /// </summary>
        private float colorBrightNess;

        private float lineContrast;


        private float lineSaturation;

        private float lineBrightNess;

        private float lineStrength;

        /// <summary>
        /// Public field with its default value until assigned.
        /// </summary>
        public ImageFilterType2 ImageFilterType;

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public float ColorcContrast
        {
            get
            {
                return colorContrast;
            }

            set
            {
                colorContrast = value;
            }
        }

        public float ColorSaturation
        {
            get
            {
                return colorSaturation;
            }

            set
            {
                colorSaturation = value;
            }
        }

        public float ColorBrightNess
        {
            get
            {
                return colorBrightNess;
            }

            set
            {
                colorBrightNess = value;
            }
        }

        public float LineContrast
        {
            get
            {
                return lineContrast;
            }

            set
            {
                lineContrast = value;
            }
        }

        public float LineSaturation
        {
            get
            {
                return lineSaturation;
            }

            set
            {
                lineSaturation = value;
            }
        }

        public float LineBrightNess
        {
            get
            {
                return lineBrightNess;
            }

            set
            {
                lineBrightNess = value;
            }
        }

        public float LineStrength
        {
            get
            {
                return lineStrength;
            }

            set
            {
                lineStrength = value;
            }
        }
    }

    /// <summary>
    /// State of the outer class: a name plus one FilterData, both null until set through Name and
    /// FilterData1.
    /// </summary>
    private string name;  
    private FilterData filterData;

    public FilterParamterInfo()  
    {  

    } 

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    /// <summary>
    /// Exposes filterData as FilterData1 because the name FilterData already belongs to the nested
    /// type, and C# forbids a member with the same name in this class.
    /// </summary>
    public FilterData FilterData1
    {
        get
        {
            return filterData;
        }

        set
        {
            filterData = value;
        }
    }

}
