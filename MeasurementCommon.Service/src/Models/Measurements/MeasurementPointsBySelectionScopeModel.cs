using Sydabex.Core.Lib.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Models.Measurements
{
    /// <summary>
    /// What SelectMeasurementsBySelectionScopeAsync needs to widen a tool selection to its scope:
    /// the ids of the selected point and its set, batch, order item and order, and the point
    /// lookups for each scope.
    /// </summary>
    public class MeasurementPointsBySelectionScopeModel<TMeasurementPoint>
    {
        public ToolSelectionScope ToolSelectionScope { get; set; }

        public bool IsPrimaryTool { get; set; }

        public int MeasurementPointId { get; set; }

        public int MeasurementSetId { get; set; }

        public int MeasurementBatchId { get; set; }

        public int MeasurementOrderItemId { get; set; }

        public int MeasurementOrderId { get; set; }

        public int ToolTypeId { get; set; }

        public int EmployeeId { get; set; }

        /// <summary>(measurementSetId, excludeMeasurementPointId, toolTypeId)</summary>
        public Func<int, int, int, Task<List<TMeasurementPoint>>> GetMeasurementPointsBySetAsync { get; set; }

        /// <summary>(measurementBatchId, excludeMeasurementPointId, toolTypeId)</summary>
        public Func<int, int, int, Task<List<TMeasurementPoint>>> GetMeasurementPointsByBatchAsync { get; set; }

        /// <summary>(measurementBatchId, excludeMeasurementPointId, toolTypeId)</summary>
        public Func<int, int, int, Task<List<TMeasurementPoint>>> GetRelatedMeasurementPointsWithoutMeasurementToolAsync { get; set; }

        /// <summary>(measurementBatchId, excludeMeasurementPointId, toolTypeId)</summary>
        public Func<int, int, int, Task<List<TMeasurementPoint>>> GetRelatedMeasurementPointsWithoutMeasurementAdditionalToolAsync { get; set; }

        /// <summary>(serviceOrderItemId, excludeMeasurementPointId, toolTypeId, employeeId)</summary>
        public Func<int, int, int, int, Task<List<TMeasurementPoint>>> GetEmptyMeasurementPointsByOrderItemAsync { get; set; }

        /// <summary>(serviceOrderId, excludeMeasurementPointId, toolTypeId, employeeId)</summary>
        public Func<int, int, int, int, Task<List<TMeasurementPoint>>> GetEmptyMeasurementPointsByOrderAsync { get; set; }
    }
}
