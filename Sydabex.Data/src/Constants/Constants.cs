namespace Sydabex.Data.Constants
{
    /// <summary>
    /// Constants used to compose the raw SQL of the repositories.
    /// </summary>
    public static class Constants
    {
        public const string NewLine = "\r\n";
    }
}
