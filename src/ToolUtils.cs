using System;
using System.Collections;
using System.IO;
using SFB;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Engine-side helpers: vector text, sprites, cursor, the open-image dialog, screen capture of
/// quick pictures, and reordering of the quick-picture strip with its weights.
/// </summary>
public static class ToolUtils
{
    public static string Vec2Str(Vector3 v)
    {
        return "(" + v.x + "," + v.y + "," + v.z + ")";
    }

    /// <summary>
    /// Parses "(x,y,z)" as written by Vec2Str, and Vector3.ToString's "(x, y, z)".
    /// </summary>
    public static Vector3 Str2Vec(string text)
    {
        float[] v = ParseFloats(text);
        return new Vector3(v[0], v[1], v[2]);
    }

    public static Vector2 ParseVector2(string text)
    {
        float[] v = ParseFloats(text);
        return new Vector2(v[0], v[1]);
    }

    private static float[] ParseFloats(string text)
    {
        string[] parts = text.Trim().TrimStart('(').TrimEnd(')').Split(',');
        return Array.ConvertAll(parts, p => float.Parse(p.Trim()));
    }

    public static Sprite CreateSprite(Texture2D texture)
    {
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    public static bool IsClickUGUI()
    {
        return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }

    public static void SetCursorStatus(bool visible, CursorLockMode lockMode)
    {
        Cursor.visible = visible;
        Cursor.lockState = lockMode;
    }

    /// <summary>
    /// Asks for a picture file; the callback gets its path, or an empty string when cancelled.
    /// </summary>
    public static void OpenImageFile(Action<string> onPicked)
    {
        string[] paths = StandaloneFileBrowser.OpenFilePanel("选择图片", "", new[] { new ExtensionFilter("图片", "png", "jpg", "jpeg") }, false);
        onPicked(paths.Length > 0 ? paths[0] : string.Empty);
    }

    /// <summary>
    /// At the end of the frame, captures the screen area of the rect into the file (relative to
    /// Constant.CATCHPATH_CAPTURE; a .tds name is written encrypted) and hands back its sprite.
    /// </summary>
    public static IEnumerator ShotScreenCoroutine(RectTransform area, string fileName, Action<Sprite> done)
    {
        yield return new WaitForEndOfFrame();
        Vector3[] corners = new Vector3[4];
        area.GetWorldCorners(corners);
        Rect rect = new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        SaveShot(texture, Constant.CATCHPATH_CAPTURE + fileName);
        done(CreateSprite(texture));
    }

    /// <summary>
    /// Renders the camera into a texture of the rect's size and saves it as the quick picture file.
    /// </summary>
    public static Texture2D CaptureCamera(Camera camera, Rect rect, string path)
    {
        RenderTexture renderTexture = new RenderTexture((int)rect.width, (int)rect.height, 0);
        camera.targetTexture = renderTexture;
        camera.Render();
        RenderTexture.active = renderTexture;
        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        camera.targetTexture = null;
        RenderTexture.active = null;
        SaveShot(texture, Constant.CATCHPATH_CAPTURE + path);
        return texture;
    }

    private static void SaveShot(Texture2D texture, string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        byte[] bytes = texture.EncodeToJPG();
        if (path.EndsWith(".tds"))
        {
            QuickPictureAes.ShotPicAESEncrypts(Convert.ToBase64String(bytes), path, null);
        }
        else
        {
            File.WriteAllBytes(path, bytes);
        }
    }

    public static void ExChangePosition(GameObject a, GameObject b)
    {
        int index = a.transform.GetSiblingIndex();
        a.transform.SetSiblingIndex(b.transform.GetSiblingIndex());
        b.transform.SetSiblingIndex(index);
        WriteStripWeights(a.transform.parent);
    }

    public static void InsertPosition(GameObject drag, GameObject target)
    {
        int index = target.transform.GetSiblingIndex();
        drag.transform.SetSiblingIndex(drag.transform.GetSiblingIndex() > index ? index + 1 : index);
        WriteStripWeights(drag.transform.parent);
    }

    public static void InsertTopPostion(GameObject drag, GameObject first)
    {
        drag.transform.SetAsFirstSibling();
        WriteStripWeights(drag.transform.parent);
    }

    /// <summary>
    /// The strip's order is the pictures' order: after a move each picture's weight is its place.
    /// </summary>
    public static void WriteStripWeights(Transform strip)
    {
        foreach (Transform item in strip)
        {
            MVCS.ControllerManager.Instance.mode.UpdateSigPictureWeight(item.GetComponent<QuickPictureItem>().GetId(), item.GetSiblingIndex());
        }
    }
}
