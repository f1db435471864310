namespace ServiceOrder.Storage.Views
{
	/// <summary>
	/// One input/output channel row of an order item's asset, as read before the rows are grouped
	/// into an OrderItemChannelsView per item.
	/// </summary>
	public class OrderItemChannelRowView
	{
		public int OrderItemId { get; set; }
		/// <summary>
		/// The units of the item's channels joined with ';'.
		/// </summary>
		public string DefaultEngineeringUnits { get; set; }
		public bool IsProtocol { get; set; }
		public string AssetLinkName { get; set; }
		public int? AssetLinkId { get; set; }
		public bool HasReadback { get; set; }
		public bool HasCabinetPurge { get; set; }
		public int Id { get; set; }
		public string UnitMeasure { get; set; }
	}
}
