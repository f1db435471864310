/*
 * Records one measurement point with reason text, a certificate visibility flag and a result
 * value.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class MeasurementNotTakenDescriptor
{
    public int MeasurementPointId { get; set; }
    public string Reason { get; set; }
    public bool HideFromCertificate { get; set; }
    public MeasurementNotTakenResult Result { get; set; }
}
