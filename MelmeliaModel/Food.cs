/*
 * A plain record for one food, as passed to FoodService.AddFood and returned by GetFoodById and
 * GetAllFoods in the example; it has no logic of its own.
 */
namespace MelmeliaModel
{
    public class Food
    {
        public int Id { get; set; }
        public int IsOther { get; set; }
        public int PutOutId { get; set; }
        public int ShState { get; set; }
        public int Type { get; set; }
        public int IsSys { get; set; }
        public int IsShouchang { get; set; }
        public string AddTime { get; set; }
        public string BieName { get; set; }
        public string BqImage { get; set; }
        /// <summary>
        /// Fid is text; the example stores a ShiwuClass id in it as classId.ToString().
        /// </summary>
        public string Fid { get; set; }
        public string Gongxiao { get; set; }
        public string Image { get; set; }
        public string JkTip { get; set; }
        public string Kouwei { get; set; }
        public string Leibie { get; set; }
        public string Name { get; set; }
        public string Shoupin { get; set; }
        public string Sid { get; set; }
        public string SlImage { get; set; }
        public string SyEffct { get; set; }
        public string SyRenqun { get; set; }
        public string Tiaoliao { get; set; }
        /// <summary>
        /// Weight is a string, such as "100", which the example prints followed by g.
        /// </summary>
        public string Weight { get; set; }
        public string XxJieshao { get; set; }
        public string Fuliao { get; set; }
        public string YyValue { get; set; }
        public string Zhuliao { get; set; }
        public string Zuofa { get; set; }
    }
}
