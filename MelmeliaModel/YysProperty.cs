/*
 * A plain record: Id, IsLimitUse, IsSys and TypeId are ints, and DwName, Name and ZdName are
 * strings.
 */
namespace MelmeliaModel
{
    public class YysProperty
    {
        public int Id { get; set; }
        public string DwName { get; set; }
        public int IsLimitUse { get; set; }
        public int IsSys { get; set; }
        public string Name { get; set; }
        public int TypeId { get; set; }
        public string ZdName { get; set; }
    }
}
