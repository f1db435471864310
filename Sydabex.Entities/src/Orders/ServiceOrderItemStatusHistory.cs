/*
 * Logs each status change of a service order item: the previous and selected status names, the
 * employee, an optional explanation and whether the password was re-entered. Two factories build
 * entries from the client's local time, which is stored unchanged in CreatedOn and converted into
 * CreatedOnUtc.
 */
using System;

using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Orders
{
	public class ServiceOrderItemStatusHistory : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
	{

		#region Constructors

		public ServiceOrderItemStatusHistory()
		{
		}

		#endregion

		#region Interface Implementations

		// IDataVersion Implementation
		public byte[] DataVersion { get; set; }

		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }

		#endregion

		#region ILogDeleted Implementation

		public string GetDeleteInfo()
		{
			return this.ComposeDeletionInfo("ServiceOrderItemStatusHistory");
		}

		#endregion

		#region Properties

		public string PreviousStatusName { get; set; }

		public string SelectedStatusName { get; set; }

		public int ServiceOrderItemId { get; set; }

		public int EmployeeId { get; set; }

		public string Explanation { get; set; }

		public bool IsPasswordReentered { get; set; }

		public DateTime CreatedOn { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		#endregion

		#region Navigation Properties

		public virtual ServiceOrderItem ServiceOrderItem { get; set; }

		#endregion

		
		#region Immutables

		/// <summary>
		/// Works like Create, except that IsPasswordReentered stays false. Its string parameters
		/// come in a different order, with previousStatusName before explanation, and because both
		/// are strings a swap still compiles.
		/// </summary>
		public static ServiceOrderItemStatusHistory CreateWithoutStatusChangeRoles(
			DateTime clientLocalTime,
			string selectedStatusName,
			int serviceOrderItemId,
			int employeeId,
			string previousStatusName,
			string explanation)
		{
			// For a Local or Unspecified Kind value, ToUniversalTime uses the time zone of the
			// machine running this code, and a Utc Kind value is left unchanged. For example, an
			// Unspecified 10:00 on a UTC+2 host becomes 08:00.
			return new ServiceOrderItemStatusHistory
			{
				CreatedOn = clientLocalTime,
				SelectedStatusName = selectedStatusName,
				ServiceOrderItemId = serviceOrderItemId,
				EmployeeId = employeeId,
				PreviousStatusName = previousStatusName,
				Explanation = explanation,
				CreatedOnUtc = clientLocalTime.ToUniversalTime()
				
			};
		}

		#endregion

		public static ServiceOrderItemStatusHistory Create(DateTime clientLocalTime, string selectedStatusName, int serviceOrderItemId, int employeeId, string explanation, bool isPasswordReentered, string previousStatusName)
		{
			return new ServiceOrderItemStatusHistory
				{
					CreatedOn = clientLocalTime,
					SelectedStatusName = selectedStatusName,
					ServiceOrderItemId = serviceOrderItemId,
					EmployeeId = employeeId,
					Explanation = explanation,
					IsPasswordReentered = isPasswordReentered,
					PreviousStatusName = previousStatusName,
					CreatedOnUtc = clientLocalTime.ToUniversalTime()
				};
		}
	}
}
