/*
 * Checks that Logon.Send returns true when given the account the running server was configured
 * with.
 */
using dmsgw.Auth;
using Xunit;

namespace dmsgw.Tests
{
    public class LogonTests
    {
        [Fact]
        public void LogonWithTheRightAccountSucceeds()
        {
            Assert.NotNull(NaccsStandIn.Server);
            Assert.True(new Logon().Send(null, NaccsStandIn.User, NaccsStandIn.Password));
        }
    }
}
