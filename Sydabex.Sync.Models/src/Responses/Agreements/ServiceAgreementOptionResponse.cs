/*
 * Links one service option to a service agreement item by id, with UTC creation and update times.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Agreements
{
    public sealed class ServiceAgreementOptionResponse : BaseResponse
    {
        public int ServiceAgreementItemId { get; set; }
        public int ServiceOptionId { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
    }
}
