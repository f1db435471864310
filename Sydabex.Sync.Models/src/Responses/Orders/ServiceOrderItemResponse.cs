/// System Namespaces        
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Orders;

public sealed class ServiceOrderItemResponse : BaseResponse
{
    public string ServiceName { get; set; }
    
    public string ServiceLevel { get; set; }
    
    public string ServiceLevelCode { get; set; }
    
    public string NextServiceLevel { get; set; }
    
    public string NextServiceLevelCode { get; set; }
    
    public string ServiceType { get; set; }
    
    public string DocumentNumber { get; set; }
    
    public string DocumentNumberValues { get; set; }
    
    public string DocumentSection { get; set; }
    
    /// <summary>
    /// AsFoundResult and AsLeftResult are nullable, but ResultStatus below uses the same enum
    /// without null. A new instance therefore reports the zero value for ResultStatus and null for
    /// both of these.
    /// </summary>
    public ServiceResultStatus? AsFoundResult { get; set; }
        
    public ServiceResultStatus? AsLeftResult { get; set; }
        
    public int? AsFoundStandardGroupId { get; set; }
        
    public int? AsLeftStandardGroupId { get; set; }
        
    public int? ServiceGroupId { get; set; }
        
    /// <summary>
    /// NextServiceDate and ServiceDate carry Obsolete without the error flag, so any code that
    /// touches them still builds but with a warning.
    /// </summary>
    [Obsolete]
    public DateTime? NextServiceDate { get; set; }

    [Obsolete]
    public DateTime? ServiceDate { get; set; }

    public int? LabelProviderReportDefinitionId { get; set; }

    public int? CertificateProviderReportDefinitionId { get; set; }

    public string ClientNotes { get; set; }

    public string ServiceComments { get; set; }

    public string PrivateComments { get; set; }

    /// <summary>
    /// AsFoundCheck and AsLeftCheck use ChecklistResultStatus, a different enum from the as-found
    /// and as-left results above, and either one may be null.
    /// </summary>
    public ChecklistResultStatus? AsFoundCheck { get; set; }

    public ChecklistResultStatus? AsLeftCheck { get; set; }
    
    public ServiceResultStatus ResultStatus { get; set; }

    public WorkStatus WorkStatus { get; set; }

    public string CustomWorkStatus { get; set; }

    /// <summary>
    /// ChannelCount is nullable here, unlike the plain int of the same name on the measurement
    /// point response.
    /// </summary>
    public int? ChannelCount { get; set; }

    public int? OrderItemNumber { get; set; }

    public bool IsDeleted { get; set; }

    public int AssetServiceRecordId { get; set; }

    public int ServiceOrderId { get; set; }

    public byte[] DataVersion { get; set; }

    /// <summary>
    /// Each money total is a nullable decimal paired with an Override flag. The type only stores
    /// the flag and does not decide which total applies.
    /// </summary>
    public decimal? ServiceTotal { get; set; }

    public bool OverrideServiceTotal { get; set; }

    public decimal? RepairsTotal { get; set; }

    public bool OverrideRepairsTotal { get; set; }

    public decimal? PartsTotal { get; set; }

    public decimal? PartsTotalBeforeDiscount { get; set; }
    
    public bool OverridePartsTotal { get; set; }

    /// <summary>
    /// PONumber has its own PONumberOverride flag, the same stored-flag pattern the totals use.
    /// </summary>
    public string PONumber { get; set; }

    public bool PONumberOverride { get; set; }

    public bool IsLimited { get; set; }
    
    public int? UpdatedById { get; set; }

    public string UpdatedBy { get; set; }

    /// <summary>
    /// CheckedOn and ReceivedOn are written as System.DateTime? while the rest use the imported
    /// DateTime?, but both name the same type.
    /// </summary>
    public System.DateTime? CheckedOn { get; set; }

    public string CheckedByName { get; set; }

    public int? CheckedById { get; set; }

    /// <summary>
    /// Each step keeps a nullable time, a nullable id and in some cases a display name. LockedOn
    /// has a name but no id.
    /// </summary>
    public DateTime? CompletedOn { get; set; }

    public string CompletedByName { get; set; }

    public int? CompletedById { get; set; }

    public System.DateTime? ReceivedOn { get; set; }

    public int? ReceivedById { get; set; }

    public DateTime? LockedOn { get; set; }
    
    public string LockedByName { get; set; }
    
    public int? ServicePricingId { get; set; }

    public int? ServiceAgreementId { get; set; }

    public int? ServiceAgreementItemId { get; set; }

    public bool IsServiceAgreementPricing { get; set; }

    public int? SelectedServicePricingId { get; set; }

    /// <summary>
    /// CreatedOnUtc and UpdatedOnUtc are non-nullable and default to DateTime.MinValue when not
    /// set.
    /// </summary>
    public DateTime CreatedOnUtc { get; set; }
    
    public DateTime UpdatedOnUtc { get; set; }
}
