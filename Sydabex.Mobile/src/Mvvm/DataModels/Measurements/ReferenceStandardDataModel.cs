/*
 * Keeps the state for choosing auxiliary tools in a measurement batch: batch, point and condition
 * ids, a batch type, a tool list and two flags, each raising a change notification only when its
 * value really changes. SetAllReferenceStandardSelectedFlag flips the select-all flag and copies
 * it onto every tool. CalculateAnySelectedFlagEnabled then derives AnySelectedFlagEnabled from the
 * tools, and GetSelectedToolIds reads the selection out as ids. SetBatchType maps a view page onto
 * a batch type. Dispose drops the tool list, so the list-based methods need a new list after it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public class ReferenceStandardDataModel : BaseDataModel
    {
        #region Auxiliary Tools

        private MeasurementBatchType _batchType;
        /// <summary>
        /// Starts as an empty collection, so the tool methods work before any list is assigned;
        /// only Dispose or an explicit null assignment leaves it null.
        /// </summary>
        private ObservableCollection<AuxilityToolDataModel>
            _auxiliaryTools = new ObservableCollection<AuxilityToolDataModel>();

        private bool _anySelectedFlagEnabled;

        private bool _selectAllFlagChecked;

        private int _measurementBatchId;
        private int? _measurementPointId;
        private int _measurementConditionId;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Going through the setter raises a change notification for AuxiliaryTools; after this
            // the foreach and LINQ calls below would fail on the null list.
            AuxiliaryTools = null;
        }

        public int MeasurementBatchId
        {
            get => _measurementBatchId;
            set
            {
                if (value == _measurementBatchId)
                {
                    return;
                }

                _measurementBatchId = value;
                OnPropertyChanged(nameof(MeasurementBatchId));
            }
        }

        public int? MeasurementPointId
        {
            get => _measurementPointId;
            set
            {
                if (value == _measurementPointId)
                {
                    return;
                }

                _measurementPointId = value;
                OnPropertyChanged(nameof(MeasurementPointId));
            }
        }

        public int MeasurementConditionId
        {
            get => _measurementConditionId;
            set
            {
                if (value == _measurementConditionId)
                {
                    return;
                }

                _measurementConditionId = value;
                OnPropertyChanged(nameof(MeasurementConditionId));
            }
        }

        public MeasurementBatchType BatchType
        {
            get => _batchType;
            set
            {
                if (value == _batchType)
                {
                    return;
                }

                _batchType = value;
                OnPropertyChanged(nameof(BatchType));
            }
        }

        public ObservableCollection<AuxilityToolDataModel> AuxiliaryTools
        {
            get => _auxiliaryTools;
            set
            {
                // Compares by reference: assigning the same collection instance is ignored, while
                // a new instance notifies even if it holds equal items.
                if (value == _auxiliaryTools)
                {
                    return;
                }

                _auxiliaryTools = value;
                OnPropertyChanged(nameof(AuxiliaryTools));
            }
        }

        public bool SelectAllFlagChecked
        {
            get => _selectAllFlagChecked;
            set
            {
                if (value == _selectAllFlagChecked)
                {
                    return;
                }

                _selectAllFlagChecked = value;
                OnPropertyChanged(nameof(SelectAllFlagChecked));
            }
        }

        public bool AnySelectedFlagEnabled
        {
            get => _anySelectedFlagEnabled;
            set
            {
                if (value == _anySelectedFlagEnabled)
                {
                    return;
                }

                _anySelectedFlagEnabled = value;
                OnPropertyChanged(nameof(AnySelectedFlagEnabled));
            }
        }

        public void SetAllReferenceStandardSelectedFlag()
        {
            // Toggles rather than reads the current selection: with the flag false and tools in
            // mixed states, one call sets the flag true and selects every tool, and a second call
            // clears them all. AnySelectedFlagEnabled is not touched here, so call
            // CalculateAnySelectedFlagEnabled afterwards to bring it in line.
            SelectAllFlagChecked = !SelectAllFlagChecked;

            foreach (var item in AuxiliaryTools)
            {
                item.IsSelected = SelectAllFlagChecked;
            }
        }

        public void CalculateAnySelectedFlagEnabled()
        {
            // An empty list yields false.
            AnySelectedFlagEnabled = AuxiliaryTools.Any(item => item.IsSelected);
        }

        public int[] GetSelectedToolIds()
        {
            // Keeps only selected tools whose ToolId is set and returns their MeasurementToolId in
            // list order. For example, A (selected, ToolId 5, MeasurementToolId 11), B (selected,
            // ToolId null) and C (not selected) give [11].
            return AuxiliaryTools.Where(item => item.IsSelected).Where(item => item.ToolId != null)
                .Select(item => item.MeasurementToolId)
                .ToArray();
        }

        public void SetBatchType(MeasurementViewPage measurementViewPage)
        {
            switch (measurementViewPage)
            {
                case MeasurementViewPage.AsFound:
                    BatchType = MeasurementBatchType.AsFound;
                    break;
                case MeasurementViewPage.AsLeft:
                    BatchType = MeasurementBatchType.AsLeft;
                    break;
                // Any page other than AsFound or AsLeft resets the batch type to NotSet.
                default:
                    BatchType = MeasurementBatchType.NotSet;
                    break;
            }
        }

        #endregion
    }
}
