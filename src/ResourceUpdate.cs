/*
 * Moves the bundled asset folder and database file from the streaming assets folder into the cache
 * locations named by Constant, clearing whatever sits there first. ResourceMoveDirectory handles
 * each item in two steps: it releases and deletes the old cached copy at once, then after a timed
 * delay from ToolsCommon.DelayedTime removes any remaining destination and moves the source.
 * OnResourceMove runs that pass and repeats it once when the call throws. Moving the database also
 * sets PublicAttribute.isClearTypeData and asks the controller to delete user files; with no
 * database present the flag is cleared instead.
 */
using System.IO;
using UnityEngine;
public class ResourceUpdate {

    string abPath = Application.streamingAssetsPath + "/AB_Package";

    string dbPath = Application.streamingAssetsPath + "/master_v1.0.db";

    public ResourceUpdate() {

    }
    //资源迁移
    public void OnResourceMove() {
        try {
            // A second failure inside the catch is not caught here and reaches the caller.
            ResourceMoveDirectory();
        }catch(System.Exception e) {
            Debug.Log("文件夹移动报错：" + e);
            ResourceMoveDirectory();
        }  
    }

    void ResourceMoveDirectory() {

        if (Directory.Exists(abPath)) {
            //调用递归方法，来解除占用在该包下的文件
            BeforeToDisope(Constant.CATCH_ABPACKAGE, true);
            ToolsCommon.DelayedTime(1, () => {
                // Both conditions are checked again because the folders may change during the
                // delay; Directory.Move throws when the destination exists, which is why the old
                // folder is deleted first.
                if (Directory.Exists(Constant.CATCH_ABPACKAGE)) {
                    Directory.Delete(Constant.CATCH_ABPACKAGE, true);
                }
                if (Directory.Exists(abPath)) {
                    Directory.Move(abPath, Constant.CATCH_ABPACKAGE);
                }
            });
        }
        if (File.Exists(dbPath)) {
            // Clearing the old cached database first lets File.Move succeed, since it throws when
            // the destination file already exists.
            UseBeforeToDisope(Constant.CATCH_DBMASTER, true);
            ToolsCommon.DelayedTime(0.2f, () => {
                if (File.Exists(dbPath)) {
                    // The flag is raised only inside the delayed callback, right before the move.
                    PublicAttribute.isClearTypeData = true;
                    File.Move(dbPath, Constant.CATCH_DBMASTER);
                    MVCS.Singleton<MVCS.ControllerManager>.Instance.controllerCommon.UserDeleteFiles();
                }
            });
        } else {
            PublicAttribute.isClearTypeData = false;
        }
    }
    /**
    * 目的是用该方法释放被占用的文件
    * targetFilterTdsPath ：目标路径
    */
    void UseBeforeToDisope(string targetFilterTdsPath, bool isDelete = false) {
        if (File.Exists(targetFilterTdsPath)) {
            Debug.Log("释放成功！");
            // FileShare.ReadWrite lets the open succeed while another handle holds the file for
            // writing; the stream is closed right away.
            FileStream fs = new FileStream(targetFilterTdsPath, FileMode.Open,
                    FileAccess.Read, FileShare.ReadWrite);
            fs.Seek(0, SeekOrigin.Begin);
            fs.Flush();
            fs.Close();
            //将文件设为普通属性
            File.SetAttributes(targetFilterTdsPath, FileAttributes.Normal);
            // Resetting the attributes first removes a read-only flag that would make File.Delete
            // fail.
            if (isDelete) {
                try {
                    File.Delete(targetFilterTdsPath);
                    Debug.Log("文件删除成功");
                }catch(System.Exception) {
                    Debug.Log("文件删除失败");
                    // A failed delete releases the file once more without deleting it, so a file
                    // that stays locked is left in place.
                    UseBeforeToDisope(targetFilterTdsPath, false);
                }
               
            }
            
        } else {
            Debug.Log("文件不存在！");
        }
    }
    /**
    * 该方法是将在指定路径下的文件进行释放，但如果是在第二层，第三层等路径下的话
    * 该方法不会释放第二层路径下的文件,所以要用递归方法来解除文件如果存在?占用的状态
    *
    * 但是有一些路径下面也会有路径，所以这里运用递归方法，将第二层,第三层等文件路径下的文件调用到本类的UseBeforeToDisope()方法，
    * 来进行逐一的文件解除占用状态。
    */
    void BeforeToDisope(string folderDir, bool isDelete = false) {//folderpath  =  E:/Unity/Test
        //遍历folderpath目录下的第1层级文件和目录名(E:\Unity\Test\abc , E:\Unity\Test\duiAngle91.TDF)
        if (!Directory.Exists(folderDir)) {
            return;
        }
        // GetFileSystemEntries returns the files and subdirectories of the first level only, and
        // nothing here recurses, so deeper files are reached only through the caller's directory
        // delete.
        string[] files = Directory.GetFileSystemEntries(folderDir) ;
        foreach (string file in files) {
            UseBeforeToDisope(file, isDelete);
        }
    }
}
