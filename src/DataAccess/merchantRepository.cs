extern alias sqlitenet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using sqlitenet::SQLite;

namespace DataAccess
{
    /// <summary>
    /// The merchant table, in one database file in the user's personal folder.
    /// </summary>
    public static class merchantRepository
    {
        static string DatabasePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "veldaria.db3");

        static SQLiteConnection Open()
        {
            var db = new SQLiteConnection(DatabasePath);
            db.CreateTable<merchant>();
            return db;
        }

        public static List<merchant> Getmerchant()
        {
            using (var db = Open())
                return db.Table<merchant>().ToList();
        }

        public static merchant Getmerchant(int id)
        {
            using (var db = Open())
                return db.Table<merchant>().FirstOrDefault(m => m.Id == id);
        }

        /// <summary>Inserts a merchant whose Id is 0, and updates the row with its Id otherwise.</summary>
        public static int Savemerchant(merchant item)
        {
            using (var db = Open())
                return item.Id != 0 ? db.Update(item) : db.Insert(item);
        }
    }
}
