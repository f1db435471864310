/*
 * Holds the figures and tolerance settings shown for one measurement as bindable properties. Every
 * setter follows the same pattern: it compares the incoming value with the backing field, returns
 * early if they match, and otherwise stores the value and raises OnPropertyChanged with the
 * property's own name. No property reads or derives from another, so callers may assign them in
 * any order, and each assignment raises at most one notification. The comparison depends on the
 * type: double? properties use Nullable.Equals, while string, int?, decimal?, bool and enum
 * properties use ==.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public class MeasurementOverlayDataModel : BaseDataModel
	{
		/// <summary>
		/// Backing field for Values; the string is stored exactly as given, with no parsing or
		/// trimming here.
		/// </summary>
		private string _values;

		private double? _mean;

		private double? _sd;

		private double? _range;

		private double? _delta;
		private double? _mu;

		private MeasurementResult _result;

		private int? _channel;

		private double? _tur;

		private double? _tar;
		private double? _maxValue;
		private double? _minValue;

		public string Values
		{

			get
			{
				return _values;
			}

			set
			{
				// String == compares by content, so assigning an equal string held in a different
				// instance raises nothing, while null and an empty string count as different and
				// do raise a notification.
				if (value == _values) return;

				_values = value;
				OnPropertyChanged(nameof(Values));
			}
		}

		public double? Mean
		{
			get { return _mean; }
			set
			{
				// Nullable.Equals falls back to double.Equals, which treats NaN as equal to NaN,
				// so assigning NaN over NaN raises nothing; null equals only null, and 0.0 and
				// -0.0 count as equal.
				if (Nullable.Equals(value, _mean)) return;
				_mean = value;
				OnPropertyChanged(nameof(Mean));
			}
		}

		public double? SD
		{
			get { return _sd; }
			set
			{
				if (Nullable.Equals(value, _sd)) return;
				_sd = value;
				OnPropertyChanged(nameof(SD));
			}
		}

		public double? Range
		{
			get { return _range; }
			set
			{
				if (Nullable.Equals(value, _range)) return;
				_range = value;
				OnPropertyChanged(nameof(Range));
			}
		}

		public double? Delta
		{
			get { return _delta; }
			set
			{
				if (Nullable.Equals(value, _delta)) return;
				_delta = value;
				OnPropertyChanged(nameof(Delta));
			}
		}

		public double? MU
		{
			get { return _mu; }
			set
			{
				if (Nullable.Equals(value, _mu)) return;
				_mu = value;
				OnPropertyChanged(nameof(MU));
			}
		}

		public MeasurementResult Result
		{
			get { return _result; }
			set
			{
				// Enum equality compares the underlying numbers; a fresh instance holds the zero
				// value of MeasurementResult, so assigning that value first raises nothing.
				if (value == _result) return;
				_result = value;
				OnPropertyChanged(nameof(Result));
			}
		}

		public int? Channel
		{
			get { return _channel; }
			set
			{
				// Lifted int? equality: null equals null and never equals a number, so moving from
				// null to 0 does raise a notification.
				if (value == _channel) return;
				_channel = value;
				OnPropertyChanged(nameof(Channel));
			}
		}

		public double? TUR
		{
			get { return _tur; }
			set
			{
				if (Nullable.Equals(value, _tur)) return;
				_tur = value;
				OnPropertyChanged(nameof(TUR));
			}
		}

		public double? TAR
		{
			get { return _tar; }
			set
			{
				if (Nullable.Equals(value, _tar)) return;
				_tar = value;
				OnPropertyChanged(nameof(TAR));
			}
		}

		public double? MaxValue
		{
			get { return _maxValue; }
			set
			{
				if (Nullable.Equals(value, _maxValue)) return;
				_maxValue = value;
				OnPropertyChanged(nameof(MaxValue));
			}
		}

		public double? MinValue
		{
			get { return _minValue; }
			set
			{
				if (Nullable.Equals(value, _minValue)) return;
				_minValue = value;
				OnPropertyChanged(nameof(MinValue));
			}
		}

		private double? _error;
		public double? Error
		{
			get { return _error; }
			set
			{
				if (Nullable.Equals(value, _error)) return;
				_error = value;
				OnPropertyChanged(nameof(Error));
			}
		}

		private double? _cv;
		public double? CV
		{
			get { return _cv; }
			set
			{
				if (Nullable.Equals(value, _cv)) return;
				_cv = value;
				OnPropertyChanged(nameof(CV));
			}
		}

		private decimal? _toleranceMinimum;
		public decimal? ToleranceMinimum
		{
			get { return _toleranceMinimum; }
			set
			{
				// Decimal == ignores scale, so replacing 1.0 with 1.00 returns early and the field
				// keeps 1.0; anything that prints the stored decimal keeps the old number of
				// trailing digits. The same holds for every decimal? property below.
				if (value == _toleranceMinimum) return;
				_toleranceMinimum = value;
				OnPropertyChanged(nameof(ToleranceMinimum));
			}
		}

		private decimal? _toleranceMaximum;
		public decimal? ToleranceMaximum
		{
			get { return _toleranceMaximum; }
			set
			{
				if (value == _toleranceMaximum) return;
				_toleranceMaximum = value;
				OnPropertyChanged(nameof(ToleranceMaximum));
			}
		}

		private ToleranceType _toleranceType;
		public ToleranceType ToleranceType
		{
			get { return _toleranceType; }
			set
			{
				if (value == _toleranceType) return;
				_toleranceType = value;
				OnPropertyChanged(nameof(ToleranceType));
			}
		}

		private SpecificationMode _specificationMode;
		public SpecificationMode SpecificationMode
		{
			get { return _specificationMode; }
			set
			{
				if (value == _specificationMode) return;
				_specificationMode = value;
				OnPropertyChanged(nameof(SpecificationMode));
			}
		}

		private ToleranceMode _toleranceMode;
		public ToleranceMode ToleranceMode
		{
			get { return _toleranceMode; }
			set
			{
				if (value == _toleranceMode) return;
				_toleranceMode = value;
				OnPropertyChanged(nameof(ToleranceMode));
			}
		}

		private ToleranceUnit _toleranceUnit;
		public ToleranceUnit ToleranceUnit
		{
			get { return _toleranceUnit; }
			set
			{
				if (value == _toleranceUnit) return;
				_toleranceUnit = value;
				OnPropertyChanged(nameof(ToleranceUnit));
			}
		}

		/// <summary>
		/// Unlike the other numeric settings this one is not nullable, so it starts at 0 and cannot
		/// express "not set"; assigning 0 to a fresh instance raises nothing.
		/// </summary>
		private decimal _resolutionCount;
		public decimal ResolutionCount
		{
			get { return _resolutionCount; }
			set
			{
				if (value == _resolutionCount) return;
				_resolutionCount = value;
				OnPropertyChanged(nameof(ResolutionCount));
			}
		}

		private decimal? _resolution;
		public decimal? Resolution
		{
			get { return _resolution; }
			set
			{
				if (value == _resolution) return;
				_resolution = value;
				OnPropertyChanged(nameof(Resolution));
			}
		}

		private decimal? _adjustmentThreshold;
		public decimal? AdjustmentThreshold
		{
			get { return _adjustmentThreshold; }
			set
			{
				if (value == _adjustmentThreshold) return;
				_adjustmentThreshold = value;
				OnPropertyChanged(nameof(AdjustmentThreshold));
			}
		}

		private bool _requireAdjustment;
		public bool RequireAdjustment
		{
			get { return _requireAdjustment; }
			set
			{
				if (value == _requireAdjustment) return;
				_requireAdjustment = value;
				OnPropertyChanged(nameof(RequireAdjustment));
			}
		}

		private decimal? _nominal;
		public decimal? Nominal
		{
			get { return _nominal; }
			set
			{
				if (value == _nominal) return;
				_nominal = value;
				OnPropertyChanged(nameof(Nominal));
			}
		}

		/// <summary>
		/// Like every bool here, the field starts false, so on a fresh instance only an assignment
		/// of true raises a notification.
		/// </summary>
		private bool _useExpectedValue;
		public bool UseExpectedValue
		{
			get { return _useExpectedValue; }
			set
			{
				if (value == _useExpectedValue) return;
				_useExpectedValue = value;
				OnPropertyChanged(nameof(UseExpectedValue));
			}
		}

		private decimal? _expectedValue;
		public decimal? ExpectedValue
		{
			get { return _expectedValue; }
			set
			{
				if (value == _expectedValue) return;
				_expectedValue = value;
				OnPropertyChanged(nameof(ExpectedValue));
			}
		}
	}
}
