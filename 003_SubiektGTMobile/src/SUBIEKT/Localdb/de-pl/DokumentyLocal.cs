/*
 * Keeps an offline store of documents with their positions, and of KP records, in a local SQL
 * Server CE database, and reads them back for display, search and synchronization. The constructor
 * creates the tables if they are missing. Writers go through AddOrUpdate and AddOrUpdateKP. These
 * either insert a new row or replace an existing one: the old row is parked under a free id, the
 * new row is saved, and the parked copy is deleted. The statusOffline column moves each row
 * through its life: unclosed rows form the buffer, sent rows wait for confirmation by GUID, and
 * header-only rows come from ZapiszNaglowki. Saving a document with any status other than unclosed
 * can also change stock quantities through the shared Towary object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SGTM.AppCode;
using Obiekty;

namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// Each method works on the single DataBase given to the constructor. The class keeps no state
    /// between calls apart from the two fields below.
    /// </summary>
    public class DokumentyLocal
    {
        /// <summary>
        /// Product store used only by updateStanyMagazynowe to change available and reserved
        /// quantities. It comes from LocalDatabase.Towary, not from the db argument.
        /// </summary>
        TowaryLocal tapi;
        /// <summary>
        /// Connection wrapper behind every query here. ZapiszDok and UsunDokument open transactions
        /// on it and commit them, or roll them back, before returning.
        /// </summary>
        DataBase db;

        public DokumentyLocal(DataBase db)
        {
            this.db = db;
            // Taken before the tables are checked, so the product store is in place for the first
            // save that updates stock.
            tapi = LocalDatabase.Towary;
            // Creating the tables at construction lets every other method query dok__Dokument,
            // dok_Pozycje and dok__KP without an existence check of its own.
            createDokumentTable();
            createKPTable();
        }

        /// <summary>
        /// Dodaje dokument do bufora na PDA, albo nadpisuje istniejacy.
        /// Wybierane id przez to, czy dokument znajduje sie w bazie.
        /// U¿ywane w edycji i przy dodaniu nowego dokumentu.
        /// </summary>
        /// <param name="dokId"></param>
        /// <param name="dok"></param>
        /// <param name="status"></param>
        public void AddOrUpdate(int dokId, Dokument dok, StatusDokumentuOffline status)
        {
            // The value -1 marks a document that was never stored, so the count query is skipped
            // and the document is always inserted. Any other id takes the replace path only when a
            // row with that id exists. ZapiszDok reads the id from dok itself, not from dokId. On
            // the insert path stock is touched only when the status is not NIE_ZAMKNIĘTY: a
            // document saved as WYSŁANY changes quantities, while a buffered draft does not.
            if (dokId != -1 && (int)db.RunSqlQueryScalar("select count(*) from dok__Dokument where dok_Id=" + dokId) != 0)
                UpdateDokument(dokId, dok, status);

            else
                ZapiszDok(dok, status, status != StatusDokumentuOffline.NIE_ZAMKNIĘTY);
        }

        /// <summary>
        /// Dodaje KP do bufora na PDA, albo nadpisuje istniejace.
        /// U¿ywane w edycji i przy dodaniu nowego KP.
        /// </summary>
        public void AddOrUpdateKP(KP kp, StatusDokumentuOffline status, Hashtable rozliczenia)
        {
            // Existence is decided by loading the KP by its number. A null result means there is
            // no row with that dok_Nr, so a new row is inserted, with a fresh number when the id
            // is -1. Otherwise the old row is replaced.
            if (ViewKPDetails(kp.Id) != null)
                UpdateKP(kp, status, rozliczenia);
            else
                ZapiszKP(kp, status, rozliczenia);
        }

        /// <summary>
        /// Wstawia dokument z edytora do bufora dokumentów do wys³ania
        /// </summary>
        /// <param name="dok">Dokument dodawany do bufora</param>
        public void ZapiszDoBufora(Obiekty.Dokument dok)
        {
            // Buffered drafts use NIE_ZAMKNIĘTY, so neither the insert path nor the replace path
            // changes stock, and ZapiszDok resets the symbol to the short type name.
            AddOrUpdate(dok.Dok_Id, dok, StatusDokumentuOffline.NIE_ZAMKNIĘTY);
        }

        /// <summary>
        /// Wstawia KP do bufora.
        /// </summary>
        /// <param name="kp">KP dodawane do bufora</param>
        public Hashtable ZapiszDoBufora(KP kp)
        {
            // No settlements are passed, so no document's remaining amount changes. The returned
            // table is a new, empty instance on every call.
            AddOrUpdateKP(kp, StatusDokumentuOffline.NIE_ZAMKNIĘTY, null);
            return new Hashtable(); //pusta rozliczenia

        }

        /// <summary>
        /// Usuwa dokument o danym id z bufora
        /// </summary>
        /// <param name="id">Id dokumentu, KP</param>
        public void UsunDokument(int id)
        {
            try {
                // Positions are deleted before their header inside one transaction. On any failure
                // the rollback keeps the header and its positions together, and the exception is
                // rethrown to the caller.
                db.BeginTransaction();
                db.RunSQLNonQuery("delete from dok_Pozycje where dok_Nr=@id", new System.Data.SqlServerCe.SqlCeParameter("@id", id));
                db.RunSQLNonQuery("delete from dok__Dokument where dok_Id=@id", new System.Data.SqlServerCe.SqlCeParameter("@id", id));
                db.CommitTransaction();
            }
            catch { db.RollBack(); throw; }
        }

        /// <summary>
        /// Usuwa KP o podanym GUID
        /// </summary>
        /// <param name="GUID"></param>
        public void UsunKP(string GUID)
        {
            // Removes every KP row with this GUID in one statement, whatever its status. Remaining
            // amounts on documents are not touched.
            db.RunSQLNonQuery("delete from dok__KP where guid=@guid", new System.Data.SqlServerCe.SqlCeParameter("@guid", GUID));
        }

        /// <summary>
        /// Usuwa KP o podanym ID
        /// </summary>
        /// <param name="id"></param>
        public void UsunKP(int id)
        {
            // UpdateKP uses this overload to drop the parked copy of a replaced KP.
            db.RunSQLNonQuery("delete from dok__KP where dok_Nr=@id", new System.Data.SqlServerCe.SqlCeParameter("@id", id));
        }
        
        /// <summary>
        /// W dokumentach i KP zamienia starID kh na nowID
        /// przydatne przy wysylaniu dok offline
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        public void ChangeKhId(int oldId, int newId)
        {
            // Documents and KP are both rewritten so that both stay attached to the same
            // contractor. The two statements run without a transaction, so a failure in the second
            // leaves only the documents moved.
            db.RunSQLNonQuery("update dok__Dokument set kontrahentId=@newId where kontrahentId=@oldId",
                new System.Data.SqlServerCe.SqlCeParameter("@newId", newId),
                new System.Data.SqlServerCe.SqlCeParameter("@oldId", oldId));

            db.RunSQLNonQuery("update dok__KP set kontrahentId=@newId where kontrahentId=@oldId",
                new System.Data.SqlServerCe.SqlCeParameter("@newId", newId),
                new System.Data.SqlServerCe.SqlCeParameter("@oldId", oldId));
        }

        /// <summary>
        /// Ustawia dok o podanym GUIDdzie jako wyslany(statusOffline=2)
        /// </summary>
        /// <param name="guid"></param>
        public void PotwierdzDok(string guid)
        {
            // Rows matched by GUID move from any status to POTWIERDZONY. They then drop out of
            // PobierzGUIDDokumentowDoPotwierdzenia and AllSynchronized, but FindDokuments still
            // finds them. A GUID with no row changes nothing.
            db.RunSQLNonQuery("update dok__Dokument set statusOffline=@status where guid=@guid",
                new System.Data.SqlServerCe.SqlCeParameter("@status", (int)StatusDokumentuOffline.POTWIERDZONY),
                new System.Data.SqlServerCe.SqlCeParameter("@guid", guid));
        }

        /// <summary>
        /// Zabezpieczenie przed wstawieniem zawartoœci pustej do stringa!
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string Str(object o)
        {
            // Lets nullable text columns map to null fields. A non-null value that is not a string
            // makes the cast throw InvalidCastException.
            if (o == null || o == DBNull.Value)
                return null;
            else
                return (string)o;
        }

        /// <summary>
        /// Zwraca szczegó³y dokumentu dla wyœwietlenia w AppCode.cs
        /// </summary>
        /// <param name="dokId"></param>
        /// <returns>Obiekt dokument param.</returns>
        public Dokument ViewDokumentDetails(int dokId)
        {
            // Header-only rows are rejected together with missing ids, because ZapiszNaglowki
            // fills only part of their columns. The caller gets an exception, never null.
            System.Data.DataTable dt = db.RunSqlQuery("select * from dok__Dokument where dok_Id=@dokId", new System.Data.SqlServerCe.SqlCeParameter("@dokId", dokId));
            if (dt.Rows.Count == 0 || dt.Rows[0]["statusOffline"].Equals((int)StatusDokumentuOffline.NAGŁÓWEK))
                throw new Exception("Brak danych dokumentu w trybie off-line");
            // The fields are copied from the single matching row; dok_Id is the primary key, so
            // there is at most one.
            Dokument result = new Dokument();
            System.Data.DataRow r = dt.Rows[0];
            // Each direct cast throws InvalidCastException if the column holds DBNull. Text
            // columns go through Str instead, so their nulls survive.
            result.Dok_Id = (int)r["dok_Id"];
            result.DataWystawienia = (DateTime)r["dok_DataWyst"];
            result.FSRSZKWZOdebralPZWystawil = Str(r["fSRSZKWZOdebralPZWystawil"]);
            result.KategoriaId = (int)r["kategoriaId"];
            result.KontrahentId = (int)r["kontrahentId"];
            result.LiczonyOdCenNetto = (bool)r["liczonyOdCenNetto"];
            result.MiejsceWystawienia = Str(r["dok_MscWyst"]);
            result.NumerOryginalu = Str(r["numerOryginalu"]);
            result.PlatnoscGotowkaKwota = (decimal)r["platnoscGotowkaKwota"];
            result.PlatnoscKredytKwota = (decimal)r["platnoscKredytKwota"];
            result.PlatnoscKredytTerminRealizacji = (DateTime)r["platnoscKredytTerminRealizacji"];
            result.Podtytul = Str(r["podtytul"]);
            result.PoziomCenyId = (int)r["poziomCenyId"];
            result.StatusDokumentu = (int)r["statusDokumentu"];
            result.Symbol = Str(r["symbol"]);
            result.TypDokumentu = (int)r["typDokumentu"];
            result.PodtypDokumentu = (int)r["podtypDokumentu"];
            result.Tytul = Str(r["tytul"]);
            result.Uwagi = Str(r["uwagi"]);
            result.NazwaPelnaKontrahenta = Str(r["nazwaPelnaKontrahenta"]);
            result.AdresKontrahenta = Str(r["adresKontrahenta"]);
            result.MiastoKontrahenta = Str(r["miejscowoscKontrahenta"]);
            result.KodMiejscowosciKontrahenta = Str(r["kodMiejscowosciKontrahenta"]);
            result.NIP = Str(r["nip"]);
            result.Email = Str(r["email"]);
            result.GUID = Str(r["guid"]);
            result.magazynId = (int)r["idMag"];
            // The remaining amount is the only numeric field with a fallback: DBNull becomes 0.
            if (r["pozostaloDoZaplatyKwota"] != DBNull.Value)
                result.PozostaloDoZaplaty = (decimal)r["pozostaloDoZaplatyKwota"];
            else
                result.PozostaloDoZaplaty = 0;

            // A new list is assigned before loading, so a document with no stored positions comes
            // back with an empty list rather than null.
            result.Pozycje = new System.Collections.ArrayList();

            // Positions are linked by dok_Nr equal to the header id and added in the order the
            // query returns them.
            dt = db.RunSqlQuery("select * from dok_Pozycje where dok_Nr=@id", new System.Data.SqlServerCe.SqlCeParameter("@id", result.Dok_Id));
            Pozycja p;
            foreach (System.Data.DataRow row in dt.Rows)
            {
                p = new Pozycja();
                p.Ilosc = (decimal)row["ilosc"];
                p.Rabat = (decimal)row["rabat"];
                p.Jm = Str(row["jm"]);
                p.CenaNettoPrzedRabatem = (decimal)row["cenaNettoPrzedRabatem"];
                p.CenaBruttoPrzedRabatem = (decimal)row["cenaBruttoPrzedRabatem"];
                p.TowarId = (int)row["tw_Id"];
                p.TwNazwa= Str(row["twNazwa"]);
                p.TwOpis = Str(row["twOpis"]);
                p.VatProcent = (decimal)row["vatProcent"];
                p.TwSymbol = Str(row["twSymbol"]);
                p.VatId = (int)row["vatId"];
                p.TwPkwiu = Str(row["pkwiu"]);
                p.TwRodzaj = (int)row["towRodzaj"];
                
                result.Pozycje.Add(p);
            }
            return result;
        }

        /// <summary>
        /// Zwraca szczególy kp o podanym Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public KP ViewKPDetails(int id)
        {
            // dok_Nr is the primary key, so at most one row matches. AddOrUpdateKP relies on this
            // method returning null, not throwing, when the row is absent.
            System.Data.DataTable dt = db.RunSqlQuery("select * from dok__KP where dok_Nr=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@id", id));
            if (dt.Rows.Count > 0)
            {
                System.Data.DataRow r = dt.Rows[0];
                KP kp = new KP();
                kp.Id = (int)r["dok_Nr"];
                kp.Data = (DateTime)r["data"];
                kp.KategoriaId = (int)r["kategoriaId"];
                kp.KontrahentId = (int)r["kontrahentId"];
                kp.NazwaPelnaKontrahenta = Str(r["nazwaPelnaKontrahenta"]);
                kp.Opis = Str(r["opis"]);
                kp.Tytulem = Str(r["tytulem"]);
                kp.WartoscPoczatkowaWaluta = (decimal)r["wartoscPoczatkowaWaluta"];
                kp.Wplacil = Str(r["wplacil"]);
                kp.Wystawil = Str(r["wystawil"]);
                kp.IdNaleznosci = (int)r["idNaleznosci"];
                kp.NumerNaleznosci = Str(r["numerNaleznosci"]);
                kp.GUID = Str(r["guid"]);

                // Only header fields exist for a KP; the status column is not copied onto the
                // object.
                return kp;
            }
            else
                return null;
        }

        /// <summary>
        /// Zwraca liste dokumentow w buforze (status = 0) do wyswietlenia w AppCode.cs
        /// </summary>
        /// <returns>datatable z dokumentami</returns>
        public System.Data.DataTable ShowBuforDokumenty()
        {
            // Offline ids are allocated downward by getOfflineDokID, so ascending order lists the
            // most recently created draft first. For example, ids -9, -6 and -3 appear in that
            // order, and -9 was allocated last.
            return db.RunSqlQuery("select dok_Id AS Id, symbol AS NrPelny, dok_DataWyst AS DataWyst, nazwaPelnaKontrahenta AS Nazwa, platnoscRazem AS Wartosc, platnoscKredytKwota AS PozostaloDoZaplaty,platnoscKredytTerminRealizacji AS TerminPl, kontrahentId AS KhId, 1, typDokumentu, podtypDokumentu from dok__Dokument where statusOffline=@status ORDER BY dok_Id ASC",
                    new System.Data.SqlServerCe.SqlCeParameter("@status", (object)(int)StatusDokumentuOffline.NIE_ZAMKNIĘTY));        
        }
        /// <summary>
        /// Zwraca liste KP w buforze (status = 0) do wyswietlenia w AppCode.cs
        /// </summary>
        /// <returns>datatable z KP</returns>
        public System.Data.DataTable ShowBuforKP()
        {
            // KP numbers grow upward from getNextKpId, so ascending order lists the oldest
            // buffered KP first.
            return db.RunSqlQuery("select dok_Nr AS Id, numerNaleznosci AS NrPelny, data AS DataWyst, nazwaPelnaKontrahenta AS Nazwa, wartoscPoczatkowaWaluta AS Wartosc, kontrahentId AS KhId  from dok__KP where statusOffline=@status ORDER BY dok_Nr ASC",
                    new System.Data.SqlServerCe.SqlCeParameter("@status", (object)(int)StatusDokumentuOffline.NIE_ZAMKNIĘTY));
        }

        /// <summary>
        /// Sprawdza czy podany dokument ma przypisane KP w buforze
        /// </summary>
        /// <param name="dokId"></param>
        /// <returns></returns>
        public bool IsKPinBuforForDocument(int dokId)
        {
            // Only unclosed KP count. A document whose only KP has already been sent gives false.
            return !((int)db.RunSqlQueryScalar("select count(*) from dok__KP where IdNaleznosci=@id and statusOffline=@status",
                new System.Data.SqlServerCe.SqlCeParameter("@status", (object)(int)StatusDokumentuOffline.NIE_ZAMKNIĘTY),
                new System.Data.SqlServerCe.SqlCeParameter("@id", dokId)) == 0);
        }

        /// <summary>
        /// Zwraca false jesli jest jakis dokument lub KP ktory
        /// nie zostal jeszcze wyslany/potwierdzony (albo zdalnie anulowany)
        /// </summary>
        /// <returns></returns>
        public bool AllSynchronized()
        {
            // A document counts as not synchronized while it is NIE_ZAMKNIĘTY or WYSŁANY.
            // Confirmed rows and header rows do not count.
            System.Data.DataTable dt = db.RunSqlQuery("select count(dok_Id) from dok__Dokument where statusOffline=@B or statusOffline=@C", 
                new System.Data.SqlServerCe.SqlCeParameter("@B", (object)(int)StatusDokumentuOffline.NIE_ZAMKNIĘTY), 
                new System.Data.SqlServerCe.SqlCeParameter("@C", (int)StatusDokumentuOffline.WYSŁANY));
            // This count has no status filter, so any KP row at all, whatever its statusOffline,
            // makes the result false.
            System.Data.DataTable dt2 = db.RunSqlQuery("select count(dok_Nr) from dok__KP");
            // A null table from either query is treated as fully synchronized.
            if (dt == null || dt2 == null)
                return true;
            // For example, 2 sent documents and 0 KP rows give a count of 2, so the result is
            // false.
            var count = (int)dt.Rows[0][0] + (int)dt2.Rows[0][0];
            return (count == 0);
        }

        /// <summary>
        /// Zwraca true jesli nie ma nic w buforze (stan = 0)
        /// </summary>
        /// <returns>sprawdza czy sa dok lub kp w buforze</returns>
        public bool BuforEmpty()
        {
            // Unlike AllSynchronized, both counts are limited to NIE_ZAMKNIĘTY, so sent documents
            // and sent KP leave the buffer empty.
            System.Data.DataTable dt = db.RunSqlQuery("select count(dok_Id) from dok__Dokument where statusOffline=@A", new System.Data.SqlServerCe.SqlCeParameter("@A", (object)(int)StatusDokumentuOffline.NIE_ZAMKNIĘTY));
            System.Data.DataTable dt2 = db.RunSqlQuery("select count(dok_Nr) from dok__KP where statusOffline=@A", new System.Data.SqlServerCe.SqlCeParameter("@A", (object)(int)StatusDokumentuOffline.NIE_ZAMKNIĘTY));
            // Both COUNT queries return exactly one row, so row 0 is read without a check.
            return ((int)dt.Rows[0][0] + (int)dt2.Rows[0][0] == 0);
        }

       /// <summary>
       /// Przeszukiwanie dokumentów
       /// </summary>
       /// <param name="odData"></param>
       /// <param name="doData"></param>
       /// <param name="khId"></param>
       /// <param name="dokTyp"></param>
       /// <param name="dokPodtyp"></param>
       /// <param name="naleznosci"></param>
       /// <param name="tylkoMoje"></param>
       /// <param name="sortujWg"></param>
       /// <returns></returns>
        public System.Data.DataTable FindDokuments(DateTime odData, DateTime doData, int khId, int dokTyp, int dokPodtyp, Boolean naleznosci, Boolean tylkoMoje, int sortujWg)
        {
            // Only header rows, sent documents and confirmed documents are searched, so buffered
            // drafts never appear. With naleznosci the clause becomes "(status list) AND
            // pozostaloDoZaplatyKwota<>0", which keeps only documents with something left to pay.
            // Both BETWEEN bounds are formatted to the day, so any time part in odData or doData
            // is dropped.
            StringBuilder query = new StringBuilder("select dok_Id AS Id, symbol AS NrPelny, dok_DataWyst AS DataWyst, nazwaPelnaKontrahenta AS NazwaPelna, platnoscRazem AS Wartosc, pozostaloDoZaplatyKwota AS PozostaloDoZaplaty, platnoscKredytTerminRealizacji AS TerminPl, kontrahentId AS KhId, moj, typDokumentu AS Typ, podtypDokumentu AS Podtyp from dok__Dokument where (statusOffline="+(int)StatusDokumentuOffline.NAGŁÓWEK +" OR statusOffline=" + (int)StatusDokumentuOffline.POTWIERDZONY + " OR statusOffline=" + (int)StatusDokumentuOffline.WYSŁANY + (naleznosci ? ") AND pozostaloDoZaplatyKwota<>0" : ")")+" AND dok_DataWyst BETWEEN '" + odData.ToString("yyyy-MM-dd") + "' AND '"+ doData.ToString("yyyy-MM-dd")+"'");

            // A negative khId means no contractor filter.
            query.Append(khId >= 0 ? " AND kontrahentId=" + khId : "");

            // A negative dokTyp skips both the type filter and the subtype filter.
            if (dokTyp >= 0)
            {
                query.Append(" AND typDokumentu=" + dokTyp);
                // For FS the dokPodtyp argument is ignored and subtypes 0 and 2 are both accepted.
                // Every other type must match dokPodtyp exactly.
                query.Append(dokTyp != (int)TypDokumentuEnum.FS ? " AND podtypDokumentu=" + dokPodtyp : " AND podtypDokumentu IN (0,2)");
            }

            // When tylkoMoje is set, only rows flagged moj=1 are kept.
            query.Append(tylkoMoje ? " AND moj=1" : "");

            // Sorting uses the select aliases, and ties are broken by Id in the same direction.
            // Any value outside 0 to 3 falls back to newest issue date first.
            switch (sortujWg)
            {
                case 0: query.Append(" ORDER BY DataWyst DESC, Id DESC"); break;
                case 1: query.Append(" ORDER BY DataWyst ASC, Id ASC"); break;
                case 2: query.Append(" ORDER BY TerminPl DESC, Id DESC"); break;
                case 3: query.Append(" ORDER BY TerminPl ASC, Id ASC"); break;
                default:query.Append(" ORDER BY DataWyst DESC, Id DESC"); break;
            }


            // The whole statement is run as built, without parameters.
            return db.RunSqlQuery(query.ToString());
        }

        /// <summary>
        /// Pobiera GUID Dokumentow do potwierdzenia(statusOffline=1)
        /// </summary>
        /// <returns></returns>
        public List<string> PobierzGUIDDokumentowDoPotwierdzenia()
        {
            List<string> guidDokumentow = new List<string>();

            // Only WYSŁANY documents are collected, and PotwierdzDok moves a GUID out of this set.
            // An empty list means nothing is waiting.
            System.Data.DataTable t = db.RunSqlQuery("select guid from dok__Dokument where statusOffline=@status", new System.Data.SqlServerCe.SqlCeParameter("@status", (int)StatusDokumentuOffline.WYSŁANY));

            // Column 0 is guid, which the schema declares NOT NULL, so the string cast always
            // receives a value.
            foreach (var row in t.Rows)
                guidDokumentow.Add((string)((System.Data.DataRow)row)[0]);

            return guidDokumentow;
        }

        /// <summary>
        /// Pobiera GUID KP do potwierdzenia(statusOffline=1)
        /// </summary>
        /// <returns></returns>
        public List<string> PobierzGuidKPDoPotwierdzenia()
        {
            List<string> result = new List<string>();
            // Same selection as for documents, applied to dok__KP rows in the WYSŁANY state.
            System.Data.DataTable dt = db.RunSqlQuery("select guid from dok__KP where statusOffline=@status", new System.Data.SqlServerCe.SqlCeParameter("@status", (int)StatusDokumentuOffline.WYSŁANY));

            foreach (var row in dt.Rows)
                result.Add((string)((System.Data.DataRow)row)[0]);

            return result;
        }

        /// <summary>
        /// Funkcja zwraca nastêpny numer -x dla kolejnego dokumentu.
        /// </summary>
        /// <returns>int - odpowiedni id</returns>
        private int getOfflineDokID()
        {
            // MIN over an empty table still returns one row holding NULL. DBNull.ToString gives an
            // empty string, so that case, like the no-row case, yields -3.
            System.Data.DataTable dt = db.RunSqlQuery("select min(dok_Id) from dok__Dokument");
            if (dt.Rows.Count > 0)
            {
                String val = dt.Rows[0][0].ToString();
                if (val.Length == 0)
                    return -3;

                int min = int.Parse(val);
                // Each new id is three below the current minimum, so it is lower than every stored
                // id. A minimum of -6 gives -9, while a minimum of -1, 0 or any positive id gives
                // -3. The value -1 is never returned, so it stays free as the "not stored" marker.
                if (min < -1)
                    return min - 3;
                else
                    return -3;
            }
            else
                return -3;
        }

        /// <summary>
        /// Zwraca nastepny numer dla kolejnego dokumentu, zawsze dodatni
        /// </summary>
        /// <returns></returns>
        private int getNextKpId()
        {
            System.Data.DataTable dt = db.RunSqlQuery("select max(dok_Nr) from dok__KP");
            if (dt.Rows.Count > 0)
            {
                // MAX over an empty table returns DBNull, whose string is empty, so the first KP
                // gets 1.
                String val = dt.Rows[0][0].ToString();
                if (val.Length == 0)
                    return 1;

                int max = int.Parse(val);
                // One past the largest stored number: a maximum of 7 gives 8.
                return max + 1;
            }
            else
                return 1;
        }

        /// <summary>
        /// Zapisywanie dokumentu do bufora
        /// </summary>
        /// <param name="f"></param>
        private void ZapiszDok(Dokument f, StatusDokumentuOffline status, bool updateMag)
        {
            //wyliczenie id
            int dokId;
            // -1 asks for a fresh offline id. Any other id, such as the one UpdateDokument has
            // just freed, is reused as given.
            if (f.Dok_Id == -1)
                dokId = getOfflineDokID();
            else
                dokId = f.Dok_Id;
            // Drafts get their symbol from the type's short string. This overwrites Symbol on the
            // caller's object as well.
            if (status == StatusDokumentuOffline.NIE_ZAMKNIĘTY)
                f.Symbol = f.TypDokumentuToShortString();

            // The header insert and all position inserts share one transaction. Any failure rolls
            // them back and rethrows.
            this.db.BeginTransaction();
            try
            {
                // platnoscRazem is stored as credit plus cash, and the remaining amount starts at
                // the credit part. For example, cash 100 and credit 40 give a total of 140 with 40
                // left to pay. moj is written as 1 for every document saved here.
                db.RunSQLNonQuery("insert into dok__Dokument (dok_Id,dok_DataWyst,fSRSZKWZOdebralPZWystawil,kategoriaId,kontrahentId,liczonyOdCenNetto,dok_MscWyst,numerOryginalu,platnoscRazem,platnoscGotowkaKwota,platnoscKredytKwota,pozostaloDoZaplatyKwota,platnoscKredytTerminRealizacji,podtytul,poziomCenyId,statusDokumentu,symbol,typDokumentu, podtypDokumentu,tytul,uwagi,nazwaPelnaKontrahenta,adresKontrahenta,nip,statusOffline,email,guid,idMag, timestamp, miejscowoscKontrahenta, kodMiejscowosciKontrahenta,moj) values (@dok_Id,@dok_DataWyst,@fSRSZKWZOdebralPZWystawil,@kategoriaId,@kontrahentId,@liczonyOdCenNetto,@dok_MscWyst,@numerOryginalu,@platnoscRazem,@platnoscGotowkaKwota,@platnoscKredytKwota,@pozostaloDoZaplatyKwota,@platnoscKredytTerminRealizacji,@podtytul,@poziomCenyId,@statusDokumentu,@symbol,@typDokumentu,@podtypDokumentu,@tytul,@uwagi,@nazwaPelnaKontrahenta,@adresKontrahenta,@nip,@status,@email,@guid,@idMag,@timestamp,@miejscowoscKontrahenta, @kodMiejscowosciKontrahenta,1)",
                    new System.Data.SqlServerCe.SqlCeParameter("@dok_Id", dokId),
                    new System.Data.SqlServerCe.SqlCeParameter("@dok_DataWyst", f.DataWystawienia),
                    new System.Data.SqlServerCe.SqlCeParameter("@fSRSZKWZOdebralPZWystawil", f.FSRSZKWZOdebralPZWystawil),
                    new System.Data.SqlServerCe.SqlCeParameter("@kategoriaId", f.KategoriaId),
                    new System.Data.SqlServerCe.SqlCeParameter("@kontrahentId", f.KontrahentId),
                    new System.Data.SqlServerCe.SqlCeParameter("@liczonyOdCenNetto", f.LiczonyOdCenNetto),
                    new System.Data.SqlServerCe.SqlCeParameter("@dok_MscWyst", f.MiejsceWystawienia),
                    new System.Data.SqlServerCe.SqlCeParameter("@numerOryginalu", f.NumerOryginalu),
                    new System.Data.SqlServerCe.SqlCeParameter("@platnoscRazem", f.PlatnoscKredytKwota + f.PlatnoscGotowkaKwota),
                    new System.Data.SqlServerCe.SqlCeParameter("@platnoscGotowkaKwota", f.PlatnoscGotowkaKwota),
                    new System.Data.SqlServerCe.SqlCeParameter("@platnoscKredytKwota", f.PlatnoscKredytKwota),
                    new System.Data.SqlServerCe.SqlCeParameter("@pozostaloDoZaplatyKwota", f.PlatnoscKredytKwota),
                    new System.Data.SqlServerCe.SqlCeParameter("@platnoscKredytTerminRealizacji", f.PlatnoscKredytTerminRealizacji),
                    new System.Data.SqlServerCe.SqlCeParameter("@podtytul", f.Podtytul),
                    new System.Data.SqlServerCe.SqlCeParameter("@poziomCenyId", f.PoziomCenyId),
                    new System.Data.SqlServerCe.SqlCeParameter("@statusDokumentu", f.StatusDokumentu),
                    new System.Data.SqlServerCe.SqlCeParameter("@symbol", f.Symbol),
                    new System.Data.SqlServerCe.SqlCeParameter("@typDokumentu", f.TypDokumentu),
                    new System.Data.SqlServerCe.SqlCeParameter("@podtypDokumentu", f.PodtypDokumentu),
                    new System.Data.SqlServerCe.SqlCeParameter("@tytul", f.Tytul),
                    new System.Data.SqlServerCe.SqlCeParameter("@uwagi", f.Uwagi),
                    new System.Data.SqlServerCe.SqlCeParameter("@nazwaPelnaKontrahenta", f.NazwaPelnaKontrahenta),
                    new System.Data.SqlServerCe.SqlCeParameter("@adresKontrahenta", f.AdresKontrahenta),
                    new System.Data.SqlServerCe.SqlCeParameter("@nip", f.NIP),
                    new System.Data.SqlServerCe.SqlCeParameter("@status", (int)status),
                    new System.Data.SqlServerCe.SqlCeParameter("@email", f.Email),
                    new System.Data.SqlServerCe.SqlCeParameter("@guid", f.GUID),
                    new System.Data.SqlServerCe.SqlCeParameter("@idMag", f.magazynId),
                    new System.Data.SqlServerCe.SqlCeParameter("@timestamp", f.Timestamp),
                    new System.Data.SqlServerCe.SqlCeParameter("@miejscowoscKontrahenta", f.MiastoKontrahenta),
                    new System.Data.SqlServerCe.SqlCeParameter("@kodMiejscowosciKontrahenta", f.KodMiejscowosciKontrahenta)
                );

                // Each position is stored under the same dokId as its header, which is how
                // ViewDokumentDetails and ZmienIdDokumentu find them.
                foreach (Pozycja p in f.Pozycje)
                {
                    db.RunSQLNonQuery("insert into dok_Pozycje (dok_Nr,ilosc,rabat,jm,cenaNettoPrzedRabatem,cenaBruttoPrzedRabatem,tw_Id,twNazwa,twOpis,vatProcent,twSymbol, vatId, pkwiu, towRodzaj) values (@dok_Nr,@ilosc,@rabat,@jm,@cenaNettoPrzedRabatem,@cenaBruttoPrzedRabatem,@tw_Id,@twNazwa,@twOpis,@vatProcent,@twSymbol,@vatId,@pkwiu,@towRodzaj)",
                        new System.Data.SqlServerCe.SqlCeParameter("@dok_Nr", dokId),
                        new System.Data.SqlServerCe.SqlCeParameter("@ilosc", p.Ilosc),
                        new System.Data.SqlServerCe.SqlCeParameter("@rabat", p.Rabat),
                        new System.Data.SqlServerCe.SqlCeParameter("@jm", p.Jm),
                        new System.Data.SqlServerCe.SqlCeParameter("@cenaNettoPrzedRabatem", p.CenaNettoPrzedRabatem),
                        new System.Data.SqlServerCe.SqlCeParameter("@cenaBruttoPrzedRabatem", p.CenaBruttoPrzedRabatem),
                        new System.Data.SqlServerCe.SqlCeParameter("@tw_Id", p.TowarId),
                        new System.Data.SqlServerCe.SqlCeParameter("@twNazwa", p.TwNazwa),
                        new System.Data.SqlServerCe.SqlCeParameter("@twOpis", p.TwOpis),
                        new System.Data.SqlServerCe.SqlCeParameter("@vatProcent", p.VatProcent),
                        new System.Data.SqlServerCe.SqlCeParameter("@twSymbol", p.TwSymbol),
                        new System.Data.SqlServerCe.SqlCeParameter("@vatId", p.VatId),
                        new System.Data.SqlServerCe.SqlCeParameter("@pkwiu", p.TwPkwiu),
                        new System.Data.SqlServerCe.SqlCeParameter("@towRodzaj", p.TwRodzaj));
                    // Stock is adjusted once per position, and only when the caller asked for it.
                    if (updateMag)
                        updateStanyMagazynowe(f, p);
                }
                // The commit is reached only after every position has been written.
                db.CommitTransaction();
            }
            catch (Exception) { db.RollBack(); throw; }

            // Confirmed saves skip PDA.UninstallPossible(false). Every other status makes that
            // call after the commit.
            if (status != StatusDokumentuOffline.POTWIERDZONY)
                PDA.UninstallPossible(false);
        }

        /// <summary>
        /// Usuwa naglowki dokumentow. Nie usuwa pozycji i id dokumentu
        /// bo albo nie sa wgole wpisane albo sa potrzebne (przy pobieraniu dokumentu z serwera)
        /// </summary>
        public void UsunNaglowki()
        {
            // Only rows in the header state are removed. dok_Pozycje rows are left alone, and full
            // documents keep their rows.
            db.RunSQLNonQuery("delete from dok__Dokument where statusOffline=" + (int)StatusDokumentuOffline.NAGŁÓWEK);
        }

        /// <summary>
        /// Zapisuje tylko naglowki dokumentow. Nie zapisuje pozycji i id dokumentu
        /// bo albo nie sa wgole wpisane albo sa potrzebne (przy pobieraniu dokumentu z serwera)
        /// </summary>
        /// <param name="dt"></param>
        public void ZapiszNaglowki(System.Data.DataTable dt)
        {
            // Columns are read by position: 0 id, 1 symbol, 2 issue date, 3 contractor name, 4
            // total, 5 remaining, 6 due date, 7 contractor id, 8 type, 9 subtype, 10 moj.
            foreach (System.Data.DataRow r in dt.Rows)
            {
                // Column 0 must hold an int, because it is cast and joined into the count query.
                // New ids are inserted as NAGŁÓWEK rows with the price flag, cash, credit and
                // warehouse set to 0 and an empty guid. An id that already exists, even a full
                // local document, only has its summary columns refreshed; its statusOffline, moj,
                // type, subtype and positions stay as they were.
                if ((int)db.RunSqlQueryScalar("select count(dok_Id) from dok__Dokument where dok_Id=" + (int)(r[0])) == 0)
                    db.RunSQLNonQuery("insert into dok__Dokument (dok_Id,symbol,dok_DataWyst,nazwaPelnaKontrahenta,platnoscRazem,pozostaloDoZaplatyKwota,platnoscKredytTerminRealizacji, kontrahentId,moj, typDokumentu, podtypDokumentu,liczonyOdCenNetto, platnoscGotowkaKwota,platnoscKredytKwota,idMag,guid,statusOffline) values (@dok_Id,@symbol,@dok_DataWyst,@nazwaPelnaKontrahenta,@platnoscRazem,@pozostaloDoZaplatyKwota,@platnoscKredytTerminRealizacji, @kontrahentId,@moj, @typDokumentu, @podtypDokumentu,0,0,0,0,'',@status)",
                        new System.Data.SqlServerCe.SqlCeParameter("@dok_Id", r[0]),
                        new System.Data.SqlServerCe.SqlCeParameter("@symbol", r[1]),
                        new System.Data.SqlServerCe.SqlCeParameter("@dok_DataWyst", r[2]),
                        new System.Data.SqlServerCe.SqlCeParameter("@nazwaPelnaKontrahenta", r[3]),
                        new System.Data.SqlServerCe.SqlCeParameter("@platnoscRazem", r[4]),
                        new System.Data.SqlServerCe.SqlCeParameter("@pozostaloDoZaplatyKwota", r[5]),
                        new System.Data.SqlServerCe.SqlCeParameter("@platnoscKredytTerminRealizacji", r[6]),
                        new System.Data.SqlServerCe.SqlCeParameter("@kontrahentId", r[7]),
                        new System.Data.SqlServerCe.SqlCeParameter("@typDokumentu", r[8]),
                        new System.Data.SqlServerCe.SqlCeParameter("@podtypDokumentu", r[9]),
                        new System.Data.SqlServerCe.SqlCeParameter("@moj", r[10]),
                        new System.Data.SqlServerCe.SqlCeParameter("@status", (int)StatusDokumentuOffline.NAGŁÓWEK)
                    );
                else
                    db.RunSQLNonQuery("update dok__Dokument set symbol=@symbol,dok_DataWyst=@dok_DataWyst,nazwaPelnaKontrahenta=@nazwaPelnaKontrahenta,platnoscRazem=@platnoscRazem,pozostaloDoZaplatyKwota=@pozostaloDoZaplatyKwota,platnoscKredytTerminRealizacji=@platnoscKredytTerminRealizacji, kontrahentId=@kontrahentId where dok_Id=@dok_Id",
                        new System.Data.SqlServerCe.SqlCeParameter("@dok_Id", r[0]),
                        new System.Data.SqlServerCe.SqlCeParameter("@symbol", r[1]),
                        new System.Data.SqlServerCe.SqlCeParameter("@dok_DataWyst", r[2]),
                        new System.Data.SqlServerCe.SqlCeParameter("@nazwaPelnaKontrahenta", r[3]),
                        new System.Data.SqlServerCe.SqlCeParameter("@platnoscRazem", r[4]),
                        new System.Data.SqlServerCe.SqlCeParameter("@pozostaloDoZaplatyKwota", r[5]),
                        new System.Data.SqlServerCe.SqlCeParameter("@platnoscKredytTerminRealizacji", r[6]),
                        new System.Data.SqlServerCe.SqlCeParameter("@kontrahentId", r[7])
                    );
            }
        }

        /// <summary>
        /// Zapisuje kp do bufora
        /// </summary>
        /// <param name="f"></param>
        private void ZapiszKP(KP f, StatusDokumentuOffline status, Hashtable rozliczenia)
        {
            //wyliczenie id
            int kpId;
            // -1 takes the next free positive number. Any other id is reused, which is how
            // UpdateKP keeps the KP number.
            if (f.Id == -1)
                kpId = getNextKpId();
            else
                kpId = f.Id;

            // The insert runs without a transaction, so the settlement updates below run only
            // after it has succeeded.
            db.RunSQLNonQuery("insert into dok__KP (dok_Nr,data,kategoriaId,kontrahentId,nazwaPelnaKontrahenta,opis,tytulem,wartoscPoczatkowaWaluta,wplacil,wystawil,idNaleznosci,numerNaleznosci,guid,statusOffline) values (@dok_Nr,@data,@kategoriaId,@kontrahentId,@nazwaPelnaKontrahenta,@opis,@tytulem,@wartoscPoczatkowaWaluta,@wplacil,@wystawil,@idNaleznosci,@numerNaleznosci,@guid,@status)",
                new System.Data.SqlServerCe.SqlCeParameter("@dok_Nr", kpId),
                new System.Data.SqlServerCe.SqlCeParameter("@data", f.Data),
                new System.Data.SqlServerCe.SqlCeParameter("@kategoriaId", f.KategoriaId),
                new System.Data.SqlServerCe.SqlCeParameter("@nazwaPelnaKontrahenta", f.NazwaPelnaKontrahenta),
                new System.Data.SqlServerCe.SqlCeParameter("@kontrahentId", f.KontrahentId),
                new System.Data.SqlServerCe.SqlCeParameter("@opis", f.Opis),
                new System.Data.SqlServerCe.SqlCeParameter("@tytulem", f.Tytulem),
                new System.Data.SqlServerCe.SqlCeParameter("@wartoscPoczatkowaWaluta", f.WartoscPoczatkowaWaluta),
                new System.Data.SqlServerCe.SqlCeParameter("@wplacil", f.Wplacil),
                new System.Data.SqlServerCe.SqlCeParameter("@wystawil", f.Wystawil),
                new System.Data.SqlServerCe.SqlCeParameter("@idNaleznosci", f.IdNaleznosci),
                new System.Data.SqlServerCe.SqlCeParameter("@numerNaleznosci", f.NumerNaleznosci),
                new System.Data.SqlServerCe.SqlCeParameter("@guid", f.GUID),
                new System.Data.SqlServerCe.SqlCeParameter("@status", (int)status));

            // A null table skips settlements entirely.
            if (rozliczenia != null)
            {
                // The foreach casts every key to int, so a key of any other type throws
                // InvalidCastException.
                foreach (int dokId in rozliczenia.Keys)
                {
                    object wart = rozliczenia[dokId];
                    // Each value becomes the document's new remaining amount as given.
                    // Convert.ToDecimal accepts any convertible value, for example a boxed double
                    // or a numeric string.
                    ZmienKwotePozostala(dokId, Convert.ToDecimal(wart));
                }
            }
            // This call is made for every KP save, whatever the status.
            PDA.UninstallPossible(false);
        }

        /// <summary>
        /// Update dokumentu o danym starym id (stareId) na dok z danymi dok
        /// </summary>
        /// <param name="stareId"></param>
        /// <param name="dok"></param>
        private void UpdateDokument(int stareId, Dokument dok, StatusDokumentuOffline newStatus)
        {
            // stary dokument czeka pod wolnym id, aż nowy zostanie zapisany
            int tymczasoweId = getOfflineDokID();
            // The temporary id is taken before the move, so it is lower than every stored id.
            // Moving the old header and its positions there frees stareId, so the insert in
            // ZapiszDok can reuse the primary key.
            ZmienIdDokumentu(stareId, tymczasoweId);
            // If the save throws, the parked rows are moved back to stareId and the exception is
            // rethrown, so the original document stays in place.
            try
            {
                // Stock follows the same rule as a fresh insert: unchanged for NIE_ZAMKNIĘTY,
                // adjusted for any other status.
                if (newStatus == StatusDokumentuOffline.NIE_ZAMKNIĘTY) ZapiszDok(dok, newStatus,false);
                else ZapiszDok(dok, newStatus,true);
            }
            catch (Exception) { ZmienIdDokumentu(tymczasoweId, stareId); throw; }
            // Runs only after a successful save. UsunDokument removes the parked header and its
            // positions in one transaction.
            UsunDokument(tymczasoweId);
        }

        private void ZmienIdDokumentu(int stareId, int noweId)
        {
            // The header and its positions are moved in two statements without a transaction.
            // Positions follow their header through dok_Nr.
            db.RunSQLNonQuery("update dok__Dokument set dok_Id=@noweId where dok_Id=@stareId",
                new System.Data.SqlServerCe.SqlCeParameter("@noweId", noweId),
                new System.Data.SqlServerCe.SqlCeParameter("@stareId", stareId));
            db.RunSQLNonQuery("update dok_Pozycje set dok_Nr=@noweId where dok_Nr=@stareId",
                new System.Data.SqlServerCe.SqlCeParameter("@noweId", noweId),
                new System.Data.SqlServerCe.SqlCeParameter("@stareId", stareId));
        }

        /// <summary>
        /// Update KP
        /// </summary>
        /// <param name="kp"></param>
        /// <param name="newStatus"></param>
        private void UpdateKP(KP kp, StatusDokumentuOffline newStatus, Hashtable rozliczenia)
        {
            // stare KP czeka pod wolnym numerem, aż nowe zostanie zapisane
            int tymczasowyNr = getNextKpId();
            // Moving the old KP to max+1 frees its number, so ZapiszKP can insert the replacement
            // under kp.Id.
            ZmienNrKP(kp.Id, tymczasowyNr);
            // On failure the old KP is moved back to kp.Id and the exception is rethrown.
            try { ZapiszKP(kp, newStatus, rozliczenia); }
            catch (Exception) { ZmienNrKP(tymczasowyNr, kp.Id); throw; }
            // UsunKP(int) removes the parked copy by its temporary number.
            UsunKP(tymczasowyNr);
        }

        private void ZmienNrKP(int staryNr, int nowyNr)
        {
            // KP have no child rows, so a single statement moves the whole record.
            db.RunSQLNonQuery("update dok__KP set dok_Nr=@nowyNr where dok_Nr=@staryNr",
                new System.Data.SqlServerCe.SqlCeParameter("@nowyNr", nowyNr),
                new System.Data.SqlServerCe.SqlCeParameter("@staryNr", staryNr));
        }

        /// <summary>
        /// Aktualizuje stany magazynowe (offline) po wystawieniu WZ, PZ, FS, 
        /// </summary>
        /// <param name="dok"></param>
        private void updateStanyMagazynowe(Dokument f, Pozycja p)
        {
            // The document kind comes from the object being saved, not from the stored row. Each
            // call changes only the product named by this one position.
            DokumentEnum ee = f.GetDokEnum();

            switch (ee)
            {
                // These kinds lower the available quantity only when the document status is
                // Wywolany; for example, a quantity of 3 lowers it by 3. Any other status leaves
                // stock as it is.
                case DokumentEnum.FS:
                case DokumentEnum.RS:
                case DokumentEnum.WZ:
                case DokumentEnum.PA:
                case DokumentEnum.PAi:
                    switch (f.StatusDokumentu)
                    {
                        case (int)StatusDokumentuEnum.Wywolany:
                            tapi.UpdateIloscDostepna(p.TowarId, -p.Ilosc);
                            break;
                    }
                    break;
                // A reserved ZK moves quantity from available to reserved: a quantity of 2 adds 2
                // to reserved and subtracts 2 from available.
                case DokumentEnum.ZK:
                    switch (f.StatusDokumentu)
                    {
                        case (int)StatusDokumentuEnum.Zarezerwowany:
                            tapi.UpdateIloscZarezerwowana(p.TowarId, p.Ilosc);
                            tapi.UpdateIloscDostepna(p.TowarId, -p.Ilosc);
                            break;
                    }
                    break;
                // A PZ with status Wywolany raises the available quantity. Kinds not listed in
                // this switch change nothing.
                case DokumentEnum.PZ:
                    switch (f.StatusDokumentu)
                    {
                        case (int)StatusDokumentuEnum.Wywolany:
                            tapi.UpdateIloscDostepna(p.TowarId, p.Ilosc);
                            break;
                    }
                    break;
            }
        }

        public decimal SumaNaleznosci(int khId)
        {
            // Sums the remaining amounts over every row of the contractor, whatever its status or
            // moj flag.
            object sum = db.RunSqlQueryScalar("select sum(pozostaloDoZaplatyKwota) from dok__Dokument where kontrahentId=@id", 
                new System.Data.SqlServerCe.SqlCeParameter("@id", khId));
            // SUM over no rows yields DBNull, which is returned as 0.
            if (sum == null || sum == DBNull.Value)
                return 0;
            return Convert.ToDecimal(sum);
        }

        public void ZmienKwotePozostala(int dokId, decimal kwotaPozostala)
        {
            // Sets the amount as given rather than subtracting from it. An id with no row changes
            // nothing.
            db.RunSQLNonQuery("update dok__Dokument set pozostaloDoZaplatyKwota=@kwota where dok_Id=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@kwota", kwotaPozostala),
                new System.Data.SqlServerCe.SqlCeParameter("@id", dokId));
            
        }

        public System.Collections.Hashtable GetKwotyPozostale()
        {
            // Only own documents (moj=1) that were sent or confirmed are included.
            System.Data.DataTable dt = db.RunSqlQuery("select dok_Id,pozostaloDoZaplatyKwota from dok__Dokument where moj=1 and (statusOffline="
                +(int)StatusDokumentuOffline.WYSŁANY+" or statusOffline="+(int)StatusDokumentuOffline.POTWIERDZONY+")");
            System.Collections.Hashtable kwoty = new System.Collections.Hashtable();
            foreach (System.Data.DataRow r in dt.Rows)
            {
                // dok_Id is the primary key, so Hashtable.Add never meets a duplicate key. Keys
                // and values are the boxed column values.
                kwoty.Add(r[0],r[1]);
            }
            return kwoty;
        }

        public System.Data.DataTable GetMojeDokIds()
        {
            // Same row filter as GetKwotyPozostale and GetTimestamps, returned as a one-column
            // table.
            System.Data.DataTable dt = db.RunSqlQuery("select dok_Id from dok__Dokument where moj=1 and (statusOffline="
                + (int)StatusDokumentuOffline.WYSŁANY + " or statusOffline=" + (int)StatusDokumentuOffline.POTWIERDZONY + ")");
            return dt;
        }

        public System.Collections.Hashtable GetTimestamps()
        {
            // Rows saved through ZapiszDok carry Dokument.Timestamp. The schema default of -1
            // applies to inserts that leave the column out.
            System.Data.DataTable dt = db.RunSqlQuery("select dok_Id, timestamp from dok__Dokument where moj=1 and (statusOffline="
                + (int)StatusDokumentuOffline.WYSŁANY + " or statusOffline=" + (int)StatusDokumentuOffline.POTWIERDZONY + ")");
            System.Collections.Hashtable timestamps = new System.Collections.Hashtable();
            foreach (System.Data.DataRow r in dt.Rows)
            {
                timestamps.Add(r[0],r[1]);
            }
            return timestamps;
        }

        public Boolean IsOnDokument(int kh_Id)
        {
           // Only own documents count, in any status, including header rows whose moj came from
           // the server table.
           Int32 counter = (Int32)db.RunSqlQueryScalar("SELECT COUNT(*) FROM dok__DOkument WHERE moj=1 and kontrahentId=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@id", kh_Id));

            return counter > 0;
        }

        private void createDokumentTable()
        {
            // dok_Pozycje is created only when dok__Dokument is missing, so the two tables appear
            // together.
            if (!db.tableExists("dok__Dokument"))
            {
                // Defaults apply to inserts that leave a column out. For example, ZapiszNaglowki
                // omits timestamp, town and postal code, so those rows get -1 and empty strings.
                db.createTable("dok__Dokument", "dok_Id int PRIMARY KEY", "dok_DataWyst datetime NULL", 
                    "fSRSZKWZOdebralPZWystawil nvarchar(255) NULL", "kategoriaId int NOT NULL DEFAULT -1", 
                    "kontrahentId int NOT NULL", "liczonyOdCenNetto bit NOT NULL", "dok_MscWyst nvarchar(40) NULL",
                    "numerOryginalu nvarchar(254) NULL", "platnoscRazem money NOT NULL",
                    "platnoscGotowkaKwota money NOT NULL", "platnoscKredytKwota money NOT NULL",
                    "pozostaloDoZaplatyKwota money NOT NULL", "platnoscKredytTerminRealizacji datetime NOT NULL",
                    "podtytul nvarchar(254) NULL", "poziomCenyId int NOT NULL DEFAULT -1",
                    "statusDokumentu int NULL", "symbol nvarchar(254) NULL", "typDokumentu int NOT NULL",
                    "podtypDokumentu int NOT NULL DEFAULT 0", "tytul nvarchar(254) NULL", "uwagi nvarchar(254) NULL",
                    "nazwaPelnaKontrahenta nvarchar(254) NULL", "adresKontrahenta nvarchar(254) NULL",
                    "nip nvarchar(254) NULL", "statusOffline int NOT NULL", "email nvarchar(254) NULL",
                    "guid nvarchar(40) NOT NULL", "idMag int NOT NULL", "timestamp bigint NOT NULL DEFAULT -1",
                    "miejscowoscKontrahenta nvarchar(40) default ''", 
                    "kodMiejscowosciKontrahenta nvarchar(8) default ''", "moj int default 1");
                // Positions have no key of their own: every read, move and delete finds them by
                // dok_Nr.
                db.createTable("dok_Pozycje", "dok_Nr int NOT NULL", "ilosc money NOT NULL", "rabat money NOT NULL",
                    "jm nvarchar(254) NULL", "cenaNettoPrzedRabatem money NULL",
                    "cenaBruttoPrzedRabatem money NULL", "tw_Id int NOT NULL", "twNazwa nvarchar(254) NULL",
                    "twOpis nvarchar(300) NULL", "vatProcent money NULL", "twSymbol nvarchar(254) NULL", "vatId int",
                    "pkwiu nvarchar(20) default ''","towRodzaj int default -1");
            }
        }

        private void createKPTable()
        {
            // KP have no positions table. Their settlements are written straight into remaining
            // amounts on dok__Dokument.
            if (!db.tableExists("dok__KP"))
                db.createTable("dok__KP", "dok_Nr int PRIMARY KEY", "data datetime NOT NULL", "kategoriaId int NULL",
                    "kontrahentId int NOT NULL", "nazwaPelnaKontrahenta nvarchar(254) NULL", "opis nvarchar(255) NULL",
                    "tytulem nvarchar(255) NULL", "wartoscPoczatkowaWaluta money NOT NULL", "wplacil nvarchar(255) NULL",
                    "wystawil nvarchar(255) NULL", "idNaleznosci int NULL", "numerNaleznosci nvarchar(255) NULL",
                    "guid nvarchar(40) NOT NULL", "statusOffline int NOT NULL");
        }
    }
}
