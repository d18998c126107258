/*
 * Every field is a string here, Id and UserId too, while Shipu keeps those and DayType as ints.
 */
namespace MelmeliaModel.JustNeed
{
    public class Shipu_Cgx
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string AddTime { get; set; }
        public string Name { get; set; }
        public string DayType { get; set; }
        public string SpType { get; set; }
    }
}
