/*
 * Subdivision of a country with a name and abbreviation; CountryId and Country link it to the
 * Country whose States list it.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Commons
{
    public class State : BaseEntity
    {
        public int CountryId { get; set; }

        public string Name { get; set; }

        public string Abbreviation { get; set; }

        public virtual Country Country { get; set; }
    }
}
