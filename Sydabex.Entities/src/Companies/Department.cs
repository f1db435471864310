using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Orders;
using System.Collections.Generic;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Department owned by one company through CompanyId; employees join through EmployeeDepartment
    /// rather than a direct key.
    /// </summary>
    public class Department : BaseEntity
    {
        #region Properties

        public string Name { get; set; }
        /// <summary>
        /// Spelled as it stands; renaming the property changes the mapped column name.
        /// </summary>
        public string Desctiption { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Flag per department, independent of the company-wide order settings.
        /// </summary>
        public bool AcceptsServiceOrders { get; set; }

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Gets or sets company navigation property.
        /// </summary>
        public virtual Company Company { get; set; }

        /// <summary>
        /// Gets or sets collection of department employees.
        /// </summary>
        public virtual ICollection<EmployeeDepartment> EmployeeDepartments { get; set; }

        /// <summary>
        /// Gets or sets collection of service orders.
        /// </summary>
        public virtual ICollection<ServiceOrder> ServiceOrders { get; set; }

        /// <summary>
        /// Gets or sets collection of assets.
        /// </summary>
        public virtual ICollection<Asset> Assets { get; set; }

        #endregion

    }
}
