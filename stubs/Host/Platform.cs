// Stand-in for the Xamarin.Forms desktop platform (headless text console host): the UI thread, Device's
// platform services, the device info and the system resources that a platform renderer would install.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CalsaRia.Host
{
    /// <summary>
    /// The UI thread: posted work runs on the thread that calls ConsoleHost.Start/Execute when the host drains
    /// the queue. Counts running async void methods, so the host knows when event handlers are done.
    /// </summary>
    public sealed class UiContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        private readonly AutoResetEvent signal = new AutoResetEvent(false);
        private int operations;

        public Thread Thread { get; set; }
        public int RunningOperations => Volatile.Read(ref operations);
        /// <summary>Device.StartTimer callbacks: run once when a command's work is done.</summary>
        public List<Func<bool>> Timers { get; } = new List<Func<bool>>();
        /// <summary>Animation tickers: run in rounds while the host drains.</summary>
        public List<Func<bool>> Tickers { get; } = new List<Func<bool>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Enqueue(() => d(state));
            signal.Set();
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                }, null);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
        public bool TryTake(out Action work) => queue.TryDequeue(out work);
        public void WaitForWork(int milliseconds) => signal.WaitOne(milliseconds);

        /// <summary>Runs each callback once, dropping those that return false; false if there were none.</summary>
        public static bool RunAll(List<Func<bool>> callbacks, Action<Exception> onError)
        {
            foreach (var callback in callbacks.ToArray())
            {
                bool again = false;
                try
                {
                    again = callback();
                }
                catch (Exception e)
                {
                    onError(e);
                }
                if (!again)
                {
                    callbacks.Remove(callback);
                }
            }
            return callbacks.Count > 0;
        }
    }

    /// <summary>Device.PlatformServices of the stand-in: a WPF desktop without a window.</summary>
    public sealed class HostPlatformServices : IPlatformServices
    {
        private static UiContext Ui => ConsoleHost.CurrentUi;

        public bool IsInvokeRequired => Ui == null || Thread.CurrentThread != Ui.Thread;
        /// <summary>
        /// Always Light, whereas Xamarin.Forms platforms report the system's current theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.WPF;

        public void BeginInvokeOnMainThread(Action action) => Ui?.Post(_ => action(), null);
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small or NamedSize.Caption => 12,
            NamedSize.Medium => 16,
            NamedSize.Large or NamedSize.Subtitle => 20,
            NamedSize.Title or NamedSize.Header => 24,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage in the console host");
        /// <summary>
        /// Only prints the address; Xamarin.Forms platforms open it in the system browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => ConsoleHost.Current?.WriteLine("(open uri: " + uri + ")");
        /// <summary>
        /// The interval is ignored: the callback runs when the host drains after a command, whereas
        /// Device.StartTimer on Xamarin.Forms platforms calls it again after each interval until it
        /// returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) => Ui?.Timers.Add(callback);
        public void QuitApplication() => ConsoleHost.Current?.WriteLine("(the app asked to quit)");
        /// <summary>
        /// Every view measures 100 by 20 whatever the constraints; a platform renderer measures the
        /// native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
    }

    /// <summary>Animation ticker: while enabled, every drain round advances animations by one second.</summary>
    public sealed class HostTicker : Ticker
    {
        private bool enabled;

        protected override void EnableTimer()
        {
            if (enabled || ConsoleHost.CurrentUi == null)
            {
                return;
            }
            enabled = true;
            ConsoleHost.CurrentUi.Tickers.Add(() =>
            {
                if (enabled)
                {
                    SendSignals(1000);
                }
                return enabled;
            });
        }

        protected override void DisableTimer() => enabled = false;
    }

    public sealed class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed 1920 by 1080 screen, whereas Xamarin.Forms platforms read the size from the
        /// display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1920, 1080);
        public override Size ScaledScreenSize => new Size(1920, 1080);
        public override double ScalingFactor => 1;
    }

    public sealed class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
