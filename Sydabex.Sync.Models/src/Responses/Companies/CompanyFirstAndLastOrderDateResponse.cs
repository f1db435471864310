/*
 * Holds a company's first and last service order creation times; either may be null.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Companies
{
    public class CompanyFirstAndLastOrderDateResponse : BaseResponse
    {
        public DateTime? FirstServiceOrderCreatedOnUtc { get; set; }

        public DateTime? LastServiceOrderCreatedOnUtc { get; set; }
    }
}
