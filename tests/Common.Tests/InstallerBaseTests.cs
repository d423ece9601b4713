/*
 * Checks what InstallerBase builds from a subclass's service name and dependency override: a
 * process installer and a service installer, inspected without installing anything.
 */
using System.ServiceProcess;
using ProjectBase.Install;
using Xunit;

namespace Advise.Common.Tests
{
    public class InstallerBaseTests
    {
        private class TestInstaller : InstallerBase
        {
            public override string ServiceName
            {
                get { return "CommonTestService"; }
            }

            public override void AddDependencies(ServiceInstallerEx installer)
            {
                installer.ServicesDependedOn = new[] { "EventLog" };
            }
        }

        [Fact]
        public void SetsUpAnAutomaticServiceRestartedOnFailure()
        {
            TestInstaller installer = new TestInstaller();

            Assert.Equal(2, installer.Installers.Count);
            // The service runs as LocalSystem.
            Assert.Equal(ServiceAccount.LocalSystem, ((ServiceProcessInstaller)installer.Installers[0]).Account);
            ServiceInstallerEx service = (ServiceInstallerEx)installer.Installers[1];
            Assert.Equal("CommonTestService", service.ServiceName);
            // The service starts automatically, with its start delayed.
            Assert.Equal(ServiceStartMode.Automatic, service.StartType);
            Assert.True(service.DelayedAutoStart);
            // There is exactly one failure action: a restart after 60000 ms, one minute, which
            // ServiceInstallerEx passes to sc as "restart/60000".
            FailureAction action = Assert.Single(service.FailureActions);
            Assert.Equal(RecoverAction.Restart, action.Action);
            Assert.Equal(60000, action.Delay);
            // The dependency comes from the subclass's override.
            Assert.Equal(new[] { "EventLog" }, service.ServicesDependedOn);
        }
    }
}
