/*
 * Every field except Id is a string, even Type and IsOther, which Food keeps as ints.
 */
namespace MelmeliaModel.JustNeed
{
    public class FoodInfo_sc
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string IsOther { get; set; }
        public string AddTime { get; set; }
    }
}
