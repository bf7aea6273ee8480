/*
 * Keeps two capped stacks of JSON snapshots, one for the storyboard view and one for the shooting
 * view. The Add methods push a new snapshot, first discarding the oldest entry once 30 are stored.
 * Redo and ShootRedo discard the newest snapshot and reload the one beneath it through SceneData.
 * When nothing is left, they fall back to the storyboard panel's mInitJsonStr.
 */
using MVCS;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryRecordManager
{
    /// <summary>
    /// Storyboard snapshots with the newest on top. After any AddLastStack call the stack holds at
    /// most 30.
    /// </summary>
    public static Stack<String> mRecordLastStack = new Stack<string>();
    /// <summary>
    /// The same scheme, used for the shooting view.
    /// </summary>
    public static Stack<String> mShootLastStack = new Stack<string>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// 反撤销
    /// </summary>
    public static void Redo()
    {
        // Example: with [A, B] and B on top, B is dropped and A is loaded. With only [A], the
        // stack empties, so the initial JSON is pushed and loaded. The stack therefore never ends
        // empty, and further calls keep reloading that initial state.
        if (mRecordLastStack.Count > 0)
        {
            var mLast = mRecordLastStack.Pop();

            if (mRecordLastStack.Count == 0)
                mRecordLastStack.Push(ControllerManager.Instance.view.storyBoardPanel.mInitJsonStr);
            if (mRecordLastStack.Count > 0)
            {
                var peek = mRecordLastStack.Peek();
                // An empty or null snapshot stays on the stack but is not loaded.
                if (!string.IsNullOrEmpty(peek))
                    SceneData.LoadStoryBoardData(peek);

            }

        }


    }
    /// <summary>
    /// 增加记录
    /// </summary>
    /// <param name="jsonData"></param>
    public static void AddLastStack(string jsonData)
    {
        // At 30 or more entries, the stack is reversed into mTemp so the oldest entry is on top.
        // That entry is discarded, and the rest are pushed back in their original order. With 30
        // entries, the push below brings the count back to 30.
        if (mRecordLastStack.Count > 29)
        {
            Stack<string> mTemp = new Stack<string>();
            while (mRecordLastStack.Count != 0)
            {
                var last = mRecordLastStack.Pop();
                mTemp.Push(last);
            }
            if (mTemp.Count > 0)
                mTemp.Pop();
            while (mTemp.Count != 0)
            {
                var last = mTemp.Pop();
                mRecordLastStack.Push(last);
            }
        }

        mRecordLastStack.Push(jsonData); 
    }
    /// <summary>
    /// 拍摄界面反撤销
    /// </summary>
    public static void ShootRedo()
    {
        // Works like Redo on the shoot stack and loads through LoadShootStoryData. Its fallback is
        // still the storyboard panel's mInitJsonStr.
        if (mShootLastStack.Count > 0)
        {
            var mLast = mShootLastStack.Pop();

            if (mShootLastStack.Count == 0)
                mShootLastStack.Push(ControllerManager.Instance.view.storyBoardPanel.mInitJsonStr);
            if (mShootLastStack.Count > 0)
            {
                var peek = mShootLastStack.Peek();
                if (!string.IsNullOrEmpty(peek))
                    SceneData.LoadShootStoryData(peek);

            }

        }


    }
    /// <summary>
    /// 拍摄界面增加记录
    /// </summary>
    /// <param name="jsonData"></param>
    public static void AddShootLastStack(string jsonData)
    {
        // Uses the same 30-entry cap as AddLastStack, dropping the oldest shoot snapshot first.
        if (mShootLastStack.Count > 29)
        {
            Stack<string> mTemp = new Stack<string>();
            while (mShootLastStack.Count != 0)
            {
                var last = mShootLastStack.Pop();
                mTemp.Push(last);
            }
            if (mTemp.Count > 0)
                mTemp.Pop();
            while (mTemp.Count != 0)
            {
                var last = mTemp.Pop();
                mShootLastStack.Push(last);
            }
        }

        mShootLastStack.Push(jsonData);
    }
}
