/*
 * A plain property bag with no behaviour: Id, Type, IsShouchang and IsSys are ints, and every
 * other field, AddTime and Fid included, is an unchecked string.
 */
namespace MelmeliaModel
{
    public class Ch_yaocai
    {
        public int Id { get; set; }
        public string AddTime { get; set; }
        public string BieName { get; set; }
        public string Fid { get; set; }
        public string Gn_zz { get; set; }
        public string Gongneng { get; set; }
        public string Image { get; set; }
        public int IsShouchang { get; set; }
        public int IsSys { get; set; }
        public string Name { get; set; }
        public string Notice { get; set; }
        public string Property { get; set; }
        public string Shoupin { get; set; }
        public string Sid { get; set; }
        /// <summary>
        /// Sixing and Wuwei are plain strings here, not instances of the Sixing or Wuwei classes.
        /// </summary>
        public string Sixing { get; set; }
        public int Type { get; set; }
        public string Wuwei { get; set; }
        public string Xwgj { get; set; }
        public string Yongfa { get; set; }
    }
}
