/*
 * Lists fixed drives and walks every logical drive recursively, logging as an error the path of
 * each file with the .sbm extension.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class GlobalSearch : MonoBehaviour
{

    public GlobalSearch()
    { }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 输出本机固定磁盘的盘符名称
    /// </summary>
    /// <returns></returns>
    public static List<string> GetRemovableDeviceID()
    {
        List<string> removableDeviceIDs = new List<string>();
        foreach (DriveInfo info in DriveInfo.GetDrives())
        {
            // Only drives whose type is Fixed are returned, and each name is also logged.
            if (info.DriveType == DriveType.Fixed)
            {
                Debug.Log(info.Name);
                removableDeviceIDs.Add(info.Name);
            }
        }
        return removableDeviceIDs;
    }
    public void GetRemovableDevice()
    {

        string[] drives = Directory.GetLogicalDrives();
        foreach (string s in drives)
        {
            GetRemovableDevice(s);
        }

    }
    private void GetRemovableDevice(string path)
    {
        if (Directory.Exists(path))
        {
            string[] strDirs = Directory.GetDirectories(path);

            foreach (string dir in strDirs) //遍历子目录
            {
                string strDir = dir; //获取子目录
                if (Directory.Exists(strDir)) //判断是否是目录
                {
                    // A failure inside one subdirectory is logged and the walk moves on to its
                    // siblings. The try covers only the recursive call.
                    try
                    { GetRemovableDevice(strDir); } //递归遍历子目录
                    catch (Exception w)
                    {
                        Debug.Log("打印报错：》" + w);
                    }
                }
                else
                {
                    Debug.Log("非文件和文件夹！！！");
                }
            }
            // Files are checked after all subdirectories, so deeper matches are logged first.
            string[] strFiles = Directory.GetFiles(path);

            foreach (string file in strFiles) //遍历指定目录匹配到的所有文件
            {
                // The extension match is exact and case-sensitive, so a file ending in .SBM is not
                // reported.
                if (File.Exists(file) && Path.GetExtension(file) == ".sbm") //判断是否文件是否存在
                {
                    Debug.LogError("存档路径：" + file);
                }
            }
        }
        else
        {
            // A path that is not an existing directory is only logged.
            Debug.Log("文件夹路径有误：" + path);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }


}
