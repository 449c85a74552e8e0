using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CalsaRia.Host;

namespace CalsaRia.Tests
{
    /// <summary>
    /// The app started in the host stand-in, with its own temporary user-data and camera folders.
    /// </summary>
    sealed class TestApp : IDisposable
    {
        public readonly string Root;
        public readonly string DataDir;
        public readonly string CameraDir;
        readonly LineQueue input = new LineQueue();
        readonly StringWriter output = new StringWriter();
        public ConsoleHost Host { get; private set; }

        public TestApp(bool withCameras = false)
        {
            Root = Path.Combine(Path.GetTempPath(), "calsaria-test-" + Guid.NewGuid().ToString("N"));
            DataDir = Path.Combine(Root, "data") + Path.DirectorySeparatorChar;
            CameraDir = Path.Combine(Root, "cameras");
            Directory.CreateDirectory(DataDir);
            Directory.CreateDirectory(CameraDir);
            if (withCameras)
            {
                foreach (var file in Directory.GetFiles(Path.Combine(SourceDir, "stubs", "CameraSdk", "sample")))
                {
                    File.Copy(file, Path.Combine(CameraDir, Path.GetFileName(file)));
                }
            }
            Environment.SetEnvironmentVariable("CALSARIA_DATA_DIR", DataDir);
            Environment.SetEnvironmentVariable("CALSARIA_CAMERA_DIR", CameraDir);
            Environment.SetEnvironmentVariable("CALSARIA_SSIDS", "Office,Studio");
            Start();
        }

        /// <summary>The repository's root folder.</summary>
        public static string SourceDir
        {
            get
            {
                var dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "README.md")))
                {
                    dir = Path.GetDirectoryName(dir);
                }
                return dir;
            }
        }

        /// <summary>Starts the app as a fresh process would: the app's singletons start empty.</summary>
        public void Start()
        {
            foreach (var type in new[] { typeof(DataManager), typeof(PageManager) })
            {
                var field = type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
                field.SetValue(null, Activator.CreateInstance(type, true));
            }
            Host = new ConsoleHost(input, output);
            Host.Start();
        }

        /// <summary>Quits (the data files are written) and starts again on the same folders.</summary>
        public void Restart(Action whileStopped = null)
        {
            Host.Quit();
            whileStopped?.Invoke();
            Start();
        }

        public string Screen => Host.Screen;

        /// <summary>Output written since the last call (prompts, command errors).</summary>
        public string TakeOutput()
        {
            var text = output.ToString();
            output.GetStringBuilder().Clear();
            return text;
        }

        /// <summary>Runs the commands in turn; a command error fails the test.</summary>
        public TestApp Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                TakeOutput();
                Host.Execute(command);
                var written = TakeOutput();
                if (written.Contains("error:"))
                {
                    throw new InvalidOperationException("'" + command + "' failed: " + written + "\n" + Screen);
                }
            }
            return this;
        }

        /// <summary>Queues the answer the next file dialog reads (empty = cancel).</summary>
        public TestApp Answer(string line)
        {
            input.Lines.Enqueue(line);
            return this;
        }

        public void Dispose()
        {
            Host.Quit();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        sealed class LineQueue : TextReader
        {
            public readonly Queue<string> Lines = new Queue<string>();
            public override string ReadLine() => Lines.Count > 0 ? Lines.Dequeue() : null;
        }
    }
}
