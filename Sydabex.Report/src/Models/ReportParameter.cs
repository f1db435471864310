using Sydabex.Report.Core;

namespace Sydabex.Report.Models
{
    /// <summary>
    /// Represents a parameter used by the report to obtain data
    /// </summary>
    public sealed class ReportParameter
    {
        /// <summary>
        /// Gets or sets the parameter name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the parameter data type
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Gets or sets the default values (comma separated for multi-value parameters)
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets whether the parameter is hidden in the user interface
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets or sets whether the parameter may be null
        /// </summary>
        public bool Nullable { get; set; }

        /// <summary>
        /// Gets or sets the parameter label to display in the user interface
        /// </summary>
        public string Prompt { get; set; }

        /// <summary>
        /// Gets whether the parameter is a system parameter
        /// </summary>
        public bool IsSystem()
        {
            // Hidden is the only test for a system parameter, so every hidden parameter counts as
            // a system one.
            return Hidden;
        }
    }

}
