using Sydabex.Core.Entity;
using Sydabex.Mobile.Reporting.Domain.Models.Companies;

namespace Sydabex.Mobile.Reporting.Domain.Models.Assets
{
    /// <summary>
    /// An asset as the reports read it; pool and department are optional.
    /// </summary>
    public class Asset : BaseEntity
    {
        public int? AssetPoolId { get; set; }

        public int? DepartmentId { get; set; }

        public virtual AssetPool AssetPool { get; set; }

        public virtual Department Department { get; set; }
    }
}
