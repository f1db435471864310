/*
 * Names the synchronization modules; with no explicit values they are numbered 0 to 10 in declared
 * order.
 */
namespace Sydabex.Mobile.Synchronization.Services.Enums
{
    public enum ModuleName
    {
        Common,
        Company,
        Product,
        Site,
        Level,
        Standard,
        Schedule,
        Asset,
        Order,
        OrderNumber,
        Measurement,
    }
}
