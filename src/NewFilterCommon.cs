using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AI style-filter controller of NewFilterPanel (ControllerManager.newFilterCommon). A shot's
/// picture goes to the server's imageAI path with the chosen style and parameters; the styled
/// picture that comes back is saved beside the shot as "filter_" + its file name and kept in the
/// shot's filter path. The panel's counters (progress, AllCount, realFilterCount) follow the work.
/// </summary>
public class NewFilterCommon
{
    private const string FilterPrefix = "filter_";

    private ControllerManager controller;

    public NewFilterCommon()
    {
        controller = ControllerManager.Instance;
    }

    private NewFilterPanel Panel
    {
        get { return controller.view.newFilterPanel; }
    }

    /// <summary>
    /// Reads the user's render balance from the server: go on while renders are left; otherwise
    /// false with a null info (the recharge panel) or the reason.
    /// </summary>
    public void CheckImageAIBalanceTime2(Action<bool, string> callback)
    {
        if (Constant.USER_BEAN == null)
        {
            callback(false, "请先登录");
            return;
        }
        controller.stores.GetUserInfo(raw =>
        {
            UserBean bean = new UserBean(raw);
            if (bean.Status != 1 || bean.userData == null)
            {
                callback(false, "获取渲染次数失败");
                return;
            }
            Constant.USER_BEAN = bean;
            callback(bean.userData.ImageAIBalance > 0, null);
        });
    }

    /// <summary>
    /// Renders the selected shot; progress becomes 1 when the answer is in.
    /// </summary>
    public IEnumerator SingleDraw()
    {
        Panel.progress = 0;
        yield return Render(SelectedShot());
        Panel.progress = 1;
    }

    /// <summary>
    /// Renders every shot of the active storyboard grid, one after another, until stopped.
    /// </summary>
    public IEnumerator AllDraw()
    {
        foreach (long id in AllShots())
        {
            if (PublicAttribute.isStopFilter)
            {
                yield break;
            }
            yield return Render(id);
            Panel.progress = (float)Panel.AllCount / Math.Max(1, AllShots().Count);
        }
    }

    /// <summary>
    /// Renders the selected shot as a preview (nothing is applied yet).
    /// </summary>
    public IEnumerator PreViewInit()
    {
        Panel.previewLoaded = false;
        yield return SingleDraw();
    }

    public IEnumerator PreViewLoad()
    {
        long id = SelectedShot();
        yield return null;
        Panel.previewLoaded = id > 0 && File.Exists(FilterFile(id));
    }

    /// <summary>
    /// Shows the rendered picture of the selected shot in the story editor and keeps it as its filter picture (none after the original button).
    /// </summary>
    public IEnumerator SingleFilterDraw()
    {
        long id = SelectedShot();
        yield return null;
        if (id > 0 && File.Exists(FilterFile(id)))
        {
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(FilterFile(id)));
            controller.view.mStoryEdior.sprite = ToolUtils.CreateSprite(texture);
            controller.mode.UpdateSigPictureFilterShotPath(id, PublicAttribute.isOriginal ? null : Path.GetFileName(FilterFile(id)));
        }
    }

    /// <summary>
    /// Keeps the rendered pictures of all shots as their filter pictures.
    /// </summary>
    public IEnumerator AllTransDraw()
    {
        foreach (long id in AllShots())
        {
            if (File.Exists(FilterFile(id)))
            {
                controller.mode.UpdateSigPictureFilterShotPath(id, Path.GetFileName(FilterFile(id)));
            }
            yield return null;
        }
    }

    /// <summary>
    /// Stops a running render of all shots.
    /// </summary>
    public IEnumerator AllTransDrawByCancel()
    {
        PublicAttribute.isStopFilter = true;
        Panel.progress = 0;
        yield return null;
    }

    /// <summary>
    /// Highlights btn among the panel's style buttons.
    /// </summary>
    public void ClickBtnOutLine(Button btn)
    {
        foreach (Button other in Panel.filterBtn)
        {
            SetOutline(other, false);
        }
        SetOutline(btn, true);
    }

    private static void SetOutline(Button btn, bool on)
    {
        FilterOutLine line = btn.GetComponent<FilterOutLine>();
        if (line)
        {
            line.IsShowLine = !on;
        }
        Transform image = btn.transform.Find("Image");
        if (image)
        {
            image.gameObject.SetActive(on);
        }
        Transform text = btn.transform.Find("Text");
        if (text && text.GetComponent<Text>())
        {
            text.GetComponent<Text>().color = on ? Color.yellow : Color.white;
        }
    }

    private long SelectedShot()
    {
        long id;
        return StoryBoardPanel.NowSelectGameObj && long.TryParse(StoryBoardPanel.NowSelectGameObj.name, out id) ? id : 0;
    }

    private List<long> AllShots()
    {
        Transform grid = PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting
            ? controller.view.mStoryShootContent : controller.view.storyGridPanel;
        List<long> ids = new List<long>();
        long id;
        for (int i = 0; i < grid.childCount; i++)
        {
            if (long.TryParse(grid.GetChild(i).name, out id))
            {
                ids.Add(id);
            }
        }
        return ids;
    }

    private string FilterFile(long id)
    {
        DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);
        return Constant.CATCHPATH_CAPTURE + FilterPrefix + Path.GetFileName(bean.shot_path_3d);
    }

    /// <summary>
    /// Sends one shot's picture and waits for the answer; a styled picture in it ("url") is
    /// downloaded to the shot's filter file.
    /// </summary>
    private IEnumerator Render(long id)
    {
        if (id <= 0)
        {
            yield break;
        }
        DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);
        string source = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
        if (!File.Exists(source))
        {
            Panel.AllCount++;
            yield break;
        }
        Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        files[Path.GetFileName(source)] = File.ReadAllBytes(source);
        string reply = null;
        bool answered = false;
        ServerRequest.Post(InterfaceConstant.ImageFilter(), ServerRequest.Json("type", Panel.filterType.ToString(), "parameter", Panel.filterParameterStr), raw =>
        {
            reply = raw;
            answered = true;
        }, files);
        float waited = 0;
        while (!answered && waited < 60f)
        {
            waited += Time.deltaTime;
            yield return null;
        }
        Panel.AllCount++;
        JsonData data = reply == null ? null : ServerRequest.Decode(reply);
        string url = data == null ? null : ToolsCommon.GetJsonString(data, "url");
        if (string.IsNullOrEmpty(url))
        {
            PublicAttribute.isFilterSucceed = false;
            yield break;
        }
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            File.WriteAllBytes(FilterFile(id), www.bytes);
            Panel.realFilterCount++;
            PublicAttribute.isFilterSucceed = true;
        }
    }
}
