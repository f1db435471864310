/*
 * A task within one service level, optionally tied to a service option, with an availability
 * value, text, service code, document references and an IsDeleted flag.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
	public class ServiceTask : BaseEntity
	{
		#region Public Properties

		public int ServiceLevelId { get; set; }

		public int? ServiceOptionId { get; set; }

		public ServiceTaskAvailability Availability { get; set; }

		public string TextValue { get; set; }

		public string ServiceCode { get; set; }

		public bool IsDeleted { get; set; }

		public string DocumentNumber { get; set; }

		public string DocumentSection { get; set; }

		#endregion
	}
}
