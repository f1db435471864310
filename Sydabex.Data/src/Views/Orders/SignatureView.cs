/*
 * Holds raw signature bytes and the optional time of signing.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders
{
    public class SignatureView : IQueryView
    {
        public byte[] Signature { get; set; }

        public DateTime? SignedOn { get; set; }
    }
}
