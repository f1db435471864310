/*
 * A ToolbarItem whose Order starts as Primary; callers may still change it.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.FontAwesome
{
    public class FAToolbarItem : ToolbarItem
    {
        public FAToolbarItem() : base()
        {
            Order = ToolbarItemOrder.Primary;
        }
    }
}
