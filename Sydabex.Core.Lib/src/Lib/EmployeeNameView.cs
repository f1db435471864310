using Sydabex.Core.Lib.Utils;

namespace Sydabex.Core.Lib
{
    /// <summary>
    /// Name parts of one employee, for the names printed on reports.
    /// </summary>
    public class EmployeeNameView
    {
        public int EmployeeId { get; set; }

        public string Alias { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string GetFullName()
        {
            return StringUtils.ComposeFullName(FirstName, LastName);
        }
    }
}
