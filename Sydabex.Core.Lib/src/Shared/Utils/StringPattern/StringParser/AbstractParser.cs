namespace Sydabex.Core.Shared.Utils.StringPattern.StringParser
{
    /// <summary>
    /// Reads a value of type T out of a text given to the constructor.
    /// </summary>
    public abstract class AbstractParser<T>
    {
        protected AbstractParser(string text)
        {
            Text = text;
        }

        protected string Text { get; }

        public abstract T Parse();
    }
}
