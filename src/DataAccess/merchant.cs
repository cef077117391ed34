extern alias sqlitenet;
using sqlitenet::SQLite;

namespace DataAccess
{
    /// <summary>
    /// The logged-in merchant as the web service returned it, with the remembered user and pass.
    /// The screens keep one row, Id 1.
    /// </summary>
    public class merchant
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string lblMerchantid { get; set; }
        public string lblMerchantName { get; set; }
        public string lblPoint { get; set; }
        public string lblRial { get; set; }
        public string lblerr { get; set; }
        public string user { get; set; }
        public string pass { get; set; }
        public string fc { get; set; }
    }
}
