// Stand-in for the Xamarin.Forms UWP platform services: RuntimePlatform "UWP", the main thread
// and timers on the host's UI loop, named font sizes, a desktop screen, and the system styles.
// Nothing is drawn, so native sizes are estimates.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Sydabex.Host
{
    internal sealed class PlatformServices : IPlatformServices
    {
        private readonly UiLoop _loop;

        public PlatformServices(UiLoop loop)
        {
            _loop = loop;
        }

        public bool IsInvokeRequired => !_loop.IsUiThread;

        /// <summary>
        /// Always Light in this stub, whereas the UWP platform reports the theme the system is set
        /// to.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.UWP;

        public void BeginInvokeOnMainThread(Action action)
        {
            _loop.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new LoopTicker(_loop);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            return string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 18;
                case NamedSize.Large:
                    return 24;
                case NamedSize.Subtitle:
                    return 20;
                case NamedSize.Title:
                    return 28;
                case NamedSize.Header:
                    return 46;
                default:
                    return 15;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            // Throws in this stub, whereas the UWP platform returns isolated storage backed by the
            // app's local folder.
            throw new NotSupportedException("No isolated storage on the stand-in platform.");
        }

        public void OpenUriAction(Uri uri)
        {
            // Only writes the address to the console; the UWP platform hands it to the system
            // launcher.
            Console.WriteLine("[Launcher] open address: " + uri.AbsoluteUri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(state => _loop.Post(() =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    timer.Dispose();
                }
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication()
        {
            Environment.Exit(0);
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // A fixed estimate capped at 100 by 20, whereas the UWP platform measures the
            // element's native control.
            return new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 20)));
        }

        private sealed class LoopTicker : Ticker
        {
            private readonly UiLoop _loop;
            private Timer _timer;

            public LoopTicker(UiLoop loop)
            {
                _loop = loop;
            }

            protected override void EnableTimer()
            {
                _timer = new Timer(state => _loop.Post(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }
    }

    internal sealed class DesktopDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed 1920 by 1080 screen at scale 1 whatever the display, whereas UWP reads the real
        /// window size and scale.
        /// </summary>
        public override Size PixelScreenSize => new Size(1920, 1080);

        public override Size ScaledScreenSize => new Size(1920, 1080);

        public override double ScalingFactor => 1;
    }

    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = LabelStyle(28),
                [Device.Styles.SubtitleStyleKey] = LabelStyle(20),
                [Device.Styles.BodyStyleKey] = LabelStyle(15),
                [Device.Styles.CaptionStyleKey] = LabelStyle(12),
                [Device.Styles.ListItemTextStyleKey] = LabelStyle(15),
                [Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(12),
            };
        }

        private static Style LabelStyle(double fontSize)
        {
            return new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } } };
        }
    }
}
