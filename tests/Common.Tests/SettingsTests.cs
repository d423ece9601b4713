/*
 * Checks that Settings.Instance exposes the test app config's host, mirroring flag, the two
 * numeric limits read through Object, and the master connection string.
 */
using Xunit;

namespace Advise.Common.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void InstanceReadsTheAppConfig()
        {
            ISettings settings = Settings.Instance;

            Assert.Equal("127.0.0.1", settings.Host);
            Assert.True(settings.MirroringEnabled);
            Assert.Equal(20, settings.XServerMaxConnection.Object);
            Assert.Equal(8, settings.ThreadPoolMinThreads.Object);
            Assert.Equal("Data Source=127.0.0.1;Initial Catalog=Master", settings.MasterConnectionString);
        }
    }
}
