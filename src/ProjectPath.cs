/*
 * Keeps a list of encrypted project records in three copies with the same file name,
 * PublicAttribute.preservePathName: one in the folder stored in PlayerPrefs under ProjectPath, one
 * under Application.persistentDataPath and one under Constant.CATCHPATH_DB. The constructor
 * creates missing files and reconciles the copies. WriteProjectPath appends one record to each,
 * and Read decrypts a file line by line. OpenDirectory lets the user pick the folder with a
 * Windows Forms dialog and passes the choice to the hint canvas.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using MVCS;
using UnityEngine;

using System.Windows.Forms;

public class ProjectPath
{
    private ControllerManager controller;
    public string preservePath { get; set; } //参数设置的保存路径
    public string dataPath { get; set; } //静态数据的保存路径

    public string dbPath { get; set; }

    /// <summary>
    /// One dialog instance is reused by every OpenDirectory call, so it keeps its last selection.
    /// </summary>
    private FolderBrowserDialog dialog;
    public ProjectPath()
    {
        controller = Singleton<ControllerManager>.Instance;
        dialog = new FolderBrowserDialog();

        InitSetProjectPath();
        SyncFiles();
    }

    /// <summary>
    /// 观察项目路径是否更改
    /// </summary>
    public void OnPreservePath(string path)
    {
        if (path != null)
        {

            if (Directory.Exists(path))
            {
                PlayerPrefs.SetString("ProjectPath", path);
                controller.view.hintCanvas.RootWindo(false);
                PublicAttribute.projectPath = path;
                InitSetProjectPath();
            }
            else
            {
                controller.view.hintCanvas.ToastPanel("项目路径无效！", 2f);
            }

        }

    }
    /// <summary>
    /// 根据当前项目路径初始化各个路径文件
    /// </summary>
    public void InitSetProjectPath()
    {
        preservePath = GetPreservePath() + "/" + PublicAttribute.preservePathName;
        dataPath = UnityEngine.Application.persistentDataPath + "/" + PublicAttribute.preservePathName;
        dbPath = Constant.CATCHPATH_DB + PublicAttribute.preservePathName;

        if (GetPreservePath() != null && Directory.Exists(GetPreservePath()) && !File.Exists(preservePath))
        {
            File.Create(preservePath).Dispose();
        }
        if (!File.Exists(dataPath))
        {
            File.Create(dataPath).Dispose();
        }
        if (!File.Exists(dbPath))
        {
            File.Create(dbPath).Dispose();
        }
    }

    /// <summary>
    /// 写入数据
    /// </summary>
    public void WriteProjectPath(string projectPath, string status,string projectName,string imagePath)
    {
        // Paths are rebuilt first so the write follows the folder currently stored in PlayerPrefs.
        InitSetProjectPath();
        WritePath(preservePath, projectPath, status, projectName, imagePath);
        // When the project folder is persistentDataPath, preservePath and dataPath name the same
        // file, and appending to both would write the record twice.
        if (UnityEngine.Application.persistentDataPath != PublicAttribute.projectPath)
        {
            WritePath(dataPath, projectPath, status, projectName, imagePath);
        }
        WritePath(dbPath, projectPath, status, projectName, imagePath);

    }

    /// <summary>
    /// Each record is USER_ID, projectPath, status, projectName and imagePath joined with &amp;,
    /// encrypted, and written after a CRLF. A new file therefore starts with an empty line, and
    /// each record sits on its own line.
    /// </summary>
    void WritePath(string fielPath,string projectPath, string status, string projectName, string imagePath)
    {
        if (!File.Exists(fielPath))
        {
            File.Create(fielPath).Dispose();
        }
        if (File.Exists(fielPath))
        {
            string path = Constant.USER_ID.ToString() + "&" + projectPath + "&" + status + "&" + projectName + "&" + imagePath;
            File.AppendAllText(fielPath, "\r\n" + StringUtils.AESEncrypt(path), Encoding.UTF8);
        }
    }


    /// <summary>
    /// 同步三个存储文件里数据
    /// </summary>
    public void SyncFiles()
    {

        WinSetFiles();

    }

    /// <summary>
    /// PC同步三个存储文件里数据,通过数据长度判断哪个文件比较新
    /// </summary>
    private void WinSetFiles()
    {
        InitSetProjectPath();
        if (GetPreservePath() != null && Directory.Exists(GetPreservePath()) && !File.Exists(preservePath))
        {
            File.Create(preservePath).Dispose();
        }
        if (!File.Exists(dataPath))
        {
            File.Create(dataPath).Dispose();
        }
        if (!File.Exists(dbPath))
        {
            File.Create(dbPath).Dispose();
        }
        FileInfo fiPreservePath = new FileInfo(preservePath);
        FileInfo fiDataPath = new FileInfo(dataPath);
        FileInfo fiDbPath = new FileInfo(dbPath);
        // File.Exists is checked first because FileInfo.Length throws for a missing file. The
        // three FileInfo lengths are read before any copy is made.
        if (File.Exists(preservePath) && fiPreservePath.Length > 0)
        {

            if (fiPreservePath.Length != fiDataPath.Length && !dataPath.Equals(preservePath))
            {
                File.Delete(dataPath);
                File.Copy(preservePath, dataPath);
            }

            if (fiPreservePath.Length != fiDbPath.Length)
            {
                File.Delete(dbPath);
                File.Copy(preservePath, dbPath);
            }

        }
        else
        {
            if (fiDataPath.Length >= fiDbPath.Length)
            {
                File.Delete(dbPath);
                File.Copy(dataPath, dbPath);
                if (!dataPath.Equals(preservePath) && GetPreservePath() != null && Directory.Exists(GetPreservePath()))
                {
                    File.Delete(preservePath);
                    File.Copy(dataPath, preservePath);
                }
            }
            else
            {
                File.Delete(dataPath);
                File.Copy(dbPath, dataPath);
                if (GetPreservePath() != null && Directory.Exists(GetPreservePath()))
                {
                    File.Delete(preservePath);
                    File.Copy(dbPath, preservePath);
                }

            }
        }

    }


    /// <summary>
    /// 读取项目文件指定路径文件
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public List<string> Read(string path)
    {
        List<string> str = new List<string>();
        if (File.Exists(path))
        {
            StreamReader sr = new StreamReader(path, Encoding.UTF8);
            string line = "" ;
            while ((line = sr.ReadLine()) != null)
            {
                str.Add(StringUtils.AESDncrypt(line.ToString()));
            }

            sr.Close();
            sr.Dispose();
        }
        return str;
    }


    /// <summary>
    /// The dialog opens at the stored folder if there is one. Cancelling changes nothing; OK passes
    /// the chosen path to hintCanvas.SetRootField.
    /// </summary>
    public void OpenDirectory()
    {
        dialog.Description = "选择文件夹";
        dialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
        if (GetPreservePath() != null)
        {
            dialog.SelectedPath = GetPreservePath();
        }
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            controller.view.hintCanvas.SetRootField(dialog.SelectedPath);
        }
    }

    /// <summary>
    /// Returns null when no folder has been stored, so callers check for null before using the
    /// result.
    /// </summary>
    public string GetPreservePath()
    {
        if (PlayerPrefs.HasKey("ProjectPath"))
        {
            return PlayerPrefs.GetString("ProjectPath");
        }
        return null;
    }
}
