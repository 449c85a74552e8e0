// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// detection, connection and the camera events. The attached cameras are the *.xml files in the
// folder named by the environment variable CALSARIA_CAMERA_DIR (unset or missing folder: no
// cameras); a file that appears or disappears there is a camera plugged in or out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace com.canon.eos
{
    /// <summary>
    /// The SDK entry point: one instance, from getInstance().
    /// </summary>
    public class EOSCore
    {
        private const string CameraDirVariable = "CALSARIA_CAMERA_DIR";

        private const string PortPrefix = "USBID:";

        private static readonly EOSCore instance = new EOSCore();

        private readonly Dictionary<string, EOSCamera> cameras = new Dictionary<string, EOSCamera>();
        private readonly List<Action<EOSEvent.EventType, object, EOSEvent>> listeners = new List<Action<EOSEvent.EventType, object, EOSEvent>>();
        private bool initialized;
        private EOSCamera connectedCamera;
        private SynchronizationContext eventContext;
        private FileSystemWatcher watcher;
        private List<string> cameraFiles = new List<string>();

        private EOSCore()
        {
        }

        public static EOSCore getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Accepted and ignored.
        /// </summary>
        public static void setOption(uint option, object value)
        {
        }

        /// <summary>
        /// Starts the SDK and watches the camera folder. Events go to the listeners on the
        /// SynchronizationContext current here (the app's UI thread), or on the watcher's thread if none.
        /// </summary>
        public EOSError initialize()
        {
            initialized = true;
            eventContext = SynchronizationContext.Current;
            cameraFiles = ListCameraFiles();
            watcher?.Dispose();
            watcher = null;
            string dir = CameraDir();
            if (dir != null)
            {
                watcher = new FileSystemWatcher(dir, "*.xml");
                watcher.Created += OnCameraFolderChanged;
                watcher.Deleted += OnCameraFolderChanged;
                watcher.Renamed += OnCameraFolderChanged;
                watcher.EnableRaisingEvents = true;
            }
            return new EOSError(EOSError.OK);
        }

        /// <summary>
        /// Stops the SDK; the connected camera and the listeners are dropped, the camera folder no longer watched.
        /// </summary>
        public EOSError terminate()
        {
            initialized = false;
            connectedCamera = null;
            listeners.Clear();
            watcher?.Dispose();
            watcher = null;
            return new EOSError(EOSError.OK);
        }

        public bool isInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Keeps the listener: it gets CAMERADETECT (the new detect list) when a camera file appears
        /// or disappears, and CAMERADISCONNECT (the camera) when the connected camera's file goes.
        /// </summary>
        public void addEventListener(EOSEvent.EventType eventType, Action<EOSEvent.EventType, object, EOSEvent> listener)
        {
            if (listener != null)
            {
                listeners.Add(listener);
            }
        }

        /// <summary>
        /// Reads the camera folder: one dictionary per readable camera file, sorted by file name.
        /// Empty (never null) when not initialized or when there are no cameras.
        /// </summary>
        public List<Dictionary<string, object>> getDetectCameraList()
        {
            return initialized ? DetectList(ListCameraFiles()) : new List<Dictionary<string, object>>();
        }

        private static List<Dictionary<string, object>> DetectList(List<string> paths)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (string path in paths)
            {
                SimulatedCameraFile file = SimulatedCameraFile.Load(path);
                if (file == null)
                {
                    continue;
                }
                Dictionary<string, object> entry = new Dictionary<string, object>();
                entry["EOS_DETECT_CAMERA_NAME"] = file.Name ?? "";
                entry["EOS_DETECT_CAMERA_USB_ID"] = file.UsbId ?? "";
                entry["EOS_DETECT_CAMERA_PORT_NAME"] = Path.GetFileNameWithoutExtension(path);
                entry["EOS_DETECT_CAMERA_MODEL_ID"] = file.ModelId;
                list.Add(entry);
            }
            return list;
        }

        /// <summary>
        /// Connects to "USBID:" + port name. The callback runs before this returns: ErrorID 0 and
        /// the camera (the same instance for the same camera file every time), or an error and null.
        /// A failed connect leaves the previously connected camera as it is.
        /// </summary>
        public void connectCamera(string portId, bool option, Action<EOSError, EOSCamera> callback)
        {
            EOSError error;
            EOSCamera camera = null;
            string port = (portId != null && portId.StartsWith(PortPrefix, StringComparison.Ordinal))
                ? portId.Substring(PortPrefix.Length) : null;
            if (!initialized)
            {
                error = new EOSError(EOSError.ERR_NOT_INITIALIZED);
            }
            else if (string.IsNullOrEmpty(port) || port.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                error = new EOSError(EOSError.ERR_INVALID_PARAMETER);
            }
            else
            {
                string path = CameraFilePath(port);
                SimulatedCameraFile file = path != null ? SimulatedCameraFile.Load(path) : null;
                if (file == null)
                {
                    error = new EOSError(EOSError.ERR_DEVICE_NOT_FOUND);
                }
                else
                {
                    if (!cameras.TryGetValue(path, out camera))
                    {
                        camera = new EOSCamera(path, file.ModelId);
                        cameras[path] = camera;
                    }
                    connectedCamera = camera;
                    error = new EOSError(EOSError.OK);
                }
            }
            callback?.Invoke(error, camera);
        }

        /// <summary>
        /// The last connected camera, or null.
        /// </summary>
        public EOSCamera getConnectedCamera()
        {
            return connectedCamera;
        }

        private void OnCameraFolderChanged(object sender, FileSystemEventArgs e)
        {
            if (eventContext != null)
            {
                eventContext.Post(_ => RaiseCameraEvents(), null);
            }
            else
            {
                RaiseCameraEvents();
            }
        }

        /// <summary>
        /// Compares the camera files with those seen last and raises the events for the change.
        /// </summary>
        private void RaiseCameraEvents()
        {
            List<string> files = ListCameraFiles();
            if (!initialized || files.SequenceEqual(cameraFiles))
            {
                return;
            }
            cameraFiles = files;
            Raise(EOSEvent.EventID.CAMERADETECT, DetectList(files));
            EOSCamera lost = connectedCamera;
            if (lost != null && cameras.Any(c => c.Value == lost && !files.Contains(c.Key)))
            {
                Raise(EOSEvent.EventID.CAMERADISCONNECT, lost);
                connectedCamera = null;
            }
        }

        private void Raise(EOSEvent.EventID eventId, object eventArg)
        {
            foreach (Action<EOSEvent.EventType, object, EOSEvent> listener in listeners.ToArray())
            {
                listener(EOSEvent.EventType.OBJECT_EVENT, this, new EOSEvent(eventId, eventArg));
            }
        }

        private static string CameraDir()
        {
            string dir = Environment.GetEnvironmentVariable(CameraDirVariable);
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
            {
                return null;
            }
            return dir;
        }

        private static string CameraFilePath(string port)
        {
            string dir = CameraDir();
            return dir == null ? null : Path.Combine(dir, port + ".xml");
        }

        private static List<string> ListCameraFiles()
        {
            List<string> files = new List<string>();
            string dir = CameraDir();
            if (dir != null)
            {
                foreach (string path in Directory.GetFiles(dir, "*.xml"))
                {
                    if (string.Equals(Path.GetExtension(path), ".xml", StringComparison.OrdinalIgnoreCase))
                    {
                        files.Add(path);
                    }
                }
                files.Sort((a, b) => string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b)));
            }
            return files;
        }
    }
}
