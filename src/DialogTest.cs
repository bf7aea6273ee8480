/*
 * Draws an immediate-mode "Open" button. Clicking it fills an OpenFileName record for .xlsx files
 * starting in StreamingAssets, passes it to LocalDialog.GetSaveFileName, and logs the chosen path
 * and name when that call returns true.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
public class DialogTest : MonoBehaviour
{ 

    private void OnGUI()
    {        //弹窗
        if (GUI.Button(new Rect(10, 10, 100, 50), "Open"))
        {
            //可以简单封装成静态方法
            OpenFileName ofn = new OpenFileName();

            ofn.structSize = Marshal.SizeOf(ofn);

            // Description and pattern are separated by a null character, the pairing format the
            // Windows file dialog expects.
            ofn.filter = "Excel文件(*.xlsx)\0*.xlsx";

            ofn.file = new string(new char[256]);

            ofn.maxFile = ofn.file.Length;

            ofn.fileTitle = new string(new char[64]);

            ofn.maxFileTitle = ofn.fileTitle.Length;

            // Unity's forward slashes are swapped for the backslashes Windows paths use.
            ofn.initialDir = Application.streamingAssetsPath.Replace('/', '\\');//默认路径

            ofn.title = "窗口标题";

            ofn.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000008;

            if (LocalDialog.GetSaveFileName(ofn))
            {
                Debug.Log(ofn.file);

                Debug.Log(ofn.fileTitle);
            }
        }
    }

};
