namespace Sydabex.Core.Lib.Models
{
    /// <summary>
    /// A text/value pair for pick lists, optionally marked as the selected entry.
    /// </summary>
    public class CoreListItem<TText, TValue>
    {
        public CoreListItem()
        {
        }

        public CoreListItem(TText text, TValue value)
        {
            Text = text;
            Value = value;
        }

        public TText Text { get; set; }

        public TValue Value { get; set; }

        public bool Selected { get; set; }
    }
}
