/*
 * On Start, extracts a zip file from a fixed path into a fixed folder. UniRx's Observable.Start
 * runs the extraction off the calling thread, and completion is logged.
 */
using System;
using UnityEngine;
using UniRx;
namespace Tools
{
    public class UnZip : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            // Both are absolute Windows paths. The target ends in a backslash because it names a
            // folder, not a file.
            string sourcePath = @"D:\work\00_unity\5.6.2f\QE\TelraTro\CatchFile\AssetBundles\Windows\item\item.zip";
            string targetPath = @"D:\work\00_unity\5.6.2f\QE\TelraTro\CatchFile\AssetBundles\Windows\item\assetBundle\";
            UnZipFile(sourcePath, targetPath);
        }

        public void UnZipFile(string sourcePath, string targetPath)
        {
            // Observable.Start runs the delegate on the thread pool by default, so the unzip does
            // not block the frame.
            IObservable<Unit> task = Observable.Start(() =>
            {
                Debug.Log("开始解压");
                ZipUtility.UnZipFiles(sourcePath, targetPath, null);

            });


            // SubscribeOnMainThread only affects where the subscription happens. The completion
            // callback below runs once the extraction observable emits.
            IObservable<Unit> mainTask = task.SubscribeOnMainThread();
            mainTask.Subscribe(_ =>
            {
                Debug.Log("解压完成");
            });

        }



    }
}
