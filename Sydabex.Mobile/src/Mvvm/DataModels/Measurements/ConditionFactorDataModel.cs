using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.Validation.Base;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// One environmental condition factor as edited on the conditions screen. The factor is also
    /// the range rule of its own value, so a changed unit's range applies on the next Validate.
    /// </summary>
    public class ConditionFactorDataModel : BaseDataModel, IValidationRule<decimal?>
    {
        private string _factorUom;
        private decimal? _validRangeMin;
        private decimal? _validRangeMax;
        private DateTime? _lastModifiedOnUtc;
        private bool _overriden;

        public EnvironmentFactors FactorId { get; }

        public string FactorName { get; }

        public bool IsCalculated { get; }

        public ValidatableObject<decimal?> FactorValue { get; }

        public List<string> ValidUoms { get; }

        public bool SwitchUomAvailable => ValidUoms.Count > 1;

        public bool OverrideAvailable { get; }

        public string ValidationMessage { get; set; }

        public string FactorUom
        {
            get => _factorUom;
            set
            {
                if (value == _factorUom) return;
                _factorUom = value;
                OnPropertyChanged(nameof(FactorUom));
            }
        }

        public decimal? ValidRangeMin
        {
            get => _validRangeMin;
            set
            {
                if (value == _validRangeMin) return;
                _validRangeMin = value;
                OnPropertyChanged(nameof(ValidRangeMin));
            }
        }

        public decimal? ValidRangeMax
        {
            get => _validRangeMax;
            set
            {
                if (value == _validRangeMax) return;
                _validRangeMax = value;
                OnPropertyChanged(nameof(ValidRangeMax));
            }
        }

        public DateTime? LastModifiedOnUtc
        {
            get => _lastModifiedOnUtc;
            set
            {
                if (value == _lastModifiedOnUtc) return;
                _lastModifiedOnUtc = value;
                OnPropertyChanged(nameof(LastModifiedOnUtc));
            }
        }

        public bool Overriden
        {
            get => _overriden;
            set
            {
                if (value == _overriden) return;
                _overriden = value;
                OnPropertyChanged(nameof(Overriden));
            }
        }

        /// <summary>
        /// ValidUom holds the units separated by '|'; the factor's own unit is used when none are
        /// given.
        /// </summary>
        public ConditionFactorDataModel(ConditionFactorView view, bool overrideAvailable)
        {
            FactorId = view.FactorId;
            FactorName = view.FactorName;
            IsCalculated = view.IsCalculated;
            FactorUom = view.FactorUom;
            ValidRangeMin = view.ValidRangeMin;
            ValidRangeMax = view.ValidRangeMax;
            LastModifiedOnUtc = view.LastModifiedOnUtc;
            OverrideAvailable = overrideAvailable;
            ValidUoms = string.IsNullOrWhiteSpace(view.ValidUom)
                ? new List<string> { view.FactorUom }
                : view.ValidUom.Split('|').ToList();

            FactorValue = new ValidatableObject<decimal?> { Value = view.FactorValue };
            FactorValue.AddValidationRule(this);
        }

        /// <summary>
        /// A calculated factor is always valid; an entered one needs a value inside the valid
        /// range.
        /// </summary>
        public bool ValidateFactorValue()
        {
            return FactorValue.Validate() && (IsCalculated || FactorValue.Value.HasValue);
        }

        public void UpdateLastModifiedOnUtc()
        {
            LastModifiedOnUtc = DateTime.UtcNow;
        }

        /// <summary>
        /// An empty value passes here; a missing bound leaves that side open.
        /// </summary>
        public bool Check(decimal? value)
        {
            ValidationMessage = string.Format(Resources.Common_ValueOutsideRange_ShouldBeBetween, ValidRangeMin, ValidRangeMax);

            return IsCalculated || !value.HasValue
                   || (!ValidRangeMin.HasValue || value >= ValidRangeMin) && (!ValidRangeMax.HasValue || value <= ValidRangeMax);
        }
    }
}
