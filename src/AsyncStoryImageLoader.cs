/*
 * Keeps one shared image loader that caches into the capture path. It runs each download task as a
 * coroutine on the task's own MonoBehaviour, which reports through the task's success and error
 * callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Net.Sockets;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;


public class AsyncStoryImageLoader : AsyncImageLoader {
	protected  static AsyncStoryImageLoader instance =null;
	protected AsyncStoryImageLoader(){
		cacheDir = Constant.CATCHPATH_CAPTURE;
		
		currentTaskCount = 0;																								// 设置线程数
		taskDic.Clear();
	}
	public  static AsyncStoryImageLoader shareInstance() {
        if (instance == null) {
			lock (_lock) {		// 防止在多线程程序中同时访问特定的代码区域。
				if (instance ==null) {	// 单例
        			instance = new AsyncStoryImageLoader();
				}
			}
		}
		return instance;
	}

	protected override void doTask(ImageDownloadTask task){
		// Collects garbage before every task starts, and keeps the coroutine handle on the task.
		System.GC.Collect();
		//执行协同
		task.coroutine = task.monoBehaviour.StartCoroutine( 
			loadFromWWW (
				task,task.callback,task.errCallback
			)
		);
	}
}
