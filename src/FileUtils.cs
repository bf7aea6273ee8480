using System;
using System.Collections;
using System.IO;
using MVCS;
using UnityEngine;

/// <summary>
/// File and picture helpers. Quick pictures are named relative to Constant.CATCHPATH_CAPTURE and
/// are either plain .jpg/.png or encrypted .tds files (QuickPictureAes).
/// </summary>
public static class FileUtils
{
    /// <summary>
    /// Loads a picture from a url (file:/// or http) as a sprite; null on failure.
    /// </summary>
    public static IEnumerator loadPicture(string fileUrl, Action<Sprite> callback)
    {
        WWW www = new WWW(fileUrl);
        yield return www;
        callback(string.IsNullOrEmpty(www.error) ? ToolUtils.CreateSprite(www.texture) : null);
    }

    public static void loadPicture(ControllerManager host, string fileUrl, Action<Sprite> callback)
    {
        host.StartCoroutine(loadPicture(fileUrl, callback));
    }

    public static Texture2D LoadQuickFileImageByIO(string shotFileName, int width, int height)
    {
        return LoadImageByIO(Constant.CATCHPATH_CAPTURE + shotFileName, width, height, true);
    }

    public static Texture2D LoadStoryEdiotrQuickFileImageByIO(string shotFileName, int width, int height)
    {
        return LoadImageByIO(Constant.CATCHPATH_CAPTUREALL + shotFileName, width, height, true);
    }

    public static Texture2D LoadCloth(string path, int width, int height)
    {
        return LoadImageByIO(path, width, height, false);
    }

    /// <summary>
    /// Reads a picture file into a texture; a .tds file is decrypted first. A missing file gives a
    /// blank texture of the asked size.
    /// </summary>
    public static Texture2D LoadImageByIO(string path, int width, int height, bool decrypt)
    {
        Texture2D texture = new Texture2D(width, height);
        if (File.Exists(path))
        {
            texture.LoadImage(decrypt && path.EndsWith(".tds") ? QuickPictureAes.ShotPictureAESDncrypt(path) : File.ReadAllBytes(path));
        }
        return texture;
    }

    public static byte[] FileToBytes(string path)
    {
        return File.ReadAllBytes(path);
    }

    public static bool IsFolderExist(string path)
    {
        return Directory.Exists(path);
    }

    public static void CreateFolder(string path)
    {
        Directory.CreateDirectory(path);
    }

    /// <summary>
    /// Empties the folder, keeping the folder itself.
    /// </summary>
    public static void DeleteFolder(string path)
    {
        foreach (string file in Directory.GetFiles(path))
        {
            File.Delete(file);
        }
        foreach (string dir in Directory.GetDirectories(path))
        {
            Directory.Delete(dir, true);
        }
    }

    public static bool IsFileExist(string path)
    {
        return File.Exists(path);
    }

    public static void DelteFile(string path)
    {
        File.Delete(path);
    }
}
