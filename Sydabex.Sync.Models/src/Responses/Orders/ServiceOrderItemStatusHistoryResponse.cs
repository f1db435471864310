/// System Namespaces
using System;

namespace Sydabex.Sync.Models.Responses.Orders;

public sealed class ServiceOrderItemStatusHistoryResponse : BaseResponse
{
    /// <summary>
    /// Both status names are stored as plain text, so no enum checks their values.
    /// </summary>
    public string PreviousStatusName { get; set; }

    public string SelectedStatusName { get; set; }

    public int ServiceOrderItemId { get; set; }

    public int EmployeeId { get; set; }

    public string Explanation { get; set; }

    public bool IsPasswordReentered { get; set; }

    /// <summary>
    /// CreatedOn is kept apart from CreatedOnUtc, and the type does not derive one from the other.
    /// </summary>
    public System.DateTime CreatedOn { get; set; }

    public DateTime UpdatedOnUtc { get; set; }

    public DateTime CreatedOnUtc { get; set; }
}
