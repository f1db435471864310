using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    /// <summary>
    /// Label whose FormattedText is built from bindable spans.
    /// </summary>
    public class CompositeLabel : Label
    {
    }
}
