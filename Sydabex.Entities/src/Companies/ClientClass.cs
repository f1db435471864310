/*
 * Groups client relations under a name and an optional owning company; ClientVendor rows join a
 * class through their nullable ClientClassId, which this class lists back as Clients.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entities;

namespace Sydabex.Entities.Companies
{
    public class ClientClass : Core.Entity.BaseEntity, ICreatedOnUtc, IUpdatedOnUtc
    {
        public int? CompanyId { get; set; }

        public virtual Company Company { get; set; }

        public string Name { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public ICollection<ClientVendor> Clients { get; set; }
    }
}
