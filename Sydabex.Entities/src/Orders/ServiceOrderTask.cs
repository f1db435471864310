/*
 * Holds a task performed on a whole service order, with its name, its position in the order,
 * details, time spent, optional start and finish times, price and an hourly flag. Create fills the
 * core fields and leaves start, finish and details empty. GetDeleteInfo supplies delete-log text
 * from the type name.
 */
using System;

namespace Sydabex.Entities.Orders
{
	
	using Sydabex.Core.Entity;
	using Sydabex.Core.Entities;
	using Sydabex.Database.Interfaces;

	public class ServiceOrderTask : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
	{

		#region Constructors

		public ServiceOrderTask()
		{
		}

		#endregion

		#region Interface Implementations
		// IDataVersion Implementation
		public byte[] DataVersion { get; set; }

		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }

		#endregion
		
		#region Properties

		public int ServiceOrderId { get; set; }

		public string TaskName { get; set; }

		public int TaskOrder { get; set; }

		public string TaskDetails { get; set; }

		/// <summary>
		/// Non-nullable, unlike Price, so a task always has a time-spent figure, which defaults to
		/// 0.
		/// </summary>
		public decimal TimeSpent { get; set; }

		public DateTime? StartTime { get; set; }

		public DateTime? FinishTime { get; set; }
        
		public decimal? Price { get; set; }

		public bool IsHourly { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		#endregion

		#region Navigation Properties

		public virtual ServiceOrder ServiceOrder { get; set; }

		#endregion
		
		#region ILogDeleted Implementation
		public string GetDeleteInfo()
		{
			return this.ComposeDeletionInfo("ServiceOrderTask");
		}

		#endregion

		#region Immutables
		/// <summary>
		/// Callers supply TaskOrder, and nothing here compares it with the order's other tasks.
		/// </summary>
		public static ServiceOrderTask Create(
			string taskName, 
			int serviceOrderId, 
			decimal timeSpent, 
			decimal? price, 
			bool isHourly,
			int taskOrder)
		{
			return new ServiceOrderTask
				{
					TaskName = taskName,
					ServiceOrderId = serviceOrderId,
					TimeSpent = timeSpent,
					Price = price,
					IsHourly = isHourly,
					TaskOrder = taskOrder
				};
		}
		#endregion

		

		
	}

}
