/*
 * Describes one custom input field of a measurement set, optionally tied to a single measurement
 * point, with its type, layout, allowed values and current entry. ResetMeasurementData clears the
 * entered value so the field can take a new measurement.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Entities.Measurements;

public class MeasurementField : BaseEntity, IDataVersion, ILocallyAdded, IUpdatedOnUtc
{
    public string Name { get; set; }

    public CustomFieldType Type { get; set; }
    public int Width { get; set; }
    public string Value { get; set; }
    public string DefaultValue { get; set; }
    public string ValidValues { get; set; }

    public bool IsRequired { get; set; }

    public bool LineBreakAfter { get; set; }

    public string FieldId { get; set; }

    public int DisplayOrder { get; set; }

    /// <summary>
    /// New fields start as Optional unless a caller or the data store sets another visibility.
    /// </summary>
    public ServiceMeasurementFieldVisibility Visibility { get; set; } = ServiceMeasurementFieldVisibility.Optional;

    public DateTime UpdatedOnUtc { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public int MeasurementSetId { get; set; }

    public virtual MeasurementSet MeasurementSet { get; set; }

    public virtual MeasurementPoint MeasurementPoint { get; set; }

    public int? MeasurementPointId { get; set; }

    public byte[] DataVersion { get; set; }

    public bool IsLocallyAdded { get; set; }

    public string OriginalValue { get; set; }
    public string LinkedAttribute { get; set; }
    public bool Static { get; set; }

    public bool Calculated { get; set; }

    public string Errors { get; set; }

    /// <summary>
    /// Only Value is cleared; DefaultValue, OriginalValue and Errors keep their contents.
    /// </summary>
    public void ResetMeasurementData()
    {
        Value = null;
    }
}
