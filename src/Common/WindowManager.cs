/*
 * Declares Win32 imports from user32.dll: ShowWindow, with show-state constants for minimized,
 * maximized and restored, and GetForegroundWindow, which returns the active window handle.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Common
{
    public class WindowManager : MonoBehaviour
    {
        #region
        const int SW_SHOWMINIMIZED = 2;
        const int SW_SHOWMAXIMIZED = 3;
        const int SW_SHOWRESTORE = 1;



        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();



        #endregion

        // Use this for initialization
        void Start () {

        }
    }
}
