/*
 * A plain data record with no logic: ints hold Id, Type and the two Is-prefixed fields, and
 * strings hold everything else, AddTime included, with no format check.
 */
namespace MelmeliaModel
{
    public class Ch_chufang
    {
        public int Id { get; set; }
        public string AddTime { get; set; }
        public string BieName { get; set; }
        public string Fid { get; set; }
        public string Image { get; set; }
        public int IsShouchang { get; set; }
        public int IsSys { get; set; }
        public string Jy_Sw { get; set; }
        public string Name { get; set; }
        public string Shoupin { get; set; }
        public string Sid { get; set; }
        public string Sl_fangan { get; set; }
        public string Sl_yuanze { get; set; }
        public string Sy_Sw { get; set; }
        public string Sym_desc { get; set; }
        public string Symptom { get; set; }
        public int Type { get; set; }
    }
}
