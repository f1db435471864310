namespace Sydabex.Authorization.Enums
{
    public enum AuthorizationType
    {
        /// <summary>
        /// Listed in declaration order, so Partially has the value zero and is what an unset field
        /// deserializes to.
        /// </summary>
        Partially,
        Online,
        Classic,
        NotSet,
        /// <summary>
        /// Set on the device when there is no connection; the server does not send it.
        /// </summary>
        Offline,
        /// <summary>
        /// The state before the user name is checked; the same value as NotSet, so the next step
        /// can run.
        /// </summary>
        Undefined = NotSet,
    }
}
