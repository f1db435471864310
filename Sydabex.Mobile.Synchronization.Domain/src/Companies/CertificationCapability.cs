/*
 * Ties a certification to a technique and a parameter over an optional numeric range with an
 * IsRangeEndInclusive flag. It also holds optional Gain and Offset values and Cmc expression,
 * clarification and comment text.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class CertificationCapability : BaseEntity
	{
		public int CertificationId { get; set; }

		public int TechniqueId { get; set; }

		public int ParameterId { get; set; }

		public double? RangeMin { get; set; }

		public double? RangeMax { get; set; }

		public bool IsRangeEndInclusive { get; set; }

		public double? Gain { get; set; }

		public double? Offset { get; set; }

		public string CmcExpression { get; set; }

		public string CmcClarification { get; set; }

		public string CmcComment { get; set; }
	}
}
