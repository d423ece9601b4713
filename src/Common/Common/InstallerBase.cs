/*
 * Provides a base for installing a Windows service that runs as LocalSystem, starts automatically
 * with delayed start, and has a restart recovery action. A derived class supplies the service name
 * and may add dependencies; the constructor configures both installers, lets the subclass adjust
 * the service installer, then registers them, logging and rethrowing any failure.
 */
using System;
using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration.Install;
using Advise.Common.Tools.Logging;
using ProjectBase.Install;


namespace Advise.Common
{
    public abstract class InstallerBase : Installer
    {
        protected ServiceProcessInstaller serviceProcessInstaller;
        protected ServiceInstallerEx serviceInstaller;

        /// <summary>
        /// Read from the base constructor before any derived constructor body runs, so an override
        /// must not depend on state a derived constructor assigns.
        /// </summary>
        public abstract string ServiceName { get; }

        public InstallerBase()
        {
            try
            {
                serviceProcessInstaller = new ServiceProcessInstaller();
                serviceInstaller = new ServiceInstallerEx();

                // LocalSystem needs no credentials, so username and password are cleared.
                serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
                serviceProcessInstaller.Username = null;
                serviceProcessInstaller.Password = null;

                serviceInstaller.DisplayName = ServiceName;
                serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
                serviceInstaller.FailureActions.Add(new FailureAction(RecoverAction.Restart, 60000));
                serviceInstaller.ServiceName = ServiceName;
                serviceInstaller.DelayedAutoStart = true;

                // Runs after the service installer is configured and before it is added to
                // Installers, so an override can still change it.
                AddDependencies(serviceInstaller);

                this.Installers.Add(serviceProcessInstaller);
                this.Installers.Add(serviceInstaller);
            }
            catch (Exception ex)
            {
                // Records the failure through the shared logger, then rethrows so the install
                // still fails.
                LoggerHelper.Logger.LogFatal(ex);
                throw;
            }
        }

        public virtual void AddDependencies(ServiceInstallerEx installer)
        {

        }
    }
}
