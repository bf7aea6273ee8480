// Stand-in for SFB.StandaloneFileBrowser (Unity asset "Standalone File Browser"): native open/save dialogs, handed on
// to Mono's Windows Forms dialogs. A test hands in the user's answer through NextAnswer instead of a window.
using System.Linq;
using System.Windows.Forms;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        // When set, the next panel shows no window and answers these paths (an empty array is a cancel).
        public static string[] NextAnswer;

        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            return OpenFilePanel(title, directory, Filters(extension), multiselect);
        }

        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            string[] answer = TakeAnswer();
            if (answer != null)
                return answer;
            using (var dialog = new OpenFileDialog { Title = title, InitialDirectory = directory, Filter = FilterText(extensions), Multiselect = multiselect })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : new string[0];
        }

        public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
        {
            return SaveFilePanel(title, directory, defaultName, Filters(extension));
        }

        public static string SaveFilePanel(string title, string directory, string defaultName, ExtensionFilter[] extensions)
        {
            string[] answer = TakeAnswer();
            // Of a set answer only the first path is returned; an empty array gives the same ""
            // that a cancelled dialog gives.
            if (answer != null)
                return answer.Length > 0 ? answer[0] : "";
            using (var dialog = new SaveFileDialog { Title = title, InitialDirectory = directory, FileName = defaultName, Filter = FilterText(extensions) })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
        }

        static string[] TakeAnswer()
        {
            string[] answer = NextAnswer;
            NextAnswer = null;
            return answer;
        }

        static ExtensionFilter[] Filters(string extension)
        {
            return string.IsNullOrEmpty(extension) ? null : new[] { new ExtensionFilter("", extension) };
        }

        // "Images (*.png;*.jpg)|*.png;*.jpg|..."; no filters shows every file.
        static string FilterText(ExtensionFilter[] extensions)
        {
            if (extensions == null || extensions.Length == 0)
                return "";
            return string.Join("|", extensions.Select(f =>
            {
                string patterns = string.Join(";", f.Extensions.Select(e => e == "*" ? "*.*" : "*." + e));
                return (string.IsNullOrEmpty(f.Name) ? patterns : f.Name + " (" + patterns + ")") + "|" + patterns;
            }));
        }
    }
}
