/*
 * Like ChufangClass and MedicineClass, but with no Type field.
 */
namespace MelmeliaModel
{
    public class ShipuClass
    {
        public int Id { get; set; }
        public int FatherId { get; set; }
        public int IsSys { get; set; }
        public string Name { get; set; }
    }
}
