/*
 * One service result for an awareness chart: month and service date, as-found status, mean with
 * optional sd, minimum, nominal and maximum limits, optional ProcPrecision, and Measurementless
 * and Hidden flags.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Report.Chart.View
{
    public sealed class AwarenessView
    {
        public int Month { get; set; }

        public decimal? Sd { get; set; }

        public decimal Mean { get; set; }

        public AssetServiceResultStatus AsFound { get; set; }

        public DateTime ServiceDate { get; set; }

        public bool Measurementless { get; set; }

        public decimal Minimum { get; set; }

        public decimal Maximum { get; set; }

        public decimal Nominal { get; set; }

        public decimal? ProcPrecision { get; set; }

        public bool Hidden { get; set; }
    }
}
