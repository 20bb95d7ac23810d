using System;
using System.ServiceProcess;

namespace MitaBex.Utils
{
    /// <summary>
    /// Starts and queries Windows services by name. Where there is no service manager (Mono on
    /// Linux), a service is a program the user starts himself (such as a stand-in): StartService
    /// only logs, and ServiceIsRunning reports true, so the caller goes on to reach the service
    /// through its socket and fails there if nothing listens.
    /// </summary>
    public static class ServiceUtils
    {
        static bool HasServiceManager => Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// Starts the service unless it runs, and waits up to 10 s for it to run.
        /// </summary>
        public static void StartService(string name)
        {
            if (!HasServiceManager)
            {
                Logger.Debug($"No service manager here: service [{name}] must already run.");
                return;
            }
            using (var sc = new ServiceController(name))
            {
                if (sc.Status == ServiceControllerStatus.Running)
                    return;
                Logger.Info($"Starting service [{name}]...");
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
            }
        }

        public static bool ServiceIsRunning(string name)
        {
            if (!HasServiceManager)
                return true;
            using (var sc = new ServiceController(name))
                return sc.Status == ServiceControllerStatus.Running;
        }
    }
}
