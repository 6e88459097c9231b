/*
 * Keeps documents with their item lines (dok__Dokument, dok_Pozycje) and KP records (dok__KP) in a
 * local SQL Server CE database, and tracks each row's offline status. The constructor creates any
 * missing tables, so every other method assumes they exist. Saves go through AddOrUpdate or
 * AddOrUpdateKP: a new record is inserted directly, while an existing one is moved to a spare id,
 * re-inserted under its own id, and then the spare copy is deleted. The statusOffline column
 * drives the buffer queries, the lists of GUIDs still to confirm and the synchronization checks.
 * Stock quantities change through TowaryLocal only when a document is saved with a status other
 * than NIE_ZAMKNIĘTY.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obiekty;
using System.Data.SqlServerCe;
using System.Data;
using System.Collections;


namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// Every method works through the one DataBase instance passed to the constructor, including
    /// its single BeginTransaction/CommitTransaction/RollBack sequence, so calls that open a
    /// transaction must not be nested.
    /// </summary>
    public class DokumentyAPI
    {
        TowaryLocal tapi = null;
        /// <summary>
        /// Database wrapper shared by all methods; it runs the queries and the transactions.
        /// </summary>
        DataBase db = null;


        /// <summary>
        /// Both table-creation calls only create what is missing, so building several instances
        /// over the same database is harmless.
        /// </summary>
        public DokumentyAPI(DataBase db, TowaryLocal tapi)
        {
            this.db = db;
            this.tapi = tapi;
            createDokumentTable();
            createKPTable();
        }


        /// <summary>
        /// Tworzy nowa lub updatuje dokument
        /// nie modyfikuje stanu magazynowego
        /// </summary>
        public void AddOrUpdate(int dokId,Dokument dok, StatusDokumentuOffline status)
        {
            //jesli istnieje,to updatujemy
            if (dokId != -1 && ViewDokumentDetails(dokId) != null)
                UpdateDokument(dokId,dok,status);
            else//jesli nie to tworzymy nowy
                ZapiszDok(dok, status,status!=StatusDokumentuOffline.NIE_ZAMKNIĘTY);
        }


        /// <summary>
        /// Tworzy nowy lub updatuje dokument KP
        /// </summary>
        public void AddOrUpdateKP(KP kp,StatusDokumentuOffline status, Hashtable rozliczenia)
        {
            // Existence is checked by number, so a KP whose Id is not yet in dok__KP (including
            // -1) is inserted, and ZapiszKP then allocates a number for -1.
            if (ViewKPDetails(kp.Id) != null)
                UpdateKP(kp,status,rozliczenia);
            else
                ZapiszKP(kp,status,rozliczenia);
        }


        /// <summary>
        /// Zapisuje dokument do DataBase z nieprzeksiegowanymi zmianami i dopiero po wyslaniu modyfikuje
        /// </summary>
        /// <param name="dok"></param>
        public void ZapiszDoBufora(Dokument dok)
        {
            // Passing the document's own Dok_Id means -1 creates a new offline row, while an
            // existing id replaces the stored row; with NIE_ZAMKNIĘTY the symbol is reset and
            // stock is not touched.
            AddOrUpdate(dok.Dok_Id,dok, StatusDokumentuOffline.NIE_ZAMKNIĘTY);
        }


        /// <summary>
        /// Zapisuje KP do bufora(do bazy danyc na urzadzeniu)
        /// </summary>
        /// <param name="kp"></param>
        /// <returns>Tablica hash STD TablicaId->Kwota</returns>
        public Hashtable ZapiszDoBufora(KP kp)
        {
            // Passing null for rozliczenia means no remaining amounts of other documents are
            // changed by this save.
            AddOrUpdateKP(kp,StatusDokumentuOffline.NIE_ZAMKNIĘTY,null);
            // The returned table is always a new empty Hashtable; the stored KP is not reflected
            // in it.
            Hashtable ht = new Hashtable();
            return ht;
        }


        /// <summary>
        /// usuwa dokument z Databasu
        /// </summary>
        public void UsunDokument(int id)
        {
            try
            {
                // Positions and header are removed in one transaction, so a failure leaves both in
                // place rather than a header without lines or lines without a header.
                db.BeginTransaction();
                db.RunSQLNonQuery("delete from dok_Pozycje where dok_Nr=@id", new SqlCeParameter("@id", id));
                db.RunSQLNonQuery("delete from dok__Dokument where dok_Id=@id", new SqlCeParameter("@id", id));
                db.CommitTransaction();
            }
            catch
            {
                db.RollBack();
                // The exception is rethrown after rollback, so callers such as UpdateDokument
                // still see the failure.
                throw;
            }
        }


        /// <summary>
        /// Usuwa dok KP z Databasu.
        /// </summary>
        public void UsunKP(string GUID)
        {
            // Removes every KP row carrying this GUID, whatever its statusOffline.
            db.RunSQLNonQuery("delete from dok__KP where guid=@guid", new SqlCeParameter("@guid", GUID));
        }


        /// <summary>
        /// Usuwa dok KP z Databasu.
        /// </summary>
        /// <param name="id"></param>
        public void UsunKP(int id)
        {
            // Removes the KP with this number; UpdateKP uses it to drop the copy parked under the
            // spare number.
            db.RunSQLNonQuery("delete from dok__KP where dok_Nr=@id", new SqlCeParameter("@id", id));
        }


        /// <summary>
        /// Re-points every document header and KP row from contractor oldId to newId, whatever
        /// their offline status; the two updates run separately, not in one transaction.
        /// </summary>
        public void ChangeKhId(int oldId, int newId)
        {
            db.RunSQLNonQuery("update dok__Dokument set kontrahentId=@newId where kontrahentId=@oldId",
                new SqlCeParameter("@newId", newId), new SqlCeParameter("@oldId", oldId));
            db.RunSQLNonQuery("update dok__KP set kontrahentId=@newId where kontrahentId=@oldId",
                new SqlCeParameter("@newId", newId), new SqlCeParameter("@oldId", oldId));
        }


        /// <summary>
        /// Zmienia status dokumentu
        /// </summary>
        /// <param name="guid"></param>
        public void PotwierdzDok(string guid)
        {
            // Moves the document with this GUID to POTWIERDZONY, which removes it from
            // PobierzGUIDDokumentowDoPotwierdzenia and adds it to GetKwotyPozostale and
            // GetTimestamps.
            db.RunSQLNonQuery("update dok__Dokument set statusOffline=@status where guid=@guid", new SqlCeParameter("@status", StatusDokumentuOffline.POTWIERDZONY), new SqlCeParameter("@guid", guid));
        }


        /// <summary>
        /// Maps null or DBNull to null; any other value is cast to string and throws
        /// InvalidCastException if it is not a string.
        /// </summary>
        private string Str(object o)
        {
            // Nullable text columns from DataRow arrive as DBNull.Value, not null, so both checks
            // are needed.
            if (o == null || o == DBNull.Value) return null;
            return (string)o;
        }


        /// <summary>
        /// Zwraca obiekt Dokument zaladowany danymi z podanego id dokumentu
        /// </summary>
        public Dokument ViewDokumentDetails(int dokId)
        {
            // AddOrUpdate also uses this method as an existence test, so that check loads the item
            // lines as well.
            DataTable dt = db.RunSqlQuery("select * from dok__Dokument where dok_Id=@dokId", new SqlCeParameter("@dokId", dokId));
            Dokument dok = new Dokument();
            // An unknown id returns null rather than an empty Dokument.
            if (dt.Rows.Count == 0) return null;
            DataRow row = dt.Rows[0];
            // Text columns go through Str; all other columns are unboxed directly and must hold
            // non-NULL values of the exact CLR type, for example money as decimal and bit as bool.
            dok.Dok_Id = (int)row["dok_Id"];
            dok.DataWystawienia = (DateTime)row["dok_DataWyst"];
            dok.FSRSZKWZOdebralPZWystawil = Str(row["fSRSZKWZOdebralPZWystawil"]);
            dok.KategoriaId = (int)row["kategoriaId"];
            dok.KontrahentId = (int)row["kontrahentId"];
            dok.LiczonyOdCenNetto = (bool)row["liczonyOdCenNetto"];
            dok.MiejsceWystawienia = Str(row["dok_MscWyst"]);
            dok.NumerOryginalu = Str(row["numerOryginalu"]);
            dok.PlatnoscGotowkaKwota = (decimal)row["platnoscGotowkaKwota"];
            dok.PlatnoscKredytKwota = (decimal)row["platnoscKredytKwota"];
            dok.PlatnoscKredytTerminRealizacji = (DateTime)row["platnoscKredytTerminRealizacji"];
            dok.Podtytul = Str(row["podtytul"]);
            dok.PoziomCenyId = (int)row["poziomCenyId"];
            dok.StatusDokumentu = (int)row["statusDokumentu"];
            dok.Symbol = Str(row["symbol"]);
            dok.TypDokumentu = (int)row["typDokumentu"];
            dok.PodtypDokumentu = (int)row["podtypDokumentu"];
            dok.Tytul = Str(row["tytul"]);
            dok.Uwagi = Str(row["uwagi"]);
            dok.NazwaPelnaKontrahenta = Str(row["nazwaPelnaKontrahenta"]);
            dok.AdresKontrahenta = Str(row["adresKontrahenta"]);
            dok.NIP = Str(row["nip"]);
            dok.Email = Str(row["email"]);
            dok.GUID = Str(row["guid"]);
            // platnoscRazem, pozostaloDoZaplatyKwota, statusOffline and timestamp are stored but
            // not loaded into the object here.
            dok.magazynId = (int)row["idMag"];
            dok.Pozycje = new ArrayList();

            // Item lines are linked only by dok_Nr equal to the header's dok_Id; dok_Pozycje has
            // no key, so their order is whatever the query returns.
            DataTable dt2 = db.RunSqlQuery("select * from dok_Pozycje where dok_Nr=@id", new SqlCeParameter("@id", dok.Dok_Id));
            foreach (DataRow row2 in dt2.Rows)
            {
                Pozycja p = new Pozycja();
                p.Ilosc = (decimal)row2["ilosc"];
                p.Rabat = (decimal)row2["rabat"];
                p.Jm = Str(row2["jm"]);
                p.CenaNettoPrzedRabatem = (decimal)row2["cenaNettoPrzedRabatem"];
                p.CenaBruttoPrzedRabatem = (decimal)row2["cenaBruttoPrzedRabatem"];
                p.TowarId = (int)row2["tw_Id"];
                p.TwNazwa = Str(row2["twNazwa"]);
                p.TwOpis = Str(row2["twOpis"]);
                p.VatProcent = (decimal)row2["vatProcent"];
                p.TwSymbol = Str(row2["twSymbol"]);
                dok.Pozycje.Add(p);
            }

            return dok;
        }


        /// <summary>
        /// Zwraca obiekt KP z podanego Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns>KP</returns>
        public KP ViewKPDetails(int id)
        {
            // dok_Nr is the primary key, so at most one row comes back; with none the method
            // returns null.
            DataTable dt = db.RunSqlQuery("select * from dok__KP where dok_Nr=@id", new SqlCeParameter("@id", id));
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                KP dok = new KP();
                dok.Id = (int)row["dok_Nr"];
                dok.Data = (DateTime)row["data"];
                dok.KategoriaId = (int)row["kategoriaId"];
                dok.KontrahentId = (int)row["kontrahentId"];
                dok.NazwaPelnaKontrahenta = Str(row["nazwaPelnaKontrahenta"]);
                dok.Opis = Str(row["opis"]);
                dok.Tytulem = Str(row["tytulem"]);
                dok.WartoscPoczatkowaWaluta = (decimal)row["wartoscPoczatkowaWaluta"];
                dok.Wplacil = Str(row["wplacil"]);
                dok.Wystawil = Str(row["wystawil"]);
                // idNaleznosci is declared NULL in the schema but is unboxed as int here, so a
                // stored NULL would throw.
                dok.IdNaleznosci = (int)row["idNaleznosci"];
                dok.NumerNaleznosci = Str(row["numerNaleznosci"]);
                dok.GUID = Str(row["guid"]);
                return dok;
            }
            return null;
        }


        /// <summary>
        /// Zwraca dokumenty do synchronizacji
        /// </summary>
        public DataTable ShowBuforDokumenty()
        {
            // Lists the NIE_ZAMKNIĘTY documents in ascending id order; the constant 1 column keeps
            // the same column layout as FindDokuments, but here PozostaloDoZaplaty is filled from
            // platnoscKredytKwota, not from pozostaloDoZaplatyKwota.
            return db.RunSqlQuery(
                "select dok_Id AS Id, symbol AS NrPelny, dok_DataWyst AS DataWyst, nazwaPelnaKontrahenta AS Nazwa, " +
                "platnoscRazem AS Wartosc, platnoscKredytKwota AS PozostaloDoZaplaty,platnoscKredytTerminRealizacji AS TerminPl, " +
                "kontrahentId AS KhId, 1 from dok__Dokument where statusOffline=@status ORDER BY dok_Id ASC",
                new SqlCeParameter("@status", StatusDokumentuOffline.NIE_ZAMKNIĘTY));
        }


        /// <summary>
        /// Zwraca DataBase KP do synchronizacji
        /// </summary>
        public DataTable ShowBuforKP()
        {
            // Returns only five columns, a narrower layout than the document lists; NrPelny comes
            // from numerNaleznosci.
            return db.RunSqlQuery(
                "select dok_Nr AS Id, numerNaleznosci AS NrPelny, data AS DataWyst, nazwaPelnaKontrahenta AS Nazwa, wartoscPoczatkowaWaluta AS Wartosc from dok__KP where statusOffline=@status ORDER BY dok_Nr ASC",
                new SqlCeParameter("@status", StatusDokumentuOffline.NIE_ZAMKNIĘTY));
        }


        /// <summary>
        /// Sprawdza czy istnieje w buforze dok KP dla danego dokumentu
        /// </summary>
        public bool IsKPinBuforForDocument(int dokId)
        {
            // Matches on the document id stored in the KP's idNaleznosci; COUNT(*) comes back as
            // an int, so the cast holds.
            return ((int)db.RunSqlQueryScalar("select count(*) from dok__KP where IdNaleznosci=@id and statusOffline=@status",
                new SqlCeParameter("@status", StatusDokumentuOffline.NIE_ZAMKNIĘTY), new SqlCeParameter("@id", dokId)) != 0);
        }


        /// <summary>
        /// Sprawdza, czy bufor nie jest pusty (czy operacje z urzadzenia na serwer zostaly zakonczone)
        /// </summary>
        public bool AllSynchronized()
        {
            // Documents count while they are NIE_ZAMKNIĘTY or WYSŁANY, so POTWIERDZONY documents
            // do not block the result.
            DataTable dt = db.RunSqlQuery("select count(dok_Id) from dok__Dokument where statusOffline=@B or statusOffline=@C",
                                              new SqlCeParameter("@B", StatusDokumentuOffline.NIE_ZAMKNIĘTY),
                                              new SqlCeParameter("@C", StatusDokumentuOffline.WYSŁANY));
            // Every KP row counts whatever its status, so any stored KP makes the method return
            // false.
            DataTable dt2 = db.RunSqlQuery("select count(dok_Nr) from dok__KP");

            // A null result from either query is treated as nothing pending.
            if (dt == null || dt2 == null)
                return true;

            // Example: two WYSŁANY documents and no KP give 2 + 0 = 2, so the method returns
            // false.
            int count = (int)dt.Rows[0][0] + (int)dt2.Rows[0][0];
            return count == 0;
        }


        /// <summary>
        /// Sprawdza, czy bufor jest pusty
        /// </summary>
        public bool BuforEmpty()
        {
            // Narrower than AllSynchronized: only NIE_ZAMKNIĘTY rows count in both tables, so
            // WYSŁANY documents still leave the buffer empty.
            DataTable dt = db.RunSqlQuery("select count(dok_Id) from dok__Dokument where statusOffline=@A",
                                              new SqlCeParameter("@A", StatusDokumentuOffline.NIE_ZAMKNIĘTY));
            DataTable dt2 = db.RunSqlQuery("select count(dok_Nr) from dok__KP where statusOffline=@A",
                                              new SqlCeParameter("@A", StatusDokumentuOffline.NIE_ZAMKNIĘTY));

            // Unlike AllSynchronized, there is no null check on the query results before reading
            // the counts.
            return ((int)dt.Rows[0][0]+(int)dt2.Rows[0][0]==0);
        }


        /// <summary>
        /// Metoda zwracajaca wszystkie dokumenty
        /// </summary>
        public DataTable FindDokuments(DateTime odData, DateTime doData, int khId, int dokTyp, int dokPodtyp, bool naleznosci)
        {
            // Only WYSŁANY or POTWIERDZONY documents are returned, so NIE_ZAMKNIĘTY buffer entries
            // never appear in search results.
            StringBuilder sb = new StringBuilder(
                 "select dok_Id AS Id, " +
                 "symbol AS NrPelny, dok_DataWyst AS DataWyst, " +
                 "nazwaPelnaKontrahenta AS Nazwa, " +
                 "platnoscRazem AS Wartosc, " +
                 "pozostaloDoZaplatyKwota AS PozostaloDoZaplaty, " +
                 "platnoscKredytTerminRealizacji AS TerminPl, " +
                 "kontrahentId AS KhId, " +
                 "1 from dok__Dokument where (statusOffline="
            );
            // The status values are written into the SQL as integers rather than passed as
            // parameters.
            sb.Append((int)StatusDokumentuOffline.WYSŁANY);
            sb.Append(" OR statusOffline=");
            sb.Append((int)StatusDokumentuOffline.POTWIERDZONY);
            sb.Append(")");
            // With naleznosci set, only documents that still have an amount left to pay are kept.
            sb.Append(naleznosci ? " AND pozostaloDoZaplatyKwota <> 0 " : "");
            // Both bounds are written as day-only text and BETWEEN includes both of them.
            sb.Append(" AND dok_DataWyst BETWEEN '");
            sb.Append(odData.ToString("yyyy-MM-dd"));
            sb.Append("' AND '");
            sb.Append(doData.ToString("yyyy-MM-dd"));
            sb.Append("'");
            // A negative khId or dokTyp drops that filter; for example khId = -1 and dokTyp = -1
            // leave only the status and date conditions, and dokPodtyp is used only together with
            // dokTyp.
            sb.Append(khId >= 0 ? " AND kontrahentId=" + khId : "");
            sb.Append(dokTyp < 0 ? "" : " AND typDokumentu=" + dokTyp + " AND podtypDokumentu=" + dokPodtyp);
            // Results come in descending dok_Id order.
            sb.Append(" ORDER BY dok_Id DESC");

            return db.RunSqlQuery(sb.ToString());

        }


        /// <summary>
        /// Zwraca GUIDy dokumentow do potwierdzenia
        /// </summary>
        /// <returns>GUIDy</returns>
        public List<string> PobierzGUIDDokumentowDoPotwierdzenia()
        {
            List<string> list = new List<string>();
            // WYSŁANY documents are the ones waiting for confirmation; PotwierdzDok moves each one
            // on by its GUID.
            DataTable dataTable = db.RunSqlQuery("select guid from dok__Dokument where statusOffline=@status",
                new SqlCeParameter("@status", StatusDokumentuOffline.WYSŁANY));
            foreach (DataRow row in dataTable.Rows)
            {
                list.Add((string)row[0]);
            }
            return list;
        }


        /// <summary>
        /// Returns the GUIDs of KP rows in WYSŁANY status; no method here moves a KP to
        /// POTWIERDZONY, while UsunKP(string) removes one by GUID.
        /// </summary>
        public List<string> PobierzGuidKPDoPotwierdzenia()
        {
            //zwraca liste dokumentow do potwierdzenia
            List<string> list = new List<string>();
            DataTable dataTable = db.RunSqlQuery("select guid from dok__KP where statusOffline=@status",
                new SqlCeParameter("@status", StatusDokumentuOffline.WYSŁANY));
            foreach (DataRow row in dataTable.Rows)
            {
                list.Add((string)row[0]);
            }
            return list;
        }


        /// <summary>
        /// Zwraca nastepny id dla offline'owych dokumentow
        /// </summary>
        private int getOfflineDokID()
        {
            // Offline ids are negative and decrease in steps of 3 below the current minimum, so
            // they never collide with non-negative ids. Example: with ids 5 and -6 the minimum is
            // -6 and the result is -9; with only 5 and 10 the minimum is not below -1, so -3 is
            // returned.
            DataTable dt = db.RunSqlQuery("select min(dok_Id) from dok__Dokument");
            if (dt.Rows.Count > 0)
            {
                string a = dt.Rows[0][0].ToString();
                // MIN over an empty table gives DBNull, whose ToString is empty, so an empty table
                // also yields -3.
                if (a.Length == 0) return -3;
                int ret = int.Parse(a);
                // A minimum of -1 or higher restarts at -3.
                if (ret < -1)
                    return ret - 3;
                else return -3;
            }
            else
                return -3;
        }



        /// <summary>
        /// Zwraca nastepny id dla nowego KP
        /// </summary>
        private int getNextKpId()
        {
            // KP numbers grow upwards: max + 1, or 1 when the table is empty (MAX returns DBNull).
            // Example: numbers 1, 2 and 7 give 8.
            DataTable dt = db.RunSqlQuery("select max(dok_Nr) from dok__KP");
            if (dt.Rows.Count > 0)
            {
                string a = dt.Rows[0][0].ToString();
                if (a.Length == 0) return 1;
                int ret = int.Parse(a);
                return ret + 1;
            }
            else
                return 1;
        }


        /// <summary>
        /// zapisuje dokument do bazy danych(do pamieci tel.)
        /// </summary>
        private void ZapiszDok(Dokument f, StatusDokumentuOffline status, bool updateMag)
        {
            //be sure if allocated new id
            int newID;
            // -1 marks a document without an id yet; any other id is kept, which lets
            // UpdateDokument re-insert under the old id after moving the old row away.
            if (f.Dok_Id == -1)
            {
                newID = getOfflineDokID();
            }
            else
            {
                newID = f.Dok_Id;
            }
            // Buffered saves replace any symbol with the short form of the document type.
            if (status == StatusDokumentuOffline.NIE_ZAMKNIĘTY)
                f.Symbol = f.TypDokumentuToShortString();
            // Header, item lines and stock updates share one transaction, so a failed line or
            // stock change also removes the header.
            db.BeginTransaction();
            try
            {
                db.RunSQLNonQuery("insert into dok__Dokument (dok_Id,dok_DataWyst,fSRSZKWZOdebralPZWystawil,kategoriaId,kontrahentId,liczonyOdCenNetto,dok_MscWyst,numerOryginalu,platnoscRazem," +
                "platnoscGotowkaKwota,platnoscKredytKwota,pozostaloDoZaplatyKwota,platnoscKredytTerminRealizacji,podtytul,poziomCenyId,statusDokumentu,symbol,typDokumentu, podtypDokumentu,tytul,uwagi,nazwaPelnaKontrahenta,adresKontrahenta,nip,statusOffline,email,guid,idMag, timestamp) " +
                "values (@dok_Id,@dok_DataWyst,@fSRSZKWZOdebralPZWystawil,@kategoriaId,@kontrahentId,@liczonyOdCenNetto,@dok_MscWyst,@numerOryginalu,@platnoscRazem," +
                "@platnoscGotowkaKwota,@platnoscKredytKwota,@pozostaloDoZaplatyKwota,@platnoscKredytTerminRealizacji,@podtytul,@poziomCenyId,@statusDokumentu,@symbol,@typDokumentu,@podtypDokumentu,@tytul,@uwagi,@nazwaPelnaKontrahenta,@adresKontrahenta,@nip,@status,@email,@guid,@idMag,@timestamp)",
new SqlCeParameter("@dok_Id", newID),
new SqlCeParameter("@dok_DataWyst", f.DataWystawienia),
new SqlCeParameter("@fSRSZKWZOdebralPZWystawil", f.FSRSZKWZOdebralPZWystawil),
new SqlCeParameter("@kategoriaId", f.KategoriaId),
new SqlCeParameter("@kontrahentId", f.KontrahentId),
new SqlCeParameter("@liczonyOdCenNetto", f.LiczonyOdCenNetto),
new SqlCeParameter("@dok_MscWyst", f.MiejsceWystawienia),
new SqlCeParameter("@numerOryginalu", f.NumerOryginalu),
new SqlCeParameter("@platnoscRazem", f.PlatnoscKredytKwota + f.PlatnoscGotowkaKwota),
new SqlCeParameter("@platnoscGotowkaKwota", f.PlatnoscGotowkaKwota),
new SqlCeParameter("@platnoscKredytKwota", f.PlatnoscKredytKwota),
new SqlCeParameter("@pozostaloDoZaplatyKwota", f.PlatnoscKredytKwota),
new SqlCeParameter("@platnoscKredytTerminRealizacji", f.PlatnoscKredytTerminRealizacji),
new SqlCeParameter("@podtytul", f.Podtytul),
new SqlCeParameter("@poziomCenyId", f.PoziomCenyId),
new SqlCeParameter("@statusDokumentu", f.StatusDokumentu),
new SqlCeParameter("@symbol", f.Symbol),
new SqlCeParameter("@typDokumentu", f.TypDokumentu),
new SqlCeParameter("@podtypDokumentu", f.PodtypDokumentu),
new SqlCeParameter("@tytul", f.Tytul),
new SqlCeParameter("@uwagi", f.Uwagi),
new SqlCeParameter("@nazwaPelnaKontrahenta", f.NazwaPelnaKontrahenta),
new SqlCeParameter("@adresKontrahenta", f.AdresKontrahenta),
new SqlCeParameter("@nip", f.NIP),
new SqlCeParameter("@status", (int)status),
new SqlCeParameter("@email", f.Email),
new SqlCeParameter("@guid", f.GUID),
new SqlCeParameter("@idMag", f.magazynId),
new SqlCeParameter("@timestamp",f.Timestamp));

                // Each line carries the header id as dok_Nr; stock changes are applied line by
                // line, inside the same transaction.
                foreach (Pozycja p in f.Pozycje)
                {
                    db.RunSQLNonQuery("insert into dok_Pozycje (dok_Nr,ilosc,rabat,jm,cenaNettoPrzedRabatem,cenaBruttoPrzedRabatem,tw_Id,twNazwa,twOpis,vatProcent,twSymbol) " +
                    "values (@dok_Nr,@ilosc,@rabat,@jm,@cenaNettoPrzedRabatem,@cenaBruttoPrzedRabatem,@tw_Id,@twNazwa,@twOpis,@vatProcent,@twSymbol)",
                          new SqlCeParameter("@dok_Nr", newID),
                          new SqlCeParameter("@ilosc", p.Ilosc),
                          new SqlCeParameter("@rabat", p.Rabat),
                          new SqlCeParameter("@jm", p.Jm),
                          new SqlCeParameter("@cenaNettoPrzedRabatem", p.CenaNettoPrzedRabatem),
                          new SqlCeParameter("@cenaBruttoPrzedRabatem", p.CenaBruttoPrzedRabatem),
                          new SqlCeParameter("@tw_Id", p.TowarId),
                          new SqlCeParameter("@twNazwa", p.TwNazwa),
                          new SqlCeParameter("@twOpis", p.TwOpis),
                          new SqlCeParameter("@vatProcent", p.VatProcent),
                          new SqlCeParameter("@twSymbol", p.TwSymbol));

                    //update stanow magazynowych - na podstawie pozycji
                    if (updateMag)
                        updateStanyMagazynowe(f, p);
                }
                // Commit happens only after every line has been inserted.
                db.CommitTransaction();
            }
            catch (Exception)
            {
                db.RollBack();
                throw;
            }
            // Runs only after a successful commit and is skipped for WYSŁANY saves.
            if (status != StatusDokumentuOffline.WYSŁANY)
                SGTM.AppCode.PDA.UninstallPossible(false);
        }


        /// <summary>
        ///  zapisuje KP do bazy danych(do pamieci tel.)
        /// </summary>
        private void ZapiszKP(KP f, StatusDokumentuOffline status, Hashtable rozliczenia)
        {
            // -1 asks for the next free number; any other Id is kept, which UpdateKP relies on.
            int newID;
            if (f.Id == -1)
                newID = getNextKpId();
            else
                newID = f.Id;

            // Unlike ZapiszDok, this insert runs outside a transaction.
            db.RunSQLNonQuery("insert into dok__KP (dok_Nr,data,kategoriaId,kontrahentId,nazwaPelnaKontrahenta,opis,tytulem,wartoscPoczatkowaWaluta,wplacil,wystawil,idNaleznosci,numerNaleznosci,guid,statusOffline) " +
                    "values (@dok_Nr,@data,@kategoriaId,@kontrahentId,@nazwaPelnaKontrahenta,@opis,@tytulem,@wartoscPoczatkowaWaluta,@wplacil,@wystawil,@idNaleznosci,@numerNaleznosci,@guid,@status)",
                          new SqlCeParameter("@dok_Nr", newID),
                          new SqlCeParameter("@data", f.Data),
                          new SqlCeParameter("@kategoriaId", f.KategoriaId),
                          new SqlCeParameter("@nazwaPelnaKontrahenta", f.NazwaPelnaKontrahenta),
                          new SqlCeParameter("@kontrahentId", f.KontrahentId),
                          new SqlCeParameter("@opis", f.Opis),
                          new SqlCeParameter("@tytulem", f.Tytulem),
                          new SqlCeParameter("@wartoscPoczatkowaWaluta", f.WartoscPoczatkowaWaluta),
                          new SqlCeParameter("@wplacil", f.Wplacil),
                          new SqlCeParameter("@wystawil", f.Wystawil),
                          new SqlCeParameter("@idNaleznosci", f.IdNaleznosci),
                          new SqlCeParameter("@numerNaleznosci", f.NumerNaleznosci),
                          new SqlCeParameter("@guid", f.GUID),
                          new SqlCeParameter("@status", (int)status));

            //Zmniejszenie kwoty pozostala dla dokumentow
            if (rozliczenia != null)
            {
                // Keys must be boxed ints, or the foreach cast throws; each value is converted
                // with Convert.ToDecimal.
                foreach (int dokCode in rozliczenia.Keys)
                {
                    Object kwota = rozliczenia[dokCode];
                    // ZmienKwotePozostala overwrites the column, so each value in rozliczenia is
                    // the document's new remaining amount, not an amount to subtract.
                    ZmienKwotePozostala(dokCode, Convert.ToDecimal(kwota));
                }
            }
            // Called after every KP save, whatever the status.
            SGTM.AppCode.PDA.UninstallPossible(false);
        }


        /// <summary>
        /// Logiczny update - tworzy nowy dokument na podstawie bufora
        /// </summary>
        private void UpdateDokument(int stareId, Dokument dok, StatusDokumentuOffline newStatus)
        {
            // stary dokument czeka pod wolnym id, aż nowy zostanie zapisany
            int tymczasoweId = getOfflineDokID();
            // dok_Id is the primary key, so the old row and its lines must leave stareId before
            // the new version can be inserted under the same id. Example: with existing ids -3 and
            // -6, the old -6 moves to -9, the new one is written as -6 and -9 is then deleted.
            ZmienIdDokumentu(stareId, tymczasoweId);
            try
            {
                // Same rule as AddOrUpdate: stock is updated only for statuses other than
                // NIE_ZAMKNIĘTY.
                if (newStatus == StatusDokumentuOffline.NIE_ZAMKNIĘTY)
                    ZapiszDok(dok, newStatus,false);
                else
                    ZapiszDok(dok, newStatus, true);
            }
            catch (Exception) { ZmienIdDokumentu(tymczasoweId, stareId); throw; }
            // Deletes the parked copy in its own transaction, after the new version has been
            // committed.
            UsunDokument(tymczasoweId);
        }

        /// <summary>
        /// Renumbers the header and its item lines together; the two updates run outside a
        /// transaction.
        /// </summary>
        private void ZmienIdDokumentu(int stareId, int noweId)
        {
            db.RunSQLNonQuery("update dok__Dokument set dok_Id=@noweId where dok_Id=@stareId", new SqlCeParameter("@noweId", noweId), new SqlCeParameter("@stareId", stareId));
            db.RunSQLNonQuery("update dok_Pozycje set dok_Nr=@noweId where dok_Nr=@stareId", new SqlCeParameter("@noweId", noweId), new SqlCeParameter("@stareId", stareId));
        }


        /// <summary>
        /// Logiczny update - tworzy nowy dok KP na podstawie bufora
        /// </summary>
        private void UpdateKP(KP kp,StatusDokumentuOffline newStatus, Hashtable rozliczenia)
        {
            // stare KP czeka pod wolnym numerem, aż nowe zostanie zapisane
            int tymczasowyNr = getNextKpId();
            // The old KP is parked under max + 1 so its number is free for the re-insert. Example:
            // with numbers 1 to 4, updating 2 parks it as 5, writes the new 2, then deletes 5.
            ZmienNrKP(kp.Id, tymczasowyNr);
            // Any rozliczenia are applied again by ZapiszKP on this path as well.
            try { ZapiszKP(kp,newStatus, rozliczenia); }
            catch (Exception) { ZmienNrKP(tymczasowyNr, kp.Id); throw; }
            UsunKP(tymczasowyNr);
        }

        private void ZmienNrKP(int staryNr, int nowyNr)
        {
            db.RunSQLNonQuery("update dok__KP set dok_Nr=@nowyNr where dok_Nr=@staryNr", new SqlCeParameter("@nowyNr", nowyNr), new SqlCeParameter("@staryNr", staryNr));
        }


        /// <summary>
        /// Metoda aktualizujaca ilosci w magazynie
        /// </summary>
        private void updateStanyMagazynowe(Dokument f, Pozycja p)
        {
            // Uses a TowaryLocal built over the same db, so its updates run inside ZapiszDok's
            // open transaction.
            TowaryLocal towar = new TowaryLocal(db);
            switch (f.GetDokEnum())
            {
                // For FS, FZ, PA, PZ and ZW, only a Przyjety document changes stock: it lowers the
                // available quantity by the line quantity, e.g. Ilosc 3 gives -3.
                case DokumentEnum.FS:
                case DokumentEnum.FZ:
                case DokumentEnum.PA:
                case DokumentEnum.PZ:
                case DokumentEnum.ZW:
                    // Any other document status, including ones not listed here, changes nothing.
                    switch (f.StatusDokumentu)
                    {
                        case (int)StatusDokumentu.IstniejacyDokument:
                            //istniejący dokument
                            break;
                        case (int)StatusDokumentu.Przyjety:
                            //przyjety dokument
                            towar.UpdateIloscDostepna(p.TowarId, -p.Ilosc);
                            break;
                        case (int)StatusDokumentu.TymczasowyDokument:
                            //dokument w buforze       
                            break;
                    }
                    break;
                // For PW, only TymczasowyDokumentZarezerwował changes stock: it moves the quantity
                // from available to reserved, e.g. Ilosc 2 gives reserved +2 and available -2.
                case DokumentEnum.PW:
                    switch (f.StatusDokumentu)
                    {
                        case (int)StatusDokumentu.IstniejacyDokument:
                            //istniejący doc.
                            break;
                        case (int)StatusDokumentu.TymczasowyDokument:
                            //dokument w buforze
                            break;
                        case (int)StatusDokumentu.TymczasowyDokumentZarezerwował:
                            //dok w buforze zarezerwowal
                            //Zwiększamy zarezerwowaną 
                            towar.UpdateIloscZarezerwowana(p.TowarId, p.Ilosc);
                            //zmniejszamy ilosc dostepna
                            towar.UpdateIloscDostepna(p.TowarId, -p.Ilosc);
                            break;
                    }
                    break;
                // For RW, a Przyjety document raises the available quantity by the line quantity.
                case DokumentEnum.RW:
                    switch (f.StatusDokumentu)
                    {
                        case (int)StatusDokumentu.IstniejacyDokument:
                            //istniejący doc.
                            break;
                        case (int)StatusDokumentu.TymczasowyDokument:
                            //dokument w buforze
                            break;
                        case (int)StatusDokumentu.Przyjety:
                            //przyjety dok.
                            towar.UpdateIloscDostepna(p.TowarId, p.Ilosc);
                            break;
                    }
                    break;
                // Other document types leave stock unchanged.
                default:
                    break;
            }
        }


        /// <summary>
        /// Zwraca laczna kwote wszytskich dokumentow do zaplaty dla danego kh
        /// </summary>
        public decimal SumaNaleznosci(int khId)
        {
            // The sum covers every document of the contractor, whatever its offline status.
            object scalar = db.RunSqlQueryScalar("select sum(pozostaloDoZaplatyKwota) from dok__Dokument where kontrahentId=@id",
                new SqlCeParameter("@id", khId));
            // SUM over no rows gives NULL, which is returned as 0.
            if (scalar == null || scalar == DBNull.Value)
                return 0;
            else
                return Convert.ToDecimal(scalar);
        }


        /// <summary>
        /// Zmienia kwote pozostala do zaplaty dla dokumentu
        /// </summary>
        /// <param name="dokId"></param>
        /// <param name="kwotaPozostala"></param>
        public void ZmienKwotePozostala(int dokId, decimal kwotaPozostala)
        {
            // Sets the amount outright; an id with no row updates nothing and raises no error.
            db.RunSQLNonQuery("update dok__Dokument set pozostaloDoZaplatyKwota=@kwota where dok_Id=@id",
                new SqlCeParameter("@kwota", kwotaPozostala),
                new SqlCeParameter("@id", dokId));
        }


        /// <summary>
        /// Zwraca tablice haszująca dokołtol wartościami kwotPozostałych dokumentów znajdujących się w buforze
        /// </summary>
        /// <returns>Tablica haszujaca</returns>
        public Hashtable GetKwotyPozostale()
        {
            // Only POTWIERDZONY documents are included; dok_Id is the primary key, so
            // Hashtable.Add never meets a duplicate key. Keys are boxed ints and values are the
            // stored money amounts.
            DataTable dt = db.RunSqlQuery("select dok_Id,pozostaloDoZaplatyKwota from dok__Dokument where statusOffline=" + (int)StatusDokumentuOffline.POTWIERDZONY);
            Hashtable ht = new Hashtable();
            foreach (DataRow dr in dt.Rows)
            {
                ht.Add(dr[0], dr[1]);
            }
            return ht;
        }


        /// <summary>
        /// Zwraca tablice haszująca dokument->timestamp
        /// </summary>
        public Hashtable GetTimestamps()
        {
            // Same key set as GetKwotyPozostale, with the bigint timestamp as the value; rows
            // saved without a timestamp keep the column default of -1.
            DataTable dt = db.RunSqlQuery("select dok_Id, timestamp from dok__Dokument where statusOffline=" + (int)StatusDokumentuOffline.POTWIERDZONY);
            Hashtable ht = new Hashtable();
            foreach (DataRow dr in dt.Rows)
            {
                ht.Add(dr[0], dr[1]);
            }
            return ht;
        }


        /// <summary>
        /// Sprawdza czy znaduje sie dokument dla okreslonego Kh
        /// </summary>
        /// <param name="kh_Id"></param>
        public bool IsOnDokument(int kh_Id)
        {
            // Counts documents of any offline status; COUNT(*) comes back as an int, so the cast
            // holds.
            object scalar = db.RunSqlQueryScalar("SELECT COUNT(*) FROM dok__DOkument WHERE kontrahentId=@id", new SqlCeParameter("@id", kh_Id));
            return ((int)scalar > 0);
        }


        /// <summary>
        /// naglowek dokumentu
        /// </summary>
        private void createDokumentTable()
        {
            // dok_Pozycje is created only when dok__Dokument is missing, so the two tables are
            // expected to exist together.
            if (!db.tableExists("dok__Dokument"))
            {
                // dok_Id is the only key; statusOffline, guid and idMag must always be supplied,
                // and timestamp defaults to -1.
                db.createTable("dok__Dokument",
                        "dok_Id int PRIMARY KEY",
                        "dok_DataWyst datetime NULL",
                        "fSRSZKWZOdebralPZWystawil nvarchar(255) NULL",
                        "kategoriaId int NOT NULL DEFAULT -1",
                        "kontrahentId int NOT NULL",
                        "liczonyOdCenNetto bit NOT NULL",
                        "dok_MscWyst nvarchar(40) NULL",
                        "numerOryginalu nvarchar(254) NULL",
                        "platnoscRazem money NOT NULL",
                        "platnoscGotowkaKwota money NOT NULL",
                        "platnoscKredytKwota money NOT NULL",
                        "pozostaloDoZaplatyKwota money NOT NULL",
                        "platnoscKredytTerminRealizacji datetime NOT NULL",
                        "podtytul nvarchar(254) NULL",
                        "poziomCenyId int NOT NULL DEFAULT -1",
                        "statusDokumentu int NULL",
                        "symbol nvarchar(254) NULL",
                        "typDokumentu int NOT NULL",
                        "podtypDokumentu int NOT NULL DEFAULT 0",
                        "tytul nvarchar(254) NULL",
                        "uwagi nvarchar(254) NULL",
                        "nazwaPelnaKontrahenta nvarchar(254) NULL",
                        "adresKontrahenta nvarchar(254) NULL",
                        "nip nvarchar(254) NULL",
                        "statusOffline int NOT NULL",
                        "email nvarchar(254) NULL",
                        "guid nvarchar(40) NOT NULL",
                        "idMag int NOT NULL",
                        "timestamp bigint NOT NULL DEFAULT -1");
                // No primary key and no foreign key: item lines are tied to headers only by dok_Nr
                // and are kept consistent by UsunDokument and ZmienIdDokumentu.
                db.createTable("dok_Pozycje",
                        "dok_Nr int NOT NULL",
                        "ilosc money NOT NULL",
                        "rabat money NOT NULL",
                        "jm nvarchar(254) NULL",
                        "cenaNettoPrzedRabatem money NULL",
                        "cenaBruttoPrzedRabatem money NULL",
                        "tw_Id int NOT NULL",
                        "twNazwa nvarchar(254) NULL",
                        "twOpis nvarchar(300) NULL",
                        "vatProcent money NULL",
                        "twSymbol nvarchar(254) NULL");
            }
        }


        /// <summary>
        /// naglowek dokumentu kasa-przychod
        /// </summary>
        private void createKPTable()
        {
            // dok_Nr is the primary key that getNextKpId counts up from; idNaleznosci holds the id
            // of the document a KP settles.
            if (!db.tableExists("dok__KP"))
            {
                db.createTable("dok__KP",
                        "dok_Nr int PRIMARY KEY",
                        "data datetime NOT NULL",
                        "kategoriaId int NULL",
                        "kontrahentId int NOT NULL",
                        "nazwaPelnaKontrahenta nvarchar(254) NULL",
                        "opis nvarchar(255) NULL",
                        "tytulem nvarchar(255) NULL",
                        "wartoscPoczatkowaWaluta money NOT NULL",
                        "wplacil nvarchar(255) NULL",
                        "wystawil nvarchar(255) NULL",
                        "idNaleznosci int NULL",
                        "numerNaleznosci nvarchar(255) NULL",
                        "guid nvarchar(40) NOT NULL",
                        "statusOffline int NOT NULL");
            }
        }
    }
}
