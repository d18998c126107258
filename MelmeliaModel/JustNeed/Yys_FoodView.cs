/*
 * Two strings only; YysWeight is text, not a number.
 */
namespace MelmeliaModel.JustNeed
{
    public class Yys_FoodView
    {
        public string YysName { get; set; }
        public string YysWeight { get; set; }
    }
}
