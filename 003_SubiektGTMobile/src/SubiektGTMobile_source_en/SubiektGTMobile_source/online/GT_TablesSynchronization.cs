/*
 * Keeps a local SQL CE copy of dictionary and settings tables in step with data fetched through
 * gtConn. The constructor makes sure a one-row tableModtime table exists. UpdateAllTables then
 * sends the stored time to CheckTableModtimes and reads the reply: a new time in the first 8
 * bytes, then one table id per byte. For each id it fetches that table with GetTable and passes it
 * to UpdateTable, which deletes the local rows and inserts the fetched ones. The new time is
 * written only after every listed table has been replaced, so a failure partway leaves the old
 * time in place for the next run.
 */
using System;
using System.Data.SqlServerCe;
using System.Data;
using SubiektGTMobile.localDB;
using Obiekty;

namespace SubiektGTMobile.online
{
    public class GT_TablesSynchronization
    {
        /// <summary>
        /// Remote connection that reports changed tables and serves their contents; UpdateAllTables
        /// relies on it, so it must be set before syncing.
        /// </summary>
        public SGTM.AppCode.SubiektGTConnection gtConn;

        /// <summary>
        /// Local database shared through LocalDatabase.DataBase; every read and write in this class
        /// goes through it.
        /// </summary>
        private DataBase db;

        public GT_TablesSynchronization(SGTM.AppCode.SubiektGTConnection gtConn)
        {
            this.gtConn = gtConn;
            db = LocalDatabase.DataBase;
            // Runs at construction so GetModTime and SetModTime always find the table and its
            // single row.
            createModtimesTables();
        }

        private void createModtimesTables()
        {
            // The row is seeded only when the table is created, so later constructions never add a
            // second row. The -1 seed is the time sent on the first sync.
            if (db.tableExists("tableModtime") == false)
            {
                db.createTable("tableModtime", "czas bigint");
                db.RunSQLNonQuery("insert into tableModtime(czas) values(-1)");
            }
        }


        /// <summary>
        /// Replaces the whole local table for one enum value with the rows in data: delete
        /// everything, then insert each row. Most cases read columns by position and cast hard, so
        /// a DBNull or a type that does not match throws InvalidCastException; the exception
        /// reaches UpdateAllTables before SetModTime. An enum value with no case leaves the
        /// database untouched.
        /// </summary>
        private void UpdateTable(TableEnum table, DataTable data)
        {
            switch ((TableEnum)table)
            {
                case TableEnum.DanePodmiotu:
                    // The delete runs before Rows[0] is read, so if data has no rows the
                    // IndexOutOfRangeException comes after pd__Dane has already been emptied.
                    db.RunSQLNonQuery("DELETE FROM pd__Dane");
                    DataRow firma = data.Rows[0];

                    db.RunSQLNonQuery("insert into pd__Dane(nazwa,adres,kod,miasto,telefon,nip,rachunek,bank,uzytkownik,strategia,platnosciOdroczone) values " +
                        "(@nazwa,@adres,@kod,@miasto,@telefon,@nip,@rachunek,@bank,@uzytkownik,@strategia,@platnosciOdroczone)",
                        new SqlCeParameter("@nazwa", (string)firma[0]),
                        new SqlCeParameter("@adres", (string)firma[1]),
                        new SqlCeParameter("@kod", (string)firma[2]),
                        new SqlCeParameter("@miasto", (string)firma[3]),
                        new SqlCeParameter("@telefon", (string)firma[4]),
                        new SqlCeParameter("@nip", (string)firma[5]),
                        new SqlCeParameter("@rachunek", (string)firma[6]),
                        new SqlCeParameter("@bank", (string)firma[7]),
                        new SqlCeParameter("@uzytkownik", (string)firma[8]),
                        new SqlCeParameter("@strategia", (int)firma[9]),
                        new SqlCeParameter("@platnosciOdroczone", (bool)firma[11]));

                    //aktualizacja cen_Widoczna
                    int ceny = (int)firma[10];
                    // Only the sl_PoziomyCen updates are inside this transaction. The pd__Dane
                    // delete and insert above have already run and are not undone by the rollback.
                    db.BeginTransaction();
                    try
                    {
                        // The value 5000 is handled as a special case that sets cena_Widoczna to 1
                        // on every row. Any other value is read as a bit mask.
                        if (ceny == 5000)
                        {
                            db.RunSQLNonQuery("update sl_PoziomyCen set cena_Widoczna=1");
                        }
                        else
                        {
                            // Bit ii sets the flag for cena_Id ii+1, for ids 1 to 10. For example,
                            // ceny = 5 (binary 101) gives id 1 = 1, id 2 = 0, id 3 = 1, and 0 for
                            // ids 4 to 10. Rows with other ids keep their old flag.
                            for (int ii = 0; ii < 10; ii++)
                            {
                                db.RunSQLNonQuery("update sl_PoziomyCen set cena_Widoczna=@a WHERE cena_Id=@b",
                                    new SqlCeParameter("@a", ((ceny >> ii) & 1)),
                                    new SqlCeParameter("@b", (ii + 1)));
                            }
                        }
                        db.CommitTransaction();
                    }
                    catch
                    {
                        db.RollBack();
                        // A bare throw rethrows the original exception, so UpdateAllTables stops
                        // and the stored time is not advanced.
                        throw;
                    }
                    break;
                // Single-row settings table: like DanePodmiotu, the delete runs before Rows[0],
                // and columns 0 to 9 map to the ten khp_ columns in order.
                case TableEnum.KontrahenciParametry:
                    db.RunSQLNonQuery("DELETE FROM kh_Parametry");
                    DataRow p = data.Rows[0];
                    
                    db.RunSQLNonQuery("insert into kh_Parametry(" +
                        "khp_SymbolAuto, " +
                        "khp_AkcjaLiczba, " +
                        "khp_AkcjaJeden, " +
                        "khp_AkcjaWszystkie, " +
                        "khp_AkcjaSpoznienie, " +
                        "khp_ZezwalajOdroczone, " +
                        "khp_MaxDokKred, " +
                        "khp_MaxWartDokKred, " +
                        "khp_MaxWartKred, " +
                        "khp_MaxDniSp) " +
                        "values (" +
                        "@khp_SymbolAuto, " +
                        "@khp_AkcjaLiczba, " +
                        "@khp_AkcjaJeden, " +
                        "@khp_AkcjaWszystkie, " +
                        "@khp_AkcjaSpoznienie, " +
                        "@khp_ZezwalajOdroczone, " +
                        "@khp_MaxDokKred, " +
                        "@khp_MaxWartDokKred, " +
                        "@khp_MaxWartKred, " +
                        "@khp_MaxDniSp)",
                    new SqlCeParameter("@khp_SymbolAuto", (bool)p[0]),
                    new SqlCeParameter("@khp_AkcjaLiczba", (int)p[1]),
                    new SqlCeParameter("@khp_AkcjaJeden", (int)p[2]),
                    new SqlCeParameter("@khp_AkcjaWszystkie", (int)p[3]),
                    new SqlCeParameter("@khp_AkcjaSpoznienie", (int)p[4]),
                    new SqlCeParameter("@khp_ZezwalajOdroczone", (bool)p[5]),
                    new SqlCeParameter("@khp_MaxDokKred", (int)p[6]),
                    new SqlCeParameter("@khp_MaxWartDokKred", (decimal)p[7]),
                    new SqlCeParameter("@khp_MaxWartKred", (decimal)p[8]),
                    new SqlCeParameter("@khp_MaxDniSp", (int)p[9]));

                    break;

                // Inserts one row per promotion, reading columns 0 to 10 in the order of the
                // column list. The dates in 7 and 8 are cast to DateTime, so a null date throws.
                case TableEnum.Promocje:
                    db.RunSQLNonQuery("DELETE FROM dok_Promocja");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery("insert into dok_Promocja(pc_Id,pc_Rabat,pc_Nazwa,pc_TwGrId,pc_KhGrId,pc_CenyPoziom,pc_NieAktywna,pc_Od,pc_Do,pc_WyborTw,pc_WyborKh) " +
                         "values (@pc_Id,@pc_Rabat,@pc_Nazwa,@pc_TwGrId,@pc_KhGrId,@pc_CenyPoziom,@pc_NieAktywna,@pc_Od,@pc_Do,@pc_WyborTw,@pc_WyborKh)",
                         new SqlCeParameter("@pc_Id", (int)r[0]),
                         new SqlCeParameter("@pc_Rabat", (decimal)r[1]),
                         new SqlCeParameter("@pc_Nazwa", (string)r[2]),
                         new SqlCeParameter("@pc_TwGrId", (int)r[3]),
                         new SqlCeParameter("@pc_KhGrId", (int)r[4]),
                         new SqlCeParameter("@pc_CenyPoziom", (int)r[5]),
                         new SqlCeParameter("@pc_NieAktywna", (bool)r[6]),
                         new SqlCeParameter("@pc_Od", (DateTime)r[7]),
                         new SqlCeParameter("@pc_Do", (DateTime)r[8]),
                         new SqlCeParameter("@pc_WyborTw", (bool)r[9]),
                         new SqlCeParameter("@pc_WyborKh", (bool)r[10]));
                    }
                    break;

                //dla dok_PromocjaKontrahent
                case TableEnum.PromocjeKontrahenci:
                    // Link table between promotions and contractors, filled as id, promotion id
                    // and contractor id. It is replaced separately from dok_Promocja, so each is
                    // only as current as its own sync.
                    db.RunSQLNonQuery("DELETE FROM dok_PromocjaKontrahent");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery("insert into dok_PromocjaKontrahent(pck_Id, pck_IdPromocja, pck_IdKontrahent)" +
                                " values (@pck_Id, @pck_IdPromocja, @pck_IdKontrahent)",
                                new SqlCeParameter("@pck_Id", (int)r[0]),
                                new SqlCeParameter("@pck_IdPromocja", (int)r[1]),
                                new SqlCeParameter("@pck_IdKontrahent", (int)r[2]));
                    }
                    break;


                //dla dok_PromocjaTowar
                case TableEnum.PromocjeTowary:
                    // Link table between promotions and goods, built the same way as the
                    // contractor links: columns 0, 1 and 2 give the link id, promotion id and
                    // goods id.
                    db.RunSQLNonQuery("DELETE FROM dok_PromocjaTowar");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery("insert into dok_PromocjaTowar(pct_Id, pct_IdPromocja, pct_IdTowaru)" +
                                " values (@pct_Id, @pct_IdPromocja, @pct_IdTowaru)",
                                new SqlCeParameter("@pct_Id", (int)r[0]),
                                new SqlCeParameter("@pct_IdPromocja", (int)r[1]),
                                new SqlCeParameter("@pct_IdTowaru", (int)r[2]));
                    }
                    break;


                //dla pd__Uprawnienia
                case TableEnum.Uprawnienia:
                    // Unlike most cases, the delete and all inserts share one transaction. A
                    // failing row rolls the table back to its previous permission ids instead of
                    // leaving it partly filled.
                    db.BeginTransaction();
                    try
                    {
                        db.RunSQLNonQuery("DELETE FROM pd__Uprawnienia");

                        foreach (DataRow r in data.Rows)
                        {
                            db.RunSQLNonQuery("INSERT INTO pd__Uprawnienia(upr_Id) VALUES(@id)", new SqlCeParameter("@id", (int)r[0]));
                        }

                        db.CommitTransaction();
                    }
                    catch (Exception x)
                    {
                        db.RollBack();
                        // The rollback happens first, then the exception is passed on, so the
                        // caller still sees the failure and the stored time stays unchanged.
                        throw x;
                    }
                    break;


                //dla dok_Parametry
                case TableEnum.ParametryDokumentow:
                    // Reads columns by name rather than position, so the fetched DataTable must
                    // have columns named exactly Typ, Podtyp, Kategoria and the rest. A missing
                    // name throws ArgumentException.
                    db.RunSQLNonQuery("delete from dok_Parametry");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into dok_Parametry (Typ, Podtyp,Kategoria,Tytul,Podtytul,MscWyst,CenyPoziom,CenyTyp, KontrolaWart, Prog,WartoscProgu)" +
                            " values (@Typ,@Podtyp,@Kategoria,@Tytul,@Podtytul,@MscWyst,@CenyPoziom,@CenyTyp,@KontrolaWart, @Prog,@WartoscProgu)",
                            new SqlCeParameter("@Typ", (int)r["Typ"]),
                            new SqlCeParameter("@Podtyp", (int)r["Podtyp"]),
                            new SqlCeParameter("@Kategoria", (int)r["Kategoria"]),
                            new SqlCeParameter("@Tytul", (string)r["Tytul"]),
                            new SqlCeParameter("@Podtytul", (string)r["Podtytul"]),
                            new SqlCeParameter("@MscWyst", (string)r["MscWyst"]),
                            new SqlCeParameter("@CenyPoziom", (int)r["CenyPoziom"]),
                            new SqlCeParameter("@CenyTyp", (int)r["CenyTyp"]),
                            new SqlCeParameter("@KontrolaWart", (int)r["KontrolaWart"]),
                            new SqlCeParameter("@Prog", (int)r["Prog"]),
                            new SqlCeParameter("@WartoscProgu", (decimal)r["WartoscProgu"])
                        );
                    }
                    break;


                //dla GrupaTW
                case TableEnum.TowaryGrupy:
                    // Two-column dictionary with id and name, the same pattern as the other sl_
                    // tables below: column 0 is cast to int and column 1 to string.
                    db.RunSQLNonQuery("delete from sl_GrupaTw");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery("insert into sl_GrupaTw (grt_Id,grt_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla NazwyWlasneTowarow
                case TableEnum.TowaryNazwyWlasne:
                    // Same id and name pattern; here the rows go into sl_TowarNazwyWlasne.
                    db.RunSQLNonQuery("delete from sl_TowarNazwyWlasne");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_TowarNazwyWlasne (nw_Id,nw_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla sl_Panstwo
                case TableEnum.Panstwa:
                    // Same id and name pattern, filling sl_Panstwo.
                    db.RunSQLNonQuery("delete from sl_Panstwo");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_Panstwo (pa_Id,pa_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla sl_PoziomyCen
                case TableEnum.TowaryPoziomyCen:
                    // Re-creating sl_PoziomyCen inserts only cena_Id and cena_Nazwa, so
                    // cena_Widoczna on the new rows is whatever the column default gives. The
                    // flags are only set again when DanePodmiotu is synced.
                    db.RunSQLNonQuery("delete from sl_PoziomyCen");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_PoziomyCen (cena_Id,cena_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla sl_StawkaVAT
                case TableEnum.StawkiVAT:
                    // Values are passed without casts, so whatever the Id, Nazwa and Stawka
                    // columns hold, DBNull included, goes straight to the parameters. The type is
                    // inferred from the object.
                    db.RunSQLNonQuery("delete from sl_StawkaVAT");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_StawkaVAT (vat_Id,vat_Nazwa,vat_Stawka) values (@vat_Id,@vat_Nazwa,@vat_Stawka)",
                            new SqlCeParameter("@vat_Id", r["Id"]),
                            new SqlCeParameter("@vat_Nazwa", r["Nazwa"]),
                            new SqlCeParameter("@vat_Stawka", r["Stawka"]));
                    }
                    break;


                //dla sl_Rabat
                case TableEnum.Rabaty:
                    // Same uncast, by-name pattern as the VAT rates, using the Id, Nazwa and
                    // Procent columns.
                    db.RunSQLNonQuery("delete from sl_Rabat");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_Rabat (rt_id,rt_Nazwa,rt_Procent) values (@id,@nazwa,@procent)",
                            new SqlCeParameter("@id", r["Id"]),
                            new SqlCeParameter("@nazwa", r["Nazwa"]),
                            new SqlCeParameter("@procent", r["Procent"]));
                    }
                    break;


                //dla sl_Wojewodztwo
                case TableEnum.Wojewodztwa:
                    // Same id and name pattern, filling sl_Wojewodztwo.
                    db.RunSQLNonQuery("delete from sl_Wojewodztwo");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_Wojewodztwo (woj_Id,woj_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla sl_CechaKh
                case TableEnum.KontrahenciCechy:
                    // Same id and name pattern, filling sl_CechaKh.
                    db.RunSQLNonQuery("delete from sl_CechaKh");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_CechaKh (ckh_Id,ckh_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla GrupaKh
                case TableEnum.KontrahenciGrupy:
                    // Same id and name pattern, filling sl_GrupaKh.
                    db.RunSQLNonQuery("delete from sl_GrupaKh");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_GrupaKh (grk_Id,grk_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla RodzajKontaktu
                case TableEnum.RodzajeKontaktow:
                    // Same id and name pattern, filling sl_RodzajKontaktu.
                    db.RunSQLNonQuery("delete from sl_RodzajKontaktu");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_RodzajKontaktu (rk_Id,rk_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla sl_CechyTw
                case TableEnum.TowaryCechy:
                    // Same id and name pattern, filling sl_CechyTw.
                    db.RunSQLNonQuery("delete from sl_CechyTw");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_CechyTw (ctw_Id,ctw_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }
                    break;


                //dla sl_Kategorie
                case TableEnum.Kategorie:
                    // Same id and name pattern, followed by one extra local row.
                    db.RunSQLNonQuery("delete from sl_Kategorie");

                    foreach (DataRow r in data.Rows)
                    {
                        db.RunSQLNonQuery(
                            "insert into sl_Kategorie (kat_Id,kat_Nazwa) values (@id,@nazwa)",
                            new SqlCeParameter("@id", (int)r[0]),
                            new SqlCeParameter("@nazwa", (string)r[1]));
                    }

                    // Added after the fetched rows on every sync, so sl_Kategorie holds a row with
                    // id -1 even when the fetched table is empty.
                    db.RunSQLNonQuery("insert into sl_Kategorie (kat_Id,kat_Nazwa) values (-1,'(brak)')");
                    break;
            }
        }


        /// <summary>
        /// Runs one sync pass: it gets the changed table ids since the stored time, replaces each
        /// of those tables in reply order, then stores the new time. An empty reply means nothing
        /// changed, and neither the tables nor the time are touched.
        /// </summary>
        public void UpdateAllTables()
        {
            long modtime = GetModTime();
            byte[] v = gtConn.CheckTableModtimes(modtime);
            if (v.Length > 0)
            {
                // The first 8 reply bytes form a little-endian long: byte i is shifted left by
                // 8*i. For example, v[0]=0x10 and v[1]=0x27 with the rest zero give 0x2710 =
                // 10000.
                long newModTime=0;

                //newmodtime
                for (int i = 0; i < 8; i++) newModTime += ((long)v[i]) << (8 * i);


                //zaaktualizuj tabelki
                for (int i = 8; i < v.Length; i++)
                {
                    // Each byte after the time is one TableEnum value, fetched and applied one at
                    // a time. A failure in any of them throws before SetModTime, and tables
                    // already replaced keep their new contents.
                    TableEnum currentTable = (TableEnum)v[i];
                    DataTable tdata = gtConn.GetTable(currentTable);

                    UpdateTable(currentTable, tdata);
                }

                // Storing the time last means the same changes are asked for again after any
                // failed pass.
                SetModTime(newModTime);
            }
            
        }



        /// <summary>
        /// Reads the single row's czas. It assumes the constructor has created and seeded the
        /// table, and the unboxing cast requires a bigint value.
        /// </summary>
        public long GetModTime()
        {
            return (long)db.RunSqlQueryScalar("select czas from tableModtime");
        }

        public void SetModTime(long val)
        {
            // There is no WHERE clause, so every row in tableModtime is updated. The constructor
            // keeps that to the one seeded row.
            db.RunSQLNonQuery("UPDATE tableModtime SET czas=@czas", new SqlCeParameter("@czas", val));
        }


    }
}
