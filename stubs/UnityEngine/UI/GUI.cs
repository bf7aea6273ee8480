// Stand-in for UnityEngine immediate-mode GUI types (Unity engine): OnGUI is never called here, so these only hold values; the clipboard is a string in memory.
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    public class GUIUtility
    {
        // Kept in memory; tests read what a copy put here.
        public static string systemCopyBuffer = "";
    }

    public class TextEditor
    {
        public string text = "";
        public int cursorIndex;
        public int selectIndex;

        public string SelectedText
        {
            get
            {
                int start = Mathf.Clamp(Mathf.Min(cursorIndex, selectIndex), 0, text.Length);
                int end = Mathf.Clamp(Mathf.Max(cursorIndex, selectIndex), 0, text.Length);
                return text.Substring(start, end - start);
            }
        }

        public void SelectAll() { selectIndex = 0; cursorIndex = text.Length; }

        public void Copy()
        {
            if (cursorIndex != selectIndex)
                GUIUtility.systemCopyBuffer = SelectedText;
        }
    }
}
