/*
 * Carries one order-transition setting: a company id, an optional client id, the TransitionFlow
 * and Transition enums, and custom prompt text.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Orders;

public sealed class ServiceOrderTransitionResponse : BaseResponse
{
    public int CompanyId { get; set; }

    public int? ClientId { get; set; }

    public TransitionFlow TransitionFlow { get; set; }

    public Transition Transition { get; set; }

    public string CustomPrompt { get; set; }
}
