/*
 * Links a client to an area by ids and stamps the link with creation and update UTC times,
 * matching its ICreatedOnUtc and IUpdatedOnUtc interfaces.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
    public class ClientArea : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        public int AreaId { get; set; }

        public int ClientId { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }
    }
}
