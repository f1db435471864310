/*
 * Gives a category a per-company alias that can be hidden, keyed by CategoryId and CompanyId, with
 * creation and update UTC times.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	public class CategoryAlias : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
	{
		public int CategoryId { get; set; }
		public int CompanyId { get; set; }
		public string Alias { get; set; }
		public bool IsHidden { get; set; }
		public DateTime UpdatedOnUtc { get; set; }
		public DateTime CreatedOnUtc { get; set; }
	}
}
