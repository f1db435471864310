using System;

namespace Sydabex.Core.Lib.Exceptions.Database
{
    /// <summary>
    /// A record that the operation needs does not exist in the database.
    /// </summary>
    public class SydabexNotFoundException : Exception
    {
        public SydabexNotFoundException()
        {
        }

        public SydabexNotFoundException(string message)
            : base(message)
        {
        }
    }
}
