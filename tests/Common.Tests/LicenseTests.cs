/*
 * Checks that every licence query reports no licence and that the validity time reads 1970-01-01.
 */
using System;
using Advise.Common.LicenseManagement;
using Xunit;

namespace Advise.Common.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void TheRefusingLibraryGrantsNoLicence()
        {
            XsquareLicenseManager manager = XsquareLicenseManager.Instance;

            Assert.False(manager.HasValidBaseLicense());
            Assert.False(manager.HasValidFullLicense());
            Assert.False(manager.HasValidLicense());
            // DateTime equality compares ticks only, so this matches 1970-01-01 whatever Kind the
            // manager returns.
            Assert.Equal(new DateTime(1970, 1, 1), manager.GetLicenseValidityTime());
        }
    }
}
