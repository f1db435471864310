/*
 * Refreshes an existing measurement set in place from its configuration. Only the accreditation
 * flag, the display and in-spec flags, the default parameter, the adjustment and guard-band
 * settings, the manual pass/fail flag and the batch-type-dependent acceptance criteria are
 * overwritten. Every other property of the set keeps its current value.
 */
using System.Collections.Generic;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements.Init;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementSetExtension
    {
        /// <summary>
        /// Mutates measurementSet directly and returns nothing, so the caller must persist the set
        /// afterwards for the changes to be saved. The batchType passed here selects which
        /// acceptance criteria are applied, in the same way as when the set is first created.
        /// </summary>
        public static void ChangeDisplayAcceptanceCriteriaMeasurementSet(this MeasurementSet measurementSet, MeasurementSetConfiguration measurementConfiguration, ICollection<MeasurementField> measurementFields, MeasurementBatchType batchType)
        {
            // Assigned together with the display flags, so the set's accreditation always matches
            // the configuration the flags came from.
            measurementSet.IsAccredited = measurementConfiguration.IsAccredited;

            measurementSet.DisplayAmbiguousPassFail = measurementConfiguration.DisplayAmbiguousPassFail;
            measurementSet.DisplayMeasurementError = measurementConfiguration.DisplayMeasurementError;
            measurementSet.DisplaySelectedSpecification = measurementConfiguration.DisplaySelectedSpecification;
            measurementSet.DisplayMean = measurementConfiguration.DisplayMean;
            measurementSet.DisplayMin = measurementConfiguration.DisplayMin;
            measurementSet.DisplayMax = measurementConfiguration.DisplayMax;
            measurementSet.MeanInSpec = measurementConfiguration.MeanInSpec;
            measurementSet.CvInSpec = measurementConfiguration.CvInSpec;
            measurementSet.SdInSpec = measurementConfiguration.SdInSpec;
            measurementSet.DisplayCv = measurementConfiguration.DisplayCv;
            measurementSet.DisplaySd = measurementConfiguration.DisplaySd;
            measurementSet.DisplayTar = measurementConfiguration.DisplayTar;
            measurementSet.DisplayTur = measurementConfiguration.DisplayTur;
            measurementSet.DisplayMu = measurementConfiguration.DisplayMu;
            measurementSet.DisplayCmc = measurementConfiguration.DisplayCmc;
            measurementSet.DisplayTol = measurementConfiguration.DisplayTol;
            measurementSet.DisplayRange = measurementConfiguration.DisplayRange;
            measurementSet.DisplayDelta = measurementConfiguration.DisplayDelta;
            measurementSet.RangeInSpec = measurementConfiguration.RangeInSpec;
            measurementSet.DeltaInSpec = measurementConfiguration.DeltaInSpec;
            measurementSet.DefaultParameterId = measurementConfiguration.DefaultParameterId;
            measurementSet.RequireAdjustment = measurementConfiguration.RequireAdjustment;
            // Guard-band logic is copied before the acceptance limits below, which group all the
            // batch-type-dependent values together.
            measurementSet.GuardBandLogic = measurementConfiguration.GuardBandLogic;

            // Use batch type to determine which set of acceptance criteria and conversion logic to use 
            measurementSet.AcceptableMin = measurementConfiguration.GetAcceptableMin(batchType);
            measurementSet.AcceptableMax = measurementConfiguration.GetAcceptableMax(batchType);
            measurementSet.AcceptableError = measurementConfiguration.GetAcceptableError(batchType);
            measurementSet.AcceptableTur = measurementConfiguration.GetAcceptableTur(batchType);
            measurementSet.AcceptableTar = measurementConfiguration.GetAcceptableTar(batchType);
            measurementSet.AcceptableCv = measurementConfiguration.GetAcceptableCv(batchType);
            measurementSet.SignificantOot = measurementConfiguration.GetSignificantOot(batchType);
            measurementSet.AdjustmentThreshold = measurementConfiguration.GetAdjustmentThreshold(batchType);
            // AcclimationTime is the last value resolved through batchType; Metadata, which
            // creation also resolves by batch type, is not refreshed here.
            measurementSet.AcclimationTime = measurementConfiguration.GetAcclimationTime(batchType);
            
            // Set after the criteria, but it does not depend on them; the order of these plain
            // assignments does not affect the result.
            measurementSet.AllowManualPassFail = measurementConfiguration.AllowManualPassFail;
        }
    }
}
