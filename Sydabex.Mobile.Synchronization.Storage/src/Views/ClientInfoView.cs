/*
 * Plain data holder for per-client summary figures: order and asset counts, company name, employee
 * assignment details and the creation-time range of service orders.
 */
using System;

namespace Sydabex.Mobile.Synchronization.Storage.Views;

public class ClientInfoView
{
    public int ClientCompanyId { get; set; }

    public int OrdersCount { get; set; }

    public int AssetsCount { get; set; }

    public string CompanyName { get; set; }

    public bool IsCurrentEmployeeHaveOrdersAssignment { get; set; }

    public int ProcessingOrdersAssignedToEmployeeCount { get; set; }
    
    public DateTime? FirstServiceOrderCreatedOnUtc { get; set; }

    public DateTime? LastServiceOrderCreatedOnUtc { get; set; }
}
