// Stand-in for the Xamarin.Forms desktop platform (headless text console host): the platform services the app
// asks DependencyService for. File dialogs and prompts are answered on the host's console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CalsaRia.Host
{
    /// <summary>User-data folder from CALSARIA_DATA_DIR (default ~/.calsaria); file dialogs read a path line.</summary>
    public sealed class HostFileManager : IFileManager
    {
        public string GetUserDataPath()
        {
            string dir = Environment.GetEnvironmentVariable("CALSARIA_DATA_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".calsaria");
            }
            dir = Path.GetFullPath(dir);
            Directory.CreateDirectory(dir);
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        public ENSTError FilepathForRead(string inPath, out string outPath) => AskOpen("Open file path", out outPath);
        public ENSTError FilepathForCert(string inPath, out string outPath) => AskOpen("Open certificate file path", out outPath);

        public ENSTError FilepathForWrite(string inPath, out string outPath)
        {
            outPath = null;
            string path = Ask("Save file path [" + inPath + "] (empty = cancel):");
            if (path == null)
            {
                return new ENSTError(ENSTError.ERROR_CODE.ENST_ERROR_FILE_CANCEL);
            }
            string dir = Path.GetDirectoryName(path);
            try
            {
                if (!Directory.Exists(dir))
                {
                    return new ENSTError(ENSTError.ERROR_CODE.ENST_ERROR_FILE_PERMISSION_ERROR);
                }
                string probe = File.Exists(path) ? path : Path.Combine(dir, ".calsaria-probe-" + Guid.NewGuid().ToString("N"));
                using (new FileStream(probe, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite,
                    1, probe == path ? FileOptions.None : FileOptions.DeleteOnClose))
                {
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return new ENSTError(ENSTError.ERROR_CODE.ENST_ERROR_FILE_PERMISSION_ERROR);
            }
            outPath = path;
            return new ENSTError(ENSTError.ERROR_CODE.ENST_ERROR_OK);
        }

        /// <summary>An open-file dialog only returns existing files: a missing one counts as a cancel.</summary>
        private static ENSTError AskOpen(string what, out string outPath)
        {
            outPath = Ask(what + " (empty = cancel):");
            if (outPath != null && !File.Exists(outPath))
            {
                ConsoleHost.Current?.WriteLine("No such file: " + outPath + " (cancelled)");
                outPath = null;
            }
            return new ENSTError(outPath == null ? ENSTError.ERROR_CODE.ENST_ERROR_FILE_CANCEL : ENSTError.ERROR_CODE.ENST_ERROR_OK);
        }

        /// <summary>Writes the prompt and reads the next input line: a full path, or null for empty/EOF.</summary>
        private static string Ask(string prompt)
        {
            string line = ConsoleHost.Current?.ReadAnswer(prompt);
            line = line?.Trim();
            return string.IsNullOrEmpty(line) ? null : Path.GetFullPath(line);
        }
    }

    /// <summary>There is no Wi-Fi device: the SSIDs come from CALSARIA_SSIDS (comma-separated).</summary>
    public sealed class HostWifiFunctions : IWifiFunctions
    {
        public List<string> GetSSIDs()
        {
            string value = Environment.GetEnvironmentVariable("CALSARIA_SSIDS") ?? "";
            return value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }
    }

    /// <summary>A prompt dialog on the console, answered by "answer &lt;button&gt; &lt;text&gt;".</summary>
    public sealed class HostEntryAlertService : IEntryAlertService
    {
        public Task<EntryAleartResult> Show(string title, string message, string accept, string cancel, bool isPassword = false)
        {
            var done = new TaskCompletionSource<EntryAleartResult>();
            var host = ConsoleHost.Current;
            if (host == null)
            {
                done.SetResult(new EntryAleartResult { PressedButtonTitle = cancel, Text = "" });
                return done.Task;
            }
            host.OpenDialog(new Dialog
            {
                Kind = "prompt", Title = title, Message = message, Buttons = Dialog.List(new[] { accept, cancel }),
                TakesText = true, IsPassword = isPassword,
                Resolve = (button, text) => done.TrySetResult(new EntryAleartResult { PressedButtonTitle = button, Text = text }),
            });
            return done.Task;
        }
    }

    public sealed class HostAppVersion : IAppVersion
    {
        public string GetAppVersionString() => typeof(HostAppVersion).Assembly.GetName().Version.ToString();
    }
}
