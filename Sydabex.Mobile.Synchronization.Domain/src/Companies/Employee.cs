/*
 * Holds an employee's link to a customer record together with that customer's name, email and
 * phone. It also holds the company, an optional station, contact numbers, lock and deleted flags,
 * image URL, alias, title, signature bytes, DataVersion and update time.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class Employee : BaseEntity, IDataVersion
	{
		public int CustomerId { get; set; }
		public string CustomerFirstName { get; set; }
		public string CustomerLastName { get; set; }
		public string CustomerEmail { get; set; }
		public string CustomerPhone { get; set; }

		public int CompanyId { get; set; }

		public int? StationId { get; set; }

		public string SubscriptionEmail { get; set; }

		public string SubscriptionPhone { get; set; }

		public string OfficePhone { get; set; }

		public bool IsLocked { get; set; }

		public string ImageUrl { get; set; }

		public string Alias { get; set; }

		public string Title { get; set; }

		public bool IsDeleted { get; set; }

		// This signatures will be used for check-in and check-out processes

		public byte[] ClientSignature { get; set; }

		/// <summary>
		/// Both signature arrays may be null; this class sets no format for their bytes.
		/// </summary>
		public byte[] VendorSignature { get; set; }

		public byte[] DataVersion { get; set; }

		public DateTime UpdatedOnUtc { get; set; }


	}
}
