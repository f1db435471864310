/*
 * Holds tool details sent from the measurement form and builds a new MeasurementTool entity from
 * them for a given service order item.
 */
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

/// <summary>
/// Describes the structure of the resources used for measurements
/// </summary>
public sealed class UpdateMeasurementToolDescriptor
{
    /// <summary>
    /// Nullable, and CreateMeasurementTool does not read it.
    /// </summary>
    public int? MeasurementToolId { get; set; }

    public DateTime? LastServiceDate { get; set; }

    public DateTime? NextServiceDate { get; set; }

    public string CalibratedBy { get; set; }

    public string CertificateNumber { get; set; }

    public string ToolName { get; set; }

    public string ToolDescription { get; set; }

    public string Manufacturer { get; set; }

    public string ManufacturerPartNumber { get; set; }

    public string SerialNumber { get; set; }

    public string AssetTag { get; set; }

    public string AssetUser { get; set; }

    public string EquipmentId { get; set; }

    /// <summary>
    /// Copies every descriptive field except EquipmentId and MeasurementToolId, so the entity gets
    /// no id from this descriptor. IsAuxiliary is fixed to false, so a tool built here is never
    /// marked auxiliary.
    /// </summary>
    public MeasurementTool CreateMeasurementTool(int serviceOrderItemId)
    {
        return new MeasurementTool
        {
            ServiceOrderItemId = serviceOrderItemId,
            LastServiceDate = LastServiceDate,
            NextServiceDate = NextServiceDate,
            CalibratedBy = CalibratedBy,
            CertificateNumber = CertificateNumber,
            ToolName = ToolName,
            ToolDescription = ToolDescription,
            Manufacturer = Manufacturer,
            ManufacturerPartNumber = ManufacturerPartNumber,
            SerialNumber = SerialNumber,
            AssetTag = AssetTag,
            AssetUser = AssetUser,
            IsAuxiliary = false
        };
    }
}
