/*
 * Keeps a local copy of the permission ids held by the current user in pd__Uprawnienia, along with
 * a single tick value in pd__Uprawnienia_timestamp. The constructor creates both tables inside one
 * transaction and clears the Updated flag. UpdateUprawnienia replaces the whole permission set in
 * one transaction and sets Updated only when it succeeds. Permission checks count matching rows,
 * and SprawdzUprawnienie gathers every missing permission into a single dialog that uses names
 * taken from the dictionary.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using static SGTM.Forms;
using System.Windows.Forms;

namespace SubiektGTMobile.localDB
{
    public class UprawnieniaAPI
    {
        DataBase db;
        /// <summary>
        /// This becomes true after a successful UpdateUprawnienia on this instance, and outside
        /// code can also set it through the property.
        /// </summary>
        bool updated;
        public bool Updated
        {
            get { return updated; }
            set { updated = value; }
        }

        public UprawnieniaAPI(DataBase db)
        {
            this.db = db;
            CreateTables();
            updated = false;
        }

        /// <summary>
        /// Zwraca true gdy obecny uzytkownik ma dane uprawnienie
        /// </summary>
        public bool MaUprawnienie(int upr_Id)
        {
            // Because upr_Id is the primary key, the count is either 0 or 1.
            int iloscWystapien = (int)db.RunSqlQueryScalar("SELECT COUNT(*) FROM pd__Uprawnienia WHERE upr_Id=@id", new SqlCeParameter("@id",upr_Id));
            return iloscWystapien > 0;
        }

        /// <summary>
        /// Funckcja pobiera liste wymaganych uprawnien. Jesli jakiegos brakuje wyswietla komunikat z oznaczeniem tych uprawnien.
        /// Zwraca true gdy jest komplet wymiaganych uprawnien.
        /// </summary>
        public bool SprawdzUprawnienie(SGTM.MasterForm form, params int[] uprawnieniaId)
        {
            StringBuilder sb = new StringBuilder("Brak uprawnień:\n");
            bool komplet = true;

            // The loop does not stop at the first missing id, so every missing permission is
            // listed. For example, with ids {3, 7} where only 7 is missing, the text becomes the
            // header plus "- " and the name of 7, and the method returns false. With no ids, it
            // returns true and shows no dialog.
            for (int i = 0; i < uprawnieniaId.Length; i++)
            {
                if (!MaUprawnienie(uprawnieniaId[i]))
                {
                    sb.Append("- ");
                    sb.Append(GetErrorMessage(uprawnieniaId[i]));
                    sb.Append("\n");
                    komplet = false;
                }

            }

            if(!komplet)
                tmgBox.ShowDialogMessageBox(form, sb.ToString() ,1u , "Ok", null);

            return komplet;
        }

        public string GetErrorMessage(int upr_Id)
        {
            return LocalDatabase.Slowniki.Uprawnienia_getName(upr_Id);
        }

        /// <summary>
        /// Aktualizuje bazę danych w której są zapisane informacje jakie ma uprawnienia obecny użytkownik
        /// </summary>
        public void UpdateUprawnienia(System.Data.DataTable nowe)
        {
            db.BeginTransaction();
            try
            {
                // Deleting first removes permissions that are absent from the new set. Because
                // this runs inside the transaction, a failure keeps the previous set. A duplicate
                // id in nowe breaks the primary key, which causes a rollback.
                db.RunSQLNonQuery("DELETE FROM pd__Uprawnienia");

                foreach (DataRow item in nowe.Rows)
                {
                    // The first column of each row must hold an int, otherwise the cast throws and
                    // the whole update is rolled back.
                    db.RunSQLNonQuery("INSERT INTO pd__Uprawnienia(upr_Id) VALUES(@id)", new SqlCeParameter("@id", (int)item[0]));
                }

                db.CommitTransaction();
                updated = true;
            }
            catch (Exception ex)
            {
                db.RollBack();
                throw ex;
            }
 
        }

        public long GetTimestamp()
        {
            // On creation the table is seeded with a single row holding -1, so this returns -1
            // until SetTimestamp is called.
            return (long)db.RunSqlQueryScalar("SELECT tick FROM pd__Uprawnienia_timestamp");
        }

        public void SetTimestamp(long newTimestamp)
        {
            // The update has no WHERE clause, so it rewrites every row, and the shown code creates
            // only the single seeded row.
            db.RunSQLNonQuery("UPDATE pd__Uprawnienia_timestamp SET tick=@tick", new SqlCeParameter("@tick", newTimestamp));
        }

        /// <summary>
        /// Funkcja tworzy tabele w bazie danych jeśli nie istnieją
        /// </summary>
        private void CreateTables()
        {
            db.BeginTransaction();
            try
            {
                if (!db.tableExists("pd__Uprawnienia"))
                {
                    db.createTable("pd__Uprawnienia", "upr_Id int PRIMARY KEY");
                }

                if (!db.tableExists("pd__Uprawnienia_timestamp"))
                {
                    db.createTable("pd__Uprawnienia_timestamp", "tick bigint PRIMARY KEY");
                    db.RunSQLNonQuery("INSERT INTO pd__Uprawnienia_timestamp(tick) VALUES(-1)");
                }
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                db.RollBack();
                throw ex;
            }
        }
    }

}
