/*
 * Checks NeedRequestDataSeparately. The login route is classified as false, a whitespace-only
 * route throws ArgumentNullException, and an unknown sync route throws ArgumentException.
 */
using System;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Sync.Extensions;
using Xunit;

namespace Sydabex.Tests.Sync
{
    public class SyncExtensionTests
    {
        [Fact]
        public void Routes_are_classified_and_unknown_or_empty_ones_are_refused()
        {
            Assert.False(ApiConstants.Login.NeedRequestDataSeparately());
            Assert.Throws<ArgumentNullException>(() => " ".NeedRequestDataSeparately());
            Assert.Throws<ArgumentException>(() => "api/sync/nothing".NeedRequestDataSeparately());
        }
    }
}
