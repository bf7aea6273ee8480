/*
 * Fills three Dropdowns (year, month, day) with fixed string lists, and converts between a
 * "year-month-day" string and the selected option indices. Init runs once, either from Start or
 * from the first SetBirthday, so SetBirthday may be called before Start. The same lists supply the
 * options and the index lookups, so an option index always equals its list index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BirthdayHolder : MonoBehaviour
{

    private List<string> yearsData = new List<string>();
    private List<string> monthsData = new List<string>();
    private List<string> daysData = new List<string>();
    private Dropdown dropdown_Year;
    private Dropdown dropdown_Mouth;
    private Dropdown dropdown_Day;

    private bool isInit;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// The isInit flag stops a later Start, after SetBirthday, from finding the children again and
    /// adding the options twice.
    /// </summary>
    private void Init()
    {
        if (!isInit)
        {
            InitView();
            InitData();
            isInit = true;
        }
    }

    private void InitView()
    {
        dropdown_Year = transform.Find("Dropdown_Year").GetComponent<Dropdown>();
        dropdown_Mouth = transform.Find("Dropdown_Mouth").GetComponent<Dropdown>();
        dropdown_Day = transform.Find("Dropdown_Day").GetComponent<Dropdown>();
    }

    private void InitData()
    {
        yearsData.Clear();
        monthsData.Clear();
        daysData.Clear();

        // Years run newest first, so 2019 is index 0 and 1900 is index 119.
        for (int i = 2019; i >= 1900; i--)
        {
            yearsData.Add(i.ToString());
        }
        for (int i = 1; i <= 12; i++)
        {
            // Months and days are zero-padded to two digits (7 becomes "07"), so SetBirthday only
            // matches padded parts.
            if (i < 10)
            {
                monthsData.Add("0" + i);
            }
            else
            {
                monthsData.Add(i.ToString());
            }
        }
        for (int i = 1; i <= 31; i++)
        {
            if (i < 10)
            {
                daysData.Add("0" + i);
            }
            else
            {
                daysData.Add(i.ToString());
            }
        }

        // The options are cleared before adding, so each dropdown holds exactly its list and the
        // indices line up.
        ClearData();
        dropdown_Year.AddOptions(yearsData);
        dropdown_Mouth.AddOptions(monthsData);
        dropdown_Day.AddOptions(daysData);
    }

    private void ClearData()
    {
        dropdown_Year.ClearOptions();
        dropdown_Mouth.ClearOptions();
        dropdown_Day.ClearOptions();
    }

    public void SetBirthday(string birthdayStr)
    {
        Init();
        // Needs at least three '-' parts. For example, "1990-03-07" gives year index 29, month
        // index 2 and day index 6. A part not in its list, such as an unpadded "3", falls back to
        // index 0.
        string[] splits = birthdayStr.Split(new char[] { '-' });
        string year = splits[0];
        string mouth = splits[1];
        string day = splits[2];

        int yearIndex = yearsData.Contains(year) ? yearsData.IndexOf(year) : 0;
        int monthIndex = monthsData.Contains(mouth) ? monthsData.IndexOf(mouth) : 0;
        int dayIndex = daysData.Contains(day) ? daysData.IndexOf(day) : 0;

        dropdown_Year.value = yearIndex;
        dropdown_Mouth.value = monthIndex;
        dropdown_Day.value = dayIndex;
    }

    public void GetBirthday(out string birthdayStr)
    {
        // Reads the text back from the lists by dropdown index, giving the same padded format that
        // SetBirthday takes.
        string year = yearsData[dropdown_Year.value];
        string mouth = monthsData[dropdown_Mouth.value];
        string day = daysData[dropdown_Day.value];

        birthdayStr = string.Format("{0}-{1}-{2}", year, mouth, day);
    }
}
