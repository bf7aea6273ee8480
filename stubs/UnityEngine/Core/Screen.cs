// Stand-in for UnityEngine.Screen, Resolution and Cursor (Unity engine): values that the start or a test sets.
namespace UnityEngine
{
    public struct Resolution
    {
        public Resolution(int width, int height) : this() { this.width = width; this.height = height; }
        public int width { get; set; }
        public int height { get; set; }
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }

        // The monitor's modes, smallest first (the last is the monitor's own size).
        public static Resolution[] resolutions { get; set; }

        static Screen() { ResetState(); }

        /// <summary>
        /// Ignores fullscreen and resizes at once; Unity also sets the fullscreen mode and resizes
        /// only when the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void ResetState()
        {
            width = 1920;
            height = 1080;
            resolutions = new[] { new Resolution(1280, 720), new Resolution(1920, 1080) };
        }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }

        /// <summary>
        /// Empty here; Unity swaps the cursor image.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }
}
