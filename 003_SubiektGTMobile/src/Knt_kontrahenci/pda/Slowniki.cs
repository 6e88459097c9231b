/*
 * Keeps local SQL Server Compact copies of reference lists (discounts, VAT rates, regions,
 * countries, groups, features, price levels, credit terms, document defaults, printers, ports,
 * permissions) and translates between their numeric ids and display names. The constructor creates
 * any missing table through db, fills the printer, port and permission tables once, builds
 * in-memory lists for goods kinds, document kinds and discounts, and creates one modification-time
 * tracker per dictionary. The overwrite methods replace a table's whole content with rows supplied
 * by the caller. The getID/getName pairs look up one row and fall back to placeholders: -1 or -2
 * shown as "(brak)"-style labels, or the zlyId/zlaNazwa pair marking a failed lookup.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using Obiekty;

namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// Every method depends on db, which only the constructor sets, and on the tables that
    /// createAllTables makes during construction. Lists returned for display often get placeholder
    /// rows appended in memory; those rows are never stored, so mapping them back to an id relies
    /// on the fallback branches in the matching getID and getName methods.
    /// </summary>
    public class Slowniki
    {
        /// <summary>
        /// Used only by createPanstwaTable; the other queries on this table spell the name
        /// literally, so changing the constant alone moves just the CREATE.
        /// </summary>
        public const string panstwaTableName = "sl_Panstwo";
        /// <summary>
        /// Used only by createGrupaTable; the GrupaKh queries and overwriteGrupa spell the table
        /// name literally.
        /// </summary>
        public const string grupaKhTableName = "sl_GrupaKh";
        /// <summary>
        /// Used only by createDocDefTable; GetDokDefaults and overwriteDocDefTable name
        /// dok_Parametry literally.
        /// </summary>
        public const string docDefTableName = "dok_Parametry";
        /// <summary>
        /// Paired with zlaNazwa: most getName methods return zlaNazwa for an unknown id, and most
        /// getID methods turn zlaNazwa straight back into this -5 without querying, so a failed
        /// lookup keeps a recognisable id on a round trip.
        /// </summary>
        private int zlyId = -5;
        /// <summary>
        /// The label a getName method returns when the id has no row and is not one of the
        /// placeholder ids; matched by exact, case-sensitive string Equals in the getID methods.
        /// </summary>
        private string zlaNazwa = "! błąd słownika !";
        /// <summary>
        /// Polish culture with the decimal separator forced to a dot, created in the constructor.
        /// </summary>
        private System.Globalization.CultureInfo ci;
        /// <summary>
        /// Connection wrapper passed to the constructor; every query, table check and transaction
        /// in this class goes through it.
        /// </summary>
        private DataBase db;
        /// <summary>
        /// Fixed five-row list built in the constructor; its labels match the strings
        /// GetDokumentName returns.
        /// </summary>
        private DataTable rodzajeDokumentow;

        //Drukarki
        #region Portydrukarki
        public DataTable getPortyDrukarki()
        {
            // Only names are returned, aliased to Nazwa like the other dictionary lists; no
            // placeholder row is appended here.
            DataTable toRet = db.RunSqlQuery("select port_Nazwa AS Nazwa from sl_PortyDrukarki");
            return toRet;
        }

        /// <summary>
        /// The early return makes the seed rows go in only when the table is first created. Any
        /// exception rolls the transaction back and is rethrown, so it leaves the Slowniki
        /// constructor.
        /// </summary>
        private void createPortyDrukarkiTable()
        {
            if (db.tableExists("sl_PortyDrukarki")) return;
            try
            {
                db.BeginTransaction();

                db.createTable("sl_PortyDrukarki", new string[]{"port_Id int PRIMARY KEY"
                                                                , "port_Nazwa nvarchar(50) NOT NULL"});
                // Ids are not the COM numbers: network printer takes 10 and COM9 to COM12 take 11
                // to 14, so for example "COM9" maps to id 11 and the id cannot be computed from
                // the port name.
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (0,'Podczerwień')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (10,'Drukarka sieciowa')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (1,'COM1')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (2,'COM2')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (3,'COM3')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (4,'COM4')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (5,'COM5')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (6,'COM6')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (7,'COM7')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (8,'COM8')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (11,'COM9')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (12,'COM10')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (13,'COM11')");
                db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (14,'COM12')");
                db.CommitTransaction();
            }
            catch
            {
                db.RollBack();
                throw;
            }
        }

        /// <summary>
        /// A zlaNazwa argument returns -5 without a query; any other value, null included, goes to
        /// an exact name match. No row gives -1, and if several rows shared a name only the first
        /// row's id would be returned.
        /// </summary>
        public int PortDrukarki_getID(string nazwa)
        {
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select port_Id from sl_PortyDrukarki where port_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        /// <summary>
        /// Unknown id -1 becomes "(brak)" and any other unknown id becomes zlaNazwa, which
        /// PortDrukarki_getID maps back to -5.
        /// </summary>
        public string PortDrukarki_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select port_Nazwa from sl_PortyDrukarki where port_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region RodzajeDrukarki
        public DataTable getRodzajeDrukarki()
        {
            // Returns printer model names under the Nazwa alias with no placeholder row.
            DataTable toRet = db.RunSqlQuery("select druk_Nazwa AS Nazwa from sl_Drukarki");
            return toRet;
        }

        /// <summary>
        /// Same create-once pattern as the ports table: the exists check guards the seed inserts,
        /// and failure rolls back and rethrows.
        /// </summary>
        private void createDrukarkiTable()
        {
            if (db.tableExists("sl_Drukarki")) return;
            try
            {
                db.BeginTransaction();

                db.createTable("sl_Drukarki", new string[]{"druk_Id int PRIMARY KEY"
                                                            , "druk_Nazwa nvarchar(50) NOT NULL" });
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (0,'HP PCL')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (1,'Epson ESC/P 2')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (2,'Epson Stylus COLOR')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (3,'PocketJet II')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (4,'PocketJet 200')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (5,'Canon BJ (300dpi)')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (6,'Canon BJ (360dpi)')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (7,'Amtech')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (8,'Epson LX (9-pin)')");
                // Id 9 is not used, so the ids are not a dense 0-based index into this list.
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (10,'MTE W40')");
                db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (11,'Canon iP90')");
                db.CommitTransaction();
            }
            catch
            {
                db.RollBack();
                throw;
            }
        }

        /// <summary>
        /// zlaNazwa returns -5, an exact name match returns its id, no match returns -1.
        /// </summary>
        public int Drukarki_getID(string nazwa)
        {
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select druk_Id from sl_Drukarki where druk_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        /// <summary>
        /// Unknown -1 gives "(brak)", other unknown ids give zlaNazwa.
        /// </summary>
        public string Drukarki_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select druk_Nazwa from sl_Drukarki where druk_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion RodzajyDrukarki

        #region Uprawnienia

        /// <summary>
        /// Seeds the permission names once, inside a transaction, with sparse ids grouped by area
        /// (1004 to 1022, 1102 to 1168, 1202 and 1203, 1302 and 1303); the ids are inserted out of
        /// numeric order, which the primary key does not care about.
        /// </summary>
        private void createUprawnieniaTable()
        {
            if (db.tableExists("sl_Uprawnienia")) return;
            try
            {
                db.BeginTransaction();

                db.createTable("sl_Uprawnienia", new string[]{"upr_Id int PRIMARY KEY"
                                                            , "upr_Nazwa nvarchar(100) NOT NULL" 
                                                             });

                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1004,'Dokumenty - Wywołaj skutek magazynowy')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1005,'Dokumenty - Cofnij skutek magazynowy')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1014,'Dokumenty - Zmiana daty wystawienia')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1015,'Dokumenty - Zmiana poziomu i rodzaju cen')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1017,'Dokumenty - Zmiana rabatu')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1018,'Dokumenty - Zmiana cen i wartości pozycji')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1022,'Dokumenty - Zmiana skutku magazynowego')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1105,'Faktury sprzedaży - Popraw')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1102,'Faktury sprzedaży - Dodaj fakturę sprzedaży')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1104,'Faktury sprzedaży - Dodaj rachunek sprzedaży')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1119,'Sprzedaż detaliczna - Popraw')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1116,'Sprzedaż detaliczna - Dodaj paragon')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1117,'Sprzedaż detaliczna - Dodaj paragon imienny')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1143,'Zamówienia od klientów - Popraw')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1142,'Zamówienia od klientów - Dodaj')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1159,'Wydania magazynowe - Popraw')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1155,'Wydania magazynowe - Dodaj wydanie zewnętrzne')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1168,'Przyjęcia magazynowe - Popraw')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1165,'Przyjęcia magazynowe - Dodaj przyjęcie zewnętrzne')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1202,'Dokumenty kasowe - Dodaj KP')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1203,'Dokumenty kasowe - Popraw KP')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1302,'Kontrahenci - Dodaj/Powiel')");
                db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1303,'Kontrahenci - Popraw')");
                db.CommitTransaction();
            }
            catch
            {
                db.RollBack();
                throw;
            }
        }

        /// <summary>
        /// No placeholder id here: any unknown id, -1 included, yields a generated text, for
        /// example 1999 gives "Brak uprawnienia nr 1999", never zlaNazwa.
        /// </summary>
        public string Uprawnienia_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select upr_Nazwa from sl_Uprawnienia where upr_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
                return "Brak uprawnienia nr " + id;
            return (string)dt.Rows[0][0];
        }


        #endregion

        #region RodzajeDokumentow

        public DataTable GetROdzajeDokumentow()
        {
            // Returns the same DataTable instance on every call, so rows a caller adds or removes
            // are seen by all later callers.
            return rodzajeDokumentow;
        }

        public int GetDokumentID(string nazwa)
        {
            // Only the first two characters are compared, so both a bare code and a full label
            // from GetROdzajeDokumentow work: "ZK - Zamówienie od klienta" gives "ZK" and then 16.
            // Null or a one-character string returns -1; the comparison is case-sensitive, so "fs"
            // also gives -1.
            if (nazwa == null || nazwa.Length < 2) return -1;
            string nazwaS = nazwa.Substring(0, 2);
            switch (nazwaS)
            {
                case "FS": return 2;
                case "RS": return 4;
                case "ZK": return 16;
                case "PZ": return 10;
                case "WZ": return 11;
            }
            return -1;
        }

        public string GetDokumentName(int id)
        {
            // Inverse of GetDokumentID for the same five ids; the returned labels equal the rows
            // of rodzajeDokumentow. Any other id gives null rather than zlaNazwa.
            switch (id)
            {
                case 2: return "FS - Faktura sprzedaży";
                case 4: return "RS - Rachunek sprzedaży";
                case 16: return "ZK - Zamówienie od klienta";
                case 10: return "PZ - Przyjęcie zewnętrzne";
                case 11: return "WZ - Wydanie zewnętrzne";
            }
            return null;
        }
        #endregion

        #region Kategorie

        public DataTable getKategorie()
        {
            // No placeholder is appended because overwriteKategorie stores the "(brak)" row with
            // id -1 in the table itself.
            DataTable toRet = db.RunSqlQuery("select kat_Nazwa AS Nazwa from sl_Kategorie");
            return toRet;
        }


        public void overwriteKategorie(Hashtable kat)
        {
            // Clears the table, then inserts each Hashtable entry; keys must be boxed ints or the
            // foreach cast throws, values must be strings. Hashtable order is not defined, so
            // insert order is arbitrary.
            db.RunSQLNonQuery("delete from sl_Kategorie");
            foreach (int k in kat.Keys)
            {
                db.RunSQLNonQuery("insert into sl_Kategorie (kat_Id,kat_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)kat[k]));
            }
            // kategoria z numerem ujemnym oznacza "brak"
            db.RunSQLNonQuery("insert into sl_Kategorie (kat_Id,kat_Nazwa) values (-1,'(brak)')");
        }

        private void createKategorieTable()
        {
            // Creates the table empty; the "(brak)" row only exists after the first
            // overwriteKategorie.
            if (!db.tableExists("sl_Kategorie"))
            {
                db.createTable("sl_Kategorie", new string[]{"kat_Id int PRIMARY KEY"
                                                            , "kat_Nazwa nvarchar(50) NOT NULL" });
            }
        }

        public int Kategoria_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, any other name -1; "(brak)" finds the
            // stored -1 row after an overwrite.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select kat_Id from sl_Kategorie where kat_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string Kategoria_getName(int id)
        {
            // Id -1 normally finds the stored "(brak)" row; the "(brak)" fallback covers a table
            // never overwritten, and other unknown ids give zlaNazwa.
            DataTable dt = db.RunSqlQuery("select kat_Nazwa from sl_Kategorie where kat_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }

        #endregion

        #region Rabaty

        /// <summary>
        /// Display list of discounts, null until CreateRabatDatatables has run, which happens in
        /// the constructor only if sl_Rabat already existed, or later in overwriteRabaty.
        /// </summary>
        public DataTable rabatyDataTable;
        /// <summary>
        /// Same entries as rabatyDataTable plus three fixed choices; null under the same
        /// conditions.
        /// </summary>
        public DataTable rabatyDT2;

        public DataTable getRabaty()
        {
            // Returns the cached table, not a fresh query, so it reflects sl_Rabat as of the last
            // CreateRabatDatatables call.
            return rabatyDataTable;
        }

        public ArrayList GetRabatyIds()
        {
            // Ids are added as the boxed objects the query returned, in the order the query
            // returned them.
            DataTable dt = db.RunSqlQuery("select rt_id from sl_Rabat");
            ArrayList ral = new ArrayList();
            foreach (DataRow dr in dt.Rows) ral.Add(dr[0]);
            return ral;
        }

        /// <summary>
        /// Metoda zwraca liste rabatów pochodzącychze słownika, dodatkowo z trzema pozycjami do wyboru
        /// dla tych rabatów, które zostały zmodyfikowane ręcznie, wartość rabatu w cenach i rabatach 
        /// oraz domyślny dla kontrahenta
        /// </summary>
        /// <returns>Lista rabatów</returns>
        public DataTable getRabaty_MoreOptions()
        {
            // The row order of this cached table is laid out by CreateRabatDatatables.
            return rabatyDT2;
        }

        public void overwriteRabaty(DataTable rabaty)
        {
            // Expects the source table to have Id, Nazwa and Procent columns; each row's values
            // are passed through unchanged as parameters.
            db.RunSQLNonQuery("delete from sl_Rabat");
            foreach (DataRow dr in rabaty.Rows)
            {
                db.RunSQLNonQuery("insert into sl_Rabat (rt_id,rt_Nazwa,rt_Procent) values (@id,@nazwa,@procent)", new SqlCeParameter("@id", dr["Id"]), new SqlCeParameter("@nazwa", dr["Nazwa"]), new SqlCeParameter("@procent", dr["Procent"]));
            }
            // Rebuilds both cached display tables so getRabaty and getRabaty_MoreOptions show the
            // new dictionary.
            CreateRabatDatatables();
        }

        /// <summary>
        /// Each stored discount becomes one label "name (percent%)", where the percent is the money
        /// value's ToString and so follows the current culture's formatting; Rabat_getID_bezNawiasu
        /// strips this suffix again.
        /// </summary>
        private void CreateRabatDatatables()
        {

            DataTable dt = db.RunSqlQuery("select rt_Nazwa AS Nazwa, rt_Procent AS Procent from sl_Rabat");
            rabatyDataTable = new DataTable();
            rabatyDataTable.Columns.Add("Nazwa", typeof(string));
            foreach (DataRow dr in dt.Rows)
                rabatyDataTable.Rows.Add(dr[0].ToString() + " (" + dr[1].ToString() + "%)");
            DataRow nowy = rabatyDataTable.NewRow();
            nowy[0] = "(brak)";
            // Inserted after the loop at index 0, so "(brak)" always comes first in
            // rabatyDataTable.
            rabatyDataTable.Rows.InsertAt(nowy, 0);

            rabatyDT2 = new DataTable();
            rabatyDT2.Columns.Add("Nazwa", typeof(string));
            // Copies the labels, "(brak)" included, so rabatyDT2 starts with the same rows.
            foreach (DataRow dr in rabatyDataTable.Rows)
                rabatyDT2.Rows.Add(dr[0].ToString());
            nowy = rabatyDT2.NewRow();
            nowy[0] = "Podany ręcznie";
            // The three inserts run in this order at indexes 1, 2 and 3, giving "(brak)", "Podany
            // ręcznie", "Do wartości", "Domyślny dla kontrahenta", then the dictionary labels;
            // code that reads these rows by position depends on this layout.
            rabatyDT2.Rows.InsertAt(nowy, 1);
            nowy = rabatyDT2.NewRow();
            nowy[0] = "Do wartości";
            rabatyDT2.Rows.InsertAt(nowy, 2);
            nowy = rabatyDT2.NewRow();
            nowy[0] = "Domyślny dla kontrahenta";
            rabatyDT2.Rows.InsertAt(nowy, 3);
        }

        private void createRabatyTable()
        {
            // A newly created table has no rows, so the caches are left null until overwriteRabaty
            // runs.
            if (!db.tableExists("sl_Rabat"))
            {
                db.createTable("sl_Rabat", new string[]{"rt_id int PRIMARY KEY"
                                                            , "rt_Nazwa nvarchar(50) NULL"
                                                            , "rt_Procent money NOT NULL"
                                                            });
            }
            else
            {
                // objedź rabaty, zamień nazwy tak jak w sl_rabaty:
                CreateRabatDatatables();
            }
        }

        /// <summary>
        /// Accepts the display labels built by CreateRabatDatatables. For "Stały (5%)" the last '('
        /// is at index 6, and Substring(0, 5) keeps "Stały", dropping the space as well. A '(' at
        /// index 0, as in "(brak)", fails ind &gt; 0, so the whole string is looked up and usually
        /// yields -1.
        /// </summary>
        public int Rabat_getID_bezNawiasu(string nazwa)
        {
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            if (nazwa == null) return -1;
            int ind = nazwa.LastIndexOf('(');
            if (ind > 0) nazwa = nazwa.Substring(0, ind - 1);
            DataTable dt = db.RunSqlQuery("select rt_Id from sl_Rabat where rt_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        /// <summary>
        /// Matches the stored name exactly, so a display label with its " (x%)" suffix finds no row
        /// and returns -1.
        /// </summary>
        public int Rabat_getID(string nazwa)
        {
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select rt_id from sl_Rabat where rt_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string Rabat_getName(int id)
        {
            // Unknown -1 gives "(brak)", any other unknown id gives zlaNazwa.
            DataTable dt = db.RunSqlQuery("select rt_Nazwa from sl_Rabat where rt_id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }

        public Decimal Rabat_getValue(int id)
        {
            DataTable dt = db.RunSqlQuery("select rt_Procent from sl_Rabat where rt_id=@id", new SqlCeParameter("@id", id));
            // An unknown id gives 0, which a caller cannot tell apart from a stored 0% discount.
            if (dt.Rows.Count == 0) return 0.0m;
            return (decimal)dt.Rows[0][0];
        }
        #endregion

        #region kredyty

        public DataTable getKredyty()
        {
            DataTable toRet = db.RunSqlQuery("select kr_Nazwa AS Nazwa from sl_Kredyt");
            // The appended "(Nieokreślony)" row is not stored, so Kredyt_getID finds no row for it
            // and returns -1, unless a stored credit term has that name.
            toRet.Rows.Add("(Nieokreślony)");
            return toRet;
        }

        public void overwriteKredyty(DataTable kredyty)
        {
            // Expects Id, Nazwa and Okres columns in the source table; the old rows are deleted
            // first.
            db.RunSQLNonQuery("delete from sl_Kredyt");
            foreach (DataRow kr in kredyty.Rows)
            {
                db.RunSQLNonQuery("insert into sl_Kredyt (kr_Id,kr_Nazwa,kr_Okres) values (@kr_Id,@kr_Nazwa,@kr_Okres)"
                    , new SqlCeParameter("@kr_Id", kr["Id"])
                    , new SqlCeParameter("@kr_Nazwa", kr["Nazwa"])
                    , new SqlCeParameter("@kr_Okres", kr["Okres"]));
            }
        }

        private void createKredytyTable()
        {
            // Creates the table empty; rows come only from overwriteKredyty.
            if (!db.tableExists("sl_Kredyt"))
                db.createTable("sl_Kredyt", new string[]{"kr_Id int PRIMARY KEY"
                                                            , "kr_Nazwa nvarchar(50) NULL"
                                                            , "kr_Okres int NOT NULL"});
        }

        public int Kredyt_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select kr_Id from sl_Kredyt where kr_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string Kredyt_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select kr_Nazwa from sl_Kredyt where kr_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // The -1 placeholder is spelled "(nieokreślony)" here, and other unknown ids give
                // zlaNazwa.
                if (id == -1) return "(nieokreślony)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }

        public int Kredyt_getOkres(int id)
        {
            // An unknown id gives 0, the same value as a stored term with a zero period.
            DataTable dt = db.RunSqlQuery("select kr_Okres from sl_Kredyt where kr_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0) return 0;
            return (int)dt.Rows[0][0];
        }
        #endregion

        #region Poziomy VAT

        public void overwritePoziomyVAT(DataTable poziomyVAT)
        {
            // Expects Id, Nazwa and Stawka columns; this dictionary gets no placeholder row,
            // either stored or appended.
            db.RunSQLNonQuery("delete from sl_StawkaVAT");
            foreach (DataRow vat in poziomyVAT.Rows)
            {
                db.RunSQLNonQuery("insert into sl_StawkaVAT (vat_Id,vat_Nazwa,vat_Stawka) values (@vat_Id,@vat_Nazwa,@vat_Stawka)"
                                    , new SqlCeParameter("@vat_Id", vat["Id"])
                                    , new SqlCeParameter("@vat_Nazwa", vat["Nazwa"])
                                    , new SqlCeParameter("@vat_Stawka", vat["Stawka"]));
            }
        }

        private void createPoziomyVATTable()
        {
            // Creates the VAT table empty; the rate column is money and required.
            if (!db.tableExists("sl_StawkaVAT"))
                db.createTable("sl_StawkaVAT", new string[]{"vat_Id int PRIMARY KEY"
                                                            , "vat_Nazwa nvarchar(50) NOT NULL"
                                                            , "vat_Stawka money NOT NULL"});
        }

        public int VAT_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select vat_Id from sl_StawkaVAT where vat_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public ArrayList GetVATIds()
        {
            // The Id alias lets the loop read the column by name; ids keep the query's order.
            DataTable dt = db.RunSqlQuery("select vat_Id AS Id from sl_StawkaVAT");
            ArrayList ral = new ArrayList();
            foreach (DataRow dr in dt.Rows) ral.Add(dr["Id"]);
            return ral;
        }

        public string VAT_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select vat_Nazwa from sl_StawkaVAT where vat_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // Unknown -1 gives "(brak)", other unknown ids give zlaNazwa.
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }

        public Decimal VAT_getValue(int id)
        {
            DataTable dt = db.RunSqlQuery("select vat_Stawka from sl_StawkaVAT where vat_Id=@id", new SqlCeParameter("@id", id));
            // Returns the stored rate; an unknown id gives 0, the same as a stored 0 rate.
            if (dt.Rows.Count > 0)
                return (decimal)dt.Rows[0][0];
            return 0.0m;
        }
        #endregion

        #region Województwa

        public DataTable getWojewodztwa()
        {
            DataTable toRet = db.RunSqlQuery("select woj_Nazwa AS Nazwa from sl_Wojewodztwo");
            // "(brak)" is added only in memory; Wojewodztwo_getID finds no row for it and returns
            // -1, which Wojewodztwo_getName turns back into "(brak)".
            toRet.Rows.Add("(brak)");
            return toRet;
        }

        public void overwriteWojewodztwa(Hashtable woj)
        {
            // Same delete-then-insert pattern as overwriteKategorie, but with no stored
            // placeholder row.
            db.RunSQLNonQuery("delete from sl_Wojewodztwo");
            foreach (int k in woj.Keys)
            {
                db.RunSQLNonQuery("insert into sl_Wojewodztwo (woj_Id,woj_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)woj[k]));
            }
        }

        private void createWojewodztwaTable()
        {
            if (!db.tableExists("sl_Wojewodztwo"))
            {
                db.createTable("sl_Wojewodztwo", new string[]{"woj_Id int PRIMARY KEY"
                                                            , "woj_Nazwa nvarchar(50) NOT NULL" });
            }
        }

        public int Wojewodztwo_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select woj_Id from sl_Wojewodztwo where woj_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string Wojewodztwo_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select woj_Nazwa from sl_Wojewodztwo where woj_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // Unknown -1 gives "(brak)", other unknown ids give zlaNazwa.
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region Panstwa

        public DataTable GetPanstwa()
        {
            DataTable toRet = db.RunSqlQuery("select pa_Nazwa AS Nazwa from sl_Panstwo");
            // The appended "(brak)" is not stored; Panstwo_getID returns -1 for it.
            toRet.Rows.Add("(brak)");
            return toRet;
        }

        public void overwritePanstwa(Hashtable panstwa)
        {
            // Keys must be boxed ints and values strings, as in the other Hashtable-based
            // overwrites.
            db.RunSQLNonQuery("delete from sl_Panstwo");
            foreach (int k in panstwa.Keys)
            {
                db.RunSQLNonQuery("insert into sl_Panstwo (pa_Id,pa_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)panstwa[k]));
            }
        }

        private void createPanstwaTable()
        {
            // Creates the table through the public constant rather than a literal name.
            if (!db.tableExists(panstwaTableName))
            {
                db.createTable(panstwaTableName, new string[]{"pa_Id int PRIMARY KEY"
                                                            , "pa_Nazwa nvarchar(50) NOT NULL" });
            }
        }

        public int Panstwo_getID(string nazwa)
        {
            if (nazwa != null && nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            // Uses a scalar query: no matching row gives null, a NULL column gives DBNull, and
            // both return -1.
            object num = db.RunSqlQueryScalar("select pa_Id from sl_Panstwo where pa_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (num == null || num == System.DBNull.Value) return -1;
            return (int)num;
        }

        public string Panstwo_getName(int id)
        {
            // Unknown -1 gives "(brak)", other unknown ids give zlaNazwa.
            DataTable dt = db.RunSqlQuery("select pa_Nazwa from sl_Panstwo where pa_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region Dostepne Grupy

        public DataTable getDostepneGrupyTw()
        {
            DataTable toRet = db.RunSqlQuery("select grt_Nazwa AS Nazwa from sl_GrupaTw");
            // Two unstored rows are appended, "(dowolna)" before "(brak)"; TwGrupy_getID maps
            // "(brak)" to -2, and TwGrupy_getName maps -1 and -2 back to these labels.
            toRet.Rows.Add("(dowolna)");
            toRet.Rows.Add("(brak)");
            return toRet;
        }

        public ArrayList GetGrupyTwIds()
        {
            // Ids keep the query's order and are added as boxed objects.
            DataTable dt = db.RunSqlQuery("select grt_Id AS Id from sl_GrupaTw");
            ArrayList ral = new ArrayList();
            foreach (DataRow dr in dt.Rows) ral.Add(dr["Id"]);
            return ral;
        }

        public void overwriteDostepneGrupyTw(Hashtable dostepneGrupy)
        {
            // Same delete-then-insert pattern; keys must be boxed ints.
            db.RunSQLNonQuery("delete from sl_GrupaTw");
            foreach (int k in dostepneGrupy.Keys)
            {
                db.RunSQLNonQuery("insert into sl_GrupaTw (grt_Id,grt_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)dostepneGrupy[k]));
            }
        }

        private void createDostepneGrupyTable()
        {
            // Creates the goods-group table empty.
            if (!db.tableExists("sl_GrupaTw"))
            {
                db.createTable("sl_GrupaTw", new string[]{"grt_Id int PRIMARY KEY"
                                                            , "grt_Nazwa nvarchar(50) NOT NULL" });
            }
        }

        public int TwGrupy_getID(string nazwa)
        {
            // zlaNazwa gives -5, null gives -1 before any query, "(brak)" gives -2, and a name
            // with no stored row gives -1, which TwGrupy_getName shows as "(dowolna)".
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            if (nazwa == null) return -1;
            if (nazwa.Equals("(dowolna")) return -1;
            if (nazwa.Equals("(brak)")) return -2;
            DataTable dt = db.RunSqlQuery("select grt_Id from sl_GrupaTw where grt_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string TwGrupy_getName(int id)
        {
            // A stored row wins even for ids -1 or -2; otherwise -1 gives "(dowolna)", -2 gives
            // "(brak)", and others give zlaNazwa.
            DataTable dt = db.RunSqlQuery("select grt_Nazwa from sl_GrupaTw where grt_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                if (id == -1) return "(dowolna)";
                if (id == -2) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region Rodzaj kontaktu

        public DataTable getRodzajKontaktu()
        {
            DataTable toRet = db.RunSqlQuery("select rk_Nazwa AS Nazwa from sl_RodzajKontaktu");
            // The appended "(brak)" is not stored; RodzajKontaktu_getID returns -1 for it.
            toRet.Rows.Add("(brak)");
            return toRet;
        }

        public void overwriteRodzajKontaktu(Hashtable rodzajKontaktu)
        {
            // Same delete-then-insert pattern as the other Hashtable overwrites.
            db.RunSQLNonQuery("delete from sl_RodzajKontaktu");
            foreach (int k in rodzajKontaktu.Keys)
            {
                db.RunSQLNonQuery("insert into sl_RodzajKontaktu (rk_Id,rk_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)rodzajKontaktu[k]));
            }
        }

        private void createRodzajKontaktuTable()
        {
            if (!db.tableExists("sl_RodzajKontaktu"))
            {
                // Unlike most dictionaries here, the name column allows NULL.
                db.createTable("sl_RodzajKontaktu", new string[]{"rk_Id int PRIMARY KEY"
                                                            , "rk_Nazwa NVARCHAR(50)"
                                          });
            }
        }

        public int RodzajKontaktu_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select rk_Id from sl_RodzajKontaktu where rk_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string RodzajKontaktu_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select rk_Nazwa from sl_RodzajKontaktu where rk_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // Unknown -1 gives "(brak)", other unknown ids give zlaNazwa.
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region Grupy Kh

        public DataTable getGrupyKh()
        {
            DataTable toRet = db.RunSqlQuery("select grk_Nazwa AS Nazwa from sl_GrupaKh");
            // The placeholders are appended in the opposite order from getDostepneGrupyTw:
            // "(brak)" first, then "(dowolna)".
            toRet.Rows.Add("(brak)");
            toRet.Rows.Add("(dowolna)");
            return toRet;
        }

        public void overwriteGrupa(Hashtable grupa)
        {
            // The name column is UNIQUE, so two keys carrying the same name make the second insert
            // throw.
            db.RunSQLNonQuery("delete from sl_GrupaKh");
            foreach (int k in grupa.Keys)
            {
                db.RunSQLNonQuery("insert into sl_GrupaKh (grk_Id,grk_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)grupa[k]));
            }
        }

        private void createGrupaTable()
        {
            if (!db.tableExists(grupaKhTableName))
            {
                // UNIQUE on the name makes each name lookup in GrupaKh_getID resolve to at most
                // one row.
                db.createTable(grupaKhTableName, new string[]{"grk_Id int PRIMARY KEY"
                                                            , "grk_Nazwa NVARCHAR(50) UNIQUE"
                                          });
            }
        }

        public int GrupaKh_getID(string nazwa)
        {
            // Checks run in order: zlaNazwa gives -5, null gives -1, "(dowolna)" gives -1,
            // "(brak)" gives -2, then a stored name gives its id and anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            if (nazwa == null) return -1;
            if (nazwa.Equals("(dowolna)")) return -1;
            if (nazwa.Equals("(brak)")) return -2;
            DataTable dt = db.RunSqlQuery("select grk_Id from sl_GrupaKh where grk_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string GrupaKh_getName(int id)
        {
            // A stored row wins; otherwise -1 gives "(dowolna)", -2 gives "(brak)", and others
            // give zlaNazwa.
            DataTable dt = db.RunSqlQuery("select grk_Nazwa from sl_GrupaKh where grk_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                if (id == -1) return "(dowolna)";
                if (id == -2) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region Cechy Kh

        public DataTable getCechyKh()
        {
            DataTable toRet = db.RunSqlQuery("select ckh_Nazwa AS Nazwa from sl_CechaKh");
            // Only "(dowolna)" is appended; CechaKh_getID returns -1 for it, and CechaKh_getName
            // maps -1 back to it.
            toRet.Rows.Add("(dowolna)");
            return toRet;
        }

        public void overwriteCechyKh(Hashtable cechyKh)
        {
            // Same delete-then-insert pattern; the name column allows NULL.
            db.RunSQLNonQuery("delete from sl_CechaKh");
            foreach (int k in cechyKh.Keys)
            {
                db.RunSQLNonQuery("insert into sl_CechaKh (ckh_Id,ckh_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)cechyKh[k]));
            }
        }

        private void createCechyKhTable()
        {
            if (!db.tableExists("sl_CechaKh"))
            {
                db.createTable("sl_CechaKh", new string[]{"ckh_Id int PRIMARY KEY"
                                                            , "ckh_Nazwa NVARCHAR(50)"
                                          });
            }
        }

        public int CechaKh_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select ckh_Id from sl_CechaKh where ckh_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string CechaKh_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select ckh_Nazwa from sl_CechaKh where ckh_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // Unknown -1 gives "(dowolna)", other unknown ids give zlaNazwa.
                if (id == -1) return "(dowolna)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region Cechy towarów

        public DataView GetCechyTw()
        {
            // The table is wrapped in a new DataView after "(brak)" is appended, so the view
            // includes that unstored row.
            DataTable toRet = db.RunSqlQuery("select ctw_Nazwa AS Nazwa from sl_CechyTw");
            toRet.Rows.Add("(brak)");
            return new DataView(toRet);
        }

        public ArrayList GetCechyTwIds()
        {
            // Ids keep the query's order and are added as boxed objects.
            DataTable dt = db.RunSqlQuery("select ctw_Id AS Id from sl_CechyTw");
            ArrayList ral = new ArrayList();
            foreach (DataRow dr in dt.Rows) ral.Add(dr["Id"]);
            return ral;
        }

        public void overwriteCechyTw(Hashtable cechy)
        {
            // Same delete-then-insert pattern as the other Hashtable overwrites.
            db.RunSQLNonQuery("delete from sl_CechyTw");
            foreach (int k in cechy.Keys)
            {
                db.RunSQLNonQuery("insert into sl_CechyTw (ctw_Id,ctw_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)cechy[k]));
            }
        }

        private void createCechyTwTable()
        {
            if (!db.tableExists("sl_CechyTw"))
            {
                db.createTable("sl_CechyTw", new string[]{"ctw_Id int PRIMARY KEY"
                                                            , "ctw_Nazwa nvarchar(50) NOT NULL" });
            }
        }

        public int CechyTw_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1, the appended "(brak)"
            // included.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select ctw_Id from sl_CechyTw where ctw_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string CechyTw_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select ctw_Nazwa from sl_CechyTw where ctw_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // For an unknown -1 this returns "(dowolna)", not the "(brak)" label that
                // GetCechyTw appends.
                if (id == -1) return "(dowolna)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region Poziomy cen

        public DataTable GetPoziomyCen()
        {
            // No placeholder row is added to the price-level list.
            DataTable toRet = db.RunSqlQuery("select cena_Nazwa AS Nazwa from sl_PoziomyCen");
            return toRet;
        }

        public ArrayList GetCenyIds()
        {
            DataTable dt = db.RunSqlQuery("select cena_Id AS Id from sl_PoziomyCen");
            ArrayList ral = new ArrayList();
            foreach (DataRow dr in dt.Rows) ral.Add(dr["Id"]);
            return ral;
        }

        public void overwritePoziomyCen(Hashtable ceny)
        {
            // Same delete-then-insert pattern; Cena_minId reads the smallest key written here.
            db.RunSQLNonQuery("delete from sl_PoziomyCen");
            foreach (int k in ceny.Keys)
            {
                db.RunSQLNonQuery("insert into sl_PoziomyCen (cena_Id,cena_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)ceny[k]));
            }
        }

        private void createPoziomyCenTable()
        {
            if (!db.tableExists("sl_PoziomyCen"))
            {
                db.createTable("sl_PoziomyCen", new string[]{"cena_Id int PRIMARY KEY"
                                                            , "cena_Nazwa nvarchar(50) NOT NULL" });
            }
        }

        public int Cena_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select cena_Id from sl_PoziomyCen where cena_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string Cena_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select cena_Nazwa from sl_PoziomyCen where cena_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // Unknown -1 gives "(brak)", other unknown ids give zlaNazwa.
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }

        public int Cena_minId()
        {
            // On an empty table the aggregate returns one row holding DBNull, and Convert.ToInt32
            // throws on DBNull, so this needs at least one stored price level.
            DataTable dt = db.RunSqlQuery("select min(cena_Id) from sl_PoziomyCen");
            return Convert.ToInt32(dt.Rows[0][0]);
        }
        #endregion

        #region NazwyWlasne
        public DataView GetTwNazwyWlasne()
        {
            // Wrapped in a DataView without any placeholder row.
            DataTable toRet = db.RunSqlQuery("select nw_Nazwa AS Nazwa from sl_TowarNazwyWlasne");
            return new DataView(toRet);
        }

        public void overwriteTwNazwyWlasne(Hashtable nw)
        {
            // Same delete-then-insert pattern as the other Hashtable overwrites.
            db.RunSQLNonQuery("delete from sl_TowarNazwyWlasne");
            foreach (int k in nw.Keys)
            {
                db.RunSQLNonQuery("insert into sl_TowarNazwyWlasne (nw_Id,nw_Nazwa) values (@id,@nazwa)"
                    , new SqlCeParameter("@id", k)
                    , new SqlCeParameter("@nazwa", (string)nw[k]));
            }
        }

        private void createNazwyWlasneTable()
        {
            if (!db.tableExists("sl_TowarNazwyWlasne"))
            {
                db.createTable("sl_TowarNazwyWlasne", new string[]{"nw_Id int PRIMARY KEY"
                                                            , "nw_Nazwa NVARCHAR(50) NOT NULL"
                                          });
            }
        }

        public int CechyTwNw_getID(string nazwa)
        {
            // zlaNazwa gives -5, a stored name its id, anything else -1.
            if (nazwa != null && nazwa.Equals(zlaNazwa)) return zlyId;
            DataTable dt = db.RunSqlQuery("select nw_Id from sl_TowarNazwyWlasne where nw_Nazwa=@nazwa", new SqlCeParameter("@nazwa", nazwa));
            if (dt.Rows.Count == 0) return -1;
            return (int)dt.Rows[0][0];
        }

        public string CechyTwNw_getName(int id)
        {
            DataTable dt = db.RunSqlQuery("select nw_Nazwa from sl_TowarNazwyWlasne where nw_Id=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count == 0)
            {
                // Unknown -1 gives "(brak)", other unknown ids give zlaNazwa.
                if (id == -1) return "(brak)";
                return zlaNazwa;
            }
            return (string)dt.Rows[0][0];
        }
        #endregion

        #region rodzaje towarów
        /// <summary>
        /// Display list of goods kinds built in the constructor with one column named by an empty
        /// string; its labels must stay equal to the values in rodzajeTowarów for
        /// RodzajTowaru_getID to resolve a selected row.
        /// </summary>
        DataTable rodzajeTowarowDataTable;
        /// <summary>
        /// Maps goods-kind ids -1, 1, 2, 4 and 8 to labels; filled once in the constructor and
        /// never read from the database.
        /// </summary>
        Hashtable rodzajeTowarów;
        public DataTable GetRodzajeTowarow()
        {
            return rodzajeTowarowDataTable;
        }

        public int RodzajTowaru_getID(string nazwa)
        {
            // Linear scan over the five entries; there is no zlaNazwa check, and null or an
            // unknown name falls through to -1, the same id as "(wszystkie)".
            foreach (int i in rodzajeTowarów.Keys)
            {
                if (((string)rodzajeTowarów[i]).Equals(nazwa))
                {
                    return i;
                }
            }
            return -1;
        }

        public string RodzajTowaru_getNazwa(int id)
        {
            // The Hashtable indexer returns null for a missing key, so an unknown id gives null
            // rather than zlaNazwa.
            return (string)rodzajeTowarów[id];
        }
        #endregion

        #region  Obsługa modtimów i odświeżania słowników przy połączeniu do serwera

        /// <summary>
        /// One tracker per dictionary, keyed by SlownikiEnum value; filled by createModtimes during
        /// construction.
        /// </summary>
        Hashtable slownikiModtime;

        public Hashtable SlownikiModtime
        {
            get { return slownikiModtime; }
            // The setter replaces the whole map, including the trackers createModtimes made.
            set { slownikiModtime = value; }
        }

        /// <summary>
        /// Builds a fresh map with one TableModtime per entry of WszystkieSlowniki, each named
        /// "slownik" plus the enum's numeric value, for example value 3 gives "slownik3".
        /// Hashtable.Add throws on a repeated key, so each enum value must appear only once in that
        /// array.
        /// </summary>
        private void createModtimes()
        {
            slownikiModtime = new Hashtable();
            for (int i = 0; i < Obiekty.SlownikiCommon.WszystkieSlowniki.Length; i++)
            {
                SlownikiEnum se = Obiekty.SlownikiCommon.WszystkieSlowniki[i];
                slownikiModtime.Add(se, new TableModtime("slownik" + ((int)se), db));
            }
        }
        #endregion

        #region ustawienia domyślne dla rodzaju dokumentu

        /// <summary>
        /// Zwraca wiersze z definicją dokumentu o danym rodzaju
        /// </summary>
        /// <param name="dokenum">Rodzaj dokumentu wg. obiektu Dokument</param>
        /// <returns>DataTable z definicją; pusta, jeżeli taka definicja nie jest dostępna</returns>
        public DataTable GetDokDefaults(DokumentEnum dokenum)
        {
            // Typ and Podtyp are derived from the enum by Dokument, and both must match;
            // dok_Parametry has no key, so several rows can come back.
            int typ = Dokument.GetTyp(dokenum);
            int podtyp = Dokument.GetPodtyp(dokenum);
            return db.RunSqlQuery("select * from dok_Parametry where Typ=@typ and Podtyp=@podtyp", new SqlCeParameter("@typ", typ), new SqlCeParameter("@podtyp", podtyp));
        }

        public void overwriteDocDefTable(DataTable dokDef)
        {
            // All earlier definitions are deleted before the new rows go in.
            db.RunSQLNonQuery("delete from dok_Parametry");
            foreach (DataRow dr in dokDef.Rows)
            {
                // Typ and Podtyp must be boxed ints and Tytul a string, since the casts throw on
                // DBNull or other types; the remaining columns pass through, so DBNull there is
                // written as NULL.
                db.RunSQLNonQuery("insert into dok_Parametry (Typ, Podtyp,Kategoria,Tytul,Podtytul,MscWyst,CenyPoziom,CenyTyp) values (@Typ,@Podtyp,@Kategoria,@Tytul,@Podtytul,@MscWyst,@CenyPoziom,@CenyTyp)"
                        , new SqlCeParameter("@Typ", (int)dr["Typ"])
                        , new SqlCeParameter("@Podtyp", (int)dr["Podtyp"])
                        , new SqlCeParameter("@Kategoria", dr["Kategoria"])
                        , new SqlCeParameter("@Tytul", (string)dr["Tytul"])
                        , new SqlCeParameter("@Podtytul", dr["Podtytul"])
                        , new SqlCeParameter("@MscWyst", dr["MscWyst"])
                        , new SqlCeParameter("@CenyPoziom", dr["CenyPoziom"])
                        , new SqlCeParameter("@CenyTyp", dr["CenyTyp"])
                        );
            }
        }

        private void createDocDefTable()
        {
            if (!db.tableExists(docDefTableName))
            {
                // The table has no primary key; Podtyp defaults to 0 when an insert omits it,
                // though overwriteDocDefTable always supplies it.
                db.createTable(docDefTableName, new string[]{"Typ INT NOT NULL"
                                                             ,"Podtyp INT NOT NULL DEFAULT 0"
                                                             ,"Kategoria INT NULL"
                                                             ,"Tytul nvarchar(254) NULL"
                                                             ,"Podtytul nvarchar(254) NULL"
                                                             ,"MscWyst nvarchar(254) NULL"
                                                             ,"CenyPoziom INT NULL"
                                                             ,"CenyTyp INT NULL"
                });
            }
        }

        #endregion

        /// <summary>
        /// Order matters: db must be set before createAllTables, whose steps query it; tables exist
        /// before createModtimes builds trackers against the same db; the goods-kind and
        /// document-kind lists are built last and touch no database.
        /// </summary>
        public Slowniki(DataBase db)
        {
            this.db = db;
            ci = new System.Globalization.CultureInfo("pl-PL");
            // Only the separator is changed; the rest of the pl-PL number format stays as it is.
            ci.NumberFormat.NumberDecimalSeparator = ".";

            createAllTables();
            createModtimes();
            // The keys set here are the only ids RodzajTowaru_getNazwa can resolve.
            rodzajeTowarów = new Hashtable();
            rodzajeTowarów.Add(-1, "(wszystkie)");
            rodzajeTowarów.Add(1, "Towar");
            rodzajeTowarów.Add(2, "Usługa");
            rodzajeTowarów.Add(4, "Opakowanie");
            rodzajeTowarów.Add(8, "Komplet");
            rodzajeTowarowDataTable = new DataTable();
            rodzajeTowarowDataTable.Columns.Add("");
            // Row order matches the display order; the -1 entry "(wszystkie)" is first.
            rodzajeTowarowDataTable.Rows.Add("(wszystkie)");
            rodzajeTowarowDataTable.Rows.Add("Towar");
            rodzajeTowarowDataTable.Rows.Add("Usługa");
            rodzajeTowarowDataTable.Rows.Add("Opakowanie");
            rodzajeTowarowDataTable.Rows.Add("Komplet");
            rodzajeDokumentow = new DataTable();
            // Column named by an empty string, as in the goods-kind table; the five labels equal
            // GetDokumentName's strings for ids 2, 4, 16, 10 and 11.
            rodzajeDokumentow.Columns.Add("");
            rodzajeDokumentow.Rows.Add("FS - Faktura sprzedaży");
            rodzajeDokumentow.Rows.Add("RS - Rachunek sprzedaży");
            rodzajeDokumentow.Rows.Add("ZK - Zamówienie od klienta");
            rodzajeDokumentow.Rows.Add("PZ - Przyjęcie zewnętrzne");
            rodzajeDokumentow.Rows.Add("WZ - Wydanie zewnętrzne");
        }

        /// <summary>
        /// Each step checks tableExists first, so on an existing database only the discount cache
        /// building does real work. The seeded printer, port and permission tables come last, and
        /// an exception from any step stops the remaining steps and leaves the constructor.
        /// </summary>
        private void createAllTables()
        {
            // Runs first so the discount display tables are ready, when sl_Rabat already exists,
            // before any caller can ask for them.
            createRabatyTable();
            createPoziomyVATTable();
            createWojewodztwaTable();
            createPanstwaTable();
            createDostepneGrupyTable();
            createRodzajKontaktuTable();
            createGrupaTable();
            createCechyKhTable();
            createNazwyWlasneTable();
            createPoziomyCenTable();
            createCechyTwTable();
            createKategorieTable();
            createKredytyTable();
            createDocDefTable();
            // The three self-seeding tables run their own transactions, unlike the plain create
            // steps before them.
            createDrukarkiTable();
            createPortyDrukarkiTable();
            createUprawnieniaTable();
        }
    }
}
