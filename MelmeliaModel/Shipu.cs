/*
 * A plain record whose ids, counts and day fields are ints, SpHeat a double, and AddTime and
 * QishiTime strings.
 */
namespace MelmeliaModel
{
    public class Shipu
    {
        public int Id { get; set; }
        public string AddTime { get; set; }
        public int DayNum { get; set; }
        public int DayType { get; set; }
        public int DoType { get; set; }
        /// <summary>
        /// Fid and Sid are ints here, while Food keeps them as strings.
        /// </summary>
        public int Fid { get; set; }
        public string Name { get; set; }
        public int PersonNum { get; set; }
        public int PutoutId { get; set; }
        public string QishiTime { get; set; }
        public int Sid { get; set; }
        public double SpHeat { get; set; }
        public int UserId { get; set; }
        public string WeightDw { get; set; }
    }
}
