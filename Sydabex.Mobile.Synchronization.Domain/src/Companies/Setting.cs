/*
 * A name/value setting pair, both strings, scoped by an integer StoreId.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
    public class Setting : BaseEntity
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public int StoreId { get; set; }
    }
}
