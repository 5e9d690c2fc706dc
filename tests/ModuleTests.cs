/*
 * Checks how Module.CreateNew sets status and expiration. The CommonTools module is Free with
 * DateTime.MaxValue whatever expiration is passed. The StraightBevelGear module's status follows
 * the expiration it is given.
 */
using System;
using Ixritra.Shared.NetStandard.Enumerations;
using Ixritra.Shared.NetStandard.Models;
using Xunit;

namespace Ixritra.Tests
{
    public class ModuleTests
    {
        [Fact]
        public void FreeModuleIgnoresExpirationAndNeverExpires()
        {
            var module = Module.CreateNew(ModuleNames.CommonTools, DateTime.Now.AddDays(-1));

            Assert.Equal(ModuleStatus.Free, module.Status);
            Assert.Equal(DateTime.MaxValue, module.ExpirationTime);
        }

        [Fact]
        public void ChargedModuleStatusFollowsExpiration()
        {
            // DateTime.MinValue gives Pending rather than Expired, though it lies in the past.
            Assert.Equal(ModuleStatus.Pending, Module.CreateNew(ModuleNames.StraightBevelGear, DateTime.MinValue).Status);
            Assert.Equal(ModuleStatus.Paid, Module.CreateNew(ModuleNames.StraightBevelGear, DateTime.Now.AddDays(1)).Status);
            Assert.Equal(ModuleStatus.Expired, Module.CreateNew(ModuleNames.StraightBevelGear, DateTime.Now.AddDays(-1)).Status);
        }
    }
}
