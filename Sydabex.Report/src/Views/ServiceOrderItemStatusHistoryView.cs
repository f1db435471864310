/*
 * Records one status change of a service order item: the previous and selected status names, the
 * explanation, whether the password was re-entered, and the acting employee's id, name and alias.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Report.Views
{
	public class ServiceOrderItemStatusHistoryView : IQueryView
	{
		public int ServiceOrderItemId
		{ get; set; }

		public string PreviousStatusName
		{ get; set; }

		public string SelectedStatusName
		{ get; set; }

		public string Explanation
		{ get; set; }

		public bool IsPasswordReentered
		{ get; set; }

		/// <summary>
		/// CreatedOn and CreatedOnUtc are not nullable, so an unset value reads as
		/// DateTime.MinValue.
		/// </summary>
		public DateTime CreatedOn
		{ get; set; }

		public DateTime CreatedOnUtc
		{ get; set; }

		public int EmployeeId
		{ get; set; }

		public string FirstName
		{ get; set; }

		public string LastName
		{ get; set; }

		public string Alias
		{ get; set; }
	}
}
