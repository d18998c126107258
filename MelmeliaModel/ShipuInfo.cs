/*
 * A plain row of ints plus two strings, SwName and YlList; SwWeight is a whole number here, unlike
 * Baojian_Sw's decimal Weight.
 */
namespace MelmeliaModel
{
    public class ShipuInfo
    {
        public int Id { get; set; }
        public int CanId { get; set; }
        public int DayId { get; set; }
        public int ShipuId { get; set; }
        public int SwId { get; set; }
        public string SwName { get; set; }
        public int SwWeight { get; set; }
        public int SwTypeId { get; set; }
        public string YlList { get; set; }
    }
}
