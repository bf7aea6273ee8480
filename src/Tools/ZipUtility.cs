/*
 * Extracts synchronously with SharpZipLib's FastZip on the calling thread, so the callback runs
 * only after every entry is written. The generic overload just carries one caller value through to
 * the callback.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;

namespace Tools
{
    /// <summary>
    /// Unpacks a downloaded zip into a folder, then calls back with the zip and the folder
    /// (ending in "/").
    /// </summary>
    public static class ZipUtility
    {
        public static void UnZipFiles(string zipPath, string outDir, string password, Action<string, string> onComplete = null)
        {
            outDir = Extract(zipPath, outDir, password);
            if (onComplete != null)
            {
                onComplete(zipPath, outDir);
            }
        }

        public static void UnZipFiles<T>(string zipPath, string outDir, string password, T bean, Action<string, string, T> onComplete)
        {
            outDir = Extract(zipPath, outDir, password);
            if (onComplete != null)
            {
                onComplete(zipPath, outDir, bean);
            }
        }

        private static string Extract(string zipPath, string outDir, string password)
        {
            // Either separator is accepted: "out\" stays as it is, while "out" becomes "out/".
            if (!outDir.EndsWith("/") && !outDir.EndsWith("\\"))
            {
                outDir += "/";
            }
            FastZip zip = new FastZip();
            // A null password suits an unencrypted archive, and the null file filter extracts
            // every entry.
            zip.Password = password;
            zip.ExtractZip(zipPath, outDir, null);
            return outDir;
        }
    }
}
