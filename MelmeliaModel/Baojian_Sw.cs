/*
 * A plain data record with one settable property per field and no behaviour, so nothing checks or
 * converts values as they are set or read; AddTime is kept as text, not as a DateTime.
 */
namespace MelmeliaModel
{
    public class Baojian_Sw
    {
        public int Id { get; set; }
        public string AddTime { get; set; }
        public string BieName { get; set; }
        public string Bjgl { get; set; }
        public string Cpjs { get; set; }
        public string Cptd { get; set; }
        public string Fid { get; set; }
        public string Guige { get; set; }
        public string Image { get; set; }
        public int IsShouchang { get; set; }
        public int IsSys { get; set; }
        public string Name { get; set; }
        public string Notice { get; set; }
        public string Pfzc { get; set; }
        public string Pro_area { get; set; }
        public string Pzwh { get; set; }
        public string Saveff { get; set; }
        public string Sbdw { get; set; }
        public string Shoupin { get; set; }
        public string Sid { get; set; }
        public string Syff { get; set; }
        public string SyPerson { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Weight is a decimal here, whereas Food and Yaoshan keep Weight as a string.
        /// </summary>
        public decimal Weight { get; set; }
    }
}
