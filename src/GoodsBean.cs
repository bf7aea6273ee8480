/*
 * Parses a goods-list response. The outer JSON gives seqId, and its data string is decoded by
 * ToolsCommon.DecodeData with seqId as the second argument. The decoded text is then parsed again
 * for status, size and a list of items. Each item reads price, name and description as strings,
 * plus a numeric id and categoryId.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GoodsBean : MonoBehaviour
{
    public long seqId;
    public int status;

    public GoodBean data;
    public GoodsBean(string jsonStr)
    {
        JsonData jsonTemp = JsonMapper.ToObject(jsonStr);

        // A non-numeric value makes long.Parse or int.Parse throw FormatException, which ends the
        // constructor without a usable object.
        this.seqId = long.Parse(jsonTemp["seqId"].ToString());
        string resultDate = ToolsCommon.DecodeData(jsonTemp["data"].ToString(), seqId.ToString(), true);

        JsonData jsonData = JsonMapper.ToObject(resultDate);
        this.status = int.Parse(jsonData["status"].ToString());
        this.data = new GoodBean(jsonData);

    }

    public class GoodBean
    {


        public int size;


        public List<GoodItem> list = new List<GoodItem>();

        public GoodBean(JsonData jsonData)
        {
            this.size = int.Parse(jsonData["size"].ToString());
            // Items are appended in the order of the decoded list; size is read on its own and is
            // not compared with the item count.
            foreach (JsonData tempJson in jsonData["list"])
            {
                GoodItem goodItem = new GoodItem(tempJson);
                this.list.Add(goodItem);
            }

        }


        public class GoodItem
        {
            public string price;
            public string name;
            public string description;
            public long id;
            public int categoryId;

            public GoodItem(JsonData jsonData)
            {
                this.price = jsonData["price"].ToString();
                this.name = jsonData["name"].ToString();
                this.description = jsonData["description"].ToString();
                this.id = long.Parse(jsonData["id"].ToString());
                this.categoryId = int.Parse(jsonData["categoryId"].ToString());
            }
        }
    }
}
