/*
 * Holds the first and last service order creation times for one client company; either may be
 * null.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Clients
{
    public class FirstAndLastClientOrderDateResponse : BaseResponse
    {
        public DateTime? FirstServiceOrderCreatedOnUtc { get; set; }

        public DateTime? LastServiceOrderCreatedOnUtc { get; set; }

        public int ClientCompanyId { get; set; }
    }
}
