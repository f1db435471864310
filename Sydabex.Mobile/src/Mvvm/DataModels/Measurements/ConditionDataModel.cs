/*
 * Builds the data behind the conditions screen through two factories: CreateForEnvironment for one
 * measurement condition and CreateForSandBox for the order item's sandbox. Each factory fills the
 * identifying fields in an object initializer and then calls the matching Update method, which
 * rebuilds ConditionFactors through SetConditionFactors and recomputes AnyOverrideFlagEnabled. The
 * Sandbox flag becomes each factor's OverrideAvailable, so it has to be set before the factors are
 * built; later updates reuse the flag the factory set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Core.Lib.Models;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// The environmental conditions shown on the conditions screen, either of one measurement
    /// condition or of the order item's sandbox. Only sandbox factors can be overridden.
    /// </summary>
    public class ConditionDataModel : BaseDataModel
    {
        /// <summary>
        /// Starts as an empty collection, and SetConditionFactors only ever assigns a non-null one.
        /// </summary>
        private ObservableCollection<ConditionFactorDataModel> _conditionFactors = new ObservableCollection<ConditionFactorDataModel>();
        private int? _environmentId;
        private bool _anyOverrideFlagEnabled;

        /// <summary>
        /// Set only in CreateForSandBox; it stays false for environment conditions.
        /// </summary>
        public bool Sandbox { get; private set; }

        public bool IsSandbox => Sandbox;

        public MeasurementBatchType BatchType { get; private set; }

        public int MeasurementBatchId { get; private set; }

        public int MeasurementConditionId { get; private set; }

        public int? MeasurementPointId { get; private set; }

        public List<CoreListItem<string, int>> Environments { get; private set; }

        public int? EnvironmentId
        {
            get => _environmentId;
            set
            {
                if (value == _environmentId) return;
                _environmentId = value;
                OnPropertyChanged(nameof(EnvironmentId));
            }
        }

        public ObservableCollection<ConditionFactorDataModel> ConditionFactors
        {
            get => _conditionFactors;
            set
            {
                if (value == _conditionFactors) return;
                _conditionFactors = value;
                OnPropertyChanged(nameof(ConditionFactors));
            }
        }

        public bool AnyOverrideFlagEnabled
        {
            get => _anyOverrideFlagEnabled;
            set
            {
                if (value == _anyOverrideFlagEnabled) return;
                _anyOverrideFlagEnabled = value;
                OnPropertyChanged(nameof(AnyOverrideFlagEnabled));
            }
        }

        /// <summary>
        /// conditionView is read directly in the initializer, so here it has to be non-null, unlike
        /// in UpdateEnvironmentConditions.
        /// </summary>
        public static ConditionDataModel CreateForEnvironment(MeasurementConditionView conditionView, int measurementConditionId, List<CoreListItem<string, int>> siteRooms, int? environmentId)
        {
            var dataModel = new ConditionDataModel
            {
                BatchType = conditionView.BatchType,
                MeasurementBatchId = conditionView.MeasurementBatchId,
                MeasurementPointId = conditionView.MeasurementPointId,
                MeasurementConditionId = measurementConditionId,
                Environments = siteRooms,
                EnvironmentId = environmentId
            };
            // Comes after the initializer so the factors see the final Sandbox value, which is
            // false here.
            dataModel.UpdateEnvironmentConditions(conditionView);

            return dataModel;
        }

        /// <summary>
        /// A missing sandbox view gives a data model without factors.
        /// </summary>
        public static ConditionDataModel CreateForSandBox(SandboxConditionView sandboxView, MeasurementBatchType batchType, int measurementBatchId, List<CoreListItem<string, int>> siteRooms, int? environmentId)
        {
            var dataModel = new ConditionDataModel
            {
                Sandbox = true,
                BatchType = batchType,
                MeasurementBatchId = measurementBatchId,
                MeasurementConditionId = sandboxView?.MeasurementConditionId ?? 0,
                Environments = siteRooms,
                EnvironmentId = environmentId
            };
            dataModel.UpdateSandBoxConditions(sandboxView);

            return dataModel;
        }

        public void UpdateEnvironmentConditions(MeasurementConditionView conditionView)
        {
            SetConditionFactors(conditionView?.ConditionFactorViews);
        }

        public void UpdateSandBoxConditions(SandboxConditionView sandboxView)
        {
            SetConditionFactors(sandboxView?.ConditionFactorViews);
        }

        /// <summary>
        /// Nothing in this class watches a factor's Overriden, so callers re-run this after
        /// toggling one; an empty list gives false.
        /// </summary>
        public void CalculateAnyOverrideFlagEnabled()
        {
            AnyOverrideFlagEnabled = ConditionFactors.Any(item => item.Overriden);
        }

        private void SetConditionFactors(IEnumerable<ConditionFactorView> factorViews)
        {
            // A null sequence yields an empty collection; three views yield three new factors,
            // each with OverrideAvailable equal to Sandbox. The whole collection is replaced
            // rather than edited in place.
            ConditionFactors = (factorViews ?? Enumerable.Empty<ConditionFactorView>())
                .Select(item => new ConditionFactorDataModel(item, Sandbox))
                .ToObservableCollection();
            // Recomputed here because the flags of the replaced factors no longer apply.
            CalculateAnyOverrideFlagEnabled();
        }
    }
}
