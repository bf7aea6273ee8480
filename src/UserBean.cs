/*
 * Turns a user-service response into objects. The outer JSON supplies seqId, which is parsed first
 * and then passed as text, with the data field, to ToolsCommon.DecodeData. The decoded text is
 * parsed again for the status and the nested UserData fields. UserData copies profile values out
 * of that JSON and also writes IsVip into PublicAttribute. Compared checks two beans against each
 * other through their GetData strings.
 */
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// 用户服务接口返回数据结构： 
/// </summary>
public class UserBean
{
    public UserBean()
    {
    }
    public UserBean(string jsonStr)
    {
        JsonData json = JsonMapper.ToObject(jsonStr);
        // long.Parse throws if seqId is missing or not a whole number. seqId has to be read before
        // the data field because the decode call uses it.
        SeqId = long.Parse(json["seqId"].ToString());
        string Data = ToolsCommon.DecodeData(json["data"].ToString(), SeqId.ToString(), true);
        // When decoding yields null or empty text, Status keeps its default of 0 and userData
        // stays null.
        if (!string.IsNullOrEmpty(Data))
        {
            Debug.Log("个人信息：" + Data);
            JsonData dataJson = JsonMapper.ToObject(Data);
            Status = int.Parse(dataJson["status"].ToString());
            userData = new UserData(dataJson);
        }
    }


    /// <summary>
    /// 这条用户信息的逻辑序列号,后续所有对这个用户信息的服务调用必须带上这个字段作为参数参与签名. 
    /// </summary>
    public long SeqId { get; set; }
    /// <summary>
    /// 状态 0成功
    /// </summary>
    public int Status { get; set; }
    /// <summary>
    /// 用户数据
    /// </summary>
    public UserData userData { get; set; }
    /// <summary>
    /// 个人信息对比 。
    /// </summary>
    public bool Compared(UserBean userBean)
    {
        // Each bean's GetData text is passed through StringUtils.EncryptionByMD5 and the two
        // results are compared as strings, so both beans need userData set.
        string data1 = StringUtils.EncryptionByMD5(this.userData.GetData());
        string data2 = StringUtils.EncryptionByMD5(userBean.userData.GetData());
        return data1 == data2;
    }

    public class UserData
    {
        /// <summary>Goods category of a membership (server categoryId).</summary>
        public enum VipType
        {
            Professional = 1,
            Professional2Day = 2
        }

        public UserData()
        {
        }
        public UserData(JsonData jsonData)
        {
            // birthday is read only when StringUtils.CheckContains accepts the key; otherwise
            // Birthday stays 0.
            if (StringUtils.CheckContains(jsonData, "birthday"))
                Birthday = long.Parse(jsonData["birthday"].ToString());
            Img = ToolsCommon.GetJsonString(jsonData, "img");
            // Province, City, School, District and Info are copied only when the key exists with a
            // non-null value; otherwise they stay null.
            if (jsonData.ContainsKey("province") && jsonData["province"] != null)
                Province = jsonData["province"].ToString();
            if (jsonData.ContainsKey("city") && jsonData["city"] != null)
                City = jsonData["city"].ToString();
            Phone = ToolsCommon.GetJsonString(jsonData, "phone");
            NickName = ToolsCommon.GetJsonString(jsonData, "nickName");
            Sex = ToolsCommon.GetJsonInt(jsonData, "sex");
            if (jsonData.ContainsKey("school") && jsonData["school"] != null)
                School = jsonData["school"].ToString();
            if (jsonData.ContainsKey("district") && jsonData["district"] != null)
                District = jsonData["district"].ToString();
            // id is the only field parsed without a presence check, so a response that lacks it
            // throws here.
            Id = long.Parse(jsonData["id"].ToString());
            if (jsonData.ContainsKey("info") && jsonData["info"] != null)
                Info = jsonData["info"].ToString();
            IsVip = ToolsCommon.GetJsonInt(jsonData, "isVip");
            VipExpireDate = ToolsCommon.GetJsonString(jsonData, "vipExpireDate");
            ImageAIBalance = ToolsCommon.GetJsonInt(jsonData, "imageAIBalance");
            Debug.Log("用户滤镜剩余次数：：" + ImageAIBalance);
            // Building a UserData also overwrites the shared PublicAttribute.IsVip, so the last
            // profile parsed sets that global value.
            PublicAttribute.IsVip = IsVip;
            Today = ToolsCommon.GetJsonString(jsonData, "today");
            Status = ToolsCommon.GetJsonInt(jsonData, "status");
            IsBuy = ToolsCommon.GetJsonInt(jsonData, "isBuy");
        }

        public long Birthday
        {
            get;
            set;
        }

        public string Img
        {
            get;
            set;
        }

        public string Province
        {
            get;
            set;
        }

        public string City
        {
            get;
            set;
        }

        public string Phone
        {
            get;
            set;
        }
        public string School
        {
            get;
            set;
        }
        public string NickName
        {
            get;
            set;
        }
        public int Sex
        {
            get;
            set;
        }

        public int IsVip
        {
            get;
            set;
        }
        public int IsBuy
        {
            get;
            set;
        }

        public string VipExpireDate
        {
            get;
            set;
        }

        public int ImageAIBalance
        {
            get;
            set;
        }

        public string District
        {
            get;
            set;
        }
        public long Id
        {
            get;
            set;
        }
        public string Info
        {
            get;
            set;
        }

        public string Today
        {
            get;
            set;
        }

        public int Status
        {
            get;
            set;
        }

        /// <summary>
        /// 返回字符串
        /// </summary>
        /// <returns></returns>
        public string GetData()
        {
            // Joins thirteen values with no separator and leaves out ImageAIBalance, IsBuy, Today
            // and Status, so profiles differing only in those compare equal. Without separators,
            // City "AB" with Phone "C" gives the same text as City "A" with Phone "BC".
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}", Birthday, Img, Province, City, Phone, School, NickName, Sex, IsVip, VipExpireDate, District, Id, Info);
        }
    }

}
