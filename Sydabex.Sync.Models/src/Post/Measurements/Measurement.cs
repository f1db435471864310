/*
 * Carries one measurement's readings, statistics and links to its batch, point, order item, tools,
 * condition and uncertainty budget. Mean, Sd, Cv, Tur, Tar and Tol each come with a Raw copy, an
 * error string and a decimal-places count. Every member is an auto-property with no logic, so
 * related fields stay consistent only if whatever fills the model sets them together.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.Measurements
{
    public sealed class Measurement : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        /// <summary>
        /// Values is a single string rather than a numeric collection, and nothing here parses it;
        /// ValuesErrors and ValuesDecimalPlaces sit beside it.
        /// </summary>
        public string                 Values                     { get; set; }
        public int?                   ValuesDecimalPlaces        { get; set; }
        public string                 ValuesErrors               { get; set; }
        /// <summary>
        /// Mean and MeanRaw are separate nullable doubles that nothing ties together, so updating
        /// one leaves the other unchanged, and null means unset rather than zero.
        /// </summary>
        public double?                Mean                       { get; set; }
        public double?                MeanRaw                    { get; set; }
        public string                 MeanErrors                 { get; set; }
        public int?                   MeanDecimalPlaces          { get; set; }
        /// <summary>
        /// Hysteresis is decimal while the neighbouring statistics are double, so arithmetic that
        /// mixes them needs an explicit cast in C#.
        /// </summary>
        public decimal?               Hysteresis                 { get; set; }
        public double?                Sd                         { get; set; }
        public double?                SdRaw                      { get; set; }
        public string                 SdErrors                   { get; set; }
        /// <summary>
        /// The decimal-place counts are nullable ints with no range check, so any value is stored
        /// as given.
        /// </summary>
        public int?                   SDDecimalPlaces            { get; set; }
        /// <summary>
        /// Delta, Range, Cmc and Mu have no Raw, error-string or decimal-places companions, unlike
        /// Mean, Sd, Cv, Tur, Tar and Tol.
        /// </summary>
        public double?                Delta                      { get; set; }
        public double?                Range                      { get; set; }
        public double?                Cv                         { get; set; }
        public double?                CvRaw                      { get; set; }
        public string                 CvErrors                   { get; set; }
        public int?                   CVDecimalPlaces            { get; set; }
        public double?                Cmc                        { get; set; }
        public string                 CmcComments                { get; set; }
        public double?                Mu                         { get; set; }
        public double?                Tur                        { get; set; }
        public double?                TurRaw                     { get; set; }
        public string                 TurErrors                  { get; set; }
        public int?                   TURDecimalPlaces           { get; set; }
        public double?                Tar                        { get; set; }
        public double?                TarRaw                     { get; set; }
        public string                 TarErrors                  { get; set; }
        public int?                   TARDecimalPlaces           { get; set; }
        public double?                Tol                        { get; set; }
        public double?                TolRaw                     { get; set; }
        public string                 TolErrors                  { get; set; }
        public int?                   TOLDecimalPlaces           { get; set; }
        public double?                MaxValue                   { get; set; }
        public double?                MinValue                   { get; set; }
        public double?                Error                      { get; set; }       
        /// <summary>
        /// DisplayUncertainty is text kept beside the numeric CalculatedUncertainty and LabMu; this
        /// class does not derive one from the other.
        /// </summary>
        public string                 DisplayUncertainty         { get; set; }
        public double?                CalculatedUncertainty      { get; set; }
        public double?                LabMu                      { get; set; }
        /// <summary>
        /// Result is a non-nullable enum, so a new instance holds the enum's zero value until it is
        /// set.
        /// </summary>
        public MeasurementResult      Result                     { get; set; }
        public int?                   Channel                    { get; set; }
        public bool                   LockUncertaintyBudget      { get; set; }

        /*change log*/
        public int?                   UpdatedById                { get; set; }
        public string                 UpdatedBy                  { get; set; }
        /// <summary>
        /// UpdatedOn is nullable and separate from the non-nullable UpdatedOnUtc below; the two are
        /// not synchronised here.
        /// </summary>
        public DateTime?              UpdatedOn                  { get; set; }

        /*navigational*/
        public int                    MeasurementBatchId         { get; set; }
        /// <summary>
        /// MeasurementBatchId above and the point and order-item ids are non-nullable, so an unset
        /// link reads as 0, whereas the tool, condition and budget links use null for none.
        /// </summary>
        public int                    MeasurementPointId         { get; set; }
        public int                    ServiceOrderItemId         { get; set; }
        public int?                   MeasurementToolId          { get; set; }
        public int?                   MeasurementAdditionalToolId{ get; set; }
        public int?                   MeasurementConditionId     { get; set; }
        public int?                   UncertaintyBudgetId        { get; set; }

        /*general*/
        public byte[]                 DataVersion                { get; set; }
        /// <summary>
        /// The AccuracyClass text and its decimal Min and Max bounds are stored independently;
        /// nothing here keeps Min at or below Max.
        /// </summary>
        public string                 AccuracyClass              { get; set; }
        public decimal?               AccuracyClassMin           { get; set; }
        public decimal?               AccuracyClassMax           { get; set; }
        public DateTime               UpdatedOnUtc               { get; set; }

        /*guard band*/
        public bool?                  GuardBandIsValid           { get; set; }
        /// <summary>
        /// Each guard band field is nullable and can be unset on its own; GuardBandResult is a
        /// three-state bool in which null differs from false.
        /// </summary>
        public bool?                  GuardBandResult            { get; set; }
        public string                 GuardBandString            { get; set; }
        public decimal?               GuardBandMin               { get; set; }
        public decimal?               GuardBandMax               { get; set; }
    }
}
