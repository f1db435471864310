/*
 * Join row pairing an asset id with an employee id, with no navigation properties, plus the
 * ILocallyAdded flag.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Assets
{
    public class AssetEmployee : BaseEntity, ILocallyAdded
    {
        public int AssetId { get; set; }

        public int EmployeeId { get; set; }

        public bool IsLocallyAdded { get; set; }
    }
}
