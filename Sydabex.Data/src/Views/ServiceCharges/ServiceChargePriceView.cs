/*
 * Joins a service charge with one of its prices: charge and price ids, descriptive fields, decimal
 * estimated units, fixed and per-unit charges, and an integer count of free units.
 */
using Sydabex.Database.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.ServiceCharges
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public sealed class ServiceChargePriceView : IQueryView
    {
        public int ServiceChargeId { get; set; }

        public int ServiceChargePriceId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string UnitName { get; set; }

        public decimal EstimatedUnits { get; set; }

        public decimal FixedCharge { get; set; }

        public decimal PerUnitCharge { get; set; }

        public int FreeUnits { get; set; }
    }
}
