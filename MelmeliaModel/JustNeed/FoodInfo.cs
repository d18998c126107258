/*
 * A flat record of Id and IsSys as ints and five strings; Heat is held as text, not as a number.
 */
namespace MelmeliaModel.JustNeed
{
    public class FoodInfo
    {
        public int Id { get; set; }
        public int IsSys { get; set; }
        public string FoodName { get; set; }
        public string FirstFl { get; set; }
        public string SecondFl { get; set; }
        public string FoodType { get; set; }
        public string Heat { get; set; }
    }
}
