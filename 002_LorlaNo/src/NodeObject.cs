namespace LorlaNo
{
    /// <summary>
    /// What a node of the group tree holds in its Tag: a group (GroupNode) or a unit (HostNode).
    /// Status false marks a node whose unit, or some unit beneath it, has a failing check.
    /// </summary>
    public abstract class NodeObject
    {
        public bool Status { get; set; } = true;

        protected abstract void virtual1();

        protected void sayHi()
        {
            System.Console.WriteLine("Hi from " + GetType().Name);
        }
    }
}
