/*
 * A plain record of an int Id and five strings, with no behaviour of its own.
 */
namespace MelmeliaModel
{
    public class Wuwei
    {
        public int Id { get; set; }
        public string DbYaocai { get; set; }
        public string Dyqiguan { get; set; }
        public string Gongxiao { get; set; }
        public string Name { get; set; }
        public string Notice { get; set; }
    }
}
