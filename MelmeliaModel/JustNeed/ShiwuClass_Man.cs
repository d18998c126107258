/*
 * Only Id is an int; IsSys and Type are strings, unlike in ShiwuClass.
 */
namespace MelmeliaModel.JustNeed
{
    public class ShiwuClass_Man
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FatherFl { get; set; }
        public string IsSys { get; set; }
        public string Type { get; set; }
    }
}
