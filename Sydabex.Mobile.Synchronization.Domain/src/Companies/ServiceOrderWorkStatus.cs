/*
 * Lets a company pair a WorkStatus value with its own CustomWorkStatus text.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class ServiceOrderWorkStatus : BaseEntity
	{
		public int CompanyId { get; set; }

		public WorkStatus WorkStatus { get; set; }

		public string CustomWorkStatus { get; set; }

	}
}
