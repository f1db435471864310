/*
 * Holds the editable fields of a service charge: id, name, description, unit name and an estimated
 * unit count kept as a whole number.
 */
using Sydabex.Database.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.ServiceCharges
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ServiceChargeEditView : IQueryView
    {
        public int ServiceChargeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string UnitName { get; set; }

        public int EstimatedUnits { get; set; }
    }
}
