// Stands in for sqlite-net's SQLite3.Config, which the served sqlite-net-pcl no longer has.
// It hands on to SQLitePCLRaw's sqlite3_config, with the same provider that sqlite-net uses.
namespace SQLite
{
    public static class SQLite3
    {
        public enum ConfigOption : int
        {
            Serialized = 3
        }

        public static int Config(ConfigOption option)
        {
            SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_e_sqlite3());
            return SQLitePCL.raw.sqlite3_config((int)option);
        }
    }
}
