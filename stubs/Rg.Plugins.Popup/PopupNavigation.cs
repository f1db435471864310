// Stand-in for Rg.Plugins.Popup: the popup stack. PopupStack changes at once; on the main thread a
// pushed page then gets the application as parent (so its resources resolve) and is sent
// Appearing, a removed one Disappearing. The last page of PopupStack is the one on top, which is
// where a host finds it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Navigation;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Navigation
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAllAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        private sealed class PopupStackNavigation : IPopupNavigation
        {
            private readonly object _locker = new object();
            private readonly List<PopupPage> _stack = new List<PopupPage>();
            private readonly Dictionary<PopupPage, Task> _removing = new Dictionary<PopupPage, Task>();

            public IReadOnlyList<PopupPage> PopupStack
            {
                get
                {
                    lock (_locker)
                    {
                        return _stack.ToArray();
                    }
                }
            }

            /// <summary>
            /// The animate flag is ignored, so a push never plays an animation, unlike the plugin,
            /// which animates it when animation is enabled; push, pop and remove all finish once
            /// the page has been sent Appearing or Disappearing.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                if (page == null)
                {
                    throw new ArgumentNullException(nameof(page));
                }

                lock (_locker)
                {
                    if (_stack.Contains(page))
                    {
                        throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before pushing it again.");
                    }

                    _stack.Add(page);
                }

                return Device.InvokeOnMainThreadAsync(() =>
                {
                    if (page.Parent == null)
                    {
                        page.Parent = Application.Current;
                    }

                    page.SendAppearing();
                });
            }

            /// <summary>
            /// With an empty stack this completes with nothing to close, unlike the plugin, which
            /// throws IndexOutOfRangeException when no popup is on the stack.
            /// </summary>
            public Task PopAllAsync(bool animate = true)
            {
                PopupPage[] pages;
                lock (_locker)
                {
                    pages = _stack.ToArray();
                    _stack.Clear();
                }

                return Device.InvokeOnMainThreadAsync(() =>
                {
                    for (var i = pages.Length - 1; i >= 0; i--)
                    {
                        Close(pages[i]);
                    }
                });
            }

            public Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                if (page == null)
                {
                    throw new ArgumentNullException(nameof(page));
                }

                lock (_locker)
                {
                    // As in the plugin, removing a page whose removal is still under way hands
                    // back that removal.
                    if (_removing.TryGetValue(page, out var running))
                    {
                        return running;
                    }

                    if (!_stack.Remove(page))
                    {
                        throw new InvalidOperationException("The page has not been pushed yet or has been removed already.");
                    }

                    var removal = Device.InvokeOnMainThreadAsync(() => Close(page));
                    _removing[page] = removal;
                    removal.ContinueWith(_ => { lock (_locker) _removing.Remove(page); });
                    return removal;
                }
            }

            private static void Close(PopupPage page)
            {
                page.SendDisappearing();
                if (page.Parent == Application.Current)
                {
                    page.Parent = null;
                }
            }
        }
    }
}
