/*
 * Parses a QR-code response. seqId from the outer JSON is passed to DecodeData with the data
 * string. The decoded JSON gives an outer status plus a nested data object holding the qrcode
 * string and its own status.
 */
using UnityEngine;
using LitJson;

public class QRCodeBean
{
    public long seqId;
    public int status;

    public QRCode data;
    public QRCodeBean(string jsonStr)
    {
        JsonData jsonTemp = JsonMapper.ToObject(jsonStr);

        this.seqId = long.Parse(jsonTemp["seqId"].ToString());
        string resultDate = ToolsCommon.DecodeData(jsonTemp["data"].ToString(), seqId.ToString(), true);

        JsonData jsonData = JsonMapper.ToObject(resultDate);
        this.status = int.Parse(jsonData["status"].ToString());
        this.data = new QRCode(jsonData["data"]);

    }

    public class QRCode
    {


        public string qrCode;
        public int status;

        public QRCode(JsonData jsonData)
        {
            this.qrCode = jsonData["qrcode"].ToString();
            this.status = int.Parse(jsonData["status"].ToString());
        }
    }
}
