/*
 * Holds one tolerance entry of a measurement point for binding: its ids, accuracy class,
 * evaluation order, precision, resolution count, and lower and upper bounds in two forms, plain
 * and Raw. Each setter compares the incoming value with its backing field and returns early when
 * they are equal, so BaseDataModel's OnPropertyChanged fires only on a real change. No property
 * reads or updates another, and none of the values is validated or clamped here.
 */
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels
{
    public sealed class MeasurementPointToleranceDataModel : BaseDataModel
    {
        private int _measurementPointId;

        public int MeasurementPointId
        {
            get => _measurementPointId;
            set
            {
                // Returning before the assignment means a bound view that writes back the value it
                // just read raises no event, which avoids needless refresh loops.
                if (value == _measurementPointId)
                    return;

                _measurementPointId = value;
                OnPropertyChanged(nameof(MeasurementPointId));
            }
        }

        private int _measurementPointToleranceId;

        public int MeasurementPointToleranceId
        {
            get => _measurementPointToleranceId;
            set
            {
                if (value == _measurementPointToleranceId)
                    return;

                _measurementPointToleranceId = value;
                OnPropertyChanged(nameof(MeasurementPointToleranceId));
            }
        }

        private string _accuracyClass;

        public string AccuracyClass
        {
            get => _accuracyClass;
            set
            {
                // String == compares contents, so an equal string from a different instance is
                // ignored, and null over null is ignored too.
                if (value == _accuracyClass)
                    return;

                _accuracyClass = value;
                OnPropertyChanged(nameof(AccuracyClass));
            }
        }

        private int _evaluationOrder;

        public int EvaluationOrder
        {
            get => _evaluationOrder;
            set
            {
                if (value == _evaluationOrder)
                    return;

                _evaluationOrder = value;
                OnPropertyChanged(nameof(EvaluationOrder));
            }
        }

        /// <summary>
        /// Lifted == on decimal? is true when both sides are null and false when only one is, so
        /// clearing an already-null value notifies nothing, while going from 0 to null does notify.
        /// </summary>
        private decimal? _precision;

        public decimal? Precision
        {
            get => _precision;
            set
            {
                if (value == _precision)
                    return;

                _precision = value;
                OnPropertyChanged(nameof(Precision));
            }
        }

        private decimal _resolutionCount;

        public decimal ResolutionCount
        {
            get => _resolutionCount;
            set
            {
                // Decimal equality is numeric, so assigning 1.00 over a stored 1.0 counts as
                // unchanged: no event is raised and the field keeps the scale of 1.0.
                if (value == _resolutionCount)
                    return;

                _resolutionCount = value;
                OnPropertyChanged(nameof(ResolutionCount));
            }
        }

        private decimal? _maximum;

        public decimal? Maximum
        {
            get => _maximum;
            set
            {
                if (value == _maximum)
                    return;

                _maximum = value;
                OnPropertyChanged(nameof(Maximum));
            }
        }

        private decimal? _minimum;

        public decimal? Minimum
        {
            get => _minimum;
            set
            {
                if (value == _minimum)
                    return;

                _minimum = value;
                OnPropertyChanged(nameof(Minimum));
            }
        }

        /// <summary>
        /// The Raw bounds are stored and notified apart from Minimum and Maximum; nothing in this
        /// class keeps any relation between the two pairs or between a minimum and its maximum.
        /// </summary>
        private decimal? _maximumRaw;
        public decimal? MaximumRaw
        {
            get => _maximumRaw;
            set
            {
                if (value == _maximumRaw)
                    return;

                _maximumRaw = value;
                OnPropertyChanged(nameof(MaximumRaw));
            }
        }

        private decimal? _minimumRaw;
        public decimal? MinimumRaw
        {
            get => _minimumRaw;
            set
            {
                if (value == _minimumRaw)
                    return;

                _minimumRaw = value;
                OnPropertyChanged(nameof(MinimumRaw));
            }
        }
    }
}
