/*
 * A plain user record with no logic: Age, Shengao, Tizhong and Xwei are ints, while BirthDay is a
 * string, so nothing keeps Age consistent with BirthDay.
 */
namespace MelmeliaModel
{
    public class UserInfo
    {
        public int Id { get; set; }
        public string Address { get; set; }
        public int Age { get; set; }
        public string BirthDay { get; set; }
        public string Email { get; set; }
        public string FromPlace { get; set; }
        public string GzDw { get; set; }
        /// <summary>
        /// IsYer is a string, unlike the int Is-prefixed fields of the other records.
        /// </summary>
        public string IsYer { get; set; }
        public string Jianfei { get; set; }
        public string Jibing { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Photo { get; set; }
        public string Qq { get; set; }
        public string Region { get; set; }
        public string Sex { get; set; }
        public string SfzCard { get; set; }
        public int Shengao { get; set; }
        public string Shoupin { get; set; }
        public int Tizhong { get; set; }
        public string Work { get; set; }
        public string WorkHard { get; set; }
        public int Xwei { get; set; }
        public string Yunqi { get; set; }
    }
}
