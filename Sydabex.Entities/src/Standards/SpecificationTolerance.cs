/*
 * Stores one tolerance of a specification for an accuracy class, with an evaluation order,
 * formulas, timestamps and row-version bytes. Create builds a new row from the four key values.
 * Update changes three of them in place. Both replace the default Tolerance that the constructor
 * sets.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.ValueObjects;

namespace Sydabex.Entities.Standards
{
    public class SpecificationTolerance : BaseEntity
    {
        public string AccuracyClass { get; set; }

        /// <summary>
        /// Plain int. Nothing here enforces unique or contiguous orders across a specification's
        /// tolerances.
        /// </summary>
        public int EvaluationOrder { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }

        public Tolerance Tolerance { get; set; }

        public string PrecisionFormula { get; set; }

        public string MaximumFormula { get; set; }

        public string MinimumFormula { get; set; }

        public int SpecificationId { get; set; }

        /// <summary>
        /// Starts as false and is left unchanged by both Create and Update.
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        // Navigation properties
        public virtual Specification Specification { get; set; }

        /// <summary>
        /// Seeds Tolerance the same way Specification does, so an instance built without Create
        /// still has a tolerance.
        /// </summary>
        public SpecificationTolerance()
        {
            Tolerance = Tolerance.CreateDefault();
        }
        /// <summary>
        /// Sets only the four given values. Id, timestamps, DataVersion, the formulas and
        /// IsLocallyAdded keep their type defaults. A null tolerance is stored as given, replacing
        /// the constructor's default.
        /// </summary>
        public static SpecificationTolerance Create(string accuracyClass, int evaluationOrder, int specificationId, Tolerance tolerance)
        {
            var entity = new SpecificationTolerance
            {
                Tolerance = tolerance,
                SpecificationId = specificationId,
                AccuracyClass = accuracyClass,
                EvaluationOrder = evaluationOrder
            };

            return entity;
        }
        /// <summary>
        /// Changes the same values as Create except SpecificationId. It does not touch UpdatedOnUtc
        /// or the formulas, so callers must set those if needed.
        /// </summary>
        public void Update(string accuracyClass, int evaluationOrder, Tolerance tolerance)
        {
            Tolerance = tolerance;
            AccuracyClass = accuracyClass;
            EvaluationOrder = evaluationOrder;
        }
    }

}
