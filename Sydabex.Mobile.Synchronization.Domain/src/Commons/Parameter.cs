using Sydabex.Core.Entity;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	/// <summary>
	/// Tool parameter with its unit and unit-conversion settings.
	/// </summary>
	public class Parameter : BaseEntity
	{
		#region ToolAttribute

		public int ToolTypeId { get; set; }

		public string ParameterName { get; set; }

		public string UnitOfMeasure { get; set; }

		public string DisplayFormat { get; set; }

		public string Abbreviation { get; set; }

		public string Aliases { get; set; }

		/// <summary>
		/// Null means this parameter is not derived from another one.
		/// </summary>
		public int? BaseParameterId { get; set; }

		public string Key { get; set; }

		#endregion

		#region ParameterConversion

		/// <summary>
		/// Conversion group for a parameter. It'll be null for units that does not supports conversion
		/// </summary>
		public string ConversionGroup { get; set; }

		/// <summary>
		/// Conversion formula to utilize
		/// </summary>
		public ConversionFormula ConversionFormula { get; set; }

		/// <summary>
		/// Scale factor for a parameter. Used by linear and logarithmic conversions
		/// </summary>
		public decimal? ConversionScaleFactor { get; set; }

		/// <summary>
		/// Log factor used by logarithmic conversions
		/// </summary>
		public decimal? ConversionLogScaleFactor { get; set; }

		/// <summary>
		/// Represents the offset used by linear conversions
		/// </summary>
		public decimal? ConversionOffset { get; set; }

		#endregion
	}
}
