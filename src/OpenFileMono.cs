/*
 * Wraps StandaloneFileBrowser dialogs behind small helpers with Chinese default titles. The two
 * open methods return the selected paths as an array, and the two save methods return the one
 * chosen path. The methods differ only in how they pass the file filter and the title.
 */
using System.Security.Policy;
using SFB;
using UnityEngine;

public class OpenFileMono
{
    public OpenFileMono()
    {
    }		

    /// <summary>
    ///  打开 iBox-Player
    /// </summary>
    public string[] OpenFile(string extension, string name = "打开文件")
    {
        // The directory is empty, and true allows selecting several files.
        return StandaloneFileBrowser.OpenFilePanel(name,
                                string.Empty,
                                extension,
                                true);
    }

    /// <summary>
    /// 支持模型路径与本地ico文件
    /// </summary>
    public string[] OpenFiles(string filterName, string extension, string extension1, string name = "打开文件", bool isChoice=true)
    {
        // A single filter named filterName that accepts both extensions.
        var extensions = new[] {
                                    new ExtensionFilter(filterName, extension, extension1),
                                };

        // isChoice is passed as the multiselect flag, and it defaults to true.
        return StandaloneFileBrowser.OpenFilePanel(name,
                                string.Empty,
                                extensions,
                                isChoice);
    }

    /// <summary>
    /// 保存 iBox-Creator
    /// </summary>
    public string SaveFile(string directory, string fileName, string extension, string name = "保存文件")
    {
        // This overload takes the title last with a default, while the one below takes it first,
        // together with a filter array.
        return StandaloneFileBrowser.SaveFilePanel(name,
                                        directory,
                                        fileName,
                                        extension);
    }

    /// <summary>
    /// 保存 FBX
    /// </summary>
    public string SaveFile(string name, string directory, string fileName, ExtensionFilter[] extensions)
    {
        return StandaloneFileBrowser.SaveFilePanel(name,
                                        directory,
                                        fileName,
                                        extensions);
    }
}
