/*
 * Base for descriptors that describe a measurement tool either by ToolId or by free-text fields
 * and service dates. ContainsManuallyEnteredToolFields reports whether any of those fields holds
 * data, and DoesNotContainsManuallyEnteredToolFields is its negation for readable conditions.
 */
using Sydabex.Core.Lib.Extensions;

namespace MeasurementCommon.Service.Descriptors.Base;

public abstract class MeasurementToolDescriptorBase
{
    public string SerialNumber { get; set; }

    public string AssetTag { get; set; }

    public string EquipmentId { get; set; }

    public string AssetUser { get; set; }

    public string ToolName { get; set; }

    public string ToolDescription { get; set; }

    public string ToolTypeName { get; set; }

    public string CalibratedBy { get; set; }

    public DateTime? NextServiceDate { get; set; }

    public DateTime? LastServiceDate { get; set; }

    public string CertificateNumber { get; set; }

    public string Manufacturer { get; set; }

    public string ManufacturerPartNumber { get; set; }

    public int? ToolId { get; set; }


    /// <summary>
    /// Returns true when any listed string is neither null nor whitespace, or when either service
    /// date is set. EquipmentId and ToolId are not checked, so a descriptor with only EquipmentId
    /// filled still returns false.
    /// </summary>
    public bool ContainsManuallyEnteredToolFields()
    {
        return SerialNumber.IsNotNullOrWhiteSpace()
               || AssetTag.IsNotNullOrWhiteSpace()
               || AssetUser.IsNotNullOrWhiteSpace()
               || ToolName.IsNotNullOrWhiteSpace()
               || ToolDescription.IsNotNullOrWhiteSpace()
               || ToolTypeName.IsNotNullOrWhiteSpace()
               || CalibratedBy.IsNotNullOrWhiteSpace()
               || CertificateNumber.IsNotNullOrWhiteSpace()
               || Manufacturer.IsNotNullOrWhiteSpace()
               || ManufacturerPartNumber.IsNotNullOrWhiteSpace()
               || LastServiceDate.HasValue
               || NextServiceDate.HasValue;
    }

    public bool DoesNotContainsManuallyEnteredToolFields() => !ContainsManuallyEnteredToolFields();
}
