/*
 * Version data for the build. VersionContent holds the OS, package name, version name and version
 * code, and a VersionData asset keeps one entry each for 32-bit Windows, 64-bit Windows and macOS.
 * VersionMgr reads the assigned asset and picks an entry by pointer size alone: 4 bytes selects
 * windows32Version and 8 selects windows64Version, so macVersion is never read here. Without an
 * asset, each getter logs and returns an empty string or 0.
 */
using UnityEngine;
using System;

/// <summary>
/// 对应windows，mac的目录下的资源包文件夹
/// </summary>
[Serializable]
public class VersionContent
{
    public string os;
    public string pkgName;

    public string versionName;
    /// <summary>
    /// Internal number returned by getVersionCode, separate from the displayed versionName.
    /// </summary>
    public int versionCode;
}

/// <summary>
/// 由2个部分组成，一个为包的版本号码，用来客户端内部的AssetBundle更新使用；
/// 一个为外部版本号码，用于申请资源，即在服务器上的某个文件夹内的资源，用这个版本申请。
/// 即需要申请80版本下的AssetBundle资源包
/// </summary>
public class VersionData : ScriptableObject
{
    [Header("Windows X86")]
    public VersionContent windows32Version;

    [Header("Windows X64")]
    public VersionContent windows64Version;

    [Header("OSX")]
    public VersionContent macVersion;
}

public class VersionMgr : MonoSingleton<VersionMgr>
{
    [SerializeField]
    private VersionData versionData;

    /// <summary>
    /// 获取版本号
    /// </summary>
    public string getVersionName()
    {
        if (versionData != null)
        {
            // IntPtr.Size is the process pointer width, so a 64-bit process on any OS reads the
            // 64-bit Windows entry.
            if (IntPtr.Size == 4)
            {//x86
                return versionData.windows32Version.versionName;
            }
            else if (IntPtr.Size == 8)
            {//x64
                return versionData.windows64Version.versionName;
            }
        }
        // Reached when no asset is assigned or the pointer size is neither 4 nor 8.
        Debug.Log("getVersionName is empty...");

        return string.Empty;
    }

    /// <summary>
    /// 内部版本号
    /// </summary>
    public int getVersionCode()
    {
        if (versionData != null)
        {
            if (IntPtr.Size == 4)
            {//x86
                return versionData.windows32Version.versionCode;
            }
            else if (IntPtr.Size == 8)
            {//x64
                return versionData.windows64Version.versionCode;
            }
        }
        Debug.Log("getVersionCode is 0...");

        return 0;
    }

    /// <summary>
    /// 获取包的文件名
    /// </summary>
    public string getPkgName()
    {
        if (versionData != null)
        {
            if (IntPtr.Size == 4)
            {//x86
                return versionData.windows32Version.pkgName;
            }
            else if (IntPtr.Size == 8)
            {//x64
                return versionData.windows64Version.pkgName;
            }
        }
        Debug.Log("getPkgName is empty...");

        return string.Empty;
    }

    public string getOS()
    {
        if (versionData != null)
        {
            if (IntPtr.Size == 4)
            {//x86
                return versionData.windows32Version.os;
            }
            else if (IntPtr.Size == 8)
            {//x64
                return versionData.windows64Version.os;
            }
        }
        Debug.Log("getOS is empty...");

        return string.Empty;
    }
}
