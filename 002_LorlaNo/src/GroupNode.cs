namespace LorlaNo
{
    /// <summary>
    /// A monitoring group in the tree: its id, its parent's id (-1 for a top-level group), name and
    /// description.
    /// </summary>
    public class GroupNode : NodeObject
    {
        public int idGrupe { get; set; }
        public int idParent { get; set; }
        public string nazivGrupe { get; set; }
        public string opisGrupe { get; set; }

        protected override void virtual1()
        {
            this.sayHi();
        }
    }
}
