namespace Sydabex.Report.Models
{
    /// <summary>
    /// Represents a parameter provided by the user
    /// </summary>
    public sealed class ManualParameter
    {
        /// <summary>
        /// Name of the Parameter
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Value of the Parameter
        /// </summary>
        public string? Value { get; set; }
    }
}
