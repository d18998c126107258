/*
 * A flat record of four strings, Weight among them, with no numeric checks.
 */
namespace MelmeliaModel.JustNeed
{
    public class Yys_FoodAdd
    {
        public string YysName { get; set; }
        public string Danwei { get; set; }
        public string ZdName { get; set; }
        public string Weight { get; set; }
    }
}
