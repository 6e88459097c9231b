/*
 * Records e-mail requests for documents in a local SQL Server CE table called dok_Email, and
 * creates that table when the class is constructed if it does not exist yet. A row can only be
 * added when the current user info reports a working mail account; otherwise an exception is
 * thrown and nothing is written. Rows are read back all at once and deleted one at a time by their
 * identity id.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlServerCe;
using static SGTM.Forms;
using System.Windows.Forms;

namespace SubiektGTMobile.localDB
{
    public class EmailAPI
    {
        DataBase db;
        public EmailAPI(DataBase db)
        {
            this.db = db;
            CreateTables();
        }

        public void AddEmail(int dok_Id, string email, bool kp)
        {
            if (SGTM.AppCode.UserInfo.EmailOK)
            {
                // The kp flag is stored as 1 or 0 because the column is declared as int, not as a
                // boolean type.
                db.RunSQLNonQuery("insert into dok_Email(dok_Id, email, kp) values (@id,@email,@kp)", new SqlCeParameter("@id", dok_Id), new SqlCeParameter("@email", email), new SqlCeParameter("@kp", kp ? 1 : 0));
            }
            else
            {
                throw new Exception("Nie można wysłać wiadomości e-mail. Konto pocztowe nie zostało skonfigurowane.");
            }
        }

        public DataTable GetEmails()
        {
            return db.RunSqlQuery("select * from dok_Email");
        }

        /// <summary>
        /// The id here is the identity column of dok_Email, not the document id passed to AddEmail.
        /// </summary>
        public void UsunEmail(int id)
        {
            db.RunSQLNonQuery("delete from dok_Email where id=@id", new SqlCeParameter("@id", id));
        }


        /// <summary>
        /// Funkcja tworzy tabele w bazie danych jeśli nie istnieją
        /// </summary>
        private void CreateTables()
        {
            if (!db.tableExists("dok_Email"))
            {
                // The identity starts at 1 and steps by 1, and kp falls back to 0 when an insert
                // leaves it out.
                db.createTable("dok_Email", "id INT IDENTITY (1,1)", 
                                            "dok_Id int",
                                            "email nvarchar(255) NULL",
                                            "kp int not null default 0" );
            }
        }
    }

}
