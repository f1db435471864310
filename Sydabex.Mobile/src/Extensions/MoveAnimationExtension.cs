using System;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Extensions
{
    /// <summary>
    /// The popup animation a page sets in XAML, e.g. {extensions:MoveAnimation Direction=Up}. The
    /// popup moves in and out through the center.
    /// </summary>
    public class MoveAnimationExtension : IMarkupExtension<IPopupAnimation>
    {
        public string Direction { get; set; }

        public IPopupAnimation ProvideValue(IServiceProvider serviceProvider)
        {
            return new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center
            };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
