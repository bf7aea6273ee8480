/*
 * Represents a menu tree and converts it to and from JSON whose menus array holds nodes with id,
 * pid, name and a nested subs array. Both directions recurse: IteratorJson walks MenuBean.Subs and
 * IteratorMenu walks the subs arrays. Nesting therefore comes from subs, not from matching pid
 * against id.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 菜单JSON文件Bean类
/// </summary>
public class MenuBean {
    private string id;  //menu Id
    private string name; //menu name
    private string pid; //menu Parent id
    private List<MenuBean> subs; //子menu

    #region Properties
    public string Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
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

    public string Pid
    {
        get
        {
            return pid;
        }

        set
        {
            pid = value;
        }
    }

    public List<MenuBean> Subs
    {
        get
        {
            return subs;
        }

        set
        {
            subs = value;
        }
    }

    #endregion
}


//菜单Bean类工具类
public class MenuBeanTools
{

    /// <summary>
    /// Bean转Json
    /// </summary>
    /// <param name="menuBeans">菜单Bean集合</param>
    /// <returns>菜单Json字符串</returns>
    public static string BuildJsonFromBean(List<MenuBean> menuBeans)
    {
        string jsonStr = string.Empty;

        JsonData jsonRoot = new JsonData();
        JsonData menus = new JsonData();
        menus.SetJsonType(JsonType.Array);

        // IteratorJson returns a fresh array, which replaces the one created above; an empty or
        // null list still yields an empty menus array.
        menus = IteratorJson(menuBeans);

        jsonRoot["menus"] = menus;

        jsonStr = jsonRoot.ToJson();

        return jsonStr;
    }

    /// <summary>
    /// 递归把Bean转成Json对象
    /// </summary>
    /// <param name="menuBeans">菜单Bean集合</param>
    /// <returns>Json对象</returns>
    private static JsonData IteratorJson(List<MenuBean> menuBeans)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Array);

        // Returning an empty array rather than nothing gives every leaf a subs key, which
        // IteratorMenu needs when the JSON is parsed back.
        if (menuBeans == null || menuBeans.Count <= 0)
            return jsonData;

        foreach (MenuBean menu in menuBeans)
        {
            JsonData menuObj = new JsonData();
            menuObj["id"] = menu.Id;
            menuObj["pid"] = menu.Pid;
            menuObj["name"] = menu.Name;
            // Example: a root with one child becomes one object whose subs holds the child, and
            // the child's own subs is an empty array.
            menuObj["subs"] = IteratorJson(menu.Subs);

            jsonData.Add(menuObj);
        }

        return jsonData;
    }


    /// <summary>
    /// Json解析为Bean
    /// </summary>
    /// <param name="data">Json字符串</param>
    public static List<MenuBean> ParseFromJson(string data)
    {
        JsonData jsonRoot = JsonMapper.ToObject(data);
        JsonData menus = jsonRoot["menus"];

        return IteratorMenu(menus);
    }

    /// <summary>
    ///  递归获取菜单集合
    /// </summary>
    /// <param name="jsonArray">菜单Json集合</param>
    /// <returns>菜单Bean集合</returns>
    private static List<MenuBean> IteratorMenu(JsonData jsonArray)
    {
        List<MenuBean> list = new List<MenuBean>();

        foreach (JsonData menuJson in jsonArray)
        {
            MenuBean menuBean = new MenuBean();
            // id, pid, name and subs must be present on every node. Because ToString is used, ids
            // are kept as strings even when the JSON stores numbers.
            menuBean.Id = menuJson["id"].ToString();
            menuBean.Pid = menuJson["pid"].ToString();
            menuBean.Name = menuJson["name"].ToString();
            menuBean.Subs = IteratorMenu(menuJson["subs"]);
            list.Add(menuBean);
        }

        return list;
    }
}
