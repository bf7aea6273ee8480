/*
 * Parses a payment-result response. seqId from the outer JSON is passed to DecodeData along with
 * its data string. The decoded JSON supplies status and a nested data object whose payOK is parsed
 * as an int.
 */
using UnityEngine;
using LitJson;

public class PayResultBean
{
    public long seqId;
    public int status;

    public PayResult data;
    public PayResultBean(string jsonStr)
    {
        JsonData jsonTemp = JsonMapper.ToObject(jsonStr);

        this.seqId = long.Parse(jsonTemp["seqId"].ToString());
        string resultDate = ToolsCommon.DecodeData(jsonTemp["data"].ToString(), seqId.ToString(), true);

        JsonData jsonData = JsonMapper.ToObject(resultDate);
        this.status = int.Parse(jsonData["status"].ToString());
        this.data = new PayResult(jsonData["data"]);

    }

    public class PayResult
    {


        public int payOK;

        public PayResult(JsonData jsonData)
        {
            this.payOK = int.Parse(jsonData["payOK"].ToString());
           
        }

    }

}
