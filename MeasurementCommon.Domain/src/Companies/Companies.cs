/*
 * Organisation entities. A Company holds a collection of Sites, and each Site holds Asset and
 * AssetVendor collections. A Station holds assets and carries a required EnvironmentId. Employee
 * attaches an alias to a Customer, and Technique belongs to a company and names a measured
 * quantity whose navigation is typed ToolType. Company is the only class here with timestamps, a
 * DataVersion byte array and a metadata string.
 */
namespace MeasurementCommon.Domain.Models.Companies
{
    using MeasurementCommon.Domain.Models.Tools;
    using MeasurementCommon.Domain.Models.Orders;
    using MeasurementCommon.Domain.Models.Assets;
    using MeasurementCommon.Domain.Models.Customers;

    using System;
    using System.Collections.Generic;
    using Sydabex.Core.Entities;

    public class Company : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata, IBillingAddress, IShippingAddress
    {
        public bool IsSponsored { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Both address ids are nullable, so a company can exist with neither address set.
        /// </summary>
        public int? ShippingAddressId { get; set; }
        public int? BillingAddressId { get; set; }
        public string ShardingKey { get; set; }
        public byte[] DataVersion { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual ICollection<Site> Sites { get; set; }

        /// <summary>
        /// Returns only CompanyName, so the result is null when the name is unset.
        /// </summary>
        public string GetMetadata()
        {
            return CompanyName;
        }
    }

    public class Employee : BaseMeasurementCommonEntity<int>
    {
        public int CustomerId { get; set; }
        public virtual Customer Customer { get; set; }
        public string Alias { get; set; }
    }

    public class Site : BaseMeasurementCommonEntity<int>
    {
        public string SiteName { get; set; }

        public int CompanyId { get; set; }
        public virtual Company Company { get; set; }
        public virtual ICollection<Asset> Assets { get; set; }
        public virtual ICollection<AssetVendor> AssetVendors { get; set; }
    }

    public class Station : BaseMeasurementCommonEntity<int>
    {
        public string StationName { get; set; }

        /// <summary>
        /// Station's EnvironmentId is a non-nullable int while Asset.EnvironmentId is nullable, so
        /// a station always holds an environment id but an asset may not.
        /// </summary>
        public int EnvironmentId { get; set; }
        public virtual ICollection<Asset> Assets { get; set; }
    }

    public class Technique : BaseMeasurementCommonEntity<int>
    {
        public int CompanyId { get; set; }
        /// <summary>
        /// MeasuredQuantityId backs a navigation typed ToolType, not a separate quantity class.
        /// </summary>
        public int MeasuredQuantityId { get; set; }
        public virtual Company Company { get; set; }
        public virtual ToolType MeasuredQuantity { get; set; }

        public string TechniqueName { get; set; }
        public string TechniqueDescription { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
    }
}
