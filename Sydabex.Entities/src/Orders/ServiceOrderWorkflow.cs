/*
 * Names a service order workflow that belongs to one company, linked through CompanyId and the
 * Company navigation property.
 */
namespace Sydabex.Entities.Orders
{
	using Sydabex.Core.Entity;

	using Sydabex.Entities.Companies;

	public class ServiceOrderWorkflow : BaseEntity
	{

		#region Constructors
		public ServiceOrderWorkflow()
		{
		}
		#endregion

		#region Properties

		public int CompanyId { get; set; }

		public string WorkflowName { get; set; }

		#endregion

		#region Navigation Properties

		public virtual Company Company { get; set; }

		#endregion
	}

}
