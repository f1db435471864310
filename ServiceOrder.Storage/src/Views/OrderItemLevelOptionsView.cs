/*
 * Carries one order item's service level details, group, vendor, documents, standard groups,
 * notes, pricing and agreement references as flat properties.
 */
namespace ServiceOrder.Storage.Views
{
	public class OrderItemLevelOptionsView
	{
		public int ServiceOrderItemId { get; set; }
		public int ServiceLevelId { get; set; }
		public int VendorCompanyId { get; set; }
		public int ServiceGroupId { get; set; }
		public bool AllowVendorSelectSpecifications { get; set; }
		public string ServiceLevelName { get; set; }
		public string ServiceGroupName { get; set; }
		public string ServiceLevelCode { get; set; }
		public string DocumentNumber { get; set; }
		public string DocumentSection { get; set; }
		public int? AsFoundStandardGroupId { get; set; }
		public int? AsLeftStandardGroupId { get; set; }
		public string ClientNotes { get; set; }
		/// <summary>
		/// Option ids are held in a single string, not a collection.
		/// </summary>
		public string OptionIds { get; set; }
		public int? ServicePricingId { get; set; }
		public int? ServiceAgreementId { get; set; }
		public string ServiceAgreementPoNumber { get; set; }
	}
}
