using System;
using System.ServiceProcess;

namespace Alachisoft.GardaRia.ServiceControl
{
    /// <summary>
    /// Starts and stops a Windows service of a node through the node's Service Control Manager.
    /// Each call waits for the service to reach the state and throws
    /// <see cref="System.ServiceProcess.TimeoutException"/> when that takes longer than the
    /// timeout given. An empty node name is this machine.
    /// </summary>
    internal static class WindowsService
    {
        /// <summary>Starts the service unless it runs.</summary>
        public static void Start(string serviceName, string serverName, TimeSpan timeout)
        {
            using (ServiceController service = new ServiceController(serviceName, MachineName(serverName)))
            {
                Start(service, timeout);
            }
        }

        /// <summary>Stops the service if it runs.</summary>
        public static void Stop(string serviceName, string serverName, TimeSpan timeout)
        {
            using (ServiceController service = new ServiceController(serviceName, MachineName(serverName)))
            {
                Stop(service, timeout);
            }
        }

        /// <summary>Stops the service if it runs and starts it again, both within the timeout.</summary>
        public static void Restart(string serviceName, string serverName, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            using (ServiceController service = new ServiceController(serviceName, MachineName(serverName)))
            {
                Stop(service, timeout);
                TimeSpan left = end - DateTime.Now;
                Start(service, left > TimeSpan.Zero ? left : TimeSpan.Zero);
            }
        }

        private static void Start(ServiceController service, TimeSpan timeout)
        {
            if (service.Status != ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.StartPending)
                service.Start();
            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
        }

        private static void Stop(ServiceController service, TimeSpan timeout)
        {
            if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                service.Stop();
            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
        }

        private static string MachineName(string serverName)
        {
            return string.IsNullOrEmpty(serverName) ? "." : serverName;
        }
    }
}
