/*
 * A flat record of four strings, NuliValue and NowValue included, with no logic.
 */
namespace MelmeliaModel.JustNeed
{
    public class Jkfx_model1
    {
        public string Name { get; set; }
        public string NuliValue { get; set; }
        public string NowValue { get; set; }
        public string Mark { get; set; }
    }
}
