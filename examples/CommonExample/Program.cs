/*
 * Runs each part of the shared library once and prints what it reports: the settings instance, the
 * registry serial number, the licence state, and the service installer that a small InstallerBase
 * subclass produces. It then sends a debug entry and a fatal exception through the shared logger,
 * so every configured sink gets one of each.
 */
using System;
using System.Linq;
using Advise.Common;
using Advise.Common.LicenseManagement;
using Advise.Common.Tools.Logging;
using ProjectBase.Install;
using ProjectBase.Tools.Logging;

namespace CommonExample
{
    class Program
    {
        /// <summary>
        /// InstallerBaseTests shows that an equivalent subclass yields a LocalSystem process
        /// installer and a service installer carrying these overrides.
        /// </summary>
        private class ExampleInstaller : InstallerBase
        {
            public override string ServiceName
            {
                get { return "AdviseExampleService"; }
            }

            public override void AddDependencies(ServiceInstallerEx installer)
            {
                installer.ServicesDependedOn = new[] { "EventLog" };
            }
        }

        static void Main()
        {
            ISettings settings = Settings.Instance;
            Console.WriteLine("Settings: Host={0} MirroringEnabled={1} XServerMaxConnection={2} ThreadPoolMinThreads={3} MasterConnectionString={4}",
                settings.Host, settings.MirroringEnabled, settings.XServerMaxConnection.Object, settings.ThreadPoolMinThreads.Object, settings.MasterConnectionString);

            string serialNumber = Registry.SerialNumber;
            // When no serial number is set, it reads as an empty string, as RegistryTests asserts,
            // so it is printed as "none set".
            Console.WriteLine("Serial number: {0}", serialNumber == string.Empty ? "none set" : serialNumber);

            XsquareLicenseManager licence = XsquareLicenseManager.Instance;
            Console.WriteLine("Licence: HasValidLicense={0} GetLicenseValidityTime={1:u}", licence.HasValidLicense(), licence.GetLicenseValidityTime());

            // Index 0 is the process installer and index 1 the service installer, as
            // InstallerBaseTests asserts; nothing is installed here, only the configured object is
            // read.
            ServiceInstallerEx service = (ServiceInstallerEx)new ExampleInstaller().Installers[1];
            Console.WriteLine("Installer: ServiceName={0} StartType={1} DelayedAutoStart={2} FailureActions={3} DependsOn={4}",
                service.ServiceName, service.StartType, service.DelayedAutoStart,
                String.Join(", ", service.FailureActions.Select(a => a.Action + " after " + a.Delay + " ms")), String.Join(", ", service.ServicesDependedOn));

            LoggerHelper.Logger.Log(LogSeverity.DebugInfo, "CommonExample ran every job");
            try
            {
                // Throwing the exception, not just constructing it, gives it a stack trace, which
                // LogFatal then logs through the exception's ToString.
                throw new InvalidOperationException("an example failure");
            }
            catch (Exception ex)
            {
                LoggerHelper.Logger.LogFatal(ex);
            }
        }
    }
}
