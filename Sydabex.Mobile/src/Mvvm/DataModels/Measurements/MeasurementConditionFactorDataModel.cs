/*
 * Holds one environmental factor reading for a measurement condition: which factor it is, its
 * value and unit, when it was last modified, and a danger flag. The constructor assigns all five
 * values through the property setters. Each setter skips unchanged values and otherwise raises
 * OnPropertyChanged, so bound views update when an individual reading is edited.
 */
namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    using System;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Mobile.DataModels;

    public class MeasurementConditionFactorDataModel : BaseDataModel
    {
        private bool _dangerClass;
        private string _unitOfMeasurement;
        private decimal? _value;
        private EnvironmentFactors _factorId;
        private DateTime? _lastModifiedOnUtc;

        public EnvironmentFactors FactorId
        {
            get => _factorId;
            set
            {
                if (value == _factorId) { return; }
                _factorId = value;
                OnPropertyChanged();
            }
        }

        public decimal? Value
        {
            get => _value;
            set
            {
                // Decimal equality ignores scale, so replacing 1.0 with 1.00 counts as unchanged
                // and raises no notification. Null and null also compare equal.
                if (value == _value) { return; }
                _value = value;
                OnPropertyChanged();
            }
        }




        public string UnitOfMeasurement
        {
            get => _unitOfMeasurement;
            set
            {
                if (value == _unitOfMeasurement) { return; }
                _unitOfMeasurement = value;
                OnPropertyChanged();
            }
        }

        public DateTime? LastModifiedOnUtc
        {
            get => _lastModifiedOnUtc;
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so the same instant
                // stamped as Local or Unspecified is treated as unchanged.
                if (value == _lastModifiedOnUtc) { return; }
                _lastModifiedOnUtc = value;
                OnPropertyChanged();
            }
        }


        public bool DangerClass
        {
            get => _dangerClass;
            set
            {
                if (value == _dangerClass) { return; }
                _dangerClass = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Parameters are applied in order through the setters. Values equal to the field defaults
        /// (null, false, or the enum's zero value) hit the early return and raise no notification.
        /// </summary>
        public MeasurementConditionFactorDataModel(
            EnvironmentFactors factorId,
            decimal? value,
            string unitOfMeasurement,
            DateTime? lastModifiedOnUtc,
            bool dangerClass)
        {
            FactorId = factorId;
            Value = value;
            UnitOfMeasurement = unitOfMeasurement;
            LastModifiedOnUtc = lastModifiedOnUtc;
            DangerClass = dangerClass;
        }
    }
}
