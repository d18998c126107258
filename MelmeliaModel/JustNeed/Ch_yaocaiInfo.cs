/*
 * Same shape as BaoJian_SwInfo: Id, IsSys, Name and two text fields, FirstFl and SecondFl.
 */
namespace MelmeliaModel.JustNeed
{
    public class Ch_yaocaiInfo
    {
        public int Id { get; set; }
        public int IsSys { get; set; }
        public string Name { get; set; }
        public string FirstFl { get; set; }
        public string SecondFl { get; set; }
    }
}
