using Sydabex.Core.Entities;
using Sydabex.Core.Lib.ValueObjects;
using System;

namespace MeasurementCommon.Domain.Models.Measurements
{

    /// <summary>
    /// Represents the allowed tolerances for a Measurement Point.
    /// </summary>
    public class MeasurementPointTolerance : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        /// <summary>
        /// Freeform string, indicating context for the Tolerance.
        /// </summary>
        public string AccuracyClass { get; set; }

        /// <summary>
        /// If Multitolerance is enabled, this tolerance with a smaller number will be evaluated before larger tolerance numbers causing possible passes or fails.
        /// </summary>
        public int EvaluationOrder { get; set; }

        #region ETC
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Represents the Tolerance range Configured for this Point.
        /// </summary>
        public Tolerance Tolerance { get; set; }

        /// <summary>
        /// If the Tolerance in <see cref="Tolerance"/> is an equation, it will be stored here.
        /// </summary>
        public string PrecisionFormula { get; set; }
        /// <summary>
        /// If the Tolerance in <see cref="Tolerance"/> is an equation, it will be stored here.
        /// </summary>
        public string MaximumFormula { get; set; }
        /// <summary>
        /// If the Tolerance in <see cref="Tolerance"/> is an equation, it will be stored here.
        /// </summary>
        public string MinimumFormula { get; set; }

        /// <summary>
        /// If the Tolerance in <see cref="Tolerance"/> is an equation, it will be stored here.
        /// </summary>
        public decimal? MinimumRaw { get; set; }
        /// <summary>
        /// If the Tolerance in <see cref="Tolerance"/> is an equation, it will be stored here.
        /// </summary>
        public decimal? MaximumRaw { get; set; }

        public int MeasurementPointId { get; set; }
        public virtual MeasurementPoint MeasurementPoint { get; set; }
        #endregion ETC

        #region Methods

        /// <summary>
        /// This overload links by key and takes the formulas; the other links by navigation and
        /// leaves the formulas null.
        /// </summary>
        public static MeasurementPointTolerance Create(string accuracyClass, int evaluationOrder, int measurementPointId, Tolerance tolerance,
                                                        string precisionFormula, decimal? minimumRaw, string minimumFormula, decimal? maximumRaw, string maximumFormula)
        {
            return new MeasurementPointTolerance
            {
                Tolerance = tolerance,
                MinimumRaw = minimumRaw,
                MinimumFormula = minimumFormula,
                MaximumRaw = maximumRaw,
                MaximumFormula = maximumFormula,
                MeasurementPointId = measurementPointId,
                AccuracyClass = accuracyClass,
                EvaluationOrder = evaluationOrder,
                PrecisionFormula = precisionFormula
            };
        }

        /// <summary>
        /// Links by reference, so MeasurementPointId stays 0 until the entity is saved and the key
        /// is resolved. PrecisionFormula, MinimumFormula and MaximumFormula are left null.
        /// </summary>
        public static MeasurementPointTolerance Create(string accuracyClass, int evaluationOrder, MeasurementPoint measurementPoint, Tolerance tolerance,
                                                          decimal? minimumRaw, decimal? maximumRaw)
        {
            return new MeasurementPointTolerance
            {
                Tolerance = tolerance,
                MinimumRaw = minimumRaw,
                MaximumRaw = maximumRaw,
                MeasurementPoint = measurementPoint,
                AccuracyClass = accuracyClass,
                EvaluationOrder = evaluationOrder
            };
        }

        /// <summary>
        /// Formulas are not touched here, so a previously stored formula may no longer match the
        /// new Tolerance.
        /// </summary>
        public void Update(string accuracyClass, int evaluationOrder, Tolerance tolerance, decimal? toleranceMinimumRaw, decimal? toleranceMaximumRaw)
        {
            Tolerance = tolerance;
            MinimumRaw = toleranceMinimumRaw;
            MaximumRaw = toleranceMaximumRaw;
            AccuracyClass = accuracyClass;
            EvaluationOrder = evaluationOrder;
        }

        /// <summary>
        /// Metadata uses Id, which is 0 before the entity is saved.
        /// </summary>
        public string GetMetadata()
        {
            return $"{Id}|{MeasurementPointId}";
        }

        #endregion Methods
    }
}
