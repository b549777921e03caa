/*
 * Drives the monitoring service without a service host: reflection invokes ServiceBase's protected
 * OnStart with an empty argument array, and later OnStop, so a test can start, exercise and stop
 * it.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using LorvoRio;

namespace Tests.Service
{
    /// <summary>Starts and stops the service as the service host does, through OnStart and OnStop.</summary>
    static class ServiceRunner
    {
        public static MonitoringService Start()
        {
            var svc = new MonitoringService();
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(svc, new object[] { new string[0] });
            return svc;
        }

        public static void Stop(MonitoringService svc)
        {
            typeof(ServiceBase).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(svc, null);
            // Waits 1.5 s after OnStop before the test continues.
            System.Threading.Thread.Sleep(1500);
        }
    }
}
