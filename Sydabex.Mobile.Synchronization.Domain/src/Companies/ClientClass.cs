/*
 * A named client class whose CompanyId is nullable, so a class need not belong to a company;
 * carries timestamps.
 */
using Sydabex.Core.Entity;
using System;
using Sydabex.Core.Entities;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class ClientClass : BaseEntity, ICreatedOnUtc, IUpdatedOnUtc
	{
		public int? CompanyId { get; set; }

		public string Name { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		public DateTime UpdatedOnUtc { get; set; }
	}
}
