/*
 * Holds a string value for a field, identified by a string FieldId and tied to a task by
 * ServiceOrderItemTaskId.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Report.Views
{
	public class ServiceOrderItemFieldView : IQueryView
	{
		public string Value
		{ get; set; }

		public string FieldId
		{ get; set; }

		public int ServiceOrderItemTaskId
		{ get; set; }
	}
}
