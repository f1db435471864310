/*
 * Holds the state behind a filterable, sortable list of specifications for one service order item.
 * LoadSpecificationsListAsync fetches views for the current filter through the supplied model,
 * maps them to SelectSpecificationDataModel, keeps the mapped list as a baseline and publishes a
 * copy as SpecificationList. SearchSpecificationsByName always filters from that baseline rather
 * than from the shown list, then writes the match count into the counter that belongs to the
 * active filter. SortSpecifications reorders only the shown list and remembers the last column, so
 * repeating a column flips the order. The baseline is assigned only by the load, so the load has
 * to run before any search.
 */
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Models.Measurements.Specifications;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// This class represent the DataModel linked to the SpecificationsListViewModel and SpecificationListPage
    /// </summary>
    public class SpecificationsListDataModel : BaseDataModel
    {
        #region Dispose Override
        /// <summary>
        /// Disposes the resources used.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first, then both list references are dropped; after this,
            // a search or sort would meet null lists, so neither should run once the model is
            // disposed.
            base.Dispose(disposing);
            SpecificationList = null;
            _originalSpecificationsList = null;
        }
        #endregion /Dispose Override

        #region CurrentMeasurementStandardFilter Property
        /// <summary>
        /// The filter decides which standards GetStandardsAsync returns and which counter a search
        /// updates; changing it here does not reload anything, so LoadSpecificationsListAsync has
        /// to be called again to see the new filter's data.
        /// </summary>
        private MeasurementStandardFilter _currentMeasurementStandardFilter;
        public MeasurementStandardFilter CurrentMeasurementStandardFilter
        {
            get { return _currentMeasurementStandardFilter; }
            set
            {
                if (value == _currentMeasurementStandardFilter) return;
                _currentMeasurementStandardFilter = value;
                OnPropertyChanged(nameof(CurrentMeasurementStandardFilter));
            }
        }
        #endregion

        #region MeasurementBatchId Property
        private int _measurementBatchId;
        public int MeasurementBatchId
        {
            get { return _measurementBatchId; }
            set
            {
                if (value == _measurementBatchId) return;
                _measurementBatchId = value;
                OnPropertyChanged(nameof(MeasurementBatchId));
            }
        }
        #endregion

        #region ServiceOrderItemId Property
        /// <summary>
        /// Passed with the filter to GetStandardsAsync to choose whose standards are loaded.
        /// </summary>
        private int _serviceOrderItemId;
        public int ServiceOrderItemId
        {
            get { return _serviceOrderItemId; }
            set
            {
                if (value == _serviceOrderItemId) return;
                _serviceOrderItemId = value;
                OnPropertyChanged(nameof(ServiceOrderItemId));
            }
        }
        #endregion

        #region SpecificationListVisible Property

        /// <summary>
        /// Set only by LoadSpecificationsListAsync, to true when at least one specification
        /// survives the group filter; searching that empties the list leaves it unchanged.
        /// </summary>
        private bool _specificationListVisible;
        public bool SpecificationListVisible
        {
            get { return _specificationListVisible; }
            set
            {
                if (value == _specificationListVisible) return;
                _specificationListVisible = value;
                OnPropertyChanged(nameof(SpecificationListVisible));
            }
        }
        #endregion //SpecificationListVisible Property

        #region PreviouslyUsedCount Property

        /// <summary>
        /// Each of these counters is written by SearchSpecificationsByName only while its matching
        /// filter is active, so the counters of other filters keep their last value.
        /// </summary>
        private int _previouslyUsedCount;
        public int PreviouslyUsedCount
        {
            get { return _previouslyUsedCount; }
            set
            {
                if (value == _previouslyUsedCount) return;
                _previouslyUsedCount = value;
                OnPropertyChanged(nameof(PreviouslyUsedCount));
            }
        }
        #endregion //PreviouslyUsedCount Property

        #region AssetSpecificationsCount Property

        private int _assetSpecificationsCount;
        public int AssetSpecificationsCount
        {
            get { return _assetSpecificationsCount; }
            set
            {
                if (value == _assetSpecificationsCount) return;
                _assetSpecificationsCount = value;
                OnPropertyChanged(nameof(AssetSpecificationsCount));
            }
        }
        #endregion //AssetSpecificationsCount Property

        #region ProductSpecificationsCount Property

        private int _productSpecificationsCount;
        public int ProductSpecificationsCount
        {
            get { return _productSpecificationsCount; }
            set
            {
                if (value == _productSpecificationsCount) return;
                _productSpecificationsCount = value;
                OnPropertyChanged(nameof(ProductSpecificationsCount));
            }
        }
        #endregion Product Property

        #region GenericForProductTypeCount Property

        private int _genericForProductTypeCount;
        public int GenericForProductTypeCount
        {
            get { return _genericForProductTypeCount; }
            set
            {
                if (value == _genericForProductTypeCount) return;
                _genericForProductTypeCount = value;
                OnPropertyChanged(nameof(GenericForProductTypeCount));
            }
        }
        #endregion GenericForProductType Property

        #region GenericForCategoryCount Property

        private int _genericForCategoryCount;
        public int GenericForCategoryCount
        {
            get { return _genericForCategoryCount; }
            set
            {
                if (value == _genericForCategoryCount) return;
                _genericForCategoryCount = value;
                OnPropertyChanged(nameof(GenericForCategoryCount));
            }
        }
        #endregion GenericForCategory Property

        #region StandardGroup Property

        /// <summary>
        /// Compared with the localized "Any" text during the load: equal means no group filtering,
        /// any other value keeps only views whose Group equals it exactly, so "Pumps" does not
        /// match "pumps".
        /// </summary>
        private string _standardGroup;
        public string StandardGroup
        {
            get { return _standardGroup; }
            set
            {
                if (value == _standardGroup) return;
                _standardGroup = value;
                OnPropertyChanged(nameof(StandardGroup));
            }
        }
        #endregion

        #region SpecificationList Property
        /// <summary>
        /// It represents the list of SelectSpecificationDataModel that will be displayed on the data list based on the Standard Filter and Standard Group Filter.
        /// </summary>
        /// <seealso cref="SelectSpecificationDataModel"/>
        private ObservableCollection<SelectSpecificationDataModel> _specificationList;
        /// <summary>
        /// Replaced with a new collection on every search, sort and load instead of being edited in
        /// place, so each change raises a single PropertyChanged and the bound list rebinds once.
        /// </summary>
        public ObservableCollection<SelectSpecificationDataModel> SpecificationList
        {
            get { return _specificationList; }
            set
            {
                if (value == _specificationList) return;
                _specificationList = value;
                OnPropertyChanged(nameof(SpecificationList));
            }
        }
        #endregion SpecificationList Property

        #region _originalSpecificationsList

        /// <summary>
        /// Baseline for searches: filled by the load after the group filter, never reordered by
        /// sorting and never narrowed by a search.
        /// </summary>
        private List<SelectSpecificationDataModel> _originalSpecificationsList;

        #endregion _originalSpecificationsList

        #region SearchSpecificationsByName()
        /// <summary>
        /// Search in all Specification Data Models that match with the searchSpecificationName in it's title or subtitle.
        /// </summary>
        /// <param name="searchSpecificationName">Specification name user wants to search in the collection</param>
        public void SearchSpecificationsByName(string searchSpecificationName)
        {
            // When the text passes the check the baseline is filtered; otherwise, for example
            // after the search box is cleared, the whole baseline is shown again.
            if (searchSpecificationName.IsNotNullOrWhiteSpace())
            {
                // Ordinal, case-insensitive substring match on either Title or Subtitle, so "pre"
                // matches a title "Pressure Gauge" or a subtitle "Compressor".
                var newInstanceList = _originalSpecificationsList.Where(item => item.Title.IndexOf(searchSpecificationName, StringComparison.OrdinalIgnoreCase) >= 0
                                                                                || item.Subtitle.IndexOf(searchSpecificationName, StringComparison.OrdinalIgnoreCase) >= 0
                                                                         ).ToObservableCollection();

                SpecificationList = newInstanceList;
            }
            else
            {
                SpecificationList = _originalSpecificationsList.ToObservableCollection();
            }
            // The count is stored in the counter for the active filter, e.g. three matches under
            // ByAsset set AssetSpecificationsCount to 3; ByGenericText writes
            // GenericForProductTypeCount, and any other filter value changes no counter.
            switch (CurrentMeasurementStandardFilter)
            {
                case MeasurementStandardFilter.ByAsset:
                    AssetSpecificationsCount = SpecificationList.Count;
                    break;

                case MeasurementStandardFilter.ByGenericText:
                    GenericForProductTypeCount = SpecificationList.Count;
                    break;

                case MeasurementStandardFilter.ByPreviouslyUsedStandards:
                    PreviouslyUsedCount = SpecificationList.Count;
                    break;

                case MeasurementStandardFilter.ByCategory:
                    GenericForCategoryCount = SpecificationList.Count;
                    break;

                case MeasurementStandardFilter.ByProduct:
                    ProductSpecificationsCount = SpecificationList.Count;
                    break;
                default: break;
            }
        }
        #endregion

        #region isSpecificationsSorted property

        /// <summary>
        /// True when the shown list is in its ascending order for sortedByColumn, so the next call
        /// on that column must reverse it.
        /// </summary>
        private bool isSpecificationsSorted = false;
        #endregion

        #region sortedByColumn property

        /// <summary>
        /// Column used by the last SortSpecifications call; together with the flag above it decides
        /// between ordering and reversing.
        /// </summary>
        private SpecificationColumn sortedByColumn;
        #endregion

        #region SortSpecifications()

        public void SortSpecifications(SpecificationColumn sortingColumn)
        {
            // An unknown column leaves the list unchanged but still sets the sorted flag and
            // records the column.
            switch (sortingColumn) 
            {
                case SpecificationColumn.Title:
                    // On the same column as last time with the flag set the current order is
                    // reversed; otherwise it is ordered ascending. Tracing three Title calls: the
                    // first finds the flag false and orders A to Z, setting the flag true; the
                    // second reverses to Z to A and clears the flag; the third orders A to Z
                    // again.
                    SpecificationList = isSpecificationsSorted && sortedByColumn == sortingColumn ? SpecificationList.Reverse().ToObservableCollection() : SpecificationList.OrderBy(sp => sp.Title).ToObservableCollection();
                    break;
                case SpecificationColumn.Subtitle:
                    // Same toggle as for Title, keyed on Subtitle.
                    SpecificationList = isSpecificationsSorted && sortedByColumn == sortingColumn ? SpecificationList.Reverse().ToObservableCollection() : SpecificationList.OrderBy(sp => sp.Subtitle).ToObservableCollection();
                    break;
                case SpecificationColumn.Specs:
                    // Orders numerically by SpecificationCount, so 2 comes before 10.
                    SpecificationList = isSpecificationsSorted && sortedByColumn == sortingColumn ? SpecificationList.Reverse().ToObservableCollection() : SpecificationList.OrderBy(sp => sp.SpecificationCount).ToObservableCollection();
                    break;
                case SpecificationColumn.Group:
                    // Same toggle, keyed on Group.
                    SpecificationList = isSpecificationsSorted && sortedByColumn == sortingColumn ? SpecificationList.Reverse().ToObservableCollection() : SpecificationList.OrderBy(sp => sp.Group).ToObservableCollection();
                    break;
                case SpecificationColumn.Source:
                    // Same toggle, keyed on Source.
                    SpecificationList = isSpecificationsSorted && sortedByColumn == sortingColumn ? SpecificationList.Reverse().ToObservableCollection() : SpecificationList.OrderBy(sp => sp.Source).ToObservableCollection();
                    break;
            }
            // A new column always starts sorted ascending, so the next call on it reverses it; the
            // same column toggles the flag.
            isSpecificationsSorted = sortedByColumn != sortingColumn || !isSpecificationsSorted;
            sortedByColumn = sortingColumn;
        }

        #endregion

        #region LoadSpecificationsListAsync()

        /// <summary>
        /// Fetches the standards for ServiceOrderItemId under the current filter, applies the group
        /// filter, and rebuilds both the baseline and the shown list; any search text previously
        /// applied is not applied again, and the sort flag and column are left as they were.
        /// </summary>
        public async Task LoadSpecificationsListAsync(SpecificationsListModel model)
        {
            //Get Specification by the current Filter Asyncronously
            List<SelectSpecificationView> measurementStandards = await model.GetStandardsAsync(ServiceOrderItemId, CurrentMeasurementStandardFilter);
            //Apply filter by group property if it's different to "Any"
            if (StandardGroup == Resources.Common_Any)
            {
                // With the group set to "Any", every fetched view is mapped into the baseline.
                _originalSpecificationsList = measurementStandards.Select(item => SydabexMapper.Map<SelectSpecificationView, SelectSpecificationDataModel>(item)).ToList();
            }
            else
            {
                // The group filter runs on the views before mapping, so only matching items are
                // converted.
                _originalSpecificationsList = measurementStandards.Where(item => item.Group == StandardGroup).Select(item => SydabexMapper.Map<SelectSpecificationView, SelectSpecificationDataModel>(item)).ToList();
            }

            //Set our SpecificationList which will be display in the Listview
            SpecificationList = _originalSpecificationsList.ToObservableCollection();

            //Change SpecificationListVisible to show the specifications ListView if it's needed
            SpecificationListVisible = SpecificationList.Any();
        }

        #endregion LoadSpecificationsListAsync()
    }
}
