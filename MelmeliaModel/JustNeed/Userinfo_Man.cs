/*
 * Age is a string here, while UserInfo keeps Age as an int.
 */
namespace MelmeliaModel.JustNeed
{
    public class Userinfo_Man
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Age { get; set; }
        public string Sex { get; set; }
    }
}
