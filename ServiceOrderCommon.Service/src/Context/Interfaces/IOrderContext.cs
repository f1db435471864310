/*
 * Get-only contract exposing employee and company views and a client local time to order code.
 */
using ServiceOrderCommon.Service.Context.Views;

namespace ServiceOrderCommon.Service.Context.Interfaces;

public interface IOrderContext
{
    OrderContextEmployeeView Employee { get; }

    OrderContextCompanyView Company { get; }

    DateTime ClientLocalTime { get; }
}
