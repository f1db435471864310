using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    /// <summary>
    /// Base of the template selectors that a WrapView consults; each subclass picks the template
    /// for an item.
    /// </summary>
    public class TemplateSelector : BindableObject
    {
    }
}
