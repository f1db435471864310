/*
 * Code-behind for a Xamarin.Forms page that moves keyboard focus to an entry whenever the user
 * taps its main grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Orders
{
    public partial class OrderPartPopupView : ContentPage
    {
        public OrderPartPopupView()
        {
            // Must run first, because it creates the XAML-named elements MainGrid and
            // EntryForFocus that the following lines use.
            InitializeComponent();

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += (s, e) => { EntryForFocus.Focus(); };
            this.MainGrid.GestureRecognizers.Add(tapGesture);
        }
    }
}
