using System.Collections.Generic;

namespace Sydabex.Mobile.UserControl
{
    /// <summary>
    /// Spans added through BindableSpans take the label's binding context.
    /// </summary>
    public class FormattedString : Xamarin.Forms.FormattedString
    {
        public IList<Xamarin.Forms.Span> BindableSpans => Spans;
    }
}
