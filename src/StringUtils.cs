using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;

/// <summary>
/// String helpers: JSON key tests, the one-argument AES of stored paths, MD5, and the account and
/// password rules of the login forms.
/// </summary>
public static class StringUtils
{
    public static bool CheckContains(JsonData json, string key)
    {
        return json != null && json.IsObject && json.ContainsKey(key);
    }

    public static string AESEncrypt(string plain)
    {
        return string.IsNullOrEmpty(plain) ? string.Empty : Tools.EncryptionAES.AESEncrypts(plain, Constant.ENCRYPTKEY);
    }

    public static string AESDncrypt(string cipher)
    {
        return string.IsNullOrEmpty(cipher) ? string.Empty : Tools.EncryptionAES.AESDecrypts(cipher, Constant.ENCRYPTKEY);
    }

    public static string EncryptionByMD5(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            StringBuilder builder = new StringBuilder();
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
            {
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// The account is a mobile number: 11 digits starting with 1.
    /// </summary>
    public static CheckResult CheckAccount(string account)
    {
        CheckResult result;
        result.isSuccess = false;
        if (string.IsNullOrEmpty(account))
        {
            result.info = "账号不能为空";
        }
        else if (!Regex.IsMatch(account, "^1[0-9]{10}$"))
        {
            result.info = "请输入正确的手机号";
        }
        else
        {
            result.info = string.Empty;
            result.isSuccess = true;
        }
        return result;
    }

    /// <summary>
    /// Constant.PASSWORD states the rule: 8 to 16 characters with both letters and digits.
    /// </summary>
    public static CheckResult CheckPassword(string password)
    {
        CheckResult result;
        result.isSuccess = !string.IsNullOrEmpty(password) && Regex.IsMatch(password, "^(?=.*[A-Za-z])(?=.*[0-9]).{8,16}$");
        result.info = result.isSuccess ? string.Empty : Constant.PASSWORD;
        return result;
    }
}
