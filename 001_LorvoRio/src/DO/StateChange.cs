/*
 * Empty public class with only a parameterless constructor.
 */
namespace LorvoRio.DO
{
    public class StateChange
    {
        public StateChange()
        {
        }
    }
}
