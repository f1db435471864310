/*
 * Holds the state behind choosing a service group, a service level and service options for one
 * order item, and exposes each value as a property that raises change notifications for binding.
 * Initialize runs first: it builds the group list and stores the preselected level id and option
 * ids. UpdateServiceLevelsCollection and UpdateServiceOptionsCollection then load the level and
 * option lists, which the stored values are matched against. The chosen level travels from the
 * SelectedServiceLevelIndex setter through UpdateServiceLevelId into ServiceLevelId, so an index
 * only means something against the sorted list loaded last. The selector, option and
 * apply-to-unassigned visibility flags follow whether each loaded list has entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Utils;
using Sydabex.Data.Views.ServiceGroups;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Services.Views;
using Sydabex.Localization.Properties;

namespace Sydabex.Mobile.Mvvm.DataModels.OrderItems
{
    public class ChangeServiceLevelDataModel : BaseDataModel
    {
        /// <summary>
        /// Collections start empty rather than null, so bindings and the ServiceOptions.IsAny()
        /// check in Initialize have a list to read before any data is loaded.
        /// </summary>
        public ChangeServiceLevelDataModel()
        {
            ServiceGroups = new ObservableCollection<SelectListItem<string, int>>();
            ServiceLevels = new ObservableCollection<ServiceLevelPriceDataModel>();
            ServiceOptions = new ObservableCollection<ServiceLevelOptionDataModel>();
        }

        /// <summary>
        /// After disposal the three list properties are null, so the update methods and the
        /// SelectedServiceLevelIndex setter must not run on a disposed instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.ServiceGroups = null;
            this.ServiceLevels = null;
            this.ServiceOptions = null;
        }

        #region Private fields

        private int _categoryId;
        private int _clientCompanyId;
        private int _currencyId;
        private int _serviceOrderItemId;
        private int? _asFoundStandardGroupId;
        private int? _asLeftStandardGroupId;
        private int? _servicePricingId;
        private int? _serviceLevelId;
        /// <summary>
        /// Preselected or chosen level id that loaded levels are matched against; ServiceLevelId is
        /// derived separately from the index.
        /// </summary>
        private int? _selectedServiceLevelId;
        private int? _serviceGroupId;
        private ObservableCollection<SelectListItem<string, int>> _serviceGroups;
        private SelectListItem<string, int> _selectedServiceGroup;
        private ObservableCollection<ServiceLevelPriceDataModel> _serviceLevels;
        private ObservableCollection<ServiceLevelOptionDataModel> _serviceOptions;
        /// <summary>
        /// Option ids to pre-check. Only Initialize sets this, and UpdateServiceOptionsCollection
        /// reads it, so Initialize must come first.
        /// </summary>
        private int[] _serviceOptionIds;
        private bool _serviceLevelSelectorVisible;
        private bool _serviceOptionsVisible;
        private bool _applyAllToUnassignedButtonVisibility;
        private bool _applyToAllUnassigned;
        /// <summary>
        /// A value of -1 means no level is selected.
        /// </summary>
        private int _selectedServiceLevelIndex;
        private bool _isServiceLevelNotAvailable;
        /// <summary>
        /// Stays true until the first level list has been processed.
        /// </summary>
        private bool _isInitial = true;

        #endregion

        #region Public properties

        public int CategoryId
        {
            get => _categoryId;
            set
            {
                if (value == _categoryId) return;
                _categoryId = value;
                OnPropertyChanged(nameof(CategoryId));
            }
        }

        public int ClientCompanyId
        {
            get => _clientCompanyId;
            set
            {
                if (value == _clientCompanyId) return;
                _clientCompanyId = value;
                OnPropertyChanged(nameof(ClientCompanyId));
            }
        }

        public int CurrencyId
        {
            get => _currencyId;
            set
            {
                if (value == _currencyId) return;
                _currencyId = value;
                OnPropertyChanged(nameof(CurrencyId));
            }
        }

        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                if (value == _serviceOrderItemId) return;
                _serviceOrderItemId = value;
                OnPropertyChanged(nameof(ServiceOrderItemId));
            }
        }

        public int? AsFoundStandardGroupId
        {
            get => _asFoundStandardGroupId;
            set
            {
                if (value == _asFoundStandardGroupId) return;
                _asFoundStandardGroupId = value;
                OnPropertyChanged(nameof(AsFoundStandardGroupId));
            }
        }

        public int? AsLeftStandardGroupId
        {
            get => _asLeftStandardGroupId;
            set
            {
                if (value == _asLeftStandardGroupId) return;
                _asLeftStandardGroupId = value;
                OnPropertyChanged(nameof(AsLeftStandardGroupId));
            }
        }

        public int? ServicePricingId
        {
            get => _servicePricingId;
            set
            {
                if (value == _servicePricingId) return;
                _servicePricingId = value;
                OnPropertyChanged(nameof(ServicePricingId));
            }
        }

        public bool ApplyToAllUnassigned
        {
            get => _applyToAllUnassigned;
            set
            {
                if (value == _applyToAllUnassigned) return;
                _applyToAllUnassigned = value;
                OnPropertyChanged(nameof(ApplyToAllUnassigned));
            }
        }

        public bool ApplyAllToUnassignedButtonVisibility
        {
            get => _applyAllToUnassignedButtonVisibility;
            set
            {
                if (value == _applyAllToUnassignedButtonVisibility) return;
                _applyAllToUnassignedButtonVisibility = value;
                OnPropertyChanged(nameof(ApplyAllToUnassignedButtonVisibility));
            }
        }

        /// <summary>
        /// Unlike most setters here this raises a notification even when the value is unchanged;
        /// ServiceGroupId and SelectedServiceGroup do the same.
        /// </summary>
        public int? SelectedServiceLevelId
        {
            get => _selectedServiceLevelId;
            set
            {
                _selectedServiceLevelId = value;
                OnPropertyChanged(nameof(SelectedServiceLevelId));
            }
        }

        public int? ServiceGroupId
        {
            get => _serviceGroupId;
            set
            {
                _serviceGroupId = value;
                OnPropertyChanged(nameof(ServiceGroupId));
            }
        }

        public ObservableCollection<SelectListItem<string, int>> ServiceGroups
        {
            get => _serviceGroups;
            set
            {
                if (value == _serviceGroups) return;
                _serviceGroups = value;
                OnPropertyChanged(nameof(ServiceGroups));
            }
        }

        public SelectListItem<string, int> SelectedServiceGroup
        {
            get => _selectedServiceGroup;
            set
            {
                _selectedServiceGroup = value;
                OnPropertyChanged(nameof(SelectedServiceGroup));
            }
        }

        public ObservableCollection<ServiceLevelPriceDataModel> ServiceLevels
        {
            get => _serviceLevels;
            set
            {
                if (value == _serviceLevels) return;
                _serviceLevels = value;
                OnPropertyChanged(nameof(ServiceLevels));
            }
        }

        /// <summary>
        /// Every set, including a repeat of the same index, recomputes ServiceLevelId from the
        /// current ServiceLevels, so a picker change keeps the id in step; -1 yields a null id.
        /// </summary>
        public int SelectedServiceLevelIndex
        {
            get => _selectedServiceLevelIndex;
            set
            {
                _selectedServiceLevelIndex = value;
                OnPropertyChanged(nameof(SelectedServiceLevelIndex));
                UpdateServiceLevelId();
            }
        }

        public ObservableCollection<ServiceLevelOptionDataModel> ServiceOptions
        {
            get => _serviceOptions;
            set
            {
                if (value == _serviceOptions) return;
                _serviceOptions = value;
                OnPropertyChanged(nameof(ServiceOptions));
            }
        }

        public bool ServiceLevelSelectorVisible
        {
            get => _serviceLevelSelectorVisible;
            set
            {
                if (value == _serviceLevelSelectorVisible) return;
                _serviceLevelSelectorVisible = value;
                OnPropertyChanged(nameof(ServiceLevelSelectorVisible));
            }
        }

        public bool ServiceOptionsVisible
        {
            get => _serviceOptionsVisible;
            set
            {
                if (value == _serviceOptionsVisible) return;
                _serviceOptionsVisible = value;
                OnPropertyChanged(nameof(ServiceOptionsVisible));
            }
        }

        public bool IsServiceLevelNotAvailable
        {
            get => _isServiceLevelNotAvailable;
            set
            {
                if (value == _isServiceLevelNotAvailable) return;
                _isServiceLevelNotAvailable = value;
                OnPropertyChanged(nameof(IsServiceLevelNotAvailable));
            }
        }

        public void Initialize(int? serviceLevelId, int? serviceGroupId, int categoryId, int currentCompanyId, int clientCompanyId, int vendorCompanyId,
            int currencyId, int serviceOrderItemId, int? asFoundStandardGroupId, int? asLeftStandardGroupId, int[] serviceOptionIds, int? servicePricingId,
            List<ServiceGroupView> serviceGroups)
        {
            // Here "internal" means the client and vendor companies are the same, unlike the check
            // against the current company in UpdateServiceLevelsCollection.
            bool isInternal = clientCompanyId == vendorCompanyId;

            // The company name is prefixed only when the work is not internal and the current
            // company is the client. For example, with client 5, vendor 9 and current company 5
            // the label is "CompanyName - GroupName"; with client and vendor both 5 it is just the
            // group name.
            ServiceGroups = serviceGroups
                .Select(item => new SelectListItem<string, int>()
                {
                    Value = item.ServiceGroupId,
                    Text = !isInternal && clientCompanyId == currentCompanyId 
                                ? item.CompanyName + " - " + item.ServiceGroupName 
                                : item.ServiceGroupName
                })
                .ToObservableCollection();

            SelectedServiceLevelId = serviceLevelId;
            CategoryId = categoryId;
            // With no group passed in, the first group in the list is used; an empty list leaves
            // the id null.
            ServiceGroupId = serviceGroupId ?? serviceGroups.FirstOrDefault()?.ServiceGroupId;
            ClientCompanyId = clientCompanyId;
            CurrencyId = currencyId;
            // Stored without a notification and only read when options are loaded.
            _serviceOptionIds = serviceOptionIds;
            ServiceOrderItemId = serviceOrderItemId;
            AsLeftStandardGroupId = asLeftStandardGroupId;
            AsFoundStandardGroupId = asFoundStandardGroupId;
            // This reflects options that were already loaded, which is an empty list if Initialize
            // runs before UpdateServiceOptionsCollection.
            ServiceOptionsVisible = ServiceOptions.IsAny();
            ServicePricingId = servicePricingId;
        }

        /// <summary>
        /// Derived from SelectedServiceLevelIndex by UpdateServiceLevelId, and notifies only when
        /// the id actually changes.
        /// </summary>
        public int? ServiceLevelId
        {
            get => _serviceLevelId;
            set
            {
                if (value == _serviceLevelId) return;
                _serviceLevelId = value;
                OnPropertyChanged(nameof(ServiceLevelId));
            }
        }

        #endregion

        #region Methods

        private void UpdateServiceLevelId()
        {
            // An index outside the list gives null. For example, index 2 with two levels, or index
            // -1, both clear the id.
            ServiceLevelId = SelectedServiceLevelIndex >= 0 && SelectedServiceLevelIndex < ServiceLevels.Count 
                ? ServiceLevels[SelectedServiceLevelIndex].ServiceLevelId 
                : (int?)null;
        }

        /// <summary>
        /// Replaces the levels with labels made of the name plus a localized price, with a per-hour
        /// suffix for hourly prices. The price is left out when absent or when the client is the
        /// current company; a null name without a price becomes empty. The list is sorted by label,
        /// so indexes refer to the sorted order. An empty list clears the selection; otherwise the
        /// preselected level or the first one is chosen, except that the first list after
        /// Initialize flags a preselected level it lacks and clears the selection.
        /// </summary>
        public void UpdateServiceLevelsCollection(List<ServiceTaskPriceInfo> serviceLevels)
        {
            bool isInternal = ClientCompanyId == App.CurrentCompanyId;
            ServiceLevels = serviceLevels
                .Select(item => new ServiceLevelPriceDataModel
                {
                    ServiceLevelId = item.ServiceLevelId,
                    ServiceLevelName = item.Price != null && !isInternal
                        ? item.ServiceLevelName + " - " + CurrencyUtil.CurrencyLocalize(item.Price, CurrencyId) + (item.IsHourly ? Resources.Common_SlashHour : "")
                        : item.ServiceLevelName ?? ""
                }).OrderBy(item => item.ServiceLevelName)
                .ToObservableCollection();

            bool anyServiceLevel = ServiceLevels.Any();

            // An empty list resets the index to -1, and through the index setter ServiceLevelId
            // becomes null.
            if(!anyServiceLevel)
            {
                ResetLevelSelection();
            }
            else
            {
                SelectPredefinedOrFirstLevel();
            }

            // Only the first list after Initialize can flag the preselected level as missing.
            _isInitial = false;

            // Both flags follow the same check, so the apply-to-unassigned button hides whenever
            // the level selector does.
            ServiceLevelSelectorVisible = anyServiceLevel;
            ApplyAllToUnassignedButtonVisibility = anyServiceLevel;
        }

        /// <summary>
        /// Each option is built with the current CurrencyId, so Initialize should have set it
        /// before options are loaded.
        /// </summary>
        public void UpdateServiceOptionsCollection(List<ServiceTaskPriceInfo> serviceOptions)
        {
            ServiceOptions = serviceOptions
                .Select(view => new ServiceLevelOptionDataModel(view.ServiceOptionId, view.Availability, view.ServiceOptionName, view.TextValue, view.Price, 
                                                                CurrencyId, view.IsHourly, view.PriceByAttribute, view.PriceAttributeNamePresent))
                .ToObservableCollection();

            foreach (ServiceLevelOptionDataModel item in ServiceOptions)
            {
                // This only ever sets IsChecked to true; options whose ids are not stored keep
                // whatever state the option model starts with.
                if (_serviceOptionIds.Contains(item.ServiceOptionId))
                {
                    item.IsChecked = true;
                }
            }

            ServiceOptionsVisible = ServiceOptions.IsAny();
        }

        private void ResetLevelSelection()
        {
            // The id is cleared first, then the index is set to -1, whose setter also clears
            // ServiceLevelId.
            SelectedServiceLevelId = null;
            SelectedServiceLevelIndex = -1;
        }

        private void SelectPredefinedOrFirstLevel()
        {
            // Falls back to the first level when the preselected id is null or not in the list,
            // unless the first list after Initialize lacks a preselected level (0 is none).
            // First() cannot throw here because the only caller runs this after checking that
            // ServiceLevels is non-empty.
            ServiceLevelPriceDataModel selectedServiceLevel = ServiceLevels.FirstOrDefault(item => item.ServiceLevelId == SelectedServiceLevelId)
                                                                 ?? ServiceLevels.First();

            // Worked case: preselected id 7 and a first list of levels {3, 5} set the flag and
            // clear the selection. The same ids on a later load leave the flag false and pick the
            // first level in sorted order. A null id compares as not greater than 0, so it never
            // raises the flag.
            IsServiceLevelNotAvailable = _isInitial && SelectedServiceLevelId > 0
                                         && ServiceLevels.All(item => item.ServiceLevelId != SelectedServiceLevelId);

            if (IsServiceLevelNotAvailable)
            {
                ResetLevelSelection();
                return;
            }

            // The stored id is overwritten with the level actually chosen, so later loads match
            // the fallback level rather than the original preselection.
            SelectedServiceLevelId = selectedServiceLevel.ServiceLevelId;
            SelectedServiceLevelIndex = ServiceLevels.IndexOf(selectedServiceLevel);
            UpdateServiceLevelId();
        }

        #endregion
    }
}
