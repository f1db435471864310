/*
 * Holds the state of a specification form: a list of measurement-set view models, the delete-batch
 * button title and an edit-mode flag, each raising a change notification only when its value
 * changes. The list is always replaced as a whole, from a given collection or from itself, and is
 * never edited in place. The button title joins a localized delete word with a text looked up by
 * batch type through a service resolved at call time.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Services.Services.Globalization.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public class SpecificationFormViewDataModel : BaseDataModel
    {
        #region Properties

        private bool _isEditModeEnabled;

        private ObservableCollection<SpecificationMeasurementSetViewModel> _measurementSets;

        private string _deleteBatchButtonTitle;

        /// <summary>
        /// Each measurement set is cleaned up before the list is dropped. If MeasurementSets was
        /// never assigned, there is nothing to clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            foreach (var measurementSet in MeasurementSets ?? new ObservableCollection<SpecificationMeasurementSetViewModel>())
            {
                measurementSet.Cleanup();
            }

            // Clearing through the setter also raises a change notification for MeasurementSets,
            // unless the list was already null.
            MeasurementSets = null;
        }

        public ObservableCollection<SpecificationMeasurementSetViewModel> MeasurementSets
        {
            get => _measurementSets;
            set
            {
                if (value == _measurementSets)
                {
                    return;
                }

                _measurementSets = value;
                OnPropertyChanged(nameof(MeasurementSets));
            }
        }

        public string DeleteBatchButtonTitle
        {
            get => _deleteBatchButtonTitle;
            set
            {
                if (value == _deleteBatchButtonTitle)
                {
                    return;
                }

                _deleteBatchButtonTitle = value;
                OnPropertyChanged(nameof(DeleteBatchButtonTitle));
            }
        }

        public bool IsEditModeEnabled
        {
            get => _isEditModeEnabled;

            set
            {
                if (value == _isEditModeEnabled)
                {
                    return;
                }

                _isEditModeEnabled = value;
                OnPropertyChanged(nameof(IsEditModeEnabled));
            }
        }
        #endregion

        #region Methods

        public void InitDeleteBatchButtonTitle(MeasurementBatchType batchType)
        {
            // The service is resolved on every call, so the dependency resolver has to be set up
            // before this runs.
            var globalizationService = DependencyResolver.Resolve<IGlobalizationService>();

            // The key ends with the enum member name, so AsFound gives
            // Measurement_ServiceOrderInfo_AsFound. The title is the Delete text, a space, then
            // the looked-up text.
            DeleteBatchButtonTitle = $"{Resources.Common_Delete} {globalizationService.GetString($"Measurement_ServiceOrderInfo_{batchType}")}";
        }

        public void UpdateSetSpecificationsDisplay(ICollection<SpecificationMeasurementSetViewModel> mSets)
        {
            // The setter compares by reference, so the change notification fires only if
            // ToObservableCollection returns an instance other than the current list.
            MeasurementSets = mSets.ToObservableCollection();
        }

        public void RefreshSpecificationsDisplayAsync()
        {
            // Reassigns the list from itself through ToObservableCollection; bound views see a
            // change only when that call returns a new instance.
            MeasurementSets = MeasurementSets.ToObservableCollection();
        }

        public void RemoveEmptyMeasurementSets()
        {
        }
        #endregion
    }
}
