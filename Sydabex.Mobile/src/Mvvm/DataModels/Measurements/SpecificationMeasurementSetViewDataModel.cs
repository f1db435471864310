using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Data.Views.Tools;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// It represents the data of the particular SpecificationMeasurementSet selected to be view (SpecificationMeasurementSetViewPage)
    /// </summary>
    public class SpecificationMeasurementSetViewDataModel : BaseDataModel
    {
        /// <summary>
        /// Disposes the resources used.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Each point view model is cleaned up before the parameters are dropped, so the list
            // must still be set here; a null MeasurementPoints would throw at this loop.
            foreach (SpecificationMeasurementPointViewModel mp in MeasurementPoints) mp.Cleanup();
            MeasurementParameters = null;
        }
        #region MeasurementColor property

        private string _measurementColor;
        public string MeasurementColor
        {
            get { return _measurementColor; }
            set
            {
                if (value == _measurementColor) return;
                _measurementColor = value;
                OnPropertyChanged(nameof(MeasurementColor));
            }
        }
        #endregion /MasurementColor property

        #region MeasurementName property
        private string _measurementName;
        public string MeasurementName
        {
            get { return _measurementName; }
            set
            {
                if (value == _measurementName) return;
                _measurementName = value;
                OnPropertyChanged(nameof(MeasurementName));
            }
        }
        #endregion /MeasurementName property

        #region MeasurementDecimalPlaces property
        private int? _measurementDecimalPlaces = null;
        public int? MeasurementDecimalPlaces
        {
            get { return _measurementDecimalPlaces; }
            set
            {
                if (value == _measurementDecimalPlaces) return;
                _measurementDecimalPlaces = value;
                OnPropertyChanged(nameof(MeasurementDecimalPlaces));
            }
        }
        #endregion /MeasurementDecimalPlaces property

        #region MeasurementParameters property
        private ICollection<ParameterView> _measurementParameters;
        public ICollection<ParameterView> MeasurementParameters
        {
            get { return _measurementParameters; }
            set
            {
                if (value == _measurementParameters) return;
                _measurementParameters = value;
                OnPropertyChanged(nameof(MeasurementParameters));
            }
        }
        #endregion

        #region MeasurementPoints Property
        private ObservableCollection<SpecificationMeasurementPointViewModel> _measurementPointsViewModel;
        public ObservableCollection<SpecificationMeasurementPointViewModel> MeasurementPoints
        {
            get { return _measurementPointsViewModel; }
            set
            {
                if (value == _measurementPointsViewModel) return;
                _measurementPointsViewModel = value;
                OnPropertyChanged(nameof(MeasurementPoints));
            }
        }
        #endregion

        #region SignificantFigures property
        private int? _significantFigures = null;
        public int? SignificantFigures
        {
            get { return _significantFigures; }
            set
            {
                if (value == _significantFigures) return;
                _significantFigures = value;
                OnPropertyChanged(nameof(SignificantFigures));
            }
        }

        #endregion //SignificantFigures property

        #region DecimalPlacesEnabled Property

        private bool _decimalPlacesEnabled;
        public bool DecimalPlacesEnabled
        {
            get { return _decimalPlacesEnabled; }
            set
            {
                if (value == _decimalPlacesEnabled) return;
                _decimalPlacesEnabled = value;
                OnPropertyChanged(nameof(DecimalPlacesEnabled));
            }
        }
        /// <summary>
        /// This method is called from the setter of DecimalPlacesLogic Property and updates the DecimalPlacesEnabled property.
        /// </summary>
        public void UpdateDecimalPlacesEnabled()
        {
            // Called from the DecimalPlacesLogic setter only after the value changes, so
            // DecimalPlacesEnabled follows the logic without a separate notification from callers.
            this.DecimalPlacesEnabled = (this.DecimalPlacesLogic != DecimalPlacesLogic.NoDecimalPlaces); //if DecimalPlacesLogic(Enum) is different of NoDecimalPlaces, DecimalPlacesEnabled is equal to true.
        }

        #endregion //DecimalPlacesEnabled Property

        #region DecimalPlacesLogic Property

        private DecimalPlacesLogic _decimalPlacesLogic;
        public DecimalPlacesLogic DecimalPlacesLogic
        {
            get { return _decimalPlacesLogic; }
            set
            {
                if (value == _decimalPlacesLogic) return;
                _decimalPlacesLogic = value;
                OnPropertyChanged(nameof(DecimalPlacesLogic));
                // Runs after the change notification for DecimalPlacesLogic, so listeners see the
                // logic change before DecimalPlacesEnabled updates.
                UpdateDecimalPlacesEnabled();
            }
        }

        #endregion DecimalPlacesLogic Property

        #region IncreaseDecimalPlaces

        public void IncreaseDecimalPlaces()
        {
            // Null counts as below the cap, so the first increase gives 1; the cap is 8, so from 7
            // it goes to 8 and stays there.
            if (MeasurementDecimalPlaces == null || MeasurementDecimalPlaces < 8)
            {
                MeasurementDecimalPlaces = (MeasurementDecimalPlaces ?? 0) + 1;
            }
        }

        #endregion

        #region DecreaseDecimalPlaces

        public void DecreaseDecimalPlaces()
        {
            // Stepping down from 0 clears the setting to null instead of going to -1; from null,
            // null minus 1 stays null, so repeated decreases settle at null.
            if (MeasurementDecimalPlaces == 0)
            {
                MeasurementDecimalPlaces = null;
                return;
            }
            MeasurementDecimalPlaces = MeasurementDecimalPlaces - 1;
        }

        #endregion

        #region IncreaseSignificantFigures

        public void IncreaseSignificantFigures()
        {
            // Same pattern as decimal places, capped at 10 significant figures; from null the
            // first increase gives 1.
            if (SignificantFigures == null || SignificantFigures < 10)
            {
                SignificantFigures = (SignificantFigures ?? 0) + 1;
            }
        }

        #endregion

        #region DecreaseSignificantFigures

        public void DecreaseSignificantFigures()
        {
            // Significant figures bottom out at 1, not 0: decreasing from 1 clears to null, so 0
            // is never reached by this method; from null the value stays null.
            if (SignificantFigures == 1)
            {
                SignificantFigures = null;
                return;
            }

            SignificantFigures = SignificantFigures - 1;
        }

        #endregion

        #region UpdateMeasurementPointCollection
        /// <summary>
        /// This method is used to update the ObservableCollection MeasurementsPoints, invokes by the View
        /// to update the items in the collecction and refresh the ListView.
        /// </summary>
        /// <param name="mPoints">Collection of items to udate the MeasurementsPoints ObservableCollection.</param>
        public void UpdateMeasurementPointCollection(ICollection<SpecificationMeasurementPointViewModel> mPoints)
        {
            // Replaces the whole collection rather than its items, so bindings pick up the new
            // instance through the property change.
            MeasurementPoints = mPoints.ToObservableCollection();
        }
        #endregion UpdateMeasurementPointCollection

        #region UpdateParametersCollection
        /// <summary>
        /// This method is used to update the collection MeasurementsParameters, invokes by the View
        /// to update the items in the collecction and refresh the ListView.
        /// </summary>
        /// <param name="parameters">Collection of items to udate the MeasurementsParameters collection.</param>
        public void UpdateParametersCollection(ICollection<ParameterView> parameters)
        {
            MeasurementParameters = parameters;
        }
        #endregion UpdateParametersCollection

        #region AddMeasurementPoint
        /// <summary>
        /// This method is used to add an item to the MeasurementsPoints collection.
        /// </summary>
        /// <param name="newMeasurementPoint">Item/SpecificationMeasurementPointViewModel to be added.</param>
        public void AddMeasurementPoint(SpecificationMeasurementPointViewModel newMeasurementPoint)
        {
            // The new point's order follows the last item in the list, not the highest
            // DisplayOrder; an empty list starts at 0, e.g. last order 4 gives 5.
            var mPoint = MeasurementPoints.LastOrDefault();
            if(mPoint == null) newMeasurementPoint.DisplayOrder = 0;
            else newMeasurementPoint.DisplayOrder = mPoint.DisplayOrder + 1;
            // Tolerance text is set before the point joins the list, so it is ready when the view
            // first shows it.
            newMeasurementPoint.UpdateToleranceText();
            MeasurementPoints.Add(newMeasurementPoint);
            // A new collection instance is assigned after the add so the MeasurementPoints
            // property raises a change and the ListView rebinds.
            MeasurementPoints = new ObservableCollection<SpecificationMeasurementPointViewModel>(MeasurementPoints.ToList());
        }
        #endregion AddMeasurementPoint

        #region RemoveMeasurementPoint
        /// <summary>
        /// This method is used to remove an item from the MeasurementsPoints collection.
        /// </summary>
        /// <param name="mPointToremove">Item/SpecificationMeasurementPointViewModel to be removed.</param>
        public void RemoveMeasurementPoint(SpecificationMeasurementPointViewModel mPointToremove)
        {
            MeasurementPoints.Remove(mPointToremove);
            // As with adding, a fresh collection instance forces the property change that
            // refreshes the ListView; removing an item not in the list still replaces the
            // instance.
            MeasurementPoints = new ObservableCollection<SpecificationMeasurementPointViewModel>(MeasurementPoints.ToList());
        }
        #endregion RemoveMeasurementPoint
    }
}
