// Stand-in for Windows.UI.Xaml: DispatcherTimer, whose ticks run on the UI loop (through
// Xamarin.Forms' Device.StartTimer, which the host runs there), and the few layout values and the
// native control base that the UWP head's renderers set.
using System;
using Xamarin.Forms;

namespace Windows.UI.Xaml
{
    public enum VerticalAlignment
    {
        Top = 0,
        Center = 1,
        Bottom = 2,
        Stretch = 3,
    }

    public struct Thickness
    {
        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    public class FrameworkElement
    {
    }

    public class DispatcherTimer
    {
        private int _run;

        public event EventHandler<object> Tick;

        public TimeSpan Interval { get; set; }

        public bool IsEnabled { get; private set; }

        public void Start()
        {
            var run = ++_run;
            IsEnabled = true;
            Device.StartTimer(Interval, () =>
            {
                if (run != _run)
                {
                    return false;
                }

                Tick?.Invoke(this, null);
                return run == _run;
            });
        }

        public void Stop()
        {
            _run++;
            IsEnabled = false;
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Control : FrameworkElement
    {
        public Thickness BorderThickness { get; set; }

        public VerticalAlignment VerticalContentAlignment { get; set; }
    }
}
