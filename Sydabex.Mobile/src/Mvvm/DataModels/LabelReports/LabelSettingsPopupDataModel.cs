/*
 * Holds the starting cell chosen in a label sheet popup. StartRow and StartColumn both default to
 * 1 and are checked against the row and column counts given to the constructor. The report
 * definition value and the order-level flag are passed through unchanged and cannot be altered
 * afterwards.
 */
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.Validation.Base;
using Sydabex.Mobile.Mvvm.Validation.Rules;
using Sydabex.Localization.Properties;

namespace Sydabex.Mobile.Mvvm.DataModels.LabelReports
{
    public sealed class LabelSettingsPopupDataModel : BaseDataModel
    {
        private ValidatableObject<int?> _startRow;
        private ValidatableObject<int?> _startColumn;
        private int _availableRowCount;
        private int _availableColumnCount;
        
        public int ReportDefinition { get; }

        public bool OrderLevelReport { get; }

        /// <summary>
        /// No equality guard, so every assignment raises PropertyChanged, even with the same count.
        /// The validation bounds built in the constructor are not recomputed.
        /// </summary>
        public int AvailableRowCount
        {
            get => _availableRowCount;
            set
            {
                _availableRowCount = value;
                OnPropertyChanged(nameof(AvailableRowCount));
            }
        }
        
        public int AvailableColumnCount
        {
            get => _availableColumnCount;
            set
            {
                _availableColumnCount = value;
                OnPropertyChanged(nameof(AvailableColumnCount));
            }
        }

        /// <summary>
        /// Replacing the wrapper discards the rules added in the constructor, because they are
        /// attached to the old instance.
        /// </summary>
        public ValidatableObject<int?> StartRow
        {
            get => _startRow;
            set
            {
                _startRow = value;
                OnPropertyChanged(nameof(StartRow));
            }
        }

        public ValidatableObject<int?> StartColumn
        {
            get => _startColumn;
            set
            {
                _startColumn = value;
                OnPropertyChanged(nameof(StartColumn));
            }
        }

        public LabelSettingsPopupDataModel(int availableRowCount, int availableColumnCount, int reportDefinition, bool orderLevelReport)
        {
            AvailableRowCount = availableRowCount;
            AvailableColumnCount = availableColumnCount;
            // Both start at 1, the first cell, which meets the lower bound of the range rules
            // added below.
            StartRow = new ValidatableObject<int?>{ Value = 1};
            StartColumn = new ValidatableObject<int?>{ Value = 1};

            ReportDefinition = reportDefinition;
            OrderLevelReport = orderLevelReport;

            // The range includes 1 and the maximum. For a sheet with 5 rows, any value from 1 to 5
            // passes. The bound is read once here, so a later change to AvailableRowCount leaves
            // it stale.
            StartRow.AddValidationRule(new IntegerValueRangeValidationRule
            {
                Min = 1,
                Max = AvailableRowCount,
                IncludeBorderEquality = true,
                ValidationMessage = string.Format(Resources.Common_ValueOutsideRange_ShouldBeBetween, 1, AvailableRowCount)
            });

            // Adds a separate rule that rejects a null StartRow. Its message is formatted with the
            // same 1 and row-count arguments as the range message.
            StartRow.AddValidationRule(new NotNullValidationRule<int?>
            {
                ValidationMessage = string.Format(Resources.Common_ValueShouldNotBeEmpty, 1, AvailableRowCount)
            });

            // Same as the row rule: 1 through AvailableColumnCount inclusive, fixed when the
            // object is built.
            StartColumn.AddValidationRule(new IntegerValueRangeValidationRule
            {
                Min = 1,
                Max = AvailableColumnCount,
                IncludeBorderEquality = true,
                ValidationMessage = string.Format(Resources.Common_ValueOutsideRange_ShouldBeBetween, 1, AvailableColumnCount)
            });

            // The column counterpart of the null check on StartRow, formatted with 1 and the
            // column count.
            StartColumn.AddValidationRule(new NotNullValidationRule<int?>
            {
                ValidationMessage = string.Format(Resources.Common_ValueShouldNotBeEmpty, 1, AvailableColumnCount)
            });
        }
    }
}
