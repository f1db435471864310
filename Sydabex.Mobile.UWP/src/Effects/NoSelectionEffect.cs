/*
 * Defines a UWP platform effect whose attach and detach hooks do nothing.
 */
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Effects
{
    public class NoSelectionEffect : PlatformEffect
    {
        protected override void OnAttached() { }

        protected override void OnDetached() { }
    }
}
