/*
 * Two negative integer codes for starting and stopping monitoring.
 */
namespace LorvoRio.DBBR
{
    enum MonitoringState:int
    {
        StartMonitoring = -2,
        StopMonitoring = -1
    }
}
