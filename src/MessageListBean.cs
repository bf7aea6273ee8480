/*
 * Parses a message-list response. seqId comes from the outer JSON, and the data string is decoded
 * with ToolsCommon.DecodeData using seqId as the second argument. If decoding yields text, data
 * becomes an empty list. That list is filled with MessageBean entries from list only when the
 * static status field equals 1.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.Security.Cryptography;

public class MessageListBean
{

    public long seqId;
    public static int status;
    public List<MessageBean> data;
    public string size;
    public MessageListBean() { }

    public MessageListBean(string jsonStr)
    {

        JsonData jsonTemp = JsonMapper.ToObject(jsonStr);
        this.seqId = long.Parse(jsonTemp["seqId"].ToString());
        string resultDate = ToolsCommon.DecodeData(jsonTemp["data"].ToString(), seqId.ToString(), true);
        // When the decoded text is null or empty, data stays null rather than becoming an empty
        // list.
        if (!string.IsNullOrEmpty(resultDate))
        {

            JsonData jsonData = JsonMapper.ToObject(resultDate);
            this.data = new List<MessageBean>();
            if (status == 1)
            {
                this.size = jsonData["size"].ToString();
                Debug.Log("ddd" + size);


                foreach (JsonData msgData in jsonData["list"])
                {
                    MessageBean msg = new MessageBean(msgData);
                    Debug.Log("ddd" + msg);
                    this.data.Add(msg);
                }
            }
        }
    }
    
}
