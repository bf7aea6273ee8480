using System;
using System.IO;
using System.Text;

/// <summary>
/// Encrypted quick pictures (.tds, used when PublicAttribute.isShotAES is set): the image's
/// Base64 text, AES-encrypted with the project-file key.
/// </summary>
public static class QuickPictureAes
{
    public static void ShotPicAESEncrypts(string base64, string filePath, Action onDone)
    {
        File.WriteAllText(filePath, Tools.EncryptionAES.AESEncrypts(base64, Constant.TD_SECRET_KEY), Encoding.UTF8);
        if (onDone != null)
        {
            onDone();
        }
    }

    public static byte[] ShotPictureAESDncrypt(string path)
    {
        return Convert.FromBase64String(Tools.EncryptionAES.AESDecrypts(File.ReadAllText(path, Encoding.UTF8), Constant.TD_SECRET_KEY));
    }
}
