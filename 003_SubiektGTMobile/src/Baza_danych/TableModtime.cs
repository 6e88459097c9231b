/*
 * Stores one bigint value per string key in the tableModtimes table, used as the last modification
 * time for that key. The constructor makes sure the table exists and then reads the key's row. If
 * that read fails, it inserts the row, so later getVal and setVal calls have a row to work on. A
 * freshly inserted row holds -1 until setVal is called.
 */
using System;
using System.Linq;
using System.Data.SqlServerCe;
using System.Data;

namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// Tablica przechowujaca najoststenie czasy modyfikacji....
    /// </summary>
    public class TableModtime
    {
        DataBase db;
        string id;
        public TableModtime(string id, DataBase db)
        {
            this.db = db;
            this.id = id;
            createTables();
            // A missing row makes getVal fail on Rows[0], and that failure is what triggers the
            // insert below. Any other error while reading also leads to an insert attempt.
            try
            {
                getVal();
            }
            catch (Exception )
            {
                db.RunSQLNonQuery("insert into tableModtimes (id) values(@id)", new SqlCeParameter("@id", id));
            }

        }

        public Int64 getVal()
        {
            DataTable wsk = db.RunSqlQuery("select czas from tableModtimes where id=@id", new SqlCeParameter("@id", id));
            return (Int64)wsk.Rows[0][0];
        }

        public void setVal(Int64 val)
        {
            // If no row matches the id, the update changes nothing and reports no error.
            db.RunSQLNonQuery("UPDATE tableModtimes SET czas=@czas WHERE id=@id", new SqlCeParameter("@czas",val), new SqlCeParameter("@id",id)); 
        }


        private void createTables()
        {
            if (!db.tableExists("tableModtimes"))
            {
                // Keys longer than 100 characters cannot be stored, and each key can appear only
                // once.
                db.createTable("tableModtimes", "id nvarchar(100) PRIMARY KEY", "czas bigint NOT NULL DEFAULT -1");
            }        
        }

    }
}
