/*
 * Flat row that pairs an asset's custom field name and value with its update time and the batch
 * type it came from.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace MeasurementCommon.Storage.Views
{
    public sealed class AssetCustomFieldView
    {
        public int AssetId { get; set; }
        public string FieldValue { get; set; }
        public string FieldName { get; set; }
        public string LinkedAttribute { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public MeasurementBatchType BatchType { get; set; }

        /// <summary>
        /// True only for MeasurementBatchType.AsLeft; every other batch type gives false.
        /// </summary>
        public bool IsAsLeft => BatchType == MeasurementBatchType.AsLeft;
    }
}
