/*
 * Carries one line of a service order: service name, levels and type, document references,
 * as-found and as-left results and checks, dates, notes, statuses, totals with override flags, a
 * PO number, and change-log and pricing links, plus a version array and a UTC update time. Like
 * the other post models it holds no logic, so the override flags do not change any total by
 * themselves and IsDeleted only records a state.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class ServiceOrderItem : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        public string               ServiceName                  { get; set; }
        public string               ServiceLevel                 { get; set; }
        public string               ServiceLevelCode             { get; set; }
        public string               NextServiceLevel             { get; set; }
        public string               NextServiceLevelCode         { get; set; }
        public string               ServiceType                  { get; set; }
        public string               DocumentNumber               { get; set; }
        public string               DocumentNumberValues         { get; set; }
        public string               DocumentSection              { get; set; }
        /// <summary>
        /// AsFoundResult and AsLeftResult are nullable ints here, not the AssetServiceResultStatus
        /// enum used by AssetServiceRecord, so mapping between the two needs a conversion.
        /// </summary>
        public int?                 AsFoundResult                { get; set; }
        public int?                 AsLeftResult                 { get; set; }
        public int?                 AsFoundStandardGroupId       { get; set; }
        public int?                 AsLeftStandardGroupId        { get; set; }
        public int?                 ServiceGroupId               { get; set; }
        public DateTime?            NextServiceDate              { get; set; }
        
        /// <summary>
        /// Because it is marked Obsolete, any code that reads or writes ServiceDate gets a compiler
        /// warning, although the property still holds a value.
        /// </summary>
        [Obsolete]
        public DateTime?            ServiceDate                  { get; set; }
        public int?                 LabelProviderReportDefinitionId { get; set; }
        public int?                 CertificateProviderReportDefinitionId { get; set; }
        public string               ClientNotes                  { get; set; }
        public string               ServiceComments              { get; set; }
        public string               PrivateComments              { get; set; }
        public int?                 AsFoundCheck                 { get; set; }
        public int?                 AsLeftCheck                  { get; set; }
        /// <summary>
        /// ResultStatus and WorkStatus are non-nullable enums that start at their zero values;
        /// CustomWorkStatus is free text kept beside WorkStatus.
        /// </summary>
        public ServiceResultStatus  ResultStatus                 { get; set; }
        public WorkStatus           WorkStatus                   { get; set; }
        public string               CustomWorkStatus             { get; set; }
        public int?                 ChannelCount                 { get; set; }
        public int?                 OrderItemNumber              { get; set; }
        /// <summary>
        /// IsDeleted is a plain flag; setting it removes nothing by itself.
        /// </summary>
        public bool                 IsDeleted                    { get; set; }

        /*navigational*/
        public int                  AssetServiceRecordId         { get; set; }
        /// <summary>
        /// ServiceOrderId and AssetServiceRecordId above are non-nullable and read 0 when unset,
        /// unlike the optional ids elsewhere in this class.
        /// </summary>
        public int                  ServiceOrderId               { get; set; }
        public byte[]               DataVersion                  { get; set; }
        /// <summary>
        /// ServiceTotal, RepairsTotal and PartsTotal each have a matching Override flag, and the
        /// flags are stored values only.
        /// </summary>
        public decimal?             ServiceTotal                 { get; set; }
        public bool                 OverrideServiceTotal         { get; set; }
        public decimal?             RepairsTotal                 { get; set; }
        public bool                 OverrideRepairsTotal         { get; set; }
        public decimal?             PartsTotal                   { get; set; }
        public decimal?             PartsTotalBeforeDiscount     { get; set; }
        public bool                 OverridePartsTotal           { get; set; }
        /// <summary>
        /// PONumber and PONumberOverride are kept per item, separate from the order's own PoNumber.
        /// </summary>
        public string               PONumber                     { get; set; }
        public bool                 PONumberOverride             { get; set; }
        public bool                 IsLimited                    { get; set; }

        /*change log*/
        public int?                 UpdatedById                     { get; set; }
        public string               UpdatedBy                       { get; set; }
        /// <summary>
        /// The checked, completed and locked stamps each pair a nullable time with a name, and only
        /// checked and completed also keep a nullable user id.
        /// </summary>
        public DateTime?            CheckedOn                       { get; set; }
        public string               CheckedByName                   { get; set; }
        public int?                 CheckedById                     { get; set; }
        public DateTime?            CompletedOn                     { get; set; }
        public string               CompletedByName                 { get; set; }
        public int?                 CompletedById                   { get; set; }        
        public DateTime?            LockedOn                        { get; set; }
        public string               LockedByName                    { get; set; }
        /// <summary>
        /// SentOn, ReceivedOn, ReturnedOn and BackOn are independent nullable times; nothing here
        /// enforces an order between them.
        /// </summary>
        public DateTime?            SentOn                          { get; set; }
        public DateTime?            ReceivedOn                      { get; set; }
        public DateTime?            ReturnedOn                      { get; set; }
        public DateTime?            BackOn                          { get; set; }
        public DateTime             UpdatedOnUtc                    { get; set; }
        public int?                 ServicePricingId                { get; set; }
        /// <summary>
        /// ServicePricingId and SelectedServicePricingId are separate nullable ids, and nothing
        /// here keeps them equal.
        /// </summary>
        public int?                 SelectedServicePricingId        { get; set; }
        public bool                 IsServiceAgreementPricing       { get; set; }

        /*system*/
        public DateTime?            CreatedOn                       { get; set; }
        public int?                 CreatedById                     { get; set; }

        public string               VendorTag                       { get; set; }
        public int?                 ServiceAgreementId              { get; set; }
        public int?                 ServiceAgreementItemId          { get; set; }
    }
}
