/*
 * ClientVendor pairs a vendor company with a client company, and carries a collection of
 * AssetVendor entries.
 */
namespace MeasurementCommon.Domain.Models.Clients
{
    using MeasurementCommon.Domain.Models.Companies;
    using MeasurementCommon.Domain.Models.Assets;

    using System.Collections.Generic;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;

    public class ClientVendor : BaseMeasurementCommonEntity<int>
    {
        public int VendorCompanyId { get; set; }
        public int ClientCompanyId { get; set; }

        public virtual ICollection<AssetVendor> AssetVendors { get; set; }
        /// <summary>
        /// Both navigations have type Company, so only the id and property each sits under tells
        /// vendor from client.
        /// </summary>
        public virtual Company VendorCompany { get; set; }
        public virtual Company ClientCompany { get; set; }

    }
}
