/*
 * Parses a serial-number response. The outer seqId is passed to DecodeData with the data string.
 * The decoded JSON gives status and a nested data object with an integer result and the sn string,
 * stored as snCode.
 */
using UnityEngine;
using LitJson;

public class SNBean
{

    public long seqId;
    public int status;

    public SN sn;
    public SNBean(string jsonStr)
    {
        JsonData jsonTemp = JsonMapper.ToObject(jsonStr);

        this.seqId = long.Parse(jsonTemp["seqId"].ToString());
        string resultDate = ToolsCommon.DecodeData(jsonTemp["data"].ToString(), seqId.ToString(), true);

        JsonData jsonData = JsonMapper.ToObject(resultDate);
        this.status = int.Parse(jsonData["status"].ToString());
        this.sn = new SN(jsonData["data"]);

    }

    public class SN
    {


        public int result;

        public string snCode;
        public SN(JsonData jsonData)
        {
            this.result = int.Parse(jsonData["result"].ToString());
            this.snCode = jsonData["sn"].ToString();
        }
    }
}
