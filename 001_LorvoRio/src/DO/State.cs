/*
 * Integer test results -1, 0 and 1; stats count only Success.
 */
namespace LorvoRio.DO
{
    enum State : int
    {
        NoMonitoring = -1,
        failed = 0,
        Success = 1
    }
}
