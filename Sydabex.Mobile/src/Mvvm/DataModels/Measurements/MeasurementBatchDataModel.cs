/*
 * Holds the bindable state of one measurement batch: the batch's standard, who commenced it,
 * overlay flags, result, its measurement sets and overlays, and its sandbox condition. Every
 * property setter returns early when the new value equals the stored one and otherwise stores it
 * and raises OnPropertyChanged, so bound views are notified only of real changes.
 * UpdateMeasurementBatchResultAsync reads result views for the current Id from the repository and
 * folds them into BatchResult. Init derives StandardSelected from the standard fields, so it has
 * to run after those fields are filled. Dispose releases the collections and the condition through
 * their setters.
 */
namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.Models.Measurements;
    using Sydabex.Mobile.DataModels;
    using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
    using Sydabex.Core.DependencyInjection;
    using Sydabex.Core.Lib;
    using Sydabex.Core.Lib.Utils;

    public class MeasurementBatchDataModel : BaseDataModel
    {
        private int _id;
        private int _serviceOrderItemId;
        private int? _standardId;
        private string _standardTitle;
        private string _standardSubtitle;
        private string _standardGroup;
        private int? _commencedById;
        private bool _isOverlayAsFoundData;
        private bool _isOverlayLastServiceData;
        private MeasurementBatchType _batchType;
        private MeasurementBatchResult _batchResult;
        private List<MeasurementSetModel> _measurementSets;
        private List<MeasurementSetOverlayModel> _measurementSetOverlayViews;
        private MeasurementConditionModel _sandboxCondition;
        private bool _isCommenced;
        private bool? _sandboxConditionsExpired;
        private int[] _auxiliaryMeasurementToolTypeIds;
        private string _commencedByEmployee;
        private int _mSetIterator;
        private bool _standardSelected;
        private int _assetId;
        private bool _isOverlayVisible;
        private bool _isDataOnlyForm;
        private bool _isSelected;

        /// <summary>
        /// Clears through the properties rather than the fields, so each reference that is not
        /// already null raises a change notification as it is released; already-null ones hit the
        /// early return and stay silent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            MeasurementSets = null;
            MeasurementSetOverlayViews = null;
            SandboxCondition = null;
        }

        #region public properties

        public bool IsOverlayVisible
        {
            get => _isOverlayVisible;
            set
            {
                // The same guard appears in every setter: an unchanged value causes no
                // notification. For value types such as bool and int the comparison is by value.
                if (value == _isOverlayVisible) { return; }
                _isOverlayVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The batch key that UpdateMeasurementBatchResultAsync sends to the repository, so it must
        /// be set before that call.
        /// </summary>
        public int Id
        {
            get => _id;
            set
            {
                if (value == _id) { return; }
                _id = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Id of the batch as listed in the navigation panel.
        /// </summary>
        public int MeasurementBatchId { get; set; }

        /// <summary>
        /// Whether the batch is the one shown, for the navigation panel.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected) { return; }
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public bool IsDataOnlyForm
        {
            get => _isDataOnlyForm;
            set
            {
                if (value == _isDataOnlyForm) { return; }
                _isDataOnlyForm = value;
                OnPropertyChanged();
            }
        }

        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                if (value == _serviceOrderItemId) { return; }
                _serviceOrderItemId = value;
                OnPropertyChanged();
            }
        }

        public bool IsOverlayAsFoundData
        {
            get => _isOverlayAsFoundData;
            set
            {
                if (value == _isOverlayAsFoundData) { return; }
                _isOverlayAsFoundData = value;
                OnPropertyChanged();
            }
        }


        public bool IsOverlayLastServiceData
        {
            get => _isOverlayLastServiceData;
            set
            {
                if (value == _isOverlayLastServiceData) { return; }
                _isOverlayLastServiceData = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// For int? the guard treats null and null as equal, so clearing an already empty id is
        /// silent, but null and 0 count as different and do notify.
        /// </summary>
        public int? StandardId
        {
            get => _standardId;
            set
            {
                if (value == _standardId) { return; }
                _standardId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// String == compares text, not references, so assigning an equal string held in another
        /// instance raises no notification.
        /// </summary>
        public string StandardTitle
        {
            get => _standardTitle;
            set
            {
                if (value == _standardTitle) { return; }
                _standardTitle = value;
                OnPropertyChanged();
            }
        }

        public string StandardSubtitle
        {
            get => _standardSubtitle;
            set
            {
                if (value == _standardSubtitle) { return; }
                _standardSubtitle = value;
                OnPropertyChanged();
            }
        }

        public string StandardGroup
        {
            get => _standardGroup;
            set
            {
                if (value == _standardGroup) { return; }
                _standardGroup = value;
                OnPropertyChanged();
            }
        }

        public int? CommencedById
        {
            get => _commencedById;
            set
            {
                if (value == _commencedById) { return; }
                _commencedById = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Exposed as SetIterator but stored in _mSetIterator. It only stores the number and
        /// notifies; nothing in this class reads it.
        /// </summary>
        public int SetIterator
        {
            get => _mSetIterator;
            set
            {
                if (value == _mSetIterator) { return; }
                _mSetIterator = value;
                OnPropertyChanged();
            }
        }

        public MeasurementBatchType BatchType
        {
            get => _batchType;
            set
            {
                if (value == _batchType) { return; }
                _batchType = value;
                OnPropertyChanged();
            }
        }

        public MeasurementBatchResult BatchResult
        {
            get => _batchResult;
            set
            {
                if (value == _batchResult) { return; }
                _batchResult = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The guard compares list references, so adding or removing items in the current list
        /// raises no notification here. Bound views see a change only when a different list
        /// instance is assigned.
        /// </summary>
        public List<MeasurementSetModel> MeasurementSets
        {
            get => _measurementSets;
            set
            {
                if (value == _measurementSets) { return; }
                _measurementSets = value;
                OnPropertyChanged();
            }
        }
        public List<MeasurementSetOverlayModel> MeasurementSetOverlayViews
        {
            get => _measurementSetOverlayViews;
            set
            {
                if (value == _measurementSetOverlayViews) { return; }
                _measurementSetOverlayViews = value;
                OnPropertyChanged();
            }
        }
        public MeasurementConditionModel SandboxCondition
        {
            get => _sandboxCondition;
            set
            {
                if (value == _sandboxCondition) { return; }
                _sandboxCondition = value;
                OnPropertyChanged();
            }
        }
        public bool IsCommenced
        {
            get => _isCommenced;
            set
            {
                if (value == _isCommenced) { return; }
                _isCommenced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable, so it has three states: true, false, and null when no value has been set.
        /// </summary>
        public bool? SandboxConditionsExpired
        {
            get => _sandboxConditionsExpired;
            set
            {
                if (value == _sandboxConditionsExpired) { return; }
                _sandboxConditionsExpired = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like the lists, the array is compared by reference, so changing elements in place does
        /// not notify. Only assigning a new array does.
        /// </summary>
        public int[] AuxiliaryMeasurementToolTypeIds
        {
            get => _auxiliaryMeasurementToolTypeIds;
            set
            {
                if (value == _auxiliaryMeasurementToolTypeIds) { return; }
                _auxiliaryMeasurementToolTypeIds = value;
                OnPropertyChanged();
            }
        }

        public bool StandardSelected
        {
            get => _standardSelected;
            set
            {
                if (value == _standardSelected) { return; }
                _standardSelected = value;
                OnPropertyChanged();
            }
        }

        public string CommencedByEmployee
        {
            get => _commencedByEmployee;
            set
            {
                if (value == _commencedByEmployee) { return; }
                _commencedByEmployee = value;
                OnPropertyChanged();
            }
        }

        public int AssetId
        {
            get => _assetId;
            set
            {
                if (value == _assetId) { return; }
                _assetId = value;
                OnPropertyChanged();
            }
        }

        #endregion 

        #region public methods

        public async Task UpdateMeasurementBatchResultAsync()
        {
            // The repository is resolved from the container on every call and not cached on the
            // model.
            var measurementBatchRepository = DependencyResolver.Resolve<IMeasurementBatchRepository>();
            // Passes a one-element array holding this batch's Id, so only this batch's result
            // views come back.
            var results = await measurementBatchRepository.GetAllMeasurementBatchResultViewsAsync(new[] { Id });
            // The total is assigned through the property, so listeners are notified only if it
            // differs from the previous BatchResult.
            BatchResult = MeasurementUtil.GetTotalMeasurementResult(results);
        }

        #endregion


        internal void Init()
        {
            // For example, StandardId 5 with title "  " and subtitle "B2" gives true. A null
            // StandardId becomes 0 through GetValueOrDefault and gives false, and so does
            // StandardId 3 with both texts blank. The result is not recomputed when those
            // properties change later, so Init must be called again.
            StandardSelected = StandardId.GetValueOrDefault() > 0 && (!String.IsNullOrWhiteSpace(StandardTitle) || !String.IsNullOrWhiteSpace(StandardSubtitle));
        }
    }
}
