/*
 * Immutable payload for the environment values view. The constructor copies ids and flags, derives
 * the environment-less state and the factor list from the mask, and chooses whether the sandbox or
 * the measurement condition is shown. It reports expiry only when the shown condition is not the
 * measurement condition.
 */
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class EnvironmentValuesViewNavigationModel : BaseNavigationData
    {
        public bool? SandboxConditionsExpired { get; }

        public MeasurementConditionModel MeasurementCondition { get; }

        public MeasurementConditionModel SandboxCondition { get; }

        public List<EnvironmentFactors> MeasurementSetEnvironmentFactors { get; }

        public bool IsEnvironmentLess { get; }

        public MeasurementBatchType BatchType { get; }

        public bool IsWorkStarted { get; }

        public int ServiceOrderItemId { get; }

        public int MeasurementBatchId { get; }

        public bool MeasurementToolSelected { get; }

        public int? MeasurementConditionId { get; }

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel { get; set; }



        public EnvironmentValuesViewNavigationModel(bool? expired, EnvironmentMask mask, MeasurementBatchType batchType, MeasurementConditionModel condition, MeasurementConditionModel sandbox, bool isWorkStarted, int serviceOrderItemId, int measurementBatchId, bool measurementToolSelected, DisplayAssetPriorityDataModel displayAssetPriorityModel)
        {
            BatchType = batchType;
            IsWorkStarted = isWorkStarted;
            ServiceOrderItemId = serviceOrderItemId;
            MeasurementBatchId = measurementBatchId;
            MeasurementToolSelected = measurementToolSelected;

            IsEnvironmentLess = Sydabex.Core.Lib.Utils.EnvironmentUtils.IsEnvironmentLess(mask);
            MeasurementSetEnvironmentFactors = Sydabex.Core.Lib.Utils.EnvironmentFactorUtil.ToEnvironmentFactors(mask);
            // This keeps the measurement condition's id even when the sandbox is the condition
            // that gets displayed.
            MeasurementConditionId = condition?.Id;
            SandboxCondition = sandbox;
            DisplayAssetPriorityModel = displayAssetPriorityModel;

            // Once work has started, the measurement condition is shown. Otherwise the sandbox
            // replaces it when the condition is null or has no LastModifiedOnUtc, and the code
            // falls back to the condition if the sandbox is null.
            MeasurementCondition = isWorkStarted
                ? condition
                : (condition?.LastModifiedOnUtc == null
                    ? sandbox
                    : condition) ?? condition;

            // Expiry is passed through only when the shown condition's Id differs. For example,
            // with condition Id 3 unmodified and sandbox Id 7 shown, expired is kept; when
            // condition 3 itself is shown, the result is false.
            SandboxConditionsExpired = MeasurementCondition?.Id == condition?.Id
                ? false
                : expired;
        }
    }
}
