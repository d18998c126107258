/*
 * Same fields and types as ChufangClass, with no behaviour of its own.
 */
namespace MelmeliaModel
{
    public class MedicineClass
    {
        public int Id { get; set; }
        public int FatherId { get; set; }
        public int IsSys { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
    }
}
