/*
 * Records a work status a company uses for service orders: a WorkStatus enum value plus custom
 * text, linked to the owning Company.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Companies
{
    public class ServiceOrderWorkStatus : BaseEntity
    {
        #region Properties

        public int CompanyId { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public string CustomWorkStatus { get; set; }

        #endregion

        #region  Navigation properties

        public virtual Company Company { get; set; }

        #endregion Navigation properties

    }

}
