/*
 * Three strings and an int Id; Type is text here.
 */
namespace MelmeliaModel
{
    public class Sixing
    {
        public int Id { get; set; }
        public string Gongxiao { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
