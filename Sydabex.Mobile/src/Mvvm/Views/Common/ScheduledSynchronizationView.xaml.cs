/*
 * Code-behind for a XAML view whose constructor only builds its compiled markup.
 */
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScheduledSynchronizationView
    {
        public ScheduledSynchronizationView()
        {
            // Must run before any code touches the controls declared in XAML.
            InitializeComponent();
        }
    }
}
