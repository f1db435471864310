/*
 * Entry that, when constructed, subscribes the base class's OnTextChanged handler to TextChanged.
 */
using Sydabex.Mobile.UserControl.SydabexControls;

namespace Sydabex.Mobile.UserControl
{
    public class ExtendedTextEntry : SydabexEntry<ExtendedTextEntry>
    {
        public ExtendedTextEntry()
        {
            TextChanged += OnTextChanged;
        }
    }
}
