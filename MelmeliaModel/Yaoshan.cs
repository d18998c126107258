/*
 * A plain record laid out much like Food, with Zhuliao, Fuliao, Tiaoliao and Zuofa as strings, but
 * with Fid and Sid as ints where Food has strings.
 */
namespace MelmeliaModel
{
    public class Yaoshan
    {
        public int Id { get; set; }
        public string AddTime { get; set; }
        public int Fid { get; set; }
        public string Fuliao { get; set; }
        public string Image { get; set; }
        public int IsShouchang { get; set; }
        public int IsSys { get; set; }
        public string JkTip { get; set; }
        public string Kouwei { get; set; }
        public string Name { get; set; }
        public string Shoupin { get; set; }
        public int Sid { get; set; }
        public string SyEffct { get; set; }
        public string Tiaoliao { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Weight is text, as in Food.
        /// </summary>
        public string Weight { get; set; }
        public string XxJieshao { get; set; }
        public string Zhuliao { get; set; }
        public string Zuofa { get; set; }
    }
}
