namespace Sydabex.Core.Lib.Authorize.Enums
{
    /// <summary>
    /// What a company asks to do with an order's fulfilment.
    /// </summary>
    public enum AuthorizeType
    {
        /// <summary>
        /// Change the order itself, e.g. add services: either party, while the order is not final.
        /// </summary>
        Modification = 0,

        /// <summary>
        /// Change the order's fulfilment data: the fulfilling party, while the order is not final.
        /// </summary>
        SERVICE_ORDER = 1,

        /// <summary>
        /// Work on fulfilment from the screens: the fulfilling party, whatever the order status.
        /// </summary>
        CodeBehind = 2
    }
}
