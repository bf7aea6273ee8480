/*
 * Uses Windows user32 calls to reshape the game window. On Start the window becomes a borderless
 * 400 by 600 window centred on the screen, and mainForm later maximizes it. Both act on whichever
 * window is in the foreground at the time.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class WindowFrame : MonoBehaviour {

    [DllImport("user32.dll")]
    private extern static IntPtr SetWindowLong(IntPtr hwnd, int _nIndex, int dwNewLong);

    [DllImport("user32.dll")]
    private extern static bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    [DllImport("user32.dll")]
    static extern IntPtr GetForegroundWindow();

    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);
    private const uint SWP_SHOWWINDOW = 0x0040;
    private const int GWL_STYLE = -16;
    private const int WS_BORDER = 1;
    private const int SW_SHOWMAXIMIZED = 3;
    private const int WS_POPUP = unchecked((int)0x80000000);
    private float width = 400;
    private float height = 600;

    private void Start() {
        loginForm();
        Debug.Log("WindowFrame");
    }

    //登录界面
    private void loginForm() {

        // Takes the last entry of Screen.resolutions; for example, 1920x1080 places the window at
        // (760, 240).
        int screenWidth = Screen.resolutions[Screen.resolutions.Length - 1].width;
        int screenHeight = Screen.resolutions[Screen.resolutions.Length - 1].height;
        // Replacing the whole style with WS_POPUP removes the title bar and border.
        SetWindowLong(GetForegroundWindow(), GWL_STYLE, WS_POPUP);
        Rect rect = new Rect((screenWidth / 2 - width / 2), (screenHeight / 2 - height / 2), width, height);
        bool b = SetWindowPos(GetForegroundWindow(), 0, (int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height, SWP_SHOWWINDOW);
    }

    //主界面
    public void mainForm() {
        ShowWindow(GetForegroundWindow(), SW_SHOWMAXIMIZED);
    }
}
