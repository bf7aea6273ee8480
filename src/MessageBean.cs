/*
 * Holds one message: creation time, read flag, id, title, type and content, each behind a plain
 * get/set property. It is built either from explicit values or from a JsonData object. The JSON
 * keys createTime, isRead, id, title, type and content are read through ToString, with isRead and
 * id parsed as numbers.
 */
using System;
using LitJson;
using UnityEngine;

public  class MessageBean {
    /// <summary>
    /// 创建时间
    /// </summary>
    private string createTime;
    /// <summary>
    /// 是否已读
    /// </summary>
    private int isRead;
    private long id;
    private string title;
    private string type;
    private string content;
    public MessageBean() { }
    /// <summary>
    /// The JSON constructor assigns through the properties, while the value constructor sets fields
    /// directly. The setters add no logic, so both paths give the same result.
    /// </summary>
    public MessageBean(JsonData jsonData)
    {
        Debug.Log("123233");
        Debug.Log(jsonData["createTime"].ToString());
        this.CreateTime = jsonData["createTime"].ToString();
        // int.Parse and long.Parse throw on non-numeric text, so one bad field aborts the whole
        // message.
        this.IsRead = int.Parse(jsonData["isRead"].ToString());
        this.Id = long.Parse(jsonData["id"].ToString());
        this.Title = jsonData["title"].ToString();
        this.Type = jsonData["type"].ToString();
        this.Content = jsonData["content"].ToString();
        
    }
    public MessageBean(string createTime, int isRead, long id, string title, string type, string content)
    {
        this.createTime = createTime;
        this.isRead = isRead;
        this.id = id;
        this.title = title;
        this.type = type;
        this.content = content;
    }

    public string CreateTime
    {
        get
        {
            return createTime;
        }

        set
        {
            createTime = value;
        }
    }

    public int IsRead
    {
        get
        {
            return isRead;
        }

        set
        {
            isRead = value;
        }
    }

    public long Id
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

    public string Title
    {
        get
        {
            return title;
        }

        set
        {
            title = value;
        }
    }

    public string Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }

    public string Content
    {
        get
        {
            return content;
        }

        set
        {
            content = value;
        }
    }
}
