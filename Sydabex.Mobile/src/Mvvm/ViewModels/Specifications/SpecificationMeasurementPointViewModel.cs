/*
 * Holds one measurement point of a specification measurement set as editable, bindable state,
 * copied field by field from a MeasurementPointView in InitializeAsync. Only the fields the form
 * edits raise change notifications; the others are plain properties carried along so they survive
 * a round trip. Setters keep derived state in step: the shown name falls back to the measurement
 * name, typed nominal text is parsed and, on a point whose two range ends are equal, written to
 * both ends, and the unit and tolerance switch refresh ToleranceText. Points are also built by
 * CreateDefault and CreateCopy and checked by IsValid. Popups receive this instance to edit it,
 * and removal is delegated to the owning set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Data.Views.Tools;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications;
using Sydabex.Mobile.NavigationServices;

namespace Sydabex.Mobile.Mvvm.ViewModels.Specifications
{
    /// <summary>
    /// One measurement point row of a specification form. It carries every field of the stored
    /// point, so mapping it back to a MeasurementPointView keeps what the form does not edit.
    /// </summary>
    public class SpecificationMeasurementPointViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the commands, each built on first read.
        /// </summary>
        private SydabexCommand _switchToleranceTypeCommand;
        private SydabexCommand _swithcPrecisionTypeCommand;
        private SydabexCommand _changeChannelsCommand;
        private SydabexCommand _showEditTolerancePopupCommand;
        private SydabexCommand _showEditMeasurementPointNamePopupCommand;
        private SydabexCommand _removeMeasurementPointCommand;

        /// <summary>
        /// Backing fields for the properties that raise change notifications; the properties below
        /// them are plain auto-properties.
        /// </summary>
        private string _specificationName;
        private string _unitOfMeasure;
        private string _nominalString;
        private string _toleranceText;
        private decimal? _precision;
        private PrecisionType _precisionType;
        private int _readings;
        private int _channelCount;
        private bool _isMultiTolerance;
        private MeasurementPointType _measurementPointType;

        /// <summary>
        /// Used by RemoveMeasurementPointCommand. InitializeAsync leaves it unset; CreateDefault
        /// and CreateCopy set it.
        /// </summary>
        public SpecificationMeasurementSetViewModel MeasurementSet { get; set; }

        /// <summary>
        /// The parameters the point can choose from; CreateCopy shares this collection rather than
        /// copying it.
        /// </summary>
        public ICollection<ParameterView> Parameters { get; set; }

        public int ToolTypeId { get; set; }

        public int MeasurementPointId { get; set; }
        public int? LinkedMeasurementPointId { get; set; }
        public int? PointId { get; set; }
        public int? StandardId { get; set; }
        public string MeasurementName { get; set; }
        public SpecificationMode SpecificationMode { get; set; }
        public bool SpecificationApplied { get; set; }
        public bool HasMeasurement { get; set; }
        public int? AssetRangeId { get; set; }
        public bool ToolRangeSelected { get; set; }
        public bool IsToolRangesAvailable { get; set; }
        public bool ToolSecondaryRangeSelected { get; set; }
        public bool IsSecondaryToolRangesAvailable { get; set; }
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Written by the NominalString setter and by InitializeAsync; it raises no notification of
        /// its own.
        /// </summary>
        public decimal? Nominal { get; set; }
        public int ParameterId { get; set; }
        public string DisplayFormat { get; set; }
        public int? DecimalPlaces { get; set; }
        public decimal? ConversionMultiplier { get; set; }
        public decimal? RangeMin { get; set; }
        public string RangeMinString { get; set; }
        public string RangeMinFormula { get; set; }
        public decimal? RangeMax { get; set; }
        public string RangeMaxString { get; set; }
        public string RangeMaxFormula { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        /// <summary>
        /// The raw tolerance limits come from the view's GetToleranceMinimumRaw and
        /// GetToleranceMaximumRaw methods rather than from stored fields.
        /// </summary>
        public decimal? ToleranceMinimumRaw { get; set; }
        public string ToleranceMinimumFormula { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public decimal? ToleranceMaximumRaw { get; set; }
        public string ToleranceMaximumFormula { get; set; }
        /// <summary>
        /// Starts empty, so points built by CreateDefault never hold a null list and CreateCopy's
        /// Select always has a list to read.
        /// </summary>
        public List<MeasurementPointToleranceDataModel> MeasurementPointTolerances { get; set; } = new List<MeasurementPointToleranceDataModel>();
        public string PrecisionFormula { get; set; }
        public decimal? Resolution { get; set; }
        /// <summary>
        /// Not nullable; CreateDefault starts it at 1.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public MultipleChannelLogic ChannelsType { get; set; }

        /// <summary>
        /// The name shown for the point: its specification name, or the measurement name while it
        /// has none.
        /// </summary>
        public string SpecificationMeasurementName => SpecificationName.IsNotNullOrWhiteSpace() ? SpecificationName : MeasurementName;

        public string SpecificationName
        {
            get => _specificationName;
            set
            {
                if (value == _specificationName) return;
                _specificationName = value;
                OnPropertyChanged();
                // SpecificationMeasurementName depends on this value, so it is raised as well.
                OnPropertyChanged(nameof(SpecificationMeasurementName));
            }
        }

        public string UnitOfMeasure
        {
            get => _unitOfMeasure;
            set
            {
                if (value == _unitOfMeasure) return;
                _unitOfMeasure = value;
                OnPropertyChanged();
                // UnitOfMeasureDefault only mirrors this value, so it needs its own notification.
                OnPropertyChanged(nameof(UnitOfMeasureDefault));
                // The unit is part of the tolerance text, so the text is rebuilt with it.
                UpdateToleranceText();
            }
        }

        /// <summary>
        /// Always the same value as UnitOfMeasure, exposed under a second name.
        /// </summary>
        public string UnitOfMeasureDefault => UnitOfMeasure;

        /// <summary>
        /// Typed text sets the nominal when it parses in the current culture and clears it when
        /// empty. A point with a single reference value (equal range ends) keeps both ends on the
        /// nominal.
        /// </summary>
        public string NominalString
        {
            get => _nominalString;
            set
            {
                // Returning early on equal text keeps rebinding from rewriting the range.
                if (value == _nominalString) return;
                _nominalString = value;

                decimal? nominal = null;
                // NumberStyles.Number accepts a sign, thousands separators and a decimal point,
                // but no exponent; in en-US "1,234.5" parses to 1234.5. Text that does not parse
                // gives a null nominal while the text itself is kept.
                if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out var result))
                {
                    nominal = result;
                }

                // Nullable equality treats two nulls as equal, so a point without a range is also
                // caught here. For example, ends 5 and 5 with typed "7" become 7 and 7, while ends
                // 2 and 8 stay as they are.
                if (RangeMin == RangeMax)
                {
                    RangeMin = RangeMax = nominal;
                    // The string ends take the typed text as it is, without reformatting.
                    RangeMinString = RangeMaxString = value;
                }

                // Only NominalString is raised; Nominal and the range ends notify nothing.
                Nominal = nominal;
                OnPropertyChanged();
            }
        }

        public string ToleranceText
        {
            get => _toleranceText;
            // Private: only UpdateToleranceText writes it.
            private set
            {
                if (value == _toleranceText) return;
                _toleranceText = value;
                OnPropertyChanged();
            }
        }

        public decimal? Precision
        {
            get => _precision;
            set
            {
                if (value == _precision) return;
                _precision = value;
                OnPropertyChanged();
            }
        }

        public PrecisionType PrecisionType
        {
            get => _precisionType;
            set
            {
                if (value == _precisionType) return;
                _precisionType = value;
                OnPropertyChanged();
            }
        }

        public int Readings
        {
            get => _readings;
            set
            {
                if (value == _readings) return;
                _readings = value;
                OnPropertyChanged();
            }
        }

        public int ChannelCount
        {
            get => _channelCount;
            set
            {
                if (value == _channelCount) return;
                _channelCount = value;
                OnPropertyChanged();
            }
        }

        public MeasurementPointType MeasurementPointType
        {
            get => _measurementPointType;
            set
            {
                if (value == _measurementPointType) return;
                _measurementPointType = value;
                OnPropertyChanged();
            }
        }

        public bool IsMultiTolerance
        {
            get => _isMultiTolerance;
            set
            {
                if (value == _isMultiTolerance) return;
                _isMultiTolerance = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Switches a plus/minus tolerance between the unit of measure and percent; other kinds
        /// of tolerance are left as they are.
        /// </summary>
        public SydabexCommand SwitchToleranceTypeCommand => _switchToleranceTypeCommand ?? (_switchToleranceTypeCommand = new SydabexCommand(() =>
        {
            // ToleranceType is a plain auto-property, so the text is refreshed explicitly at the
            // end.
            if (ToleranceType == ToleranceType.Absolute)
            {
                ToleranceType = ToleranceType.PlusMinusPercentage;
            }
            else if (ToleranceType == ToleranceType.PlusMinusPercentage)
            {
                ToleranceType = ToleranceType.Absolute;
            }

            UpdateToleranceText();
        }));

        /// <summary>
        /// Switches the precision between percent and the unit of measure.
        /// </summary>
        public SydabexCommand SwithcPrecisionTypeCommand => _swithcPrecisionTypeCommand ?? (_swithcPrecisionTypeCommand = new SydabexCommand(() =>
        {
            // Any type other than Percent becomes Percent.
            PrecisionType = PrecisionType == PrecisionType.Percent ? PrecisionType.Absolute : PrecisionType.Percent;
        }));

        public SydabexCommand ChangeChannelsCommand => _changeChannelsCommand ?? (_changeChannelsCommand = new SydabexCommand(async () =>
        {
            // This popup and the two below receive this instance itself, so their edits land
            // directly on this point.
            await NavigationService.PushPopupAsync<SpecificationChannelsPopupViewModel>(
                new SpecificationChannelsPopupViewNavigationModel { SpecificationMeasurementPointViewModel = this });
        }));

        public SydabexCommand ShowEditTolerancePopupCommand => _showEditTolerancePopupCommand ?? (_showEditTolerancePopupCommand = new SydabexCommand(async () =>
        {
            await NavigationService.PushPopupAsync<EditTolerancePopupViewModel>(
                new EditTolerancePopupViewNavigationModel { SpecificationMeasurementPointViewModel = this });
        }));

        public SydabexCommand ShowEditMeasurementPointNamePopupCommand => _showEditMeasurementPointNamePopupCommand ?? (_showEditMeasurementPointNamePopupCommand = new SydabexCommand(async () =>
        {
            await NavigationService.PushPopupAsync<EditMeasurementPointNamePopupViewModel>(
                new EditMeasurementPointNamePopupViewNavigationModel { SpecificationMeasurementPointViewModel = this });
        }));

        public SydabexCommand RemoveMeasurementPointCommand => _removeMeasurementPointCommand ?? (_removeMeasurementPointCommand = new SydabexCommand(() =>
        {
            // The owning set decides how the point is removed.
            MeasurementSet.RemoveMeasurementPoint(this);
        }));

        /// <summary>
        /// Fills the point from the stored point view, with the parameters of its set.
        /// </summary>
        public override Task InitializeAsync(INavigationData navigationData)
        {
            // There is no null check here: the navigation data must carry this model and its
            // point.
            var data = navigationData.GetDataOfType<SpecificationMeasurementPointViewNavigationModel>();
            var view = data.MeasurementPoint;

            // ToList takes a separate list of the parameters rather than holding on to the passed
            // sequence.
            Parameters = data.ParametersModel.ToList();
            ToolTypeId = data.ToolTypeId;

            MeasurementPointId = view.MeasurementPointId;
            LinkedMeasurementPointId = view.LinkedMeasurementPointId;
            PointId = view.PointId;
            StandardId = view.StandardId;
            MeasurementName = view.MeasurementName;
            // Set through the property so that the name notifications are raised.
            SpecificationName = view.SpecificationName;
            SpecificationMode = view.SpecificationMode;
            SpecificationApplied = view.SpecificationApplied;
            HasMeasurement = view.HasMeasurement;
            AssetRangeId = view.AssetRangeId;
            ToolRangeSelected = view.ToolRangeSelected;
            IsToolRangesAvailable = view.IsToolRangesAvailable;
            ToolSecondaryRangeSelected = view.ToolSecondaryRangeSelected;
            IsSecondaryToolRangesAvailable = view.IsSecondaryToolRangesAvailable;
            DisplayOrder = view.DisplayOrder;
            ParameterId = view.ParameterId;
            DisplayFormat = view.DisplayFormat;
            DecimalPlaces = view.DecimalPlaces;
            ConversionMultiplier = view.ConversionMultiplier;
            RangeMin = view.RangeMin;
            RangeMinString = view.RangeMinString;
            RangeMinFormula = view.RangeMinFormula;
            RangeMax = view.RangeMax;
            RangeMaxString = view.RangeMaxString;
            RangeMaxFormula = view.RangeMaxFormula;
            Nominal = view.Nominal;
            // The backing field is written directly so that the setter's parsing and range logic
            // does not run during the load; when no text was stored, the nominal is formatted in
            // the current culture.
            _nominalString = view.NominalString ?? view.Nominal?.ToString(CultureInfo.CurrentCulture);
            ToleranceType = view.ToleranceType;
            ToleranceMode = view.ToleranceMode;
            ToleranceUnit = view.ToleranceUnit;
            ToleranceMinimum = view.ToleranceMinimum;
            ToleranceMinimumRaw = view.GetToleranceMinimumRaw();
            ToleranceMinimumFormula = view.ToleranceMinimumFormula;
            ToleranceMaximum = view.ToleranceMaximum;
            ToleranceMaximumRaw = view.GetToleranceMaximumRaw();
            ToleranceMaximumFormula = view.ToleranceMaximumFormula;
            IsMultiTolerance = view.IsMultiTolerance;
            // A null list of tolerance views becomes an empty list, and each view is copied into a
            // data model.
            MeasurementPointTolerances = (view.MeasurementPointToleranceViews ?? new List<MeasurementPointToleranceView>())
                .Select(item => new MeasurementPointToleranceDataModel
                {
                    MeasurementPointToleranceId = item.MeasurementPointToleranceId,
                    MeasurementPointId = item.MeasurementPointId,
                    AccuracyClass = item.AccuracyClass,
                    EvaluationOrder = item.EvaluationOrder,
                    Minimum = item.ToleranceMinimum,
                    Maximum = item.ToleranceMaximum,
                    MinimumRaw = item.ToleranceMinimumRaw,
                    MaximumRaw = item.ToleranceMaximumRaw,
                    Precision = item.Precision,
                    ResolutionCount = item.ResolutionCount
                })
                .ToList();
            PrecisionType = view.PrecisionType;
            Precision = view.Precision;
            PrecisionFormula = view.PrecisionFormula;
            Resolution = view.Resolution;
            ResolutionCount = view.ResolutionCount;
            Readings = view.Readings;
            ChannelsType = view.ChannelsType;
            ChannelCount = view.ChannelCount;
            // The setter returns early when the unit equals the current one (for example, both
            // null) and rebuilds the text only on a change.
            UnitOfMeasure = view.UnitOfMeasure;

            // Rebuilds the text explicitly, so it is correct even when the unit setter did not run
            // its update.
            UpdateToleranceText();

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// A new point of the set when it has none yet: the default parameter of the tool type (or
        /// its first one), one reading and one channel, no limits.
        /// </summary>
        public static SpecificationMeasurementPointViewModel CreateDefault(SpecificationMeasurementSetViewModel measurementSet, ICollection<ParameterView> availableParameters, int toolTypeId, int? defaultParameterId, string measurementsGroupColor)
        {
            // Prefers the parameter with the default id and otherwise takes the first parameter of
            // the tool type; when neither is found, the point gets ParameterId 0 and a null format
            // and unit.
            var parameter = availableParameters.FirstOrDefault(item => item.ParameterId == defaultParameterId)
                            ?? availableParameters.FirstOrDefault(item => item.ToolTypeId == toolTypeId);

            // The nominal and both range ends stay null, so they count as equal and the first
            // nominal typed also sets both range ends.
            var point = new SpecificationMeasurementPointViewModel
            {
                MeasurementSet = measurementSet,
                Parameters = availableParameters,
                ToolTypeId = toolTypeId,
                MeasurementName = measurementSet.DataModel.MeasurementName,
                ParameterId = parameter?.ParameterId ?? 0,
                DisplayFormat = parameter?.DisplayFormat,
                ToleranceType = ToleranceType.Absolute,
                PrecisionType = PrecisionType.Absolute,
                ResolutionCount = 1,
                Readings = 1,
                ChannelCount = 1,
                UnitOfMeasure = parameter?.UnitOfMeasure
            };

            return point;
        }

        /// <summary>
        /// A new, not yet stored point with this point's settings (parameter, tolerance,
        /// precision, readings and channels) but no nominal or range; the tolerance rows are copied
        /// so that editing one point leaves the other alone.
        /// </summary>
        public SpecificationMeasurementPointViewModel CreateCopy()
        {
            // The copy gets MeasurementPointId 0 and no linked point id, point id, nominal or
            // range, so it is saved as a new point.
            var copy = new SpecificationMeasurementPointViewModel
            {
                MeasurementSet = MeasurementSet,
                Parameters = Parameters,
                ToolTypeId = ToolTypeId,
                StandardId = StandardId,
                MeasurementName = MeasurementName,
                SpecificationMode = SpecificationMode,
                ParameterId = ParameterId,
                DisplayFormat = DisplayFormat,
                DecimalPlaces = DecimalPlaces,
                ConversionMultiplier = ConversionMultiplier,
                ToleranceType = ToleranceType,
                ToleranceMode = ToleranceMode,
                ToleranceUnit = ToleranceUnit,
                ToleranceMinimum = ToleranceMinimum,
                ToleranceMinimumRaw = ToleranceMinimumRaw,
                ToleranceMinimumFormula = ToleranceMinimumFormula,
                ToleranceMaximum = ToleranceMaximum,
                ToleranceMaximumRaw = ToleranceMaximumRaw,
                ToleranceMaximumFormula = ToleranceMaximumFormula,
                IsMultiTolerance = IsMultiTolerance,
                MeasurementPointTolerances = MeasurementPointTolerances
                    .Select(item => new MeasurementPointToleranceDataModel
                    {
                        AccuracyClass = item.AccuracyClass,
                        EvaluationOrder = item.EvaluationOrder,
                        Minimum = item.Minimum,
                        Maximum = item.Maximum,
                        MinimumRaw = item.MinimumRaw,
                        MaximumRaw = item.MaximumRaw,
                        Precision = item.Precision,
                        ResolutionCount = item.ResolutionCount
                    })
                    .ToList(),
                PrecisionType = PrecisionType,
                Precision = Precision,
                PrecisionFormula = PrecisionFormula,
                Resolution = Resolution,
                ResolutionCount = ResolutionCount,
                Readings = Readings,
                ChannelsType = ChannelsType,
                ChannelCount = ChannelCount,
                UnitOfMeasure = UnitOfMeasure
            };

            return copy;
        }

        /// <summary>
        /// The range ends and, for a range tolerance, the tolerance limits must be in order.
        /// </summary>
        public (bool, string) IsValid()
        {
            // A comparison with a null end is false, so a missing end passes; ends 10 and 5 fail.
            if (RangeMin > RangeMax)
            {
                return (false, Resources.Measurement_WrongLimitsMinMax);
            }

            // Only a range tolerance is checked for order; the other tolerance types pass here.
            if (ToleranceType == ToleranceType.Range && ToleranceMinimum > ToleranceMaximum)
            {
                return (false, Resources.Measurement_WrongToleranceMinMax);
            }

            // A null message goes with a valid result.
            return (true, null);
        }

        /// <summary>
        /// The tolerance limits ("max", or "min / max" when they differ) followed by how the
        /// tolerance is expressed; empty without a tolerance.
        /// </summary>
        public void UpdateToleranceText()
        {
            // No text for the None type, or when both limits are null.
            if (ToleranceType == ToleranceType.None || (ToleranceMinimum == null && ToleranceMaximum == null))
            {
                ToleranceText = string.Empty;
                return;
            }

            // For example, a minimum and maximum both of 0.5 give "0.5", a null minimum with a
            // maximum of 2 gives "2", and -1 with 2 gives "-1 / 2".
            var limits = ToleranceMinimum == ToleranceMaximum || ToleranceMinimum == null
                ? ToleranceMaximum?.ToString(CultureInfo.CurrentCulture)
                : $"{ToleranceMinimum?.ToString(CultureInfo.CurrentCulture)} / {ToleranceMaximum?.ToString(CultureInfo.CurrentCulture)}";

            // Trim removes the outer space left when either part is empty.
            ToleranceText = $"{limits} {MeasurementMath.GetToleranceTypeString(ToleranceType, ToleranceMode, ToleranceUnit, UnitOfMeasure)}".Trim();
        }
    }
}
