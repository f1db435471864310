/*
 * Describes one task row tied to a service order item for reports: its name, descriptions,
 * as-found and as-left details, custom text, and charges.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Report.Views
{
	public class ServiceOrderItemTaskReportView : IQueryView
	{
		public int Id
		{ get; set; }

		public int ServiceOrderItemId
		{ get; set; }

		/// <summary>
		/// ServiceCharge, TimeSpent and Price are nullable, so a missing amount stays null rather
		/// than zero. Nothing here links IsHourly to TimeSpent.
		/// </summary>
		public decimal? ServiceCharge
		{ get; set; }

		public decimal? TimeSpent
		{ get; set; }

		public bool IsHourly
		{ get; set; }

		public string AsFoundDetails
		{ get; set; }


		public string AsLeftDetails
		{ get; set; }

		public decimal? Price
		{ get; set; }

		public string TaskName
		{ get; set; }

		public string TaskDescription
		{ get; set; }

		public string LevelDescription
		{ get; set; }

		public string CustomTextValue
		{ get; set; }
	}
}
