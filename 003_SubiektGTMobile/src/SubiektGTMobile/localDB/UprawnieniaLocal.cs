/*
 * Checks user permissions against a local SQL Server CE table that holds one row per granted
 * permission id; the constructor creates that table if it is missing. `MaUprawnienie` answers for
 * a single id by counting matching rows. `SprawdzUprawnienie` checks several ids, builds one
 * message listing every missing permission with its dictionary name, and shows it as a single
 * dialog.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Common;
using SGTM;
using SGTM.AppCode;

namespace SubiektGTMobile.localDB
{
    public class UprawnieniaLocal
    {
        DataBase db;
        public UprawnieniaLocal(DataBase db)
        {
            this.db = db;
            CreateTables();
        }

        public bool MaUprawnienie(int upr_Id)
        {
            // Because `upr_Id` is the primary key the count is 0 or 1, so the result is simply
            // whether the id is stored.
            return ((int)db.RunSqlQueryScalar("SELECT COUNT(*) FROM pd__Uprawnienia WHERE upr_Id=@id",
                        new SqlCeParameter("@id",upr_Id))
                        ) > 0;
        }

        /// <summary>
        /// All ids are checked, not just the first one that fails, so the message lists everything
        /// missing. With no ids the method returns true and shows nothing, and an id passed twice
        /// is listed twice.
        /// </summary>
        public bool SprawdzUprawnienie(MasterForm form, params int[] uprawnieniaId)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("Brak uprawnień:\n");
            bool ret = true;
            for (int i = 0; i < uprawnieniaId.Length; i++)
                if (!MaUprawnienie(uprawnieniaId[i]))
                {
                    sb.Append("- ");
                    sb.Append(GetErrorMessage(uprawnieniaId[i]));
                    sb.Append("\n");
                    ret = false;
                }

            if (!ret)
            {
                Forms.tmgBox.ShowDialogMessageBox(form, sb.ToString(), 1, "Ok", null);
                return false;
            }
            return true;
        }

        public string GetErrorMessage(int upr_Id)
        {
            return LocalDatabase.Slowniki.Uprawnienia_getName(upr_Id);
        }

        private void CreateTables()
        {
            if (!db.tableExists("pd__Uprawnienia"))
            {
                db.createTable("pd__Uprawnienia",
                            "upr_Id int PRIMARY KEY"
                            );
            }
        }
    }
}
