/*
 * Loads the scene named NextSceneName asynchronously from a coroutine that ReadyLoadScene starts
 * on this singleton. Activation is held back until loading is ready, then the optional callback
 * runs once and the scene is allowed to switch in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Manager
{
    public class SceneManager : MonoSingleton<SceneManager>
    {
        private float progressValue = 0;
        private AsyncOperation async;
        public string NextSceneName { get; set; }

        void Start()
        {

        }

        /// <summary>
        /// Unity stops progress at 0.9 while activation is held, so any value from 0.9 up is
        /// treated as 1. For example, 0.45 stays 0.45, while 0.9 becomes 1, fires the callback and
        /// releases activation.
        /// </summary>
        private IEnumerator LoadSceneAsync(Action callback)
        {
            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(NextSceneName);
            async.allowSceneActivation = false;

            while (async.isDone == false)
            {
                if (async.progress < 0.9f)
                {
                    progressValue = async.progress;
                }
                else
                {
                    progressValue = 1f;
                }


                // Setting allowSceneActivation to true below makes this check false on later
                // frames, so the callback runs only once, before the new scene replaces the
                // current one.
                if (progressValue >= 0.9 && !async.allowSceneActivation)
                {
                    if (callback != null)
                    {
                        callback();
                    }
                    async.allowSceneActivation = true;
                }

                yield return null;
            }
        }

        public void ReadyLoadScene(string sceneName, Action callback=null)
        {
            NextSceneName = sceneName;
            StartCoroutine(LoadSceneAsync(callback));
        }
    }
}
