namespace Sydabex.Authorization.Enums
{
    public enum AuthorizationType
    {
        /// <summary>
        /// Listed in declaration order, so Partially has the value zero and is what an unset field
        /// deserializes to.
        /// </summary>
        Partially,
        SSO,
        Classic,
        Unset,
    }
}
