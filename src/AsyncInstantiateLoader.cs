/*
 * Queues prefab loads from Resources under Prefabs/Item/ and instantiates each loaded prefab,
 * running each load as a coroutine on the MonoBehaviour passed with its task. AddTask enqueues a
 * Task and calls Loop, which dequeues one task and starts it. When a load with a non-empty name
 * completes, LoadFromResource calls Loop again to start the next one. The queue and the path
 * prefix are static and shared through the lazily created singleton. Because AddTask itself calls
 * Loop, a new task can start while another is still loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class AsyncInstantiateLoader
{
    public class Task
    {
        public MonoBehaviour mono;
        public string resourceName;
        public Action startCallback;
        public Action finishCallback;
        public Coroutine coroutine;
        public bool isLoading = false;

        public Task(MonoBehaviour mono, string resourceName, Action startCallback, Action finishCallback)
        {
            isLoading = false;
            this.mono = mono;
            this.resourceName = resourceName;
            this.startCallback = startCallback;
            this.finishCallback = finishCallback;
        }
    }

    private static object _lock = new object();
    private static string catchDir;



    static Queue<Task> mQueueTask = new Queue<Task>();
    static AsyncInstantiateLoader _instance;

    private AsyncInstantiateLoader()
    {
        catchDir = "Prefabs/Item/";
    }

    /**
     * _instance dont contain multi-thread-sync in C#,
     * so construct it in multi-thread mode will generate multi instance
     * **/
    public static AsyncInstantiateLoader getInstance()
    {
        if (_instance == null)
        {
            //support multi-thread
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new AsyncInstantiateLoader();
                }
            }
        }
        return _instance;
    }

    public void AddTask(MonoBehaviour mono, string name, Action startCallback, Action finishCallback)
    {
        Task task = new Task(mono, name, startCallback, finishCallback);

        if (mQueueTask.Contains(task))
        {
            return;
        }

        mQueueTask.Enqueue(task);
        Loop();

    }

    private void DoTask(Task task)
    {
        task.coroutine = task.mono.StartCoroutine(LoadFromResource(task));
    }

    private void CancelTask(Task task)
    {
        if (task.coroutine != null)
        {
            task.mono.StopCoroutine(task.coroutine);
        }
    }

    private void ClearTask()
    {
        mQueueTask.Clear();
    }


    private IEnumerator LoadFromResource(Task task)
    {
        if (!string.IsNullOrEmpty(task.resourceName))
        {
            task.isLoading = true;
            if (task.startCallback != null)
            {
                task.startCallback();
            }

            ResourceRequest request = Resources.LoadAsync<GameObject>(catchDir + task.resourceName);
            // Yielding the ResourceRequest resumes the coroutine once loading finishes. The asset
            // is null if no GameObject exists at the path; in that case nothing is instantiated,
            // but finishCallback still runs.
            yield return request;

            GameObject itemGo = request.asset as GameObject;
            if (itemGo != null)
            {
                GameObject.Instantiate(itemGo);
            }

            if (task.finishCallback != null)
            {
                task.finishCallback();
            }

            Loop();
        }

    }


    private void Loop()
    {
        if (mQueueTask.Count <= 0) return;

        Task task = mQueueTask.Dequeue();

        // A freshly dequeued task still has isLoading false, because only LoadFromResource sets
        // it, so the task is started here.
        if (!task.isLoading)
        {
            DoTask(task);
        }
    }




}
