/*
 * Stores contractors in a local SQL Server CE database and keeps them in step with a server. Each
 * contractor is one kh__Kontrahent row, with its phones in tel__Ewid and its feature ids in
 * kh_CechaKh; every write and delete touches all three tables together by kh_Id. Contractors
 * created offline get negative ids and updateFlag 1, and ChangeId later moves them and their child
 * rows to the id the server assigns. The updateFlag column tracks sync state (0 in sync, 1
 * waiting, 2 failed), and the static setting KontrahentFind_cechaSerwer, when it is -1 or more,
 * limits searches to contractors with that feature and adds it to new ones.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using SGTM.AppCode;
using static SGTM.AppCode.Settings;
using Telefon=Obiekty.Telefon;
using System.Collections.Generic;


namespace SubiektGTMobile.localDB
{
	
	/// <summary>
	/// Operates on one DataBase given at construction; the constructor builds the tables, so create
	/// it before any other call.
	/// </summary>
	public class KontrahenciAPI
	{
		/// <summary>
		/// Connection wrapper shared by every method; the class runs SQL through it and does not
		/// open or close it.
		/// </summary>
		private DataBase db;

        public KontrahenciAPI(DataBase db)
        {
            this.db = db;

            // Runs before any method can query, so later statements can assume all three tables
            // exist.
            CreateTables();
        }

        #region metody publiczne API
        /// <summary>
        /// Sets zablokowany=1 without deleting anything; FindVIP, FindKontrahent and FindLastUsed
        /// filter on zablokowany=0, so the contractor drops out of those lists but can still be
        /// read by id.
        /// </summary>
        public void SetInActive(int kh_Id)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set zablokowany=1 where kh_Id=@id",
                              new SqlCeParameter("@id", kh_Id));
        }

        /// <summary>
        /// Returns id, update timestamp and the five credit totals for every row, sorted by kh_Id,
        /// so a caller can walk it in step with a list sorted the same way.
        /// </summary>
        public DataTable GetDataToSynchronize()
        {
            return db.RunSqlQuery("select kh_Id, timestamp, sumaNaleznosci, sumaZobowiazan, splatyNaleznosci, splatyZobowiazan, liczKredDok from kh__Kontrahent order by kh_Id");
        }

        /// <summary>
        /// Reads the update timestamp (DateTime ticks) that UpdateKontrahent, AddKontrahent or
        /// SetUpdateTimestamp last wrote.
        /// </summary>
        public long GetTimeStamp(int obj_Id)
        {
            DataTable dt = db.RunSqlQuery("select timestamp from kh__Kontrahent where kh_Id=@id", new SqlCeParameter("@id", obj_Id));
            // A missing row is an error here, not a zero, so callers cannot mistake it for a very
            // old timestamp.
            if (dt.Rows.Count == 0) throw new ArgumentException("brak podanego obiektu w lokalnej bazie danych");
            return (long)dt.Rows[0][0];
        }

        /// <summary>
        /// Stamps the current local time in ticks; FindLastUsed returns rows whose stamp is newer
        /// than its cutoff, newest first.
        /// </summary>
        public void UpdateAccessTimestamp(int obj_Id)
        {
            long val = DateTime.Now.Ticks;
            db.RunSQLNonQuery("UPDATE kh__Kontrahent SET accessTimestamp=@val WHERE kh_Id=@id",
                              new SqlCeParameter("@val", val), new SqlCeParameter("@id", obj_Id));
        }

        /// <summary>
        /// Writes only the update timestamp and leaves updateFlag alone, so sync state does not
        /// change.
        /// </summary>
        public void SetUpdateTimestamp(int obj_Id, long ticks)
        {
            db.RunSQLNonQuery("UPDATE kh__Kontrahent SET timestamp=@val WHERE kh_Id=@id",
                              new SqlCeParameter("@val", ticks), new SqlCeParameter("@id", obj_Id));
        }

        /// <summary>
        /// NULL stamps fail the accessTimestamp comparison in FindLastUsed, so this empties the
        /// recently used list.
        /// </summary>
        public void ClearLastAccessTimestamps()
        {
            db.RunSQLNonQuery("update kh__Kontrahent set accessTimestamp=NULL");
        }

        /// <summary>
        /// Writes keep=1 for true and keep=0 for false; zero affected rows means no such kh_Id and
        /// raises ArgumentException.
        /// </summary>
        public void SetVipFlag(int obj_Id, bool val)
        {
            if (db.RunSQLNonQuery("update kh__Kontrahent set keep=@keep where kh_Id=@id",
                              new SqlCeParameter("@keep", val), new SqlCeParameter("@id", obj_Id)) == 0)
                throw new ArgumentException();
        }

        /// <summary>
        /// Returns a three-way value: 1 when keep is true, -1 when it was set to false, 0 when the
        /// row is missing or keep is NULL (never set, or cleared by ClearAllVIP).
        /// </summary>
        public int IsVIP(int obj_Id)
        {
            DataTable dt = db.RunSqlQuery("select keep from kh__Kontrahent where kh_Id=@id", new SqlCeParameter("@id", obj_Id));
            if (dt.Rows.Count == 0) return 0;
            object o = dt.Rows[0]["keep"];
            if (o == DBNull.Value) return 0;
            if (!((bool)dt.Rows[0]["keep"])) return -1;
            return 1;
        }

        /// <summary>
        /// Lists unblocked contractors with keep=1, in the same Symbol/Nazwa/Id/Moj column shape as
        /// the other search methods.
        /// </summary>
        public DataTable FindVIP()
        {
            StringBuilder sb = new StringBuilder("select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id  AS Id, keep AS Moj from kh__Kontrahent where zablokowany=0 and keep=1 ");
            // The feature id is an int, so it is appended into the SQL text directly instead of
            // being passed as a parameter.
            if (KontrahentFind_cechaSerwer > -1)
            {
                sb.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                sb.Append(KontrahentFind_cechaSerwer);
                sb.Append(") ");
            }
            return db.RunSqlQuery(sb.ToString());
        }

        /// <summary>
        /// updateFlag&gt;0 takes in both rows waiting to send (1) and rows whose send failed (2),
        /// unlike GetKontrahentsToSynchronize, which takes only 1.
        /// </summary>
        public DataTable GetNiezsynchronizowani()
        {
            return db.RunSqlQuery("select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id  AS Id, keep AS Moj from kh__Kontrahent where updateFlag>0");
        }

        /// <summary>
        /// Sets keep to NULL rather than 0, so IsVIP then returns 0 for every contractor instead of
        /// -1.
        /// </summary>
        public void ClearAllVIP()
        {
            db.RunSQLNonQuery("update kh__Kontrahent set keep=null");
        }

        /// <summary>
        /// Moves a contractor from oldId to newId in the main table, the feature table and the
        /// phone table; all three must change, or phones and features would remain under the old
        /// id.
        /// </summary>
        public void ChangeId(int oldId, int newId)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set kh_Id=@newId where kh_Id=@oldId",
                              new SqlCeParameter("@newId", newId),
                              new SqlCeParameter("@oldId", oldId));

            db.RunSQLNonQuery("update kh_CechaKh set ck_IdKhnt=@newId where ck_IdKhnt=@oldId",
                              new SqlCeParameter("@newId", newId),
                              new SqlCeParameter("@oldId", oldId));

            db.RunSQLNonQuery("update tel__Ewid set tel_IdObiektu=@newId where tel_IdObiektu=@oldId",
                              new SqlCeParameter("@newId", newId),
                              new SqlCeParameter("@oldId", oldId));
        }

        /// <summary>
        /// True when any row, blocked or not, already uses this symbol; the match is exact, with no
        /// wildcards.
        /// </summary>
        public bool IsSymbol(string symbol)
        {
            DataTable dt = db.RunSqlQuery("select kh_Id from kh__Kontrahent where kh_Symbol=@symbol", new SqlCeParameter("@symbol", symbol));
            return dt.Rows.Count > 0;
        }
        #endregion

        #region aktualizacja kontrahenta
        /// <summary>
        /// Overwrites every column of an existing row from kh, then swaps its phones and features
        /// for those in kh. With isUpdatedOnServer true the row is marked in sync (updateFlag 0);
        /// otherwise it becomes 1 and waits for sending. If kh.id has no row, the UPDATE touches
        /// nothing, but the phone and feature inserts still run for that id.
        /// </summary>
        public void UpdateKontrahent(Obiekty.Kontrahent kh, bool isUpdatedOnServer)
        {
            // aktualizuj kontrahenta
            db.RunSQLNonQuery("update kh__Kontrahent set kh_Symbol=@kh_Symbol, kh_REGON=@kh_REGON, kh_IdRabat=@kh_IdRabat, kh_Cena=@kh_Cena, kh_WWW=@kh_WWW, kh_EMail=@kh_EMail, kh_PlatOdroczone=@kh_PlatOdroczone, kh_MaxDokKred=@kh_MaxDokKred, kh_MaxWartDokKred=@kh_MaxWartDokKred, kh_MaxWartKred=@kh_MaxWartKred, kh_MaxDniSp=@kh_MaxDniSp, kh_Uwagi=@kh_Uwagi, sumaNaleznosci=@sumaNaleznosci, sumaZobowiazan=@sumaZobowiazan, splatyNaleznosci=@splatyNaleznosci, splatyZobowiazan=@splatyZobowiazan, liczKredDok=@liczKredDok, timestamp=@timestamp, rodzajKontaktu=@rodzajKontaktu, pk_Imie=@pk_Imie, pk_Nazwisko=@pk_Nazwisko, grupa=@grupa, adr_Nazwa=@adr_Nazwa, adr_NazwaPelna=@adr_NazwaPelna, adr_Ulica=@adr_Ulica, adr_NrDomu=@adr_NrDomu, adr_NrLokalu=@adr_NrLokalu, adr_Miejscowosc=@adr_Miejscowosc, adr_Kod=@adr_Kod, adr_IdWojewodztwo=@adr_IdWojewodztwo, adr_IdPanstwo=@adr_IdPanstwo, adr_NIP=@adr_NIP, updateFlag=@flag, zablokowany=@zablokowany where kh_Id=@kh_Id",
                                new SqlCeParameter("@kh_Symbol", kh.Symbol), new SqlCeParameter("@kh_REGON", kh.REGON), new SqlCeParameter("@kh_IdRabat", kh.RabatPrzySprzedazyId), new SqlCeParameter("@kh_Cena", kh.PoziomCenPrzySprzedazyId), new SqlCeParameter("@kh_WWW", kh.WWW), new SqlCeParameter("@kh_EMail", kh.Email), new SqlCeParameter("@kh_PlatOdroczone", kh.KredytKupiecki), new SqlCeParameter("@kh_MaxDokKred", kh.KredytMaksLiczbaDokumentow), new SqlCeParameter("@kh_MaxWartDokKred", kh.KredytMaksWartoscDokumentu), new SqlCeParameter("@kh_MaxWartKred", kh.KredytMaksWartosc), new SqlCeParameter("@kh_MaxDniSp", kh.KredytMaksLiczbaDniSpoznienia), new SqlCeParameter("@kh_Uwagi", kh.Uwagi), new SqlCeParameter("@sumaNaleznosci", kh.SumaNaleznosci), new SqlCeParameter("@sumaZobowiazan", kh.SumaZobowiazan), new SqlCeParameter("@splatyNaleznosci", kh.SplatyNaleznosci), new SqlCeParameter("@splatyZobowiazan", kh.SplatyZobowiazan), new SqlCeParameter("@liczKredDok", kh.LiczbaKredytowanychDokumentow), new SqlCeParameter("@timestamp", kh.UpdateTimeStamp), new SqlCeParameter("@rodzajKontaktu", kh.RodzajKontaktu), new SqlCeParameter("@pk_Imie", kh.PodstawowyPracownikImie), new SqlCeParameter("@pk_Nazwisko", kh.PodstawowyPracownikNazwisko), new SqlCeParameter("@grupa", kh.Grupa), new SqlCeParameter("@adr_Nazwa", kh.Nazwa), new SqlCeParameter("@adr_NazwaPelna", kh.PelnaNazwa), new SqlCeParameter("@adr_Ulica", kh.Ulica), new SqlCeParameter("@adr_NrDomu", kh.NrDomu), new SqlCeParameter("@adr_NrLokalu", kh.NrLokalu), new SqlCeParameter("@adr_Miejscowosc", kh.Miejscowosc), new SqlCeParameter("@adr_Kod", kh.KodPocztowy), new SqlCeParameter("@adr_IdWojewodztwo", kh.Wojewodztwo), new SqlCeParameter("@adr_IdPanstwo", kh.Panstwo), new SqlCeParameter("@adr_NIP", kh.NIP), new SqlCeParameter("@flag", isUpdatedOnServer?0:1), new SqlCeParameter("@zablokowany", kh.Zablokowany), new SqlCeParameter("@kh_Id", kh.id));
            
            //dodaj telefony
            db.RunSQLNonQuery("delete from tel__Ewid where tel_IdObiektu=@tel",
                              new SqlCeParameter("@tel", kh.id));
            // Phones and features are replaced by delete-then-insert, so the object's lists fully
            // define the stored set; a null list leaves none stored.
            if (kh.Telefony != null)
                foreach (Telefon t in kh.Telefony)
                    db.RunSQLNonQuery("insert into tel__Ewid (tel_IdObiektu,tel_faks,tel_Rodzaj,tel_Numer,tel_Nazwa,tel_Podstawowy) values (@id,@telFaks,@rodzaj,@numer,@nazwa,@podst)", new SqlCeParameter("@id", kh.id), new SqlCeParameter("@telFaks", t.TelefonCzyFaks), new SqlCeParameter("@rodzaj", t.Rodzaj), new SqlCeParameter("@numer", t.Numer), new SqlCeParameter("@nazwa", t.Nazwa), new SqlCeParameter("@podst", t.Domyslny));

            //dodaj cechy
            db.RunSQLNonQuery("delete from kh_CechaKh where ck_IdKhnt=@id",
                              new SqlCeParameter("@id", kh.id));
            if (kh.Cechy != null)
                foreach (int i in kh.Cechy)
                    db.RunSQLNonQuery("insert into kh_CechaKh (ck_IdKhnt,ck_IdCecha) values (@id,@cecha)",
                                      new SqlCeParameter("@id", kh.id),
                                      new SqlCeParameter("@cecha", i));

            // A local edit not yet on the server is reported with PDA.UninstallPossible(false), as
            // AddNewKontrahent does for new contractors.
            if (!isUpdatedOnServer)
                PDA.UninstallPossible(false);
        }

        /// <summary>
        /// Takes the totals from column 0 of the first five rows of sumy, in this order:
        /// receivables, liabilities, receivable payments, liability payments, count of credited
        /// documents. The first four must be decimal values; the fifth goes through
        /// Convert.ToInt32, so any numeric type works. Fewer than five rows throws before anything
        /// is written.
        /// </summary>
        public void UpdateKontrahentSumy(int kh_Id, DataTable sumy)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set sumaNaleznosci=@sumaNaleznosci, sumaZobowiazan=@sumaZobowiazan, splatyNaleznosci=@splatyNaleznosci, splatyZobowiazan=@splatyZobowiazan, liczKredDok=@liczKredDok where kh_Id=@kh_Id",
                                new SqlCeParameter("@sumaNaleznosci", (decimal)sumy.Rows[0][0]), new SqlCeParameter("@sumaZobowiazan", (decimal)sumy.Rows[1][0]), new SqlCeParameter("@splatyNaleznosci", (decimal)sumy.Rows[2][0]), new SqlCeParameter("@splatyZobowiazan", (decimal)sumy.Rows[3][0]), new SqlCeParameter("@liczKredDok", Convert.ToInt32(sumy.Rows[4][0])), new SqlCeParameter("@kh_Id", kh_Id));
        }

        /// <summary>
        /// True when no row with this id has updateFlag above 0, which also holds when the id does
        /// not exist.
        /// </summary>
        public bool Zsynchronizowany(int id)
        {
            object o = db.RunSqlQueryScalar("select count(kh_Id) from kh__Kontrahent where kh_Id=@id and updateFlag>0", new SqlCeParameter("@id", id));
            return (int)o == 0;
        }

        /// <summary>
        /// Call after the server has accepted the contractor; it leaves
        /// GetKontrahentsToSynchronize, AllSynchronized and GetNiezsynchronizowani.
        /// </summary>
        public void UstawZsynchronizowany(int id)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set updateFlag=0 where kh_Id=@id", new SqlCeParameter("@id", id));
        }

        /// <summary>
        /// Flag 2 keeps the row in GetNiezsynchronizowani but takes it out of
        /// GetKontrahentsToSynchronize and the updateFlag=1 test in AllSynchronized, so it is not
        /// sent again automatically.
        /// </summary>
        public void Bladsynchronizacji(int id)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set updateFlag=2 where kh_Id=@id", new SqlCeParameter("@id", id));
        }


        /// <summary>
        /// Inserts a full contractor with its phones and features in one transaction;
        /// isSynchronized chooses updateFlag 0 or 1. The kh_Id column is the primary key, so
        /// inserting an existing id fails and reaches the catch below.
        /// </summary>
        public void AddKontrahent(Obiekty.Kontrahent kh, bool isSynchronized)
        {
            // tymczasowe rozwiązanie
            if (KontrahentFind_cechaSerwer > -1)
            {
                // While a server feature filter is active, every added contractor gets that
                // feature, so the filtered searches can find it; this edits the caller's kh.Cechy
                // list in place.
                if (kh.Cechy == null)
                    kh.Cechy = new ArrayList();

                // Contains stops the feature id from being added twice when the caller already set
                // it.
                if (!kh.Cechy.Contains(KontrahentFind_cechaSerwer))
                    kh.Cechy.Add(KontrahentFind_cechaSerwer);
            }


            // The row, phone and feature inserts run inside this transaction so they are applied
            // together.
            db.BeginTransaction();

            try
            {

                // dodaj kontrahenta
                db.RunSQLNonQuery("insert into kh__Kontrahent (kh_Id, kh_Symbol, kh_REGON, kh_IdRabat, kh_Cena, kh_WWW, kh_EMail, kh_PlatOdroczone, kh_MaxDokKred, kh_MaxWartDokKred, kh_MaxWartKred, kh_MaxDniSp, kh_Uwagi, sumaNaleznosci, sumaZobowiazan, splatyNaleznosci, splatyZobowiazan, liczKredDok, timestamp, rodzajKontaktu, pk_Imie, pk_Nazwisko, grupa, adr_Nazwa, adr_NazwaPelna, adr_Ulica, adr_NrDomu, adr_NrLokalu, adr_Miejscowosc, adr_Kod, adr_IdWojewodztwo, adr_IdPanstwo, adr_NIP, updateFlag, zablokowany) values (@kh_Id, @kh_Symbol,@kh_REGON, @kh_IdRabat, @kh_Cena, @kh_WWW, @kh_EMail, @kh_PlatOdroczone, @kh_MaxDokKred, @kh_MaxWartDokKred, @kh_MaxWartKred, @kh_MaxDniSp, @kh_Uwagi, @sumaNaleznosci, @sumaZobowiazan, @splatyNaleznosci, @splatyZobowiazan, @liczKredDok, @timestamp, @rodzajKontaktu, @pk_Imie, @pk_Nazwisko, @grupa, @adr_Nazwa, @adr_NazwaPelna, @adr_Ulica, @adr_NrDomu, @adr_NrLokalu, @adr_Miejscowosc, @adr_Kod, @adr_IdWojewodztwo, @adr_IdPanstwo, @adr_NIP, @updateFlag, @zablokowany)",
                                    new SqlCeParameter("@kh_Id", kh.id), new SqlCeParameter("@kh_Symbol", kh.Symbol), new SqlCeParameter("@kh_REGON", kh.REGON), new SqlCeParameter("@kh_IdRabat", kh.RabatPrzySprzedazyId), new SqlCeParameter("@kh_Cena", kh.PoziomCenPrzySprzedazyId), new SqlCeParameter("@kh_WWW", kh.WWW), new SqlCeParameter("@kh_EMail", kh.Email), new SqlCeParameter("@kh_PlatOdroczone", kh.KredytKupiecki), new SqlCeParameter("@kh_MaxDokKred", kh.KredytMaksLiczbaDokumentow), new SqlCeParameter("@kh_MaxWartDokKred", kh.KredytMaksWartoscDokumentu), new SqlCeParameter("@kh_MaxWartKred", kh.KredytMaksWartosc), new SqlCeParameter("@kh_MaxDniSp", kh.KredytMaksLiczbaDniSpoznienia), new SqlCeParameter("@kh_Uwagi", kh.Uwagi), new SqlCeParameter("@sumaNaleznosci", kh.SumaNaleznosci), new SqlCeParameter("@sumaZobowiazan", kh.SumaZobowiazan), new SqlCeParameter("@splatyNaleznosci", kh.SplatyNaleznosci), new SqlCeParameter("@splatyZobowiazan", kh.SplatyZobowiazan), new SqlCeParameter("@liczKredDok", kh.LiczbaKredytowanychDokumentow), new SqlCeParameter("@timestamp", kh.UpdateTimeStamp), new SqlCeParameter("@rodzajKontaktu", kh.RodzajKontaktu), new SqlCeParameter("@pk_Imie", kh.PodstawowyPracownikImie), new SqlCeParameter("@pk_Nazwisko", kh.PodstawowyPracownikNazwisko), new SqlCeParameter("@grupa", kh.Grupa), new SqlCeParameter("@adr_Nazwa", kh.Nazwa), new SqlCeParameter("@adr_NazwaPelna", kh.PelnaNazwa), new SqlCeParameter("@adr_Ulica", kh.Ulica), new SqlCeParameter("@adr_NrDomu", kh.NrDomu), new SqlCeParameter("@adr_NrLokalu", kh.NrLokalu), new SqlCeParameter("@adr_Miejscowosc", kh.Miejscowosc), new SqlCeParameter("@adr_Kod", kh.KodPocztowy), new SqlCeParameter("@adr_IdWojewodztwo", kh.Wojewodztwo), new SqlCeParameter("@adr_IdPanstwo", kh.Panstwo), new SqlCeParameter("@adr_NIP", kh.NIP), new SqlCeParameter("@updateFlag", isSynchronized ? 0 : 1), new SqlCeParameter("@zablokowany", kh.Zablokowany));

                // dodaj telefony
                if (kh.Telefony != null)
                    foreach (Telefon t in kh.Telefony)
                        db.RunSQLNonQuery("insert into tel__Ewid (tel_IdObiektu,tel_faks,tel_Rodzaj,tel_Numer,tel_Nazwa,tel_Podstawowy) values (@id,@telFaks,@rodzaj,@numer,@nazwa,@podst)", new SqlCeParameter("@id", kh.id), new SqlCeParameter("@telFaks", t.TelefonCzyFaks), new SqlCeParameter("@rodzaj", t.Rodzaj), new SqlCeParameter("@numer", t.Numer), new SqlCeParameter("@nazwa", t.Nazwa), new SqlCeParameter("@podst", t.Domyslny));

                // dodaj cechy
                if (kh.Cechy != null)
                    foreach (int i in kh.Cechy)
                        db.RunSQLNonQuery("insert into kh_CechaKh (ck_IdKhnt,ck_IdCecha) values (@id,@cecha)",
                                          new SqlCeParameter("@id", kh.id),
                                          new SqlCeParameter("@cecha", i));

            }
            catch (Exception)
            {
                // Undoes any inserts already run, and the rethrow keeps the original exception and
                // stack for the caller.
                db.RollBack();
                throw;
            }
            finally
            {
                db.CommitTransaction();
            }
        }

        /// <summary>
        /// True only when no row is waiting to send: a row fails the check when it still has an
        /// offline (negative) id or updateFlag 1. Rows with flag 2 and a server id count as
        /// settled.
        /// </summary>
        public bool AllSynchronized()
        {
            // The kh_Id<0 test still catches offline rows whose flag was reset, since they need a
            // server id before they are truly in sync.
            object o = db.RunSqlQueryScalar("select count(kh_Id) from Kh__Kontrahent where kh_Id<0 or updateFlag=1");
            return o == null || o == DBNull.Value || (int)o == 0;
        }

        /// <summary>
        /// Loads the full object for each row with updateFlag 1, through ViewKontrahentDetails, so
        /// each item also carries its phones and features.
        /// </summary>
        public ArrayList GetKontrahentsToSynchronize()
        {
            ArrayList kh = new ArrayList();

            DataTable dt = db.RunSqlQuery("select kh_Id from kh__Kontrahent where updateFlag=1");
            foreach (DataRow dr in dt.Rows)
            {
                int id = (int)dr[0];
                kh.Add(ViewKontrahentDetails(id));
            }

            return kh;
        }

        /// <summary>
        /// Picks the next offline id, counting down from -2. With min(kh_Id) = -5 it returns -6;
        /// with min 3 or -1 it returns -2, the first offline id.
        /// </summary>
        private int GetOfflineID()
        {
            DataTable dt = db.RunSqlQuery("select min(kh_Id) from kh__Kontrahent");
            if (dt.Rows.Count > 0)
            {
                string s = dt.Rows[0][0].ToString();
                // On an empty table MIN returns NULL, its ToString is empty, and the first offline
                // id, -2, is used.
                if (s.Length == 0) return -2;
                int i = int.Parse(s);
                // Only values below -1 are treated as earlier offline ids; -1 itself never comes
                // out of this method.
                if (i < -1) return i - 1;
                return -2;
            }
            return -2;
        }

        /// <summary>
        /// Creates a contractor made on the device: gives it the next negative id and a fresh
        /// update timestamp, stores it as waiting to send, and returns the id it assigned, which is
        /// also written into kh.id.
        /// </summary>
        public int AddNewKontrahent(Obiekty.Kontrahent kh)
        {
            kh.id = GetOfflineID();
            kh.UpdateTimeStamp = DateTime.Now.Ticks;
            AddKontrahent(kh, false);
            // Stamping access makes the new contractor appear at the top of FindLastUsed right
            // away.
            UpdateAccessTimestamp(kh.id);
            PDA.UninstallPossible(false);
            return kh.id;
        }

        /// <summary>
        /// usuwa kontrahenta o zadanym kh_Id
        /// </summary>
        public void DelKontrahent(int kh_id)
        {
            // Child rows are deleted first, then the contractor row; there is no transaction, so a
            // failure partway can leave the row without its phones or features.
            db.RunSQLNonQuery("delete from tel__Ewid where tel_IdObiektu=@kh", new SqlCeParameter("@kh", kh_id));
            db.RunSQLNonQuery("delete from kh_CechaKh where ck_IdKhnt=@kh", new SqlCeParameter("@kh", kh_id));
            db.RunSQLNonQuery("delete from Kh__Kontrahent where kh_Id=@kh", new SqlCeParameter("@kh", kh_id));
        }
        #endregion
        #region pobranie danych kontrahenta
        /// <summary>
        /// Turns NULL or DBNull into a C# null and casts anything else to string, so it suits text
        /// columns only.
        /// </summary>
        private string Str(object o)
        {
            if (o == null || o == DBNull.Value) return null;
            return (string)o;
        }

        /// <summary>
        /// pobiera dane kontrahenta o zadanym kh_Id
        /// </summary>
        public Obiekty.Kontrahent ViewKontrahentDetails(int kh_Id)
        {
            // Fills a Kontrahent from its row, phones and features; a missing id throws. Only text
            // columns go through Str; every other column is cast directly, so it must hold a
            // non-NULL value of the matching type.
            DataTable dt = db.RunSqlQuery("select * from kh__Kontrahent where kh_Id=@id", new SqlCeParameter("@id", kh_Id));
            if (dt.Rows.Count == 0) throw new Exception("Brak danych kontrahenta w lokalnej bazie danych.");
            DataRow dr = dt.Rows[0];
            Obiekty.Kontrahent kh = new Obiekty.Kontrahent();
            kh.id = (int)dr["kh_Id"];

            kh.Symbol = Str(dr["kh_Symbol"]);
            kh.Nazwa = Str(dr["adr_Nazwa"]);
            kh.PelnaNazwa = Str(dr["adr_NazwaPelna"]);
            kh.Ulica = Str(dr["adr_Ulica"]);
            kh.NrDomu = Str(dr["adr_NrDomu"]);
            kh.NrLokalu = Str(dr["adr_NrLokalu"]);
            kh.Miejscowosc = Str(dr["adr_Miejscowosc"]);
            kh.KodPocztowy = Str(dr["adr_Kod"]);
            // Province and country ids are read as plain ints, although the schema allows NULL in
            // these columns.
            kh.Wojewodztwo = (int)dr["adr_IdWojewodztwo"];
            kh.Panstwo = (int)dr["adr_IdPanstwo"];
            kh.NIP = Str(dr["adr_NIP"]);
            kh.REGON = Str(dr["kh_REGON"]);
            kh.RabatPrzySprzedazyId = (int)dr["kh_IdRabat"];
            kh.PoziomCenPrzySprzedazyId = (int)dr["kh_Cena"];
            kh.WWW = Str(dr["kh_WWW"]);
            kh.Email = Str(dr["kh_EMail"]);
            kh.KredytKupiecki = (bool)dr["kh_PlatOdroczone"];
            kh.KredytMaksLiczbaDokumentow = (int)dr["kh_MaxDokKred"];
            kh.KredytMaksWartoscDokumentu = (decimal)dr["kh_MaxWartDokKred"];
            kh.KredytMaksWartosc = (decimal)dr["kh_MaxWartKred"];
            kh.KredytMaksLiczbaDniSpoznienia = (int)dr["kh_MaxDniSp"];
            kh.Uwagi = Str(dr["kh_Uwagi"]);
            kh.SumaNaleznosci = (decimal)dr["sumaNaleznosci"];
            kh.SumaZobowiazan = (decimal)dr["sumaZobowiazan"];
            kh.SplatyNaleznosci = (decimal)dr["splatyNaleznosci"];
            kh.SplatyZobowiazan = (decimal)dr["splatyZobowiazan"];
            kh.LiczbaKredytowanychDokumentow = (int)dr["liczKredDok"];
            // Passing the stored ticks through a DateTime gives back the same number; the
            // constructor throws ArgumentOutOfRangeException for values outside DateTime's range.
            DateTime dtx = new DateTime((long)dr["timestamp"]);
            kh.UpdateTimeStamp = dtx.Ticks;
            kh.RodzajKontaktu = (int)dr["rodzajKontaktu"];
            kh.PodstawowyPracownikImie = Str(dr["pk_Imie"]);
            kh.PodstawowyPracownikNazwisko = Str(dr["pk_Nazwisko"]);
            kh.Grupa = (int)dr["grupa"];
            kh.Zablokowany = (bool)dr["zablokowany"];

            // dane telefonów
            kh.Telefony = new ArrayList();
            DataTable dt2 = db.RunSqlQuery("select * from tel__Ewid where tel_IdObiektu=@id", new SqlCeParameter("@id", kh_Id));
            foreach (DataRow dr2 in dt2.Rows)
            {
                Telefon t = new Telefon();
                t.Domyslny = (bool)dr2["tel_Podstawowy"];
                t.Nazwa = Str(dr2["tel_Nazwa"]);
                t.Numer = Str(dr2["tel_Numer"]);
                // tel_Rodzaj is stored as int, so it is unboxed as int first and then narrowed to
                // byte; unboxing straight to byte would throw.
                t.Rodzaj = (byte)(int)dr2["tel_Rodzaj"];
                t.TelefonCzyFaks = (bool)dr2["tel_Faks"];

                kh.Telefony.Add(t);
            }

            // dane cech
            kh.Cechy = new ArrayList();
            DataTable dt3 = db.RunSqlQuery("select * from kh_CechaKh where ck_IdKhnt=@id", new SqlCeParameter("@id", kh_Id));
            foreach (DataRow dr3 in dt3.Rows)
                kh.Cechy.Add((int)dr3["ck_IdCecha"]);

            return kh;
        }
        #endregion

        #region wyszukiwanie
        /// <summary>
        /// Sets keep=1 on every contractor matching the filters, using the same rules as
        /// FindKontrahent minus street and NIP; it does not skip blocked contractors. An idCechy of
        /// -1 or less means no feature filter.
        /// </summary>
        public void SetAllVIP(string Nazwa, string Miejscowosc, int idGrupy, int idCechy)
        {
            StringBuilder sql = new StringBuilder("update kh__Kontrahent set keep=1 where kh_Id in (");
            List<object> parameters = new List<object>();

            // "where 1=1" lets every later condition start with AND, whichever filters are
            // present.
            sql.Append("select kh_Id from kh__Kontrahent where 1=1 ");

            // dodatkowe warunki
            if (idCechy > -1)
            {
                sql.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                sql.Append(idCechy);
                sql.Append(") ");
            }

            // tymczasowe rozwiązanie, aby nie połączyć wszystkich kontrahentów
            if (KontrahentFind_cechaSerwer > -1)
            {
                sql.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                sql.Append(KontrahentFind_cechaSerwer);
                sql.Append(") ");
            }

            if (Nazwa != null && Nazwa.Length > 0)
            {
                // Example: Nazwa "Kow" becomes "%Kow%", which matches anywhere in the short name,
                // the symbol or the full name. The same value is bound three times because each
                // placeholder needs its own parameter name.
                string wzorzec = "%" + Nazwa + "%";

                sql.Append(" AND ( adr_Nazwa LIKE @nazwa1 ");
                parameters.Add(new SqlCeParameter("@nazwa1", wzorzec));

                sql.Append(" OR kh_Symbol LIKE @nazwa2 ");
                parameters.Add(new SqlCeParameter("@nazwa2", wzorzec));

                sql.Append(" OR adr_NazwaPelna LIKE @nazwa3 ) ");
                parameters.Add(new SqlCeParameter("@nazwa3", wzorzec));
            }

            if (Miejscowosc != null && Miejscowosc.Length > 0)
            {
                sql.Append(" AND adr_Miejscowosc LIKE @miejscowosc ");
                parameters.Add(new SqlCeParameter("@miejscowosc", "%" + Miejscowosc + "%"));
            }

            // idGrupy -2 selects contractors with no group, 0 or more selects that group, and -1
            // (or any other negative) adds no group filter.
            if (idGrupy == -2)
            {
                // bez grupy
                sql.Append(" AND grupa IS NULL");
            }
            else if (idGrupy > -1)
            {
                sql.Append(" AND grupa=");
                sql.Append(idGrupy);
            }

            sql.Append(")");
            db.RunSQLNonQuery(sql.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// Searches unblocked contractors and returns Symbol, Nazwa, Id and Moj (the keep flag).
        /// Text filters are partial LIKE matches and apply only when non-empty; idCechy and idGrupy
        /// follow the same rules as SetAllVIP, and every filter given must match.
        /// </summary>
        public DataTable FindKontrahent(string Nazwa, string Ulica, string Miejscowosc, string NIP, int idGrupy, int idCechy)
        {
            StringBuilder sql = new StringBuilder("select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id AS Id, keep AS Moj from kh__Kontrahent where zablokowany=0 ");
            List<object> parameters = new List<object>();

            // dodatkowe warunki
            if (idCechy > -1)
            {
                sql.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                sql.Append(idCechy);
                sql.Append(") ");
            }

            // tymczasowe rozwiązanie, aby nie połączyć wszystkich kontrahentów
            if (KontrahentFind_cechaSerwer > -1)
            {
                sql.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                sql.Append(KontrahentFind_cechaSerwer);
                sql.Append(") ");
            }


            if (Nazwa != null && Nazwa.Length > 0)
            {
                string wzorzec = "%" + Nazwa + "%";

                sql.Append(" AND ( adr_Nazwa LIKE @nazwa1 ");
                parameters.Add(new SqlCeParameter("@nazwa1", wzorzec));

                sql.Append(" OR kh_Symbol LIKE @nazwa2 ");
                parameters.Add(new SqlCeParameter("@nazwa2", wzorzec));

                sql.Append(" OR adr_NazwaPelna LIKE @nazwa3 ) ");
                parameters.Add(new SqlCeParameter("@nazwa3", wzorzec));
            }

            if (Ulica != null && Ulica.Length > 0)
            {
                sql.Append(" AND adr_Ulica LIKE @ulica ");
                parameters.Add(new SqlCeParameter("@ulica", "%" + Ulica + "%"));
            }

            if (Miejscowosc != null && Miejscowosc.Length > 0)
            {
                sql.Append(" AND adr_Miejscowosc LIKE @miejscowosc ");
                parameters.Add(new SqlCeParameter("@miejscowosc", "%" + Miejscowosc + "%"));
            }

            if (NIP != null && NIP.Length > 0)
            {
                sql.Append(" AND adr_NIP LIKE @nip ");
                parameters.Add(new SqlCeParameter("@nip", "%" + NIP + "%"));
            }

            // grupa=-2 cannot be a real group here; it means contractors whose grupa is NULL.
            if (idGrupy == -2)
            {
                // bez grupy
                sql.Append(" AND grupa IS NULL");
            }
            else if (idGrupy > -1)
            {
                sql.Append(" AND grupa=");
                sql.Append(idGrupy);
            }

            return db.RunSqlQuery(sql.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// Returns unblocked contractors used after czas, newest first; rows with a NULL
        /// accessTimestamp never match.
        /// </summary>
        public DataTable FindLastUsed(DateTime czas)
        {
            StringBuilder condition = new StringBuilder("zablokowany=0 and accessTimestamp > ");
            condition.Append(czas.Ticks);

            // cechy
            StringBuilder tables = new StringBuilder("kh__Kontrahent");
            // Filters on the server feature with a join instead of an IN subquery, because the
            // condition and table list are built separately and joined at the end.
            if (KontrahentFind_cechaSerwer > -1)
            {
                condition.Append(" AND ck_IdCecha=");
                condition.Append(KontrahentFind_cechaSerwer);
                tables.Append(" JOIN kh_CechaKh ON kh__Kontrahent.kh_Id = kh_CechaKh.ck_IdKhnt");
            }

            // ORDER BY goes at the end of the condition text, so every filter must be appended
            // before this line.
            condition.Append(" ORDER BY accessTimestamp DESC");
            StringBuilder sql = new StringBuilder("select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id  AS Id, keep AS Moj from ");
            sql.Append(tables.ToString());
            sql.Append(" where ");
            sql.Append(condition.ToString());

            return db.RunSqlQuery(sql.ToString());
        }
        #endregion
        /// <summary>
        /// Creates the contractor, phone and feature tables for a new database file; phones link to
        /// contractors through tel_IdObiektu and features through ck_IdKhnt.
        /// </summary>
        private void CreateTables()
        {
            // Only kh__Kontrahent is checked; the phone and feature tables are created in the same
            // step, based on that one table alone.
            if (!db.tableExists("kh__Kontrahent"))
            {
                db.createTable("kh__Kontrahent",
                   "kh_Id int PRIMARY KEY", "kh_Symbol nvarchar(20) NOT NULL", "kh_REGON nvarchar(20) NULL", "kh_IdRabat int NULL", "kh_Cena int NULL", "kh_WWW nvarchar(255) NULL", "kh_EMail nvarchar(255) NULL", "kh_PlatOdroczone bit NOT NULL", "kh_MaxDokKred int NOT NULL", "kh_MaxWartDokKred money NOT NULL", "kh_MaxWartKred money NOT NULL", "kh_MaxDniSp int NOT NULL", "kh_Uwagi nvarchar(255) NULL", "sumaNaleznosci money NULL DEFAULT 0", "sumaZobowiazan money NULL DEFAULT 0", "splatyNaleznosci money NULL DEFAULT 0", "splatyZobowiazan money NULL DEFAULT 0", "liczKredDok int NOT NULL", "timestamp bigint NOT NULL", "accessTimestamp bigint NULL DEFAULT NULL", "keep bit NULL DEFAULT NULL", "rodzajKontaktu int NULL", "pk_Imie nvarchar(20) NULL", "pk_Nazwisko nvarchar(30) NULL", "grupa int NULL", "adr_Nazwa nvarchar(51) NULL", "adr_NazwaPelna nvarchar(255) NULL", "adr_Ulica nvarchar(60) NULL", "adr_NrDomu nvarchar(10) NULL", "adr_NrLokalu nvarchar(10) NULL", "adr_Miejscowosc nvarchar(40) NULL", "adr_Kod nvarchar(8) NULL", "adr_IdWojewodztwo int NULL", "adr_IdPanstwo int NULL", "adr_NIP nvarchar(20) NULL", "updateFlag int default 0", "zablokowany bit NOT NULL default 0"
                );

                db.createTable("tel__Ewid",
                    "tel_IdObiektu int NOT NULL", "tel_Faks bit NOT NULL", "tel_Rodzaj int NOT NULL", "tel_Numer nvarchar(35) NULL", "tel_Nazwa nvarchar(50) NULL", "tel_Podstawowy bit NOT NULL"
                );

                db.createTable("kh_CechaKh",
                    "ck_IdKhnt int NOT NULL", "ck_IdCecha int NOT NULL"
                );
            }
        }

	}

}
