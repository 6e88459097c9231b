/*
 * Keeps a local SQL Server CE copy of contractor records in kh__Kontrahent, with their phone rows
 * in tel__Ewid, their feature links in kh_CechaKh and a separate list of chosen ids in
 * kh_DokOffline. The constructor creates any missing tables, so every other method can assume the
 * schema exists. Each contractor row carries an updateFlag: 0 after a write marked as
 * synchronized, 1 after a local insert or edit, and 2 after Bladsynchronizacji. Contractors
 * created on the device get negative ids from GetOfflineID, and ChangeId can later move a row and
 * its child rows to another id. Writes take an Obiekty.Kontrahent apart into columns and child
 * rows, ViewKontrahentDetails rebuilds one from them, and the search methods return tables with
 * the shared aliases Symbol, Nazwa, Id and Moj.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using SGTM.AppCode;

using Obiekty;

namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// All queries go through the single DataBase instance passed to the constructor, so this class
    /// holds no other state of its own.
    /// </summary>
    public class KontrahenciLocal
    {
        private DataBase db;

        /// <summary>
        /// Runs CreateTables on every construction; tables that already exist are left as they are
        /// and their data is kept.
        /// </summary>
        public KontrahenciLocal(DataBase db)
        {
            this.db = db;
            CreateTables();
        }

        #region Metody potrzebne przy exporcie
        /// <summary>
        /// Marks the contractor as blocked instead of deleting it, so FindKontrahent, FindVIP and
        /// FindLastUsed stop returning it because they filter on zablokowany=0. An id with no row
        /// simply updates nothing.
        /// </summary>
        public void SetInActive(int kh_Id)
        {
            db.RunSQLNonQuery(
                "update kh__Kontrahent set zablokowany=1 where kh_Id=@id",
                new SqlCeParameter("@id",kh_Id));
        }

        /// <summary>
        /// Returns id, change timestamp and the five balance columns for every row, blocked ones
        /// included, sorted by ascending kh_Id.
        /// </summary>
        public DataTable GetDataToSynchronize()
        {
            return db.RunSqlQuery(
                "select kh_Id, timestamp, sumaNaleznosci, sumaZobowiazan, splatyNaleznosci, splatyZobowiazan, liczKredDok from kh__Kontrahent order by kh_Id"
            );
        }
        #endregion

        /// <summary>
        /// Throws ArgumentException when the id has no row. The unboxing cast to long holds because
        /// timestamp is declared bigint NOT NULL.
        /// </summary>
        public long GetTimeStamp(int obj_Id)
        {
            DataTable res = db.RunSqlQuery(
                "select timestamp from kh__Kontrahent where kh_Id=@id",
                new SqlCeParameter("@id", obj_Id));
            if (res.Rows.Count == 0)
                throw new ArgumentException("brak podanego obiektu w lokalnej bazie danych");
            return (long)res.Rows[0][0];
        }

        /// <summary>
        /// Stores the current local time as ticks, the same unit that FindLastUsed compares against
        /// when it lists recently used contractors.
        /// </summary>
        public void UpdateAccessTimestamp(int obj_Id)
        {
            long Ticks = DateTime.Now.Ticks;
            db.RunSQLNonQuery(
                "UPDATE kh__Kontrahent SET accessTimestamp=@val WHERE kh_Id=@id",
                new SqlCeParameter("@val",Ticks),
                new SqlCeParameter("@id",obj_Id)
            );
        }

        /// <summary>
        /// Only the timestamp column changes; updateFlag stays as it is, so this alone does not
        /// mark the row as changed.
        /// </summary>
        public void SetUpdateTimestamp(int obj_Id, long ticks)
        {
            db.RunSQLNonQuery(
                "UPDATE kh__Kontrahent SET timestamp=@val WHERE kh_Id=@id",
                new SqlCeParameter("@val", ticks),
                new SqlCeParameter("@id", obj_Id)
            );
        }

        /// <summary>
        /// A NULL accessTimestamp never satisfies the greater-than test in FindLastUsed, so after
        /// this call that list is empty until UpdateAccessTimestamp runs again.
        /// </summary>
        public void ClearLastAccessTimestamps()
        {
            db.RunSQLNonQuery("update kh__Kontrahent set accessTimestamp=NULL");
        }

        /// <summary>
        /// Throws ArgumentException when the update reports zero affected rows, which happens for
        /// an id with no row.
        /// </summary>
        public void SetVipFlag(int obj_Id, bool val)
        {
            if (db.RunSQLNonQuery(
                "update kh__Kontrahent set keep=@keep where kh_Id=@id",
                new SqlCeParameter("@keep", val),
                new SqlCeParameter("@id", obj_Id))
                == 0)
                throw new ArgumentException();
        }

        /// <summary>
        /// Maps the three-state keep column to an int: 1 for true, -1 for false, and 0 both when
        /// the value is NULL and when the id has no row at all.
        /// </summary>
        public int IsVIP(int obj_Id)
        {
            DataTable res = db.RunSqlQuery("select keep from kh__Kontrahent where kh_Id=@id",
                new SqlCeParameter("@id", obj_Id));
            if (res.Rows.Count == 0)
                return 0;
            object o = res.Rows[0]["keep"];
            if (o == DBNull.Value)
                return 0;
            else
                if ((bool)res.Rows[0]["keep"])
                    return 1;
                else
                    return -1;
        }

        /// <summary>
        /// Lists unblocked contractors with keep=1. When Settings.KontrahentFind_cechaSerwer is 0
        /// or more, it also requires a kh_CechaKh link to that feature, with the integer written
        /// straight into the SQL text.
        /// </summary>
        public DataTable FindVIP()
        {
            StringBuilder query = new StringBuilder("select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id  AS Id, keep AS Moj from kh__Kontrahent where zablokowany=0 and keep=1 ");
            if (Settings.KontrahentFind_cechaSerwer > -1)
            {
                query.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                query.Append(Settings.KontrahentFind_cechaSerwer);
                query.Append(") ");
            }
            return db.RunSqlQuery(query.ToString());
        }

        /// <summary>
        /// Includes every row with updateFlag above 0, so both pending rows (1) and failed rows (2)
        /// appear, and blocked contractors are not filtered out.
        /// </summary>
        public DataTable GetNiezsynchronizowani()
        {
            return db.RunSqlQuery(
                "select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id  AS Id, keep AS Moj from kh__Kontrahent where updateFlag>0");
        }

        /// <summary>
        /// Resets keep to NULL instead of 0, so IsVIP then returns 0 for every contractor rather
        /// than -1.
        /// </summary>
        public void ClearAllVIP()
        {
            db.RunSQLNonQuery("update kh__Kontrahent set keep=null");
        }

        /// <summary>
        /// Moves a contractor from oldId to newId in three separate statements: the main row first,
        /// then its feature links, then its phones. kh_Id is the primary key, so the first update
        /// conflicts when newId is already in use. Rows in kh_DokOffline are not renamed here.
        /// </summary>
        public void ChangeId(int oldId, int newId)
        {
            db.RunSQLNonQuery(
                "update kh__Kontrahent set kh_Id=@newId where kh_Id=@oldId",
                new SqlCeParameter("@newId", newId),
                new SqlCeParameter("@oldId", oldId));
            db.RunSQLNonQuery(
                "update kh_CechaKh set ck_IdKhnt=@newId where ck_IdKhnt=@oldId",
                new SqlCeParameter("@newId", newId),
                new SqlCeParameter("@oldId", oldId));
            db.RunSQLNonQuery(
                "update tel__Ewid set tel_IdObiektu=@newId where tel_IdObiektu=@oldId",
                new SqlCeParameter("@newId", newId),
                new SqlCeParameter("@oldId", oldId));
        }

        /// <summary>
        /// Checks for an exact symbol match across all rows, blocked contractors included.
        /// </summary>
        public bool IsSymbol(string symbol)
        {
            DataTable tbl = db.RunSqlQuery(
                "select kh_Id from kh__Kontrahent where kh_Symbol=@symbol",
                new SqlCeParameter("@symbol", symbol));
            return tbl.Rows.Count > 0;
        }

        /// <summary>
        /// Overwrites every stored column of the row kh.id except keep and accessTimestamp, so the
        /// VIP choice and the last-use time survive a refresh. updateFlag becomes 0 when the data
        /// came from the server and 1 for a local edit. The phones and features are then fully
        /// replaced: existing child rows are deleted and the current lists reinserted, so a null
        /// list leaves the contractor with none.
        /// </summary>
        public void UpdateKontrahent(Obiekty.Kontrahent kh, bool isUpdatedOnServer)
        {
            db.RunSQLNonQuery(
                "update kh__Kontrahent set "+
                "kh_Symbol=@kh_Symbol, "+
                "kh_REGON=@kh_REGON, " +
                "kh_IdRabat=@kh_IdRabat, "+
                "kh_Cena=@kh_Cena, "+
                "kh_WWW=@kh_WWW, "+
                "kh_EMail=@kh_EMail, "+
                "kh_PlatOdroczone=@kh_PlatOdroczone, " +
                "kh_MaxDokKred=@kh_MaxDokKred, " +
                "kh_MaxWartDokKred=@kh_MaxWartDokKred, " +
                "kh_MaxWartKred=@kh_MaxWartKred, " +
                "kh_MaxDniSp=@kh_MaxDniSp, " +
                "kh_Uwagi=@kh_Uwagi, "+
                "sumaNaleznosci=@sumaNaleznosci, sumaZobowiazan=@sumaZobowiazan, splatyNaleznosci=@splatyNaleznosci, splatyZobowiazan=@splatyZobowiazan, liczKredDok=@liczKredDok, "+
                "timestamp=@timestamp, "+
                "rodzajKontaktu=@rodzajKontaktu, "+
                "pk_Imie=@pk_Imie, "+
                "pk_Nazwisko=@pk_Nazwisko, " +
                "grupa=@grupa, "+
                "adr_Nazwa=@adr_Nazwa, "+
                "adr_NazwaPelna=@adr_NazwaPelna, "+
                "adr_Ulica=@adr_Ulica, "+
                "adr_NrDomu=@adr_NrDomu, "+
                "adr_NrLokalu=@adr_NrLokalu, "+
                "adr_Miejscowosc=@adr_Miejscowosc, "+
                "adr_Kod=@adr_Kod, "+
                "adr_IdWojewodztwo=@adr_IdWojewodztwo, "+
                "adr_IdPanstwo=@adr_IdPanstwo, "+
                "adr_NIP=@adr_NIP, "+
                "updateFlag=@flag, " +
                "zablokowany=@zablokowany "+
                "where kh_Id=@kh_Id",
                new SqlCeParameter("@kh_Symbol", kh.Symbol),
                new SqlCeParameter("@kh_REGON", kh.REGON),
                new SqlCeParameter("@kh_IdRabat", kh.RabatPrzySprzedazyId),
                new SqlCeParameter("@kh_Cena", kh.PoziomCenPrzySprzedazyId),
                new SqlCeParameter("@kh_WWW", kh.WWW),
                new SqlCeParameter("@kh_EMail", kh.Email),
                new SqlCeParameter("@kh_PlatOdroczone", kh.KredytKupiecki),
                new SqlCeParameter("@kh_MaxDokKred", kh.KredytMaksLiczbaDokumentow),
                new SqlCeParameter("@kh_MaxWartDokKred", kh.KredytMaksWartoscDokumentu),
                new SqlCeParameter("@kh_MaxWartKred", kh.KredytMaksWartosc),
                new SqlCeParameter("@kh_MaxDniSp", kh.KredytMaksLiczbaDniSpoznienia),
                new SqlCeParameter("@kh_Uwagi", kh.Uwagi),

                new SqlCeParameter("@sumaNaleznosci", kh.SumaNaleznosci),
                new SqlCeParameter("@sumaZobowiazan", kh.SumaZobowiazan),
                new SqlCeParameter("@splatyNaleznosci", kh.SplatyNaleznosci),
                new SqlCeParameter("@splatyZobowiazan", kh.SplatyZobowiazan),
                new SqlCeParameter("@liczKredDok", kh.LiczbaKredytowanychDokumentow),

                new SqlCeParameter("@timestamp", kh.UpdateTimeStamp),

                new SqlCeParameter("@rodzajKontaktu", kh.RodzajKontaktu),

                new SqlCeParameter("@pk_Imie", kh.PodstawowyPracownikImie),
                new SqlCeParameter("@pk_Nazwisko", kh.PodstawowyPracownikNazwisko),

                new SqlCeParameter("@grupa", kh.Grupa),

                new SqlCeParameter("@adr_Nazwa", kh.Nazwa),
                new SqlCeParameter("@adr_NazwaPelna", kh.PelnaNazwa),
                new SqlCeParameter("@adr_Ulica", kh.Ulica),
                new SqlCeParameter("@adr_NrDomu", kh.NrDomu),
                new SqlCeParameter("@adr_NrLokalu", kh.NrLokalu),
                new SqlCeParameter("@adr_Miejscowosc", kh.Miejscowosc),
                new SqlCeParameter("@adr_Kod", kh.KodPocztowy),
                new SqlCeParameter("@adr_IdWojewodztwo", kh.Wojewodztwo),
                new SqlCeParameter("@adr_IdPanstwo", kh.Panstwo),
                new SqlCeParameter("@adr_NIP", kh.NIP),

                new SqlCeParameter("@flag", (isUpdatedOnServer ? 0 : 1)),

                new SqlCeParameter("@zablokowany", kh.Zablokowany),

                new SqlCeParameter("@kh_Id",kh.id));

            // wyczyszczenie telefonow
            db.RunSQLNonQuery(
                "delete from tel__Ewid where tel_IdObiektu=@tel",
                new SqlCeParameter("@tel",kh.id));

            // zapis nowych telefonow
            if (kh.Telefony != null)
                foreach (Obiekty.Telefon tel in kh.Telefony)
                {
                    // Inserts one row per phone in list order; nothing here stops two phones from
                    // both being flagged as the default.
                    db.RunSQLNonQuery(
                        "insert into tel__Ewid (tel_IdObiektu,tel_faks,tel_Rodzaj,tel_Numer,tel_Nazwa,tel_Podstawowy) values "+
                        "(@id,@telFaks,@rodzaj,@numer,@nazwa,@podst)",
                        new SqlCeParameter("@id",kh.id),
                        new SqlCeParameter("@telFaks",tel.TelefonCzyFaks),
                        new SqlCeParameter("@rodzaj",tel.Rodzaj),
                        new SqlCeParameter("@numer",tel.Numer),
                        new SqlCeParameter("@nazwa",tel.Nazwa),
                        new SqlCeParameter("@podst",tel.Domyslny)
                    );
                }

            // Wyczyszczenie cech
            db.RunSQLNonQuery("delete from kh_CechaKh where ck_IdKhnt=@id",
                new SqlCeParameter("@id",kh.id));
            // Each feature id becomes its own link row, so a duplicate id in kh.Cechy is stored
            // twice.
            if (kh.Cechy != null)
                foreach (int cecha in kh.Cechy)
                    db.RunSQLNonQuery(
                    "insert into kh_CechaKh (ck_IdKhnt,ck_IdCecha) values (@id,@cecha)",
                    new SqlCeParameter("@id", kh.id),
                    new SqlCeParameter("@cecha", cecha));

            // PDA.UninstallPossible(false) is called only for local edits, as AddNewKontrahent
            // also does for new records; rows written from server data skip it.
            if (!isUpdatedOnServer)
                PDA.UninstallPossible(false);
        }

        /// <summary>
        /// Expects sumy to have at least five rows with the value in column 0, in this order:
        /// receivables sum, liabilities sum, receivables payments, liabilities payments, credited
        /// document count. Rows 0 to 3 must hold boxed decimals because they are unboxed directly,
        /// while row 4 goes through Convert.ToInt32 and so accepts any numeric type; for example, a
        /// long 3 becomes 3.
        /// </summary>
        public void UpdateKontrahentSumy(int kh_Id, DataTable sumy)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set " +
                "sumaNaleznosci=@sumaNaleznosci, sumaZobowiazan=@sumaZobowiazan, splatyNaleznosci=@splatyNaleznosci, splatyZobowiazan=@splatyZobowiazan, liczKredDok=@liczKredDok where kh_Id=@kh_Id",
                new SqlCeParameter("@sumaNaleznosci", (decimal)sumy.Rows[0][0]),
                new SqlCeParameter("@sumaZobowiazan", (decimal)sumy.Rows[1][0]),
                new SqlCeParameter("@splatyNaleznosci", (decimal)sumy.Rows[2][0]),
                new SqlCeParameter("@splatyZobowiazan", (decimal)sumy.Rows[3][0]),
                new SqlCeParameter("@liczKredDok", Convert.ToInt32(sumy.Rows[4][0])),
                new SqlCeParameter("@kh_Id", kh_Id));
        }

        /// <summary>
        /// Counts rows with this id whose updateFlag is above 0, so it returns true both for a
        /// synchronized row and for an id that has no row.
        /// </summary>
        public bool Zsynchronizowany(int id)
        {
            object o = db.RunSqlQueryScalar(
                "select count(kh_Id) from kh__Kontrahent where kh_Id=@id and updateFlag>0",
                new SqlCeParameter("@id", id));
            return (int)o == 0;
        }

        /// <summary>
        /// Flag 0 means the row no longer shows in GetNiezsynchronizowani,
        /// GetKontrahentsToSynchronize or the AllSynchronized count.
        /// </summary>
        public void UstawZsynchronizowany(int id)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set updateFlag=0 where kh_Id=@id",
                new SqlCeParameter("@id", id));
        }

        /// <summary>
        /// Flag 2 keeps the row in GetNiezsynchronizowani, but GetKontrahentsToSynchronize selects
        /// only flag 1, so it stops returning this row.
        /// </summary>
        public void Bladsynchronizacji(int id)
        {
            db.RunSQLNonQuery("update kh__Kontrahent set updateFlag=2 where kh_Id=@id",
                new SqlCeParameter("@id",id));
        }

        /// <summary>
        /// Inserts the contractor row, its phones and its features inside one transaction. The
        /// insert leaves out keep and accessTimestamp, so both start as their NULL defaults.
        /// updateFlag is 0 when isSynchronized is true and 1 otherwise.
        /// </summary>
        public void AddKontrahent(Obiekty.Kontrahent kh, bool isSynchronized)
        {
            db.BeginTransaction();
            try
            {
                // ustawienie aktualizowanych pol
                db.RunSQLNonQuery(
                    "insert into kh__Kontrahent ("+
                        "kh_Id, kh_Symbol, "+
                        "kh_REGON, kh_IdRabat, kh_Cena, kh_WWW, kh_EMail, kh_PlatOdroczone, kh_MaxDokKred, kh_MaxWartDokKred, kh_MaxWartKred, kh_MaxDniSp, kh_Uwagi, "+
                        "sumaNaleznosci, sumaZobowiazan, splatyNaleznosci, splatyZobowiazan, liczKredDok, "+
                        "timestamp, rodzajKontaktu, "+
                        "pk_Imie, pk_Nazwisko, "+
                        "grupa, "+
                        "adr_Nazwa, adr_NazwaPelna, adr_Ulica, adr_NrDomu, adr_NrLokalu, adr_Miejscowosc, adr_Kod, adr_IdWojewodztwo, adr_IdPanstwo, adr_NIP, "+
                        "updateFlag, "+
                        "zablokowany "+
                    ") values ("+
                        "@kh_Id, @kh_Symbol, "+
                        "@kh_REGON, @kh_IdRabat, @kh_Cena, @kh_WWW, @kh_EMail, @kh_PlatOdroczone, @kh_MaxDokKred, @kh_MaxWartDokKred, @kh_MaxWartKred, @kh_MaxDniSp, @kh_Uwagi, "+
                        "@sumaNaleznosci, @sumaZobowiazan, @splatyNaleznosci, @splatyZobowiazan, @liczKredDok, "+
                        "@timestamp, @rodzajKontaktu, "+
                        "@pk_Imie, @pk_Nazwisko, "+
                        "@grupa, "+
                        "@adr_Nazwa, @adr_NazwaPelna, @adr_Ulica, @adr_NrDomu, @adr_NrLokalu, @adr_Miejscowosc, @adr_Kod, @adr_IdWojewodztwo, @adr_IdPanstwo, @adr_NIP, "+
                        "@updateFlag, "+
                        "@zablokowany "+
                        ")",
                    new SqlCeParameter("@kh_Id", kh.id),
                    new SqlCeParameter("@kh_Symbol", kh.Symbol),
                    new SqlCeParameter("@kh_REGON", kh.REGON),
                    new SqlCeParameter("@kh_IdRabat", kh.RabatPrzySprzedazyId),
                    new SqlCeParameter("@kh_Cena", kh.PoziomCenPrzySprzedazyId),
                    new SqlCeParameter("@kh_WWW", kh.WWW),
                    new SqlCeParameter("@kh_EMail", kh.Email),
                    new SqlCeParameter("@kh_PlatOdroczone", kh.KredytKupiecki),
                    new SqlCeParameter("@kh_MaxDokKred", kh.KredytMaksLiczbaDokumentow),
                    new SqlCeParameter("@kh_MaxWartDokKred", kh.KredytMaksWartoscDokumentu),
                    new SqlCeParameter("@kh_MaxWartKred", kh.KredytMaksWartosc),
                    new SqlCeParameter("@kh_MaxDniSp", kh.KredytMaksLiczbaDniSpoznienia),
                    new SqlCeParameter("@kh_Uwagi", kh.Uwagi),

                    new SqlCeParameter("@sumaNaleznosci", kh.SumaNaleznosci),
                    new SqlCeParameter("@sumaZobowiazan", kh.SumaZobowiazan),
                    new SqlCeParameter("@splatyNaleznosci", kh.SplatyNaleznosci),
                    new SqlCeParameter("@splatyZobowiazan", kh.SplatyZobowiazan),
                    new SqlCeParameter("@liczKredDok", kh.LiczbaKredytowanychDokumentow),

                    new SqlCeParameter("@timestamp", kh.UpdateTimeStamp),

                    new SqlCeParameter("@rodzajKontaktu", kh.RodzajKontaktu),

                    new SqlCeParameter("@pk_Imie", kh.PodstawowyPracownikImie),
                    new SqlCeParameter("@pk_Nazwisko", kh.PodstawowyPracownikNazwisko),

                    new SqlCeParameter("@grupa", kh.Grupa),

                    new SqlCeParameter("@adr_Nazwa", kh.Nazwa),
                    new SqlCeParameter("@adr_NazwaPelna", kh.PelnaNazwa),
                    new SqlCeParameter("@adr_Ulica", kh.Ulica),
                    new SqlCeParameter("@adr_NrDomu", kh.NrDomu),
                    new SqlCeParameter("@adr_NrLokalu", kh.NrLokalu),
                    new SqlCeParameter("@adr_Miejscowosc", kh.Miejscowosc),
                    new SqlCeParameter("@adr_Kod", kh.KodPocztowy),
                    new SqlCeParameter("@adr_IdWojewodztwo", kh.Wojewodztwo),
                    new SqlCeParameter("@adr_IdPanstwo", kh.Panstwo),
                    new SqlCeParameter("@adr_NIP", kh.NIP),

                    new SqlCeParameter("@updateFlag", (isSynchronized ? 0 : 1)),

                    new SqlCeParameter("@zablokowany", kh.Zablokowany)
                    );

                // zapis telefonow
                if (kh.Telefony != null)
                    foreach (Obiekty.Telefon tel in kh.Telefony)
                    {
                        db.RunSQLNonQuery(
                        "insert into tel__Ewid (tel_IdObiektu,tel_faks,tel_Rodzaj,tel_Numer,tel_Nazwa,tel_Podstawowy) values " +
                        "(@id,@telFaks,@rodzaj,@numer,@nazwa,@podst)",
                        new SqlCeParameter("@id", kh.id),
                        new SqlCeParameter("@telFaks", tel.TelefonCzyFaks),
                        new SqlCeParameter("@rodzaj", tel.Rodzaj),
                        new SqlCeParameter("@numer", tel.Numer),
                        new SqlCeParameter("@nazwa", tel.Nazwa),
                        new SqlCeParameter("@podst", tel.Domyslny)
                        );
                    }

                if (kh.Cechy != null)
                    foreach (int cecha in kh.Cechy)
                        db.RunSQLNonQuery(
                        "insert into kh_CechaKh (ck_IdKhnt,ck_IdCecha) values (@id,@cecha)",
                        new SqlCeParameter("@id", kh.id),
                        new SqlCeParameter("@cecha", cecha));
            }catch(Exception){
                // Rolls back on any failure during the inserts, and the exception is rethrown to
                // the caller.
                db.RollBack();
                throw;
            }finally{
                db.CommitTransaction();
            }
        }

        /// <summary>
        /// Reports false while any row has a negative offline id or updateFlag=1. Rows with flag 2
        /// and a positive id do not count. A null or DBNull count is treated as zero, which means
        /// everything is synchronized.
        /// </summary>
        public bool AllSynchronized()
        {
            object res = db.RunSqlQueryScalar("select count(kh_Id) from Kh__Kontrahent where kh_Id<0 or updateFlag=1");
            return (res == null || res == DBNull.Value || (int)res == 0);
        }

        /// <summary>
        /// Loads a full Obiekty.Kontrahent for every row with updateFlag=1, running one detail
        /// query per contractor plus its phone and feature queries.
        /// </summary>
        public ArrayList GetKontrahentsToSynchronize()
        {
            ArrayList lista = new ArrayList();
            DataTable tbl = db.RunSqlQuery("select kh_Id from kh__Kontrahent where updateFlag=1");
            int kh_Id;
            foreach (DataRow wir in tbl.Rows)
            {
                kh_Id = (int)wir[0];
                lista.Add(ViewKontrahentDetails(kh_Id));
            }
            return lista;
        }


        /// <summary>
        /// Picks the next free negative id just below the current minimum. Traces: a minimum of -5
        /// gives -6; a minimum of -1, 0 or any positive id gives -2; an empty table gives -2. So
        /// the ids handed out run -2, -3, and so on, and -1 is never issued.
        /// </summary>
        private int GetOfflineID()
        {
            object res = db.RunSqlQueryScalar("select min(kh_Id) from kh__Kontrahent");
            if ((res != null) && (res != DBNull.Value))
            {
                if (Convert.ToInt32(res) < -1)
                    return Convert.ToInt32(res) - 1;
                else 
                    return -2;
            }
            else
                return -2;
        }

        /// <summary>
        /// Replaces kh.id and kh.UpdateTimeStamp on the caller's object, inserts the record with
        /// updateFlag 1, and sets its access time so it appears straight away in FindLastUsed. The
        /// negative id it returns is also what makes AllSynchronized report false until the id is
        /// changed.
        /// </summary>
        public int AddNewKontrahent(Obiekty.Kontrahent kh)
        {
            kh.id = GetOfflineID();
            kh.UpdateTimeStamp = DateTime.Now.Ticks;
            AddKontrahent(kh, false);
            UpdateAccessTimestamp(kh.id);
            PDA.UninstallPossible(false);
            return kh.id;
        }

        /// <summary>
        /// Deletes the phone rows and feature links first, then the contractor row, each as its own
        /// statement. Ids listed in kh_DokOffline are left in place.
        /// </summary>
        public void DelKontrahent(int kh_id)
        {
            db.RunSQLNonQuery("delete from tel__Ewid where tel_IdObiektu=@kh",new SqlCeParameter("@kh",kh_id));
            db.RunSQLNonQuery("delete from kh_CechaKh where ck_IdKhnt=@kh", new SqlCeParameter("@kh", kh_id));
            db.RunSQLNonQuery("delete from Kh__Kontrahent where kh_Id=@kh", new SqlCeParameter("@kh", kh_id));
        }

        /// <summary>
        /// Turns NULL or DBNull into null and unboxes anything else as a string, so a non-string
        /// column value would fail the cast.
        /// </summary>
        private string Str(object o)
        {
            if (o == null || o==DBNull.Value)
                return null;
            else
                return (string)o;
        }

        /// <summary>
        /// Rebuilds a full Obiekty.Kontrahent from the main row plus its phone and feature rows,
        /// and throws a plain Exception when the id has no row. The non-string fields are unboxed
        /// directly, so nullable int columns such as adr_IdWojewodztwo, kh_IdRabat, grupa or
        /// rodzajKontaktu, and the nullable money totals, must hold a value for the casts to
        /// succeed.
        /// </summary>
        public Obiekty.Kontrahent ViewKontrahentDetails(int kh_Id)
        {
            DataTable tbl = db.RunSqlQuery(
                "select * from kh__Kontrahent where kh_Id=@id",
                new SqlCeParameter("@id", kh_Id));
            if (tbl.Rows.Count == 0)
                throw new Exception("Brak danych kontrahenta w lokalnej bazie danych.");

            // obsluga skalarow
            DataRow row = tbl.Rows[0];
            Obiekty.Kontrahent res = new Obiekty.Kontrahent();
            res.id = (int)row["kh_Id"];
            res.Symbol = Str(row["kh_Symbol"]);
            res.Nazwa = Str(row["adr_Nazwa"]);
            res.PelnaNazwa = Str(row["adr_NazwaPelna"]);
            res.Ulica = Str(row["adr_Ulica"]);
            res.NrDomu = Str(row["adr_NrDomu"]);
            res.NrLokalu = Str(row["adr_NrLokalu"]);
            res.Miejscowosc = Str(row["adr_Miejscowosc"]);
            res.KodPocztowy = Str(row["adr_Kod"]);
            res.Wojewodztwo = (int)row["adr_IdWojewodztwo"];
            res.Panstwo = (int)row["adr_IdPanstwo"];
            res.NIP = Str(row["adr_NIP"]);
            res.REGON = Str(row["kh_REGON"]);
            res.RabatPrzySprzedazyId = (int)row["kh_IdRabat"];
            res.PoziomCenPrzySprzedazyId = (int)row["kh_Cena"];
            res.WWW = Str(row["kh_WWW"]);
            res.Email = Str(row["kh_EMail"]);
            res.KredytKupiecki = (bool)row["kh_PlatOdroczone"];
            res.KredytMaksLiczbaDokumentow = (int)row["kh_MaxDokKred"];
            res.KredytMaksWartoscDokumentu = (decimal)row["kh_MaxWartDokKred"];
            res.KredytMaksWartosc = (decimal)row["kh_MaxWartKred"];
            res.KredytMaksLiczbaDniSpoznienia = (int)row["kh_MaxDniSp"];
            res.Uwagi = Str(row["kh_Uwagi"]);

            res.SumaNaleznosci = (decimal)row["sumaNaleznosci"];
            res.SumaZobowiazan = (decimal)row["sumaZobowiazan"];
            res.SplatyNaleznosci = (decimal)row["splatyNaleznosci"];
            res.SplatyZobowiazan = (decimal)row["splatyZobowiazan"];
            res.LiczbaKredytowanychDokumentow = (int)row["liczKredDok"];

            // Passing the ticks through a DateTime gives back the same value, but the DateTime
            // constructor throws when the stored number is outside its valid tick range, such as a
            // negative value.
            DateTime dt = new DateTime((long)row["timestamp"]);
            res.UpdateTimeStamp = dt.Ticks;

            res.RodzajKontaktu = (int)row["rodzajKontaktu"];

            res.PodstawowyPracownikImie = Str(row["pk_Imie"]);
            res.PodstawowyPracownikNazwisko = Str(row["pk_Nazwisko"]);

            res.Grupa = (int)row["grupa"];

            res.Zablokowany = (bool)row["zablokowany"];

            // telefony
            res.Telefony = new ArrayList();
            tbl = db.RunSqlQuery("select * from tel__Ewid where tel_IdObiektu=@id", 
                new SqlCeParameter("@id",kh_Id));
            Telefon tel;
            foreach (DataRow r in tbl.Rows)
            {
                tel = new Telefon();
                tel.Domyslny = (bool)r["tel_Podstawowy"];
                tel.Nazwa = Str(r["tel_Nazwa"]);
                tel.Numer = Str(r["tel_Numer"]);
                // tel_Rodzaj is stored as int, so the value is first unboxed as int and then
                // narrowed to byte; in an unchecked context a stored 300 would become 44.
                tel.Rodzaj = (byte)(int)r["tel_Rodzaj"];
                tel.TelefonCzyFaks = (bool)r["tel_Faks"];
                res.Telefony.Add(tel);
            }

            // cechy
            res.Cechy = new System.Collections.ArrayList();
            tbl = db.RunSqlQuery("select * from kh_CechaKh where ck_IdKhnt=@id",
                 new SqlCeParameter("@id", kh_Id));
            foreach (DataRow r in tbl.Rows)
                res.Cechy.Add((int)r["ck_IdCecha"]);
            return res;
        }

        /// <summary>
        /// Sets keep=1 on every contractor matching the filters. Unlike the search methods, it does
        /// not skip blocked rows. A filter argument of -1, null or empty applies no filter. For
        /// idGrupy, -2 selects rows with no group, 0 or more selects that group, and any other
        /// negative number adds no group condition. The base condition 1=1 lets every filter begin
        /// with AND.
        /// </summary>
        public void SetAllVIP(string Nazwa, string Miejscowosc, int idGrupy, int idCechy)
        {
            ArrayList parameters = new ArrayList();
            StringBuilder query = new StringBuilder("update kh__Kontrahent set keep=1 where kh_Id in (");
            query.Append("select kh_Id from kh__Kontrahent where 1=1 ");
            if (idCechy > -1)
            {
                query.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                query.Append(idCechy);
                query.Append(") ");
            }
            if (Settings.KontrahentFind_cechaSerwer > -1)
            {
                query.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                query.Append(Settings.KontrahentFind_cechaSerwer);
                query.Append(") ");
            }
            if (Nazwa != null && Nazwa.Length > 0)
            {
                query.Append(" AND ( adr_Nazwa LIKE @nazwa ");
                query.Append(" OR kh_Symbol LIKE @nazwa ");
                query.Append(" OR adr_NazwaPelna LIKE @nazwa ) ");
                // The text is wrapped in % on both sides, so a name of "kow" matches any name,
                // symbol or full name containing "kow".
                parameters.Add(new SqlCeParameter("@nazwa", "%" + Nazwa + "%"));
            }
            if (Miejscowosc != null && Miejscowosc.Length > 0)
            {
                query.Append(" AND adr_Miejscowosc LIKE @miejscowosc ");
                parameters.Add(new SqlCeParameter("@miejscowosc", "%" + Miejscowosc + "%"));
            }
            if (idGrupy == -2)
                query.Append(" AND grupa IS NULL");
            else
                if (idGrupy > -1)
                {
                    query.Append(" AND grupa=");
                    query.Append(idGrupy);
                }

            query.Append(")");
            // The parameter list is empty when no text filter was given; the feature and group ids
            // are written into the SQL text as integers, not passed as parameters.
            db.RunSQLNonQuery(query.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// Builds the contractor search list from unblocked rows, using the same filter rules as
        /// SetAllVIP plus substring filters on street and NIP. When both idCechy and the server
        /// feature setting are 0 or more, a contractor must be linked to both features to appear.
        /// </summary>
        public DataTable FindKontrahent(string Nazwa, string Ulica, string Miejscowosc, string NIP, int idGrupy, int idCechy)
        {
            ArrayList parameters = new ArrayList();
            StringBuilder query = new StringBuilder("select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id AS Id, keep AS Moj from kh__Kontrahent where zablokowany=0 ");
            if (idCechy > -1)
            {
                query.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                query.Append(idCechy);
                query.Append(") ");
            }
            if (Settings.KontrahentFind_cechaSerwer > -1)
            {
                query.Append("AND kh_Id IN (SELECT ck_IdKhnt FROM kh_CechaKh WHERE ck_IdCecha=");
                query.Append(Settings.KontrahentFind_cechaSerwer);
                query.Append(") ");
            }
            if (Nazwa != null && Nazwa.Length > 0)
            {
                query.Append(" AND ( adr_Nazwa LIKE @nazwa ");
                query.Append(" OR kh_Symbol LIKE @nazwa ");
                query.Append(" OR adr_NazwaPelna LIKE @nazwa ) ");
                parameters.Add(new SqlCeParameter("@nazwa", "%" + Nazwa + "%"));
            }
            if (Ulica != null && Ulica.Length > 0)
            {
                query.Append(" AND adr_Ulica LIKE @ulica ");
                parameters.Add(new SqlCeParameter("@ulica", "%" + Ulica + "%"));
            }
            if (Miejscowosc != null && Miejscowosc.Length > 0)
            {
                query.Append(" AND adr_Miejscowosc LIKE @miejscowosc ");
                parameters.Add(new SqlCeParameter("@miejscowosc", "%" + Miejscowosc + "%"));
            }
            if (NIP != null && NIP.Length > 0)
            {
                query.Append(" AND adr_NIP LIKE @nip ");
                parameters.Add(new SqlCeParameter("@nip", "%" + NIP + "%"));
            }
            if (idGrupy == -2)
                query.Append(" AND grupa IS NULL");
            else
                if (idGrupy > -1)
                {
                    query.Append(" AND grupa=");
                    query.Append(idGrupy);
                }
    
            return db.RunSqlQuery(query.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// Lists unblocked contractors whose accessTimestamp is later than czas, newest first. For
        /// example, passing the current time minus seven days returns those opened in the last
        /// week. Rows with a NULL access time never match.
        /// </summary>
        public DataTable FindLastUsed(DateTime czas)
        {
            StringBuilder condition = new StringBuilder("zablokowany=0 and accessTimestamp > ");
            condition.Append(czas.Ticks);
            StringBuilder join = new StringBuilder("kh__Kontrahent");
            if (Settings.KontrahentFind_cechaSerwer > -1)
            {
                // The feature filter is done as a join instead of a subquery, so the column
                // ck_IdCecha can be used directly in the WHERE text.
                condition.Append(" AND ck_IdCecha=");
                condition.Append(Settings.KontrahentFind_cechaSerwer);
                join.Append(" JOIN kh_CechaKh ON kh__Kontrahent.kh_Id = kh_CechaKh.ck_IdKhnt");
            }

            // ORDER BY is appended to the condition text, so nothing may be added to the condition
            // after this point or the SQL breaks.
            condition.Append(" ORDER BY accessTimestamp DESC");
            StringBuilder query = new StringBuilder("select kh_Symbol AS Symbol, adr_Nazwa AS Nazwa, kh_Id  AS Id, keep AS Moj from ");
            query.Append(join.ToString());
            query.Append(" where ");
            query.Append(condition.ToString());
            return db.RunSqlQuery(query.ToString());
        }

        /// <summary>
        /// Returns the ids saved by OverwriteWybrani, in whatever order the table returns them, and
        /// they are not checked against kh__Kontrahent.
        /// </summary>
        public DataTable GetKhWybrani()
        {
            return db.RunSqlQuery("select kh_Id from kh_DokOffline");
        }

        public DataTable GetVipIds()
        {
            return db.RunSqlQuery("select kh_Id from kh__Kontrahent where keep=1");
        }

        /// <summary>
        /// Replaces the whole saved list: all old rows are deleted first, then each element is
        /// inserted. The table has no key, so duplicate ids are stored twice, and an element that
        /// is not a boxed int fails the cast in foreach.
        /// </summary>
        public void OverwriteWybrani(ArrayList wybrani)
        {
            db.RunSQLNonQuery("delete from kh_DokOffline");
            foreach (int id in wybrani){
                db.RunSQLNonQuery("insert into kh_DokOffline(kh_Id) values (@id)",
                    new SqlCeParameter("@id",id));
            }
        }

        /// <summary>
        /// The phone and feature tables are created only in the same step as kh__Kontrahent, so
        /// their creation depends on that table's existence check. kh_DokOffline is checked on its
        /// own. The keep and accessTimestamp columns default to NULL, which is what IsVIP and
        /// FindLastUsed rely on for untouched rows.
        /// </summary>
        private void CreateTables()
        {
            if (!db.tableExists("kh__Kontrahent"))
            {
                db.createTable("kh__Kontrahent",
                    "kh_Id int PRIMARY KEY",
                    "kh_Symbol nvarchar(20) NOT NULL",
                    "kh_REGON nvarchar(20) NULL",
                    "kh_IdRabat int NULL",
                    "kh_Cena int NULL",
                    "kh_WWW nvarchar(255) NULL",
                    "kh_EMail nvarchar(255) NULL",
                    "kh_PlatOdroczone bit NOT NULL",
                    "kh_MaxDokKred int NOT NULL",
                    "kh_MaxWartDokKred money NOT NULL",
                    "kh_MaxWartKred money NOT NULL",
                    "kh_MaxDniSp int NOT NULL",
                    "kh_Uwagi nvarchar(255) NULL",
                    "sumaNaleznosci money NULL DEFAULT 0",
                    "sumaZobowiazan money NULL DEFAULT 0", 
                    "splatyNaleznosci money NULL DEFAULT 0",
                    "splatyZobowiazan money NULL DEFAULT 0",
                    "liczKredDok int NOT NULL",
                    "timestamp bigint NOT NULL",
                    "accessTimestamp bigint NULL DEFAULT NULL",
                    "keep bit NULL DEFAULT NULL",
                    "rodzajKontaktu int NULL",
                    "pk_Imie nvarchar(20) NULL",
                    "pk_Nazwisko nvarchar(30) NULL",
                    "grupa int NULL",
                    "adr_Nazwa nvarchar(51) NULL",
                    "adr_NazwaPelna nvarchar(255) NULL",
                    "adr_Ulica nvarchar(60) NULL",
                    "adr_NrDomu nvarchar(10) NULL",
                    "adr_NrLokalu nvarchar(10) NULL",
                    "adr_Miejscowosc nvarchar(40) NULL",
                    "adr_Kod nvarchar(8) NULL",
                    "adr_IdWojewodztwo int NULL",
                    "adr_IdPanstwo int NULL",
                    "adr_NIP nvarchar(20) NULL",
                    "updateFlag int default 0",
                    "zablokowany bit NOT NULL default 0"
                );
                db.createTable("tel__Ewid",
                    "tel_IdObiektu int NOT NULL",
                    "tel_Faks bit NOT NULL",
                    "tel_Rodzaj int NOT NULL",
                    "tel_Numer nvarchar(35) NULL",
                    "tel_Nazwa nvarchar(50) NULL",
                    "tel_Podstawowy bit NOT NULL");
                db.createTable("kh_CechaKh", "ck_IdKhnt int NOT NULL", "ck_IdCecha int NOT NULL");
            }
            if (!db.tableExists("kh_DokOffline"))
            {
                db.createTable("kh_DokOffline","kh_Id int NOT NULL");
            }
        }
    }
}
