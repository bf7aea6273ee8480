using System.IO;

/// <summary>
/// In-place AES decryption of a downloaded package (the download format of the resource server).
/// </summary>
public static class AES
{
    public static void AESFileDecrypt(string filePath, string key)
    {
        File.WriteAllBytes(filePath, Tools.EncryptionAES.Transform(File.ReadAllBytes(filePath), key, false));
    }
}
