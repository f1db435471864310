/*
 * Holds two container names whose values equal the ServiceOrder and ServiceOrderItem strings in
 * EditableSyncModelLookup.
 */
namespace Sydabex.Core.Utils
{
    public static class Containers
    {
        public const string ServiceOrder = "ServiceOrder";
        public const string ServiceOrderItem = "ServiceOrderItem";
    }
}
