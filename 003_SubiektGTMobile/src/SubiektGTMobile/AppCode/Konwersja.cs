/*
 * Upgrades the local SQL Server CE database file so its schema matches the running application
 * version, with a file copy to roll back to. Konwertuj parses both version strings into three-part
 * numbers kept in static fields. It refuses beta-marked data or an application older than the
 * database, and returns early when the versions match or the file is absent. Otherwise it copies
 * the .sdf file, runs each Konwert_ step whose target version is above the database version and
 * not above the application version, compacts the database and deletes the copy. On any exception
 * it closes the database, moves the copy back and throws a new exception. The steps run SQL
 * through the static db field and report progress through Message, which reads the static parent
 * field, so Konwertuj sets both before the first step runs.
 */
using System;
using SGTM.AppCode;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using static SGTM.Forms;
using SubiektGTMobile.localDB;

namespace SubiektGTMobile.AppCode
{
    /// <summary>
    /// Every member is static, so the class holds the state of one conversion at a time; Konwertuj
    /// is the only public entry point and the other members serve it.
    /// </summary>
    public class Konwersja
    {
        /// <summary>
        /// Database under conversion, assigned by Konwertuj just before the steps run; every
        /// Konwert_ step executes its SQL through it.
        /// </summary>
        static DataBase db;
        /// <summary>
        /// Form that progress messages are shown over; Message reads it, so it must be assigned
        /// before Message is first called.
        /// </summary>
        static Form parent;


        #region wersjowanie

        /// <summary>
        /// z_* hold the three parts of the database version and do_* those of the application
        /// version; Konwertuj assigns them, and DoWersji compares against them during the steps.
        /// </summary>
        static int z_1, z_2, z_3, do_1, do_2, do_3;
        #endregion

        #region konwersja
        public static void Konwertuj(string wersjaBazy, string wersjaAplikacji, DataBase db, Form parent)
        {
            #region wyciąganie numerów wersji
            // A part that is not an integer makes int.Parse throw here, before the file is touched
            // or any copy exists; for example "1.01" gives parts 1 and 1, because the leading zero
            // is lost.
            string[] z = wersjaBazy.Split('.');
            string[] do_w = wersjaAplikacji.Split('.');

            z_1 = int.Parse(z[0]);
            // Missing parts count as 0, so "1.2" and "1.2.0" compare equal, and "2" becomes 2.0.0.
            z_2 = (z.Length > 1) ? int.Parse(z[1]) : 0;
            z_3 = (z.Length > 2) ? int.Parse(z[2]) : 0;

            do_1 = int.Parse(do_w[0]);
            do_2 =  (do_w.Length > 1) ? int.Parse(do_w[1]) : 0;
            do_3 =(do_w.Length >2) ? int.Parse(do_w[2]) : 0; 
            #endregion

            #region skoro aplikacja nie jest beta to beta nie zostanie skonwertowana
            // UserInfo.Beta is set to true only after a conversion run by a build with
            // Globals.Beta (see the end of the try block), so a build without Globals.Beta refuses
            // such data. This check comes before the equality test, so it applies even when the
            // versions match.
            if (UserInfo.Beta && !Globals.Beta)
            {
                throw new Exception("Wykryto bazę danych w wersji beta. Należy odinstalować aplikację i zainstalować ponownie.");
            }
            #endregion

            #region sprawdzanie czy nie sa takie same oraz czy baza istnieje
            // Equal versions or a missing database file end the call with nothing converted and no
            // copy made; the version fields keep the parsed values.
            if (rowne(z_1, z_2, z_3, do_1, do_2, do_3)  || ! System.IO.File.Exists(db.Path))
                return;
            #endregion

            #region jak z jest mniejsze od do to są dalej rozne i braknie jednej liczby - baza jest nowsza
            // The arguments are given as application first, then database, so this is true when
            // the application is older; for example database 1.3 with application 1.2 throws here.
            if (mniejsze(do_1, do_2, do_3, z_1, z_2, z_3))
            {
                throw new Exception("Aplikacja jest w starszej wersji (" + wersjaAplikacji + ") niż baza danych (" + wersjaBazy + "). Konwersja nie jest możliwa.");
            }
            #endregion

            #region sprawdzanie czy nie jest to wersja beta (wtedy konwersja nie będzie wykonana)
            // At this point the application is newer than the database, and UserInfo.Beta can only
            // be true if Globals.Beta is true too, since the first check would otherwise have
            // thrown. Beta-marked data is therefore never converted, and this branch throws with
            // the same text as the previous one.
            if (UserInfo.Beta)
            {
                throw new Exception("Aplikacja jest w starszej wersji (" + wersjaAplikacji + ") niż baza danych (" + wersjaBazy + "). Konwersja nie jest możliwa.");
            }
            #endregion


            #region jak do jest nowsze wiec konwertuj
            tmgBox.ShowDialogMessageBox(parent, "Zainstalowano nową wersję aplikacji. Konieczna jest konwersja bazy danych.", 1, "Ok", null);
            tmgBox.ShowMessageBox(parent, "Trwa konwersja...", false, null);

            // The steps and Message read these static fields rather than parameters; the progress
            // box on the line above is given parent directly because the fields are not set yet.
            Konwersja.db = db;
            Konwersja.parent = parent;
            // For example "\Baza.sdf" becomes "\Baza_kopia.sdf", next to the database file.
            string path = db.Path.Replace(".sdf", "_kopia.sdf");
            // Tells the catch block whether a copy exists to restore; it stays false if File.Copy
            // itself fails, so the untouched file is left as it is.
            bool kopiaGotowa = false;

            try
            {
                // Overwrite is true so a copy left by an earlier failed run does not stop this
                // one.
                System.IO.File.Copy(db.Path, path, true);
                kopiaGotowa = true;

                // The steps run in ascending order because each expects the schema the previous
                // one leaves. Each is compared with the starting database version rather than an
                // updated one. Example: database 1.1, application 1.3: the 1.1.0 step is skipped
                // (1.1.0 is not below 1.1.0), while the 1.2.0 and 1.3.0 steps both run.
                if (DoWersji(1, 1, 0)) Konwert_100_101();
                if (DoWersji(1, 2, 0)) Konwert_101_102();
                if (DoWersji(1, 3, 0)) Konwert_102_103();

                Message("Trwa kompaktowanie bazy...");
                // Compacting is still inside the try, so a failure here also triggers the restore
                // from the copy.
                db.Compact();

                System.IO.File.Delete(path);
                // Reset right after the delete, so a later exception (for example from
                // UserInfo.Save) does not try to restore from a copy that no longer exists.
                kopiaGotowa = false;

                // Marks the data as converted by a beta build; from then on the checks at the top
                // of Konwertuj refuse it in a build without Globals.Beta and block any further
                // conversion of it.
                if (Globals.Beta)
                {
                    UserInfo.Beta = true;
                    UserInfo.Save();
                }

                tmgBox.ShowDialogMessageBox(parent, "Konwersja została zakończona pomyślnie.", 1, "Ok", null);
            }
            catch (Exception ex)
            {
                // The database is closed first so its file can be deleted and replaced by the
                // copy.
                db.CloseDatabase();

                if (kopiaGotowa)
                {
                    // Deleting and then moving puts the pre-conversion file back under the
                    // database path; the copy file is gone afterwards.
                    System.IO.File.Delete(db.Path);
                    System.IO.File.Move(path, db.Path);
                }

                tmgBox.HideMessageBox();
                // The new exception carries only the caught exception's message text, not the
                // exception itself.
                throw new Exception("Wystąpił problem podczas konwersji. Przywrócono wcześniejszy stan.\nBłąd: " + ex.Message);
            }

            #endregion
        }

        /// <summary>
        /// Upgrade to 1.01: moves old tables into new ones and rebuilds several tables through
        /// temporary copies. Each block is guarded by tableExists, so a block whose source table is
        /// absent is skipped along with its progress message.
        /// </summary>
        static void Konwert_100_101()
        {

            #region przenoszenie celem zmiany fa_pozycje do dokPozycje

            Message("Konwersja z 1.00 do 1.01\n\n1/15");

            // Rows are appended to dok_Pozycje, which must already exist; the source is then
            // dropped, so the block does nothing if it runs again.
            if (db.tableExists("fa_pozycje"))
            {
                db.RunSQLNonQuery(@"INSERT INTO dok_Pozycje(
dok_Nr, ilosc, rabat, jm, cenaNettoPrzedRabatem, cenaBruttoPrzedRabatem, tw_Id, twNazwa, twOpis, vatProcent, twSymbol) SELECT 
dok_Nr, ilosc, rabat, jm, cenaNettoPrzedRabatem, cenaBruttoPrzedRabatem, tw_Id, twNazwa, twOpis, vatProcent, twSymbol FROM fa_pozycje");

                db.RunSQLNonQuery("DROP TABLE fa_pozycje;");
            }

            #endregion

            #region dokumenty

            Message("Konwersja z 1.00 do 1.01\n\n2/15");

            if (db.tableExists("dokumenty"))
            {
                // Shifts status values above 1 down by one, e.g. 3 becomes 2 and 2 becomes 1,
                // while 0 and 1 stay. This runs before the copy, so statusOffline receives the
                // shifted value.
                db.RunSQLNonQuery(@"UPDATE dokumenty SET status=status-1 WHERE status>1");
                // NULL kategoriaId becomes -1, the same value this conversion uses for "none" in
                // other tables.
                db.RunSQLNonQuery(@"UPDATE dokumenty SET kategoriaId=-1 WHERE kategoriaId is null");

                // Columns map by position: dok_Nr goes to dok_Id, idKh to kontrahentId and status
                // to statusOffline; the rest keep their names.
                db.RunSQLNonQuery(@"INSERT INTO dok__Dokument(dok_Id, dok_DataWyst, fSRSZKWZOdebralPZWystawil,kategoriaId, kontrahentId, liczonyOdCenNetto, dok_MscWyst, 
                numerOryginalu, platnoscRazem, platnoscGotowkaKwota, platnoscKredytKwota, pozostaloDoZaplatyKwota, platnoscKredytTerminRealizacji , podtytul, 
                poziomCenyId, statusDokumentu, symbol, typDokumentu, tytul, uwagi, nazwaPelnaKontrahenta, adresKontrahenta, nip, statusOffline, email, guid, idMag) 
                SELECT 
                dok_Nr, dok_DataWyst, fSRSZKWZOdebralPZWystawil,kategoriaId, idKh, liczonyOdCenNetto, dok_MscWyst, 
                numerOryginalu, platnoscRazem, platnoscGotowkaKwota, platnoscKredytKwota, pozostaloDoZaplatyKwota, platnoscKredytTerminRealizacji , podtytul, 
                poziomCenyId, statusDokumentu, symbol, typDokumentu, tytul, uwagi, nazwaPelnaKontrahenta, adresKontrahenta, nip, status, email, guid, idMag FROM dokumenty");

                db.RunSQLNonQuery("DROP TABLE dokumenty");
            }
            #endregion

            #region wiele dokumentów KP - dołączenie nowych

            Message("Konwersja z 1.00 do 1.01\n\n3/15");

            if (db.tableExists("dokumentyKP"))
            {
                db.RunSQLNonQuery(@"UPDATE dokumentyKP SET kategoriaId=-1 WHERE kategoriaId is null");

                // nazwaPelnaKontrahenta and numerNaleznosci are inserted as empty strings and
                // statusOffline as 0; the loop below fills in the two strings from the related
                // tables.
                db.RunSQLNonQuery(@"INSERT INTO dok__KP(dok_Nr, data, kategoriaId, kontrahentId
, nazwaPelnaKontrahenta, opis, tytulem, wartoscPoczatkowaWaluta, wplacil, wystawil, idNaleznosci, numerNaleznosci, guid, statusOffline) SELECT 
 dok_Nr, data, kategoriaId, kontrahentId
, '', opis, tytulem, wartoscPoczatkowaWaluta, wplacil, wystawil, idNaleznosci, '', guid, 0 FROM dokumentyKP");

                db.RunSQLNonQuery("DROP TABLE dokumentyKP");

                // Reads every row of dok__KP, including rows that were there before this step, not
                // only the ones just copied.
                var dane = db.RunSqlQuery("SELECT dok_Nr, kontrahentId, idNaleznosci FROM dok__KP");
                object h, f1;

                foreach (DataRow r in dane.Rows)
                {
                    // r[1] is kontrahentId and r[2] is idNaleznosci. A NULL in either makes the
                    // (int) cast throw, which aborts the conversion and restores the copy.
                    h = db.RunSqlQueryScalar("SELECT adr_NazwaPelna FROM kh__Kontrahent WHERE kh_Id=@id", new SqlCeParameter("@id", (int) r[1]));
                    // This lookup finds converted documents because the dokumenty block above has
                    // already moved them into dok__Dokument.
                    f1 = db.RunSqlQueryScalar("SELECT symbol FROM dok__Dokument WHERE dok_Id=@id", new SqlCeParameter("@id", (int)r[2]));

                    // null means no matching row and DBNull a NULL column; in either case the
                    // empty string inserted above stays.
                    if (h != null && h != DBNull.Value)
                    {
                        db.RunSQLNonQuery("UPDATE dok__KP SET nazwaPelnaKontrahenta=@khId WHERE dok_Nr=@nr", new SqlCeParameter("@khId", (string)h), new SqlCeParameter("@nr", (int)r[0]));
                    }

                    if (f1 != null && f1 != DBNull.Value)
                    {
                        db.RunSQLNonQuery("UPDATE dok__KP SET numerNaleznosci=@nalNr WHERE dok_Nr=@nr", new SqlCeParameter("@nalNr", (string)f1), new SqlCeParameter("@nr", (int)r[0]));
                    }
                }
            }
            #endregion

            #region kontakt

            if (db.tableExists("tel__Ewid"))
            {
                // Rebuilds the phone table by copying it out, dropping it, recreating it with the
                // definition shown and copying the rows back. Any index or constraint of the old
                // table is lost with the DROP.
                db.RunSQLNonQuery(@"CREATE TABLE tel_Temp(tel_IdObiektu int NOT NULL,tel_Faks bit NOT NULL,tel_Rodzaj int NOT NULL,tel_Numer nvarchar(35) NULL,tel_Nazwa nvarchar(50) NULL,tel_Podstawowy bit NOT NULL)");
                Message("Konwersja z 1.00 do 1.01\n\n4/15");
                // SELECT * relies on Tel__Ewid having these six columns in this order; a different
                // layout makes the INSERT fail and the conversion roll back.
                db.RunSQLNonQuery(@"INSERT INTO tel_Temp(tel_IdObiektu,tel_Faks,tel_Rodzaj,tel_Numer,tel_Nazwa,tel_Podstawowy) SELECT * FROM Tel__Ewid");
                db.RunSQLNonQuery(@"DROP TABLE Tel__Ewid");
                db.RunSQLNonQuery(@"CREATE TABLE Tel__Ewid(tel_IdObiektu int NOT NULL,tel_Faks bit NOT NULL,tel_Rodzaj int NOT NULL,tel_Numer nvarchar(35) NULL,tel_Nazwa nvarchar(50) NULL,tel_Podstawowy bit NOT NULL)");
            Message("Konwersja z 1.00 do 1.01\n\n5/15");
                db.RunSQLNonQuery(@"INSERT INTO Tel__Ewid(tel_IdObiektu,tel_Faks,tel_Rodzaj,tel_Numer,tel_Nazwa,tel_Podstawowy) SELECT * FROM tel_Temp");
                db.RunSQLNonQuery(@"DROP TABLE tel_Temp");
            }
            #endregion

            #region Kontrahenci

            if (db.tableExists("kh__Kontrahent"))
            {
                // A kh_Temp left by an earlier run is emptied and reused rather than recreated.
                if (db.tableExists("kh_Temp"))
                {
                    db.RunSQLNonQuery(@"DELETE FROM kh_Temp");
                }
                else
                {
                    db.RunSQLNonQuery(@"CREATE TABLE kh_Temp(kh_Id int PRIMARY KEY,kh_Symbol nvarchar(20) NOT NULL,kh_REGON nvarchar(20) NULL,kh_IdRabat int NULL,kh_Cena int NULL,kh_WWW nvarchar(255) NULL,kh_EMail nvarchar(255) NULL,kh_PlatOdroczone bit NOT NULL,kh_MaxDokKred int NOT NULL,kh_MaxWartDokKred money NOT NULL,kh_MaxWartKred money NOT NULL,kh_MaxDniSp int NOT NULL,kh_Uwagi nvarchar(255) NULL,sumaNaleznosci money NOT NULL,liczKredDok int NOT NULL,timestamp bigint NOT NULL,accessTimestamp bigint NULL DEFAULT NULL,keep bit NULL DEFAULT NULL, rodzajKontaktu int NULL,pk_Imie nvarchar(20) NULL,pk_Nazwisko nvarchar(30) NULL,grupa int NULL,adr_Nazwa nvarchar(51) NULL,adr_NazwaPelna nvarchar(255) NULL,adr_Ulica nvarchar(60) NULL,adr_NrDomu nvarchar(10) NULL,adr_NrLokalu nvarchar(10) NULL,adr_Miejscowosc nvarchar(40) NULL,adr_Kod nvarchar(8) NULL,adr_IdWojewodztwo int NULL,adr_IdPanstwo int NULL,adr_NIP nvarchar(20) NULL,updateFlag int default 0)");
                }

                 Message("Konwersja z 1.00 do 1.01\n\n6/15");

                 // Every row starts with updateFlag 0; the next block raises it for edited rows.
                 db.RunSQLNonQuery(@"INSERT INTO kh_Temp(kh_Id,kh_Symbol,kh_REGON,kh_IdRabat,kh_Cena,kh_WWW,kh_EMail,kh_PlatOdroczone,kh_MaxDokKred,kh_MaxWartDokKred,
                     kh_MaxWartKred,kh_MaxDniSp,kh_Uwagi,sumaNaleznosci,liczKredDok,timestamp,accessTimestamp,keep, rodzajKontaktu,pk_Imie,pk_Nazwisko,grupa,adr_Nazwa,
                     adr_NazwaPelna,adr_Ulica,adr_NrDomu,adr_NrLokalu,adr_Miejscowosc,adr_Kod,adr_IdWojewodztwo,adr_IdPanstwo,adr_NIP,updateFlag ) SELECT 
                     kh_Id,kh_Symbol,kh_REGON,kh_IdRabat,kh_Cena,kh_WWW,kh_EMail,kh_PlatOdroczone,kh_MaxDokKred,kh_MaxWartDokKred,kh_MaxWartKred,kh_MaxDniSp,kh_Uwagi,
                     sumaNaleznosci,liczKredDok,timestamp,accessTimestamp,keep, rodzajKontaktu,pk_Imie,pk_Nazwisko,grupa,adr_Nazwa,adr_NazwaPelna,adr_Ulica,adr_NrDomu,
                     adr_NrLokalu,adr_Miejscowosc,adr_Kod,adr_IdWojewodztwo,adr_IdPanstwo,adr_NIP,0 FROM kh__Kontrahent");

                if (db.tableExists("kh_Edited"))
                {
                    // Flags rows listed in kh_Edited, and any row with a negative kh_Id, with
                    // updateFlag 1; the list table is then dropped.
                    db.RunSQLNonQuery(@"UPDATE kh_Temp SET updateFlag=1 WHERE (kh_Id in (SELECT zm_Id FROM kh_Edited)) or kh_Id<0");
                    db.RunSQLNonQuery(@"DROP TABLE kh_Edited");
                }

                // These six columns are NOT NULL DEFAULT -1 in the recreated kh__Kontrahent, so
                // their NULLs must become -1 before the SELECT * copy back, or the insert would
                // fail.
                db.RunSQLNonQuery(@"UPDATE kh_Temp SET kh_IdRabat=-1 WHERE kh_IdRabat is null");
                db.RunSQLNonQuery(@"UPDATE kh_Temp SET kh_Cena=-1 WHERE kh_Cena is null");
                db.RunSQLNonQuery(@"UPDATE kh_Temp SET rodzajKontaktu=-1 WHERE rodzajKontaktu is null");
                db.RunSQLNonQuery(@"UPDATE kh_Temp SET grupa=-1 WHERE grupa is null");
                db.RunSQLNonQuery(@"UPDATE kh_Temp SET adr_IdWojewodztwo=-1 WHERE adr_IdWojewodztwo is null");
                db.RunSQLNonQuery(@"UPDATE kh_Temp SET adr_IdPanstwo=-1 WHERE adr_IdPanstwo is null");


                // The two constraints on kh_CechaKh are removed before kh__Kontrahent is dropped.
                // Each attempt has its own empty catch, so a missing constraint or table does not
                // stop the step. They are not recreated here.
                try { db.RunSQLNonQuery(@"ALTER TABLE kh_CechaKh DROP CONSTRAINT ck_KontrahentFK"); }
                catch { }


                try{db.RunSQLNonQuery(@"ALTER TABLE kh_CechaKh DROP CONSTRAINT ck_IdCechaFK");}
                catch{}

               db.RunSQLNonQuery("DROP TABLE kh__Kontrahent");
                db.RunSQLNonQuery(@"CREATE TABLE kh__Kontrahent(kh_Id int PRIMARY KEY,kh_Symbol nvarchar(20) NOT NULL,kh_REGON nvarchar(20) NULL,kh_IdRabat int NOT NULL DEFAULT -1,kh_Cena int NOT NULL DEFAULT -1,kh_WWW nvarchar(255) NULL,kh_EMail nvarchar(255) NULL,kh_PlatOdroczone bit NOT NULL,kh_MaxDokKred int NOT NULL,kh_MaxWartDokKred money NOT NULL,kh_MaxWartKred money NOT NULL,kh_MaxDniSp int NOT NULL,kh_Uwagi nvarchar(255) NULL,sumaNaleznosci money NOT NULL,liczKredDok int NOT NULL,timestamp bigint NOT NULL,accessTimestamp bigint NULL DEFAULT NULL,keep bit NULL DEFAULT NULL, rodzajKontaktu int NOT NULL DEFAULT -1,pk_Imie nvarchar(20) NULL,pk_Nazwisko nvarchar(30) NULL,grupa int NOT NULL DEFAULT -1,adr_Nazwa nvarchar(51) NULL,adr_NazwaPelna nvarchar(255) NULL,adr_Ulica nvarchar(60) NULL,adr_NrDomu nvarchar(10) NULL,adr_NrLokalu nvarchar(10) NULL,adr_Miejscowosc nvarchar(40) NULL,adr_Kod nvarchar(8) NULL,adr_IdWojewodztwo int NOT NULL DEFAULT -1,adr_IdPanstwo int NOT NULL DEFAULT -1,adr_NIP nvarchar(20) NULL,updateFlag int default 0)");
                Message("Konwersja z 1.00 do 1.01\n\n7/15");

                // SELECT * depends on kh_Temp and the new kh__Kontrahent declaring their columns
                // in the same order; a column added to one must go in the same position in the
                // other.
                db.RunSQLNonQuery(@"INSERT INTO kh__Kontrahent(kh_Id,kh_Symbol,kh_REGON,kh_IdRabat,kh_Cena,kh_WWW,kh_EMail,kh_PlatOdroczone,kh_MaxDokKred,kh_MaxWartDokKred,
                kh_MaxWartKred,kh_MaxDniSp,kh_Uwagi,sumaNaleznosci,liczKredDok,timestamp,accessTimestamp,keep, rodzajKontaktu,pk_Imie,pk_Nazwisko,grupa,adr_Nazwa,
                adr_NazwaPelna,adr_Ulica,adr_NrDomu,adr_NrLokalu,adr_Miejscowosc,adr_Kod,adr_IdWojewodztwo,adr_IdPanstwo,adr_NIP,updateFlag ) SELECT * FROM kh_Temp");
                db.RunSQLNonQuery(@"DROP TABLE kh_Temp");
            }
            #endregion

            #region tw_Towar tworzenie na nowo oraz tabele zależne
            if (db.tableExists("sequences"))
            {
                // The sequences table is dropped whenever it exists, independently of the
                // tw__Towar block.
                db.RunSQLNonQuery(@"DROP TABLE sequences");
            }

            if (db.tableExists("tw__Towar"))
            {
                db.RunSQLNonQuery(@"CREATE TABLE tw_temp(tw_Id int PRIMARY KEY,tw_Symbol nvarchar(20) NOT NULL,tw_Nazwa nvarchar(50) NOT NULL,rodzaj int NOT NULL,tw_Opis nvarchar(300) NULL,tw_JednMiary nvarchar(50) NULL,tw_przelicznik money NULL,tw_IdGrupa int NULL,tw_IdRabat int NULL,tw_IdVatSp int NULL,uwagi nvarchar(255) NULL,iloscDostepna money NOT NULL,iloscZarezerwowana money NOT NULL,timestamp bigint NOT NULL,timestampStan bigint NOT NULL,accessTimestamp bigint NULL DEFAULT NULL,keep bit NULL DEFAULT NULL, mobilny bit NULL DEFAULT 1,kodKreskowy nvarchar(20))");
                Message("Konwersja z 1.00 do 1.01\n\n8/15");
                // kodKreskowy is inserted as NULL for every row.
                db.RunSQLNonQuery(@"INSERT INTO tw_temp(tw_Id,tw_Symbol,tw_Nazwa,rodzaj,tw_Opis,tw_JednMiary,tw_przelicznik,tw_IdGrupa,tw_IdRabat,tw_IdVatSp,uwagi,iloscDostepna,iloscZarezerwowana,timestamp,timestampStan,accessTimestamp,keep,mobilny,kodKreskowy) SELECT tw_Id,tw_Symbol,tw_Nazwa,rodzaj,tw_Opis,tw_JednMiary,tw_przelicznik,tw_IdGrupa,tw_IdRabat,tw_IdVatSp,uwagi,iloscDostepna,iloscZarezerwowana,timestamp,timestampStan,accessTimestamp,keep,mobilny,null FROM tw__Towar");

                // tw_IdGrupa and tw_IdRabat become NOT NULL DEFAULT -1 in the recreated tw__Towar,
                // so their NULLs must be replaced before the copy back; rodzaj and tw_IdVatSp get
                // the same -1 for NULL.
                db.RunSQLNonQuery(@"UPDATE tw_temp SET rodzaj=-1 WHERE rodzaj is null");
                db.RunSQLNonQuery(@"UPDATE tw_temp SET tw_IdGrupa=-1 WHERE tw_IdGrupa is null");
                db.RunSQLNonQuery(@"UPDATE tw_temp SET tw_IdRabat=-1 WHERE tw_IdRabat is null");
                db.RunSQLNonQuery(@"UPDATE tw_temp SET tw_IdVatSp=-1 WHERE tw_IdVatSp is null");

                // The price, feature and set tables are rebuilt only when tw__Towar exists, and
                // before it is dropped. Each is recreated with the shown columns and no keys or
                // constraints, through the same copy-out and copy-back pattern with SELECT *
                // column order.
                if (db.tableExists("tw_Ceny"))
                {
                    db.RunSQLNonQuery(@"CREATE TABLE ceny_temp(tw_IdObiektu int NOT NULL, poziomCeny int NOT NULL,netto money NOT NULL,brutto money NOT NULL)");
                    Message("Konwersja z 1.00 do 1.01\n\n9/15");
                    db.RunSQLNonQuery(@"INSERT INTO ceny_temp(tw_IdObiektu, poziomCeny, netto,brutto) SELECT * FROM tw_Ceny");
                    db.RunSQLNonQuery(@"DROP TABLE tw_Ceny");
                    db.RunSQLNonQuery(@"CREATE TABLE tw_Ceny(tw_IdObiektu int NOT NULL, poziomCeny int NOT NULL,netto money NOT NULL,brutto money NOT NULL)");
                    Message("Konwersja z 1.00 do 1.01\n\n10/15");
                    db.RunSQLNonQuery(@"INSERT INTO tw_Ceny(tw_IdObiektu, poziomCeny, netto,brutto) SELECT * FROM ceny_temp");
                    db.RunSQLNonQuery(@"DROP TABLE ceny_temp");
                }

                if (db.tableExists("tw_Cechy"))
                {

                    db.RunSQLNonQuery(@"CREATE TABLE cechy_temp(tw_IdObiektu int NOT NULL, ctw_Nazwa int NOT NULL)");
                    Message("Konwersja z 1.00 do 1.01\n\n11/15");
                    db.RunSQLNonQuery(@"INSERT INTO cechy_temp(tw_IdObiektu, ctw_Nazwa) SELECT * FROM tw_Cechy");
                    db.RunSQLNonQuery(@"DROP TABLE tw_Cechy");
                    db.RunSQLNonQuery(@"CREATE TABLE tw_Cechy(tw_IdObiektu int NOT NULL, ctw_Nazwa int NOT NULL)");
                    Message("Konwersja z 1.00 do 1.01\n\n12/15");
                    db.RunSQLNonQuery(@"INSERT INTO tw_Cechy(tw_IdObiektu, ctw_Nazwa) SELECT * FROM cechy_temp");
                    db.RunSQLNonQuery(@"DROP TABLE cechy_temp");
                }

                if (db.tableExists("tw_Komplet"))
                {
                    db.RunSQLNonQuery(@"CREATE TABLE komplet_temp(tw_IdObiektu int NOT NULL,skl_Symbol nvarchar(50) NOT NULL,skl_Nazwa nvarchar(50) NOT NULL,skl_Ilosc money NOT NULL,skl_Id int NOT NULL)");
                    Message("Konwersja z 1.00 do 1.01\n\n13/15");
                    db.RunSQLNonQuery(@"INSERT INTO komplet_temp(tw_IdObiektu,skl_Symbol,skl_Nazwa,skl_Ilosc,skl_Id) SELECT * FROM tw_Komplet");
                    db.RunSQLNonQuery(@"DROP TABLE tw_Komplet");
                    db.RunSQLNonQuery(@"CREATE TABLE tw_Komplet(tw_IdObiektu int NOT NULL,skl_Symbol nvarchar(50) NOT NULL,skl_Nazwa nvarchar(50) NOT NULL,skl_Ilosc money NOT NULL,skl_Id int NOT NULL)");
                    Message("Konwersja z 1.00 do 1.01\n\n14/15");
                    db.RunSQLNonQuery(@"INSERT INTO tw_Komplet(tw_IdObiektu,skl_Symbol,skl_Nazwa,skl_Ilosc,skl_Id) SELECT * FROM komplet_temp");
                    db.RunSQLNonQuery(@"DROP TABLE komplet_temp");
                }

                // Dropped only after every dependent table is rebuilt, then recreated and refilled
                // from tw_temp with SELECT *, so the column order of tw_temp and tw__Towar must
                // match.
                db.RunSQLNonQuery(@"DROP TABLE tw__Towar");
                db.RunSQLNonQuery(@"CREATE TABLE tw__Towar(tw_Id int PRIMARY KEY,tw_Symbol nvarchar(20) NOT NULL,tw_Nazwa nvarchar(50) NOT NULL,rodzaj int NOT NULL,tw_Opis nvarchar(300) NULL,tw_JednMiary nvarchar(50) NULL,tw_przelicznik money NULL,tw_IdGrupa int NOT NULL DEFAULT -1,tw_IdRabat int NOT NULL DEFAULT -1,tw_IdVatSp int NULL,uwagi nvarchar(255) NULL,iloscDostepna money NOT NULL,iloscZarezerwowana money NOT NULL,timestamp bigint NOT NULL,timestampStan bigint NOT NULL,accessTimestamp bigint NULL DEFAULT NULL,keep bit NULL DEFAULT NULL, mobilny bit NULL DEFAULT 1,kodKreskowy nvarchar(20))");
                Message("Konwersja z 1.00 do 1.01\n\n15/15");

                db.RunSQLNonQuery(@"INSERT INTO tw__Towar(tw_Id,tw_Symbol,tw_Nazwa,rodzaj,tw_Opis,tw_JednMiary,tw_przelicznik,tw_IdGrupa,tw_IdRabat,tw_IdVatSp,uwagi,iloscDostepna,iloscZarezerwowana,timestamp,timestampStan,accessTimestamp,keep,mobilny,kodKreskowy) SELECT * FROM tw_temp");
                db.RunSQLNonQuery(@"DROP TABLE tw_temp");
            }
            #endregion
        }

        /// <summary>
        /// Upgrade to 1.2: adds columns to contractor, product and document tables, rebuilds
        /// dok_Parametry with a Podtyp column and adjusts dok_Email.
        /// </summary>
        static void Konwert_101_102()
        {
            #region Patch000001  - Zmiany w bazie wywołane zmianą 'Zablokowany'
            Message("Konwersja z 1.01 do 1.2\n\n1/3");

            // These ALTERs have no guard, so if a column already exists the exception aborts the
            // conversion and the copy is restored.
            db.RunSQLNonQuery("ALTER TABLE kh__Kontrahent ADD zablokowany bit NULL default 0");
            db.RunSQLNonQuery("ALTER TABLE kh__Kontrahent ADD sumaZobowiazan money NULL default 0");
            db.RunSQLNonQuery("ALTER TABLE kh__Kontrahent ADD splatyNaleznosci money NULL default 0");
            db.RunSQLNonQuery("ALTER TABLE kh__Kontrahent ADD splatyZobowiazan money NULL default 0");

            Message("Konwersja z 1.01 do 1.2\n\n2/3");

            db.RunSQLNonQuery("ALTER TABLE tw__Towar ADD zablokowany bit NULL default 0");

            // Both additions share one try, so if the first ALTER fails the second is not
            // attempted and the step carries on.
            try
            {
                db.RunSQLNonQuery("ALTER TABLE dok__Dokument ADD timestamp bigint NULL default 0");
                db.RunSQLNonQuery("ALTER TABLE dok__Dokument ADD podtypDokumentu int NULL default 0");
            }
            catch { }
            #endregion

            #region Patch000002

            // Rebuild through dok_Parametry_Tmp adds Podtyp, set to 0 for every existing row, and
            // keeps the other columns; db.createTable is given the table name and the column
            // definitions.
            if (db.tableExists("dok_Parametry"))
            {
                db.createTable("dok_Parametry_Tmp",
                    new string[] { "Typ INT NOT NULL", "Podtyp INT NOT NULL DEFAULT 0", "Kategoria INT NULL", "Tytul nvarchar(254) NULL", "Podtytul nvarchar(254) NULL", "MscWyst nvarchar(254) NULL", "CenyPoziom INT NULL", "CenyTyp INT NULL" });

                db.RunSQLNonQuery(@"INSERT INTO dok_Parametry_Tmp(Typ, Podtyp, Kategoria, Tytul, Podtytul, MscWyst, CenyPoziom, CenyTyp) SELECT Typ, 0, Kategoria, Tytul, Podtytul, MscWyst, 
                CenyPoziom, CenyTyp FROM dok_Parametry");

                Message("Konwersja z 1.01 do 1.2\n\n3/3");

                db.RunSQLNonQuery("DROP TABLE dok_Parametry");
                db.createTable("dok_Parametry",
                    new string[] { "Typ INT NOT NULL", "Podtyp INT NOT NULL DEFAULT 0", "Kategoria INT NULL", "Tytul nvarchar(254) NULL", "Podtytul nvarchar(254) NULL", "MscWyst nvarchar(254) NULL", "CenyPoziom INT NULL", "CenyTyp INT NULL" });

                db.RunSQLNonQuery(@"INSERT INTO dok_Parametry(Typ, Podtyp, Kategoria, Tytul, Podtytul, MscWyst, CenyPoziom, CenyTyp) SELECT Typ, Podtyp, Kategoria, Tytul, Podtytul, MscWyst, 
                CenyPoziom, CenyTyp FROM dok_Parametry_Tmp");

                db.RunSQLNonQuery("DROP TABLE dok_Parametry_Tmp");

            }
            else
            {
                // Shown in both branches so progress still reaches 3/3 when dok_Parametry is
                // absent.
                Message("Konwersja z 1.01 do 1.2\n\n3/3");
            }

            #endregion

            #region Po wymianie o dok_Email na kp_Email
            // Each column change has its own try with an empty catch, so a column that is already
            // gone or already present, or a missing table, is skipped without failing the
            // conversion.
            try { db.RunSQLNonQuery("ALTER TABLE dok_Email DROP COLUMN kh_Nazwa"); }
            catch { }

            try { db.RunSQLNonQuery("ALTER TABLE dok_Email DROP COLUMN dok_Numer"); }
            catch { }

            try { db.RunSQLNonQuery("ALTER TABLE dok_Email DROP COLUMN dok_Datawystawienia"); }
            catch { }

            try { db.RunSQLNonQuery("ALTER TABLE dok_Email ADD kp int not null default 0"); }
            catch { }
            #endregion
        }


        /// <summary>
        /// Konwersja do wersja 1.3 bazy. W 1.3 dodano wbudowaną księgę handlową, w związku z czym
        /// trzeba główne dane tam zapisać a nie w 'Parametry'
        /// </summary>
        static void Konwert_102_103()
        {
             // Inserts one row with no check for existing rows, taking the limits from the
             // Settings.old_* values and fixed values for khp_SymbolAuto and khp_MaxDniSp. The
             // (object) cast makes literal 0 bind to the value overload of SqlCeParameter, because
             // a bare 0 converts implicitly to the SqlDbType enum and would pick the type
             // overload.
             db.RunSQLNonQuery("insert into kh_Parametry(khp_SymbolAuto, khp_AkcjaLiczba, khp_AkcjaJeden, khp_AkcjaWszystkie, khp_AkcjaSpoznienie, khp_ZezwalajOdroczone, khp_MaxDokKred, khp_MaxWartDokKred, khp_MaxWartKred, khp_MaxDniSp) values(@khp_SymbolAuto, @khp_AkcjaLiczba, @khp_AkcjaJeden, @khp_AkcjaWszystkie, @khp_AkcjaSpoznienie, @khp_ZezwalajOdroczone, @khp_MaxDokKred, @khp_MaxWartDokKred, @khp_MaxWartKred, @khp_MaxDniSp)", 
                 new SqlCeParameter("@khp_SymbolAuto", (object)0),
                 new SqlCeParameter("@khp_AkcjaLiczba", Settings.old_WarunkiKredytowe_przekroczenieLiczbyKredytowanychDok),
                 new SqlCeParameter("@khp_AkcjaJeden", Settings.old_WarunkiKredytowe_przekroczenieMaxWartDlaJednegoDok),
                 new SqlCeParameter("@khp_AkcjaWszystkie", Settings.old_WarunkiKredytowe_przekroczenieMaxWartCalegoKred),
                 new SqlCeParameter("@khp_AkcjaSpoznienie", Settings.old_WarunkiKredytowe_przekroczenieMaxSpoznienia),
                 new SqlCeParameter("@khp_ZezwalajOdroczone", Settings.old_ParametryKontrahentow_pozwolenieNaKredytK),
                 new SqlCeParameter("@khp_MaxDokKred", Settings.old_ParametryKontrahentow_maxLiczbaDokKred),
                 new SqlCeParameter("@khp_MaxWartDokKred", Settings.old_ParametryKontrahentow_maxWartoscDokKred),
                 new SqlCeParameter("@khp_MaxWartKred", Settings.old_ParametryKontrahentow_maxWartKred),
                 new SqlCeParameter("@khp_MaxDniSp", (object)356));

             // Probe pattern: selecting the column throws when it is missing, and only then is it
             // added, so these additions can run on a database that already has them. Any other
             // failure of the probe also leads to the ALTER.
             try { db.RunSqlQuery("select vatId from dok_Pozycje"); }
             catch { db.RunSQLNonQuery("alter table dok_Pozycje add vatId int not null default -1"); }

             // Added columns are NOT NULL with a DEFAULT, so rows already in the table get the
             // default value.
             try { db.RunSqlQuery("select pkwiu from dok_Pozycje"); }
             catch { db.RunSQLNonQuery("alter table dok_Pozycje add pkwiu nvarchar(20) not null default ''"); }

             try { db.RunSqlQuery("select towRodzaj from dok_Pozycje"); }
             catch { db.RunSQLNonQuery("alter table dok_Pozycje add towRodzaj int not null default -1"); }                

             try { db.RunSqlQuery("select PKWiU from tw__Towar"); }
             catch { db.RunSQLNonQuery("alter table tw__Towar add PKWiU nvarchar(20) not null default ''"); }

             try { db.RunSqlQuery("select miejscowoscKontrahenta from dok__Dokument"); }
             catch { db.RunSQLNonQuery("alter table dok__Dokument add miejscowoscKontrahenta nvarchar(40) not null default ''"); }

             try { db.RunSqlQuery("select kodMiejscowosciKontrahenta from dok__Dokument"); }
             catch { db.RunSQLNonQuery("alter table dok__Dokument add kodMiejscowosciKontrahenta nvarchar(8) not null default ''"); }

             // Unlike the other dok__Dokument additions, moj defaults to 1, so every existing
             // document gets 1.
             try { db.RunSqlQuery("select moj from dok__Dokument"); }
             catch { db.RunSQLNonQuery("alter table dok__Dokument add moj int not null default 1"); }   
        
             try { db.RunSqlQuery("select cena_Widoczna from sl_PoziomyCen"); }
             catch { db.RunSQLNonQuery("alter table sl_PoziomyCen add cena_Widoczna bit not null default 1"); }

             // The three dok_Parametry columns use the same probe and get defaults 0, -1 and 0.
             try { db.RunSqlQuery("select KontrolaWart from dok_Parametry"); }
             catch { db.RunSQLNonQuery("alter table dok_Parametry ADD KontrolaWart INT NOT NULL DEFAULT 0"); }

             try { db.RunSqlQuery("select Prog from dok_Parametry"); }
             catch { db.RunSQLNonQuery("alter table dok_Parametry ADD Prog INT NOT NULL DEFAULT -1"); }

             try { db.RunSqlQuery("select WartoscProgu from dok_Parametry"); }
             catch { db.RunSQLNonQuery("alter table dok_Parametry ADD WartoscProgu money NOT NULL DEFAULT 0"); }
        }
    #endregion            

    #region pomocnicze funkcje

        /// <summary>
        /// Relies on the static parent field, which Konwertuj assigns before any step runs; each
        /// call replaces the text shown in the progress box.
        /// </summary>
        static void Message(string message)
    {
        tmgBox.ShowMessageBox(parent, message, false, null);
    }

    /// <summary>
    /// True only when all three parts match; a missing part has already been turned into 0 by
    /// Konwertuj.
    /// </summary>
    static bool rowne(int a1, int a2, int a3, int b1, int b2, int b3)
    {
        return (a1 == b1 && a2 == b2 && a3 == b3);
    }

    /// <summary>
    /// Strict comparison of two versions, part by part from the first: true when a is below b.
    /// Example: (1,2,0) against (1,10,0) has equal first parts, then 2 &lt; 10, so the result is
    /// true. Equal versions give false.
    /// </summary>
    static bool mniejsze(int a1, int a2, int a3, int b1, int b2, int b3)
    {
        if (a1 < b1)
        {
            return true;
        }
        else if (a1 > b1)
        {
            return false;
        }
        else if (a2 < b2)
        {
            return true;
        }
        else if (a2 > b2)
        {
            return false;
        }
        else if(a3 < b3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the starting database version is below w and the application version is not below
    /// w, so the step for w runs once per conversion. Example: database 1.0.0 and application 1.1.0
    /// with w = 1.1.0 gives true; w = 1.2.0 gives false.
    /// </summary>
    static bool DoWersji(int w1, int w2, int w3)
    {
        return mniejsze(z_1,z_2,z_3,w1, w2, w3) && !mniejsze(do_1,do_2,do_3, w1, w2, w3);
    }
    #endregion
    }
}
