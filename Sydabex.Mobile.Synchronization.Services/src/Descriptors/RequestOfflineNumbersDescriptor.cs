/*
 * Carries the token, company, domain, remaining order-number count and progress callback for one
 * request for offline order numbers.
 */
using System;

namespace Sydabex.Mobile.Synchronization.Services.Descriptors
{
    public sealed class RequestOfflineNumbersDescriptor
    {
        public int OrderNumbersLeft { get; set; }
        public Action<string> OnSyncing { get; set; }
        public string Token { get; set; }
        public int CompanyId { get; set; }
        public string Domain { get; set; }
    }
}
