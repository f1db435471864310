/*
 * Sealed Xamarin.Forms Command subclass whose two constructors hand the action, and the optional
 * enable predicate, straight to the base.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Command
{
    public sealed class SydabexCommand : Xamarin.Forms.Command
    {
        public SydabexCommand(System.Action execute) : base(execute)
        {
        }

        public SydabexCommand(System.Action execute,
            System.Func<bool> canExecute) : base(execute, canExecute)
        {
        }

    }
}
