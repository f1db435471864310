/*
 * Pairs a tool id with whether that tool requires security verification.
 */
namespace Sydabex.Core.Shared.Models.Tools
{
    public class SecurityVerificationView
    {
        public int ToolId { get; set; }
        public bool RequiredSecurityVerification { get; set; }
    }
}
