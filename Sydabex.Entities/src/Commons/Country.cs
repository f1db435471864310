/*
 * Country row with its name, its two- and three-letter ISO codes, and the States that point back
 * through State.CountryId.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Entities.Commons
{
    public class Country : BaseEntity
    {
        public string Name { get; set; }

        public string TwoLetterIsoCode { get; set; }

        public string ThreeLetterIsoCode { get; set; }

        public virtual ICollection<State> States { get; set; }
    }
}
