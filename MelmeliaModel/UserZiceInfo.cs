/*
 * Only Id and UserId are ints; every other field, BMI included, is stored as text, so no range or
 * format is enforced.
 */
namespace MelmeliaModel
{
    public class UserZiceInfo
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string BMI { get; set; }
        public string BzTz { get; set; }
        public string Jcdxl { get; set; }
        public string Lxtdfw { get; set; }
        public string PcPerson { get; set; }
        public string Tixing { get; set; }
        public string Vervack { get; set; }
        public string VervackRes { get; set; }
        public string Ydxl { get; set; }
    }
}
