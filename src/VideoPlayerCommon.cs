/*
 * Reads and drives a Unity VideoPlayer: turns frame count, frame rate and current time into
 * two-digit time strings and progress values, seeks to a fraction of the clip, builds a remote
 * video address and activates an object while a stored count is zero.
 */
using MVCS;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlayerCommon {

    public ControllerManager controller;

    private string format = ".mp4";
    public VideoPlayerCommon()
    {
        controller = Singleton<ControllerManager>.Instance;
    }



    /// <summary>
    /// 获取视频的总时长
    /// </summary>
    /// <param name="vp"></param>
    /// <returns></returns>
    public string GetVideoTimeCount(VideoPlayer vp)
    {
        // Duration is frameCount / frameRate cut to whole seconds; the variable named second holds
        // the minutes and minute the remaining seconds, so 125 s gives "02:05". Values under 10
        // get a leading zero.
        int totalSeconds = (int)((float)vp.frameCount / vp.frameRate);

        int second = totalSeconds / 60;
        int minute = totalSeconds - second * 60;

        string secondStr = second.ToString();
        string minuteStr = minute.ToString();


        if (second - 10 < 0)
        {
            secondStr = "0" + second;
        }
        if (minute - 10 < 0)
        {
            minuteStr = "0" + minute;
        }


        return secondStr + ":" + minuteStr;


    }
    /// <summary>
    /// 获取当前视频播放时间
    /// </summary>
    /// <param name="vp"></param>
    /// <returns></returns>
    public string GetVideoTime(VideoPlayer vp)
    {

        // Same split on the current time: 75.8 s gives second 1, minute 15 and "01:15".
        int second = (int)vp.time / 60;
        int minute = (int)(vp.time - second * 60);

        string secondStr = second.ToString();
        string minuteStr = minute.ToString();


        if (second - 10 < 0)
        {
            secondStr = "0" + second;
        }
        if (minute - 10 < 0)
        {
            minuteStr = "0" + minute;
        }

        return secondStr + ":" + minuteStr;

    }

    /// <summary>
    /// 视频当前进度,数值需要转化
    /// </summary>
    /// <param name="vp"></param>
    /// <returns></returns>
    public float GetVideoProgression(VideoPlayer vp)
    {
        // Works out to time × frameRate² / frameCount, which is the fraction from
        // GetVideoProgressionPercent multiplied by frameRate.
        return (float)(vp.time * vp.frameRate / ((float)vp.frameCount / vp.frameRate));
    }
    /// <summary>
    /// 视频当前进度，数值正常
    /// </summary>
    /// <param name="vp"></param>
    /// <returns></returns>
    public float GetVideoProgressionPercent(VideoPlayer vp)
    {

        // Frames played over total frames: 5 s at 30 fps in a 300-frame clip gives 0.5.
        return (float)(vp.time * vp.frameRate / vp.frameCount);

    }

    /// <summary>
    /// 跳转到视频的指定进度的画面
    /// </summary>
    /// <param name="vp"></param>
    /// <param name="progression"></param>
    public void SetVideoProgression(VideoPlayer vp, float progression)
    {

        // Inverse of GetVideoProgressionPercent: 300 frames at 30 fps with progression 0.5 seeks
        // to 5 s, then playback starts.
        float time = (int)vp.frameCount / vp.frameRate * progression;
        vp.time = time;
        vp.Play();

    }

    /// <summary>
    /// 获取视频资源的绝对路径
    /// </summary>
    /// <returns></returns>
    public string GetFilePath(string videoName,string fileFormat = ".mp4")
    {
        return "https://media.example/vied/" + videoName + fileFormat;
    }

    public void FristVideo(GameObject vp)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the object is activated when the
        // Video key is unset or stored as zero.
        int count = PlayerPrefs.GetInt("Video");
        if (count == 0)
        {
            vp.gameObject.SetActive(true);

        }
    }


}
