namespace Sydabex.Mobile.UserControl
{
    public class Span : Xamarin.Forms.Span
    {
    }
}
