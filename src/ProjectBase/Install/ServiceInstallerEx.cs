/*
 * Installs a Windows service through the base installer and then registers its restart-on-failure
 * settings by running the sc tool. The FailureActions list drives this step. Each action becomes
 * "action/delay", and the actions are joined with "/", so one Restart action after 60000 ms gives
 * "actions= restart/60000". A nonzero sc exit code fails the install.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.ServiceProcess;

namespace ProjectBase.Install
{
    /// <summary>A ServiceInstaller that also sets the service's failure actions once it is installed.</summary>
    public class ServiceInstallerEx : ServiceInstaller
    {
        /// <summary>
        /// Starts empty; while it stays empty, Install runs only the base install and never starts
        /// sc.
        /// </summary>
        public List<FailureAction> FailureActions { get; } = new List<FailureAction>();

        public override void Install(IDictionary stateSaver)
        {
            // The base install must come first, because sc can only change a service that already
            // exists.
            base.Install(stateSaver);
            if (FailureActions.Count == 0)
                return;

            List<string> actions = new List<string>();
            foreach (FailureAction failureAction in FailureActions)
                actions.Add(failureAction.Action.ToString().ToLowerInvariant() + "/" + failureAction.Delay);

            ProcessStartInfo sc = new ProcessStartInfo("sc", String.Format("failure \"{0}\" reset= 0 actions= {1}", ServiceName, String.Join("/", actions)));
            // With UseShellExecute false, sc is started directly and its exit code can be read.
            // CreateNoWindow keeps a console window from appearing.
            sc.UseShellExecute = false;
            sc.CreateNoWindow = true;
            using (Process process = Process.Start(sc))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InstallException("sc failure exited with code " + process.ExitCode);
            }
        }
    }
}
