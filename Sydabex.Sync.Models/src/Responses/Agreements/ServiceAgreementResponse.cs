/*
 * Returns a service agreement's type and status, its non-nullable effective and expiration dates,
 * a client-vendor id, two purchase order numbers and an optional service contract id.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Agreements
{
    public sealed class ServiceAgreementResponse : BaseResponse
    {
        public AgreementType AgreementType { get; set; }
        public ServiceAgreementStatus Status { get; set; }
        public DateTime EffectiveDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int ClientVendorId { get; set; }
        public string PoNumber { get; set; }
        public string SecondaryPoNumber { get; set; }
        public int? ServiceContractId { get; set; }
    }
}
