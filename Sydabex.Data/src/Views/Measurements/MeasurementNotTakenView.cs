/*
 * Query view with the three not-taken fields that MeasurementPointFormView also carries: an
 * optional result enum, a hide-from-certificate flag and a reason text.
 */
namespace Sydabex.Data.Views.Measurements
{
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Database.Interfaces;

    public sealed class MeasurementNotTakenView : IQueryView
    {
        public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }

        public bool HideFromCertificate { get; set; }

        public string MeasurementNotTakenReason { get; set; }
    }
}
