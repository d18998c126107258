/*
 * Name and Danwei as text, with RnisVal as a double.
 */
namespace MelmeliaModel.YzPlat
{
    public class Rnis_zice
    {
        public string Name { get; set; }
        public string Danwei { get; set; }
        public double RnisVal { get; set; }
    }
}
