/*
 * Stored by ShiwuClassService.AddShiwuClass as a ShiWuFlTable row whose columns bear these names;
 * the table assigns Id on insert.
 */
namespace MelmeliaModel
{
    public class ShiwuClass
    {
        public int Id { get; set; }
        public string BieName { get; set; }
        public int FatherId { get; set; }
        public string Image { get; set; }
        public int IsSys { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
        public int Type { get; set; }
    }
}
