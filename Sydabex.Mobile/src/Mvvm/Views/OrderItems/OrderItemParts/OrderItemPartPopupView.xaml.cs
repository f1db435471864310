/*
 * Loads the page's XAML, then makes taps on the main grid move input focus to one fixed entry.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems.OrderItemParts
{
    public partial class OrderItemPartPopupView : ContentPage
    {
        public OrderItemPartPopupView()
        {
            // Must run first, because MainGrid and EntryForFocus are assigned only when the XAML
            // loads.
            InitializeComponent();

            var keyboardHide = new TapGestureRecognizer();
            keyboardHide.Tapped += (s, e) =>
            {
                EntryForFocus.Focus();
            };

            MainGrid.GestureRecognizers.Add(keyboardHide);
        }
    }
}
