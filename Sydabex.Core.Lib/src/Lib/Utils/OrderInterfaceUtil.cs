using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Core.Lib.Utils
{
    public static class OrderInterfaceUtil
    {
        /// <summary>
        /// The contract's grace period when it sets one, the vendor's otherwise.
        /// </summary>
        public static int CalculatedGracePeriod(int? contractGracePeriod, int vendorGracePeriod)
        {
            return contractGracePeriod ?? vendorGracePeriod;
        }

        /// <summary>
        /// An order in a final status can no longer be edited.
        /// </summary>
        public static bool IsReadonlyOrder(ServiceOrderStatus orderStatus)
        {
            return orderStatus.IsFinal();
        }
    }
}
