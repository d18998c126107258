/*
 * A flat record of five strings, Id included, with no logic or checks.
 */
namespace MelmeliaModel.JustNeed
{
    public class SpImport
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string SpType { get; set; }
        public string Fl { get; set; }
    }
}
