/*
 * Keeps an off-line copy of products in a local SQL Server Compact database, with every query
 * going through the shared db wrapper passed to the constructor, which also creates the tables on
 * first use. A product's main row lives in tw__Towar, with price levels, feature ids and extra
 * barcodes in child tables keyed by the product id. AddTowar and UpdateTowar write the whole set,
 * ViewTowarDetails reads the row, prices and features back into an Obiekty.Towar, and DeleteTowar
 * removes the main row with its prices and features. Stock figures can be overwritten with
 * SetStany or shifted by a delta. Search methods return grid-ready tables whose quantities
 * UwzglednijBufor corrects using quantities on documents with negative ids. Timestamp columns let
 * callers compare versions and list recently used products.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// Obsługa lokalnej bazy danych w trybie off-line związana z towarami.
    /// </summary>
    public class TowaryLocal
    {
        /// <summary>
        /// Shared database wrapper; every query, statement and transaction in this class goes
        /// through it, so the transaction state begun in AddTowar or DeleteTowar is held there
        /// rather than here.
        /// </summary>
        DataBase db;

        /// <summary>
        /// Calls CreateTables straight away, so every table this class reads or writes exists
        /// before the first method runs; constructing it on an empty database creates the schema.
        /// </summary>
        public TowaryLocal(DataBase db)
        {
            this.db = db;
            CreateTables();
        }

        /// <summary>
        /// Marks whether a product belongs to the mobile set; FindMobilne, FindTowar and
        /// FindLastUsed list only rows with mobilny=1. An id with no row matches nothing, so no row
        /// changes.
        /// </summary>
        public void SetMobilny(int obj_Id, bool val)
        {
            db.RunSQLNonQuery("update tw__Towar set mobilny=@val where tw_Id=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@val", val),
                new System.Data.SqlServerCe.SqlCeParameter("@id", obj_Id));
        }

        public bool IsMobilny(int obj_Id)
        {
            System.Data.DataTable tab = db.RunSqlQuery("select mobilny from tw__Towar where tw_Id=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@id", obj_Id));
            // A missing product and a NULL flag both read as false; rows inserted by AddTowar take
            // the column default of 1, because AddTowar does not set mobilny.
            if (tab.Rows.Count == 0) return false;
            if (tab.Rows[0]["mobilny"] == DBNull.Value)
                return false;
            return (bool)tab.Rows[0]["mobilny"];
        }

        public System.Data.DataTable FindMobilne()
        {
            // Lists unblocked mobile products with the same five columns, in the same order, as
            // FindTowar and FindLastUsed; quantities come straight from tw__Towar, as
            // UwzglednijBufor is not applied here.
            return db.RunSqlQuery("select tw_Symbol AS Symbol,tw_Nazwa AS Nazwa,iloscDostepna AS Dostepne,iloscZarezerwowana AS Rezerwacja,tw_Id AS Id from tw__Towar where zablokowany=0 and mobilny=1");
        }

        /// <summary>
        /// Pobiera czas aktualizacji informacji o towarze w bazie danych.
        /// </summary>
        /// <param name="tw_Id"></param>
        /// <returns></returns>
        public long GetTimeStamp(int tw_Id)
        {
            System.Data.DataTable tab = db.RunSqlQuery("select timestamp from tw__Towar where tw_Id=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@id", tw_Id));
            // Unlike IsMobilny, a missing product is an error here; the column is a NOT NULL
            // bigint, so every stored row has a value for the cast to long.
            if (tab.Rows.Count == 0)
                throw new ArgumentException("brak podanego obiektu w lokalnej bazie danych");
            return (long)tab.Rows[0][0];
        }

        /// <summary>
        /// Update informacji czasie ostatniego użycia towaru.
        /// </summary>
        /// <param name="obj_Id"></param>
        public void UpdateAccessTimestamp(int obj_Id)
        {
            // Ticks of local time in 100-nanosecond units; FindLastUsed compares this column with
            // DateTime.Ticks of its argument, so both sides must stay in the same unit. Example: a
            // product touched now has a larger value than DateTime.Now.AddDays(-1).Ticks and so
            // passes that filter.
            long czas = DateTime.Now.Ticks;
            db.RunSQLNonQuery("UPDATE tw__Towar SET accessTimestamp=@ticks WHERE tw_Id=@Id",
                new System.Data.SqlServerCe.SqlCeParameter("@ticks", czas),
                new System.Data.SqlServerCe.SqlCeParameter("@Id", obj_Id));
        }

        /// <summary>
        /// zeruje informacje o ostatnim dniu używania towarów.
        /// </summary>
        public void ClearLastAccessTimestamps()
        {
            // Sets every product's access time to NULL; NULL never satisfies accessTimestamp >
            // @czas, so afterwards FindLastUsed returns no rows until UpdateAccessTimestamp runs
            // again.
            db.RunSQLNonQuery("update tw__Towar set accessTimestamp=NULL");
        }

        /// <summary>
        /// Pobiera czas aktualizacji informacji o stanie towaru w bazie danych.
        /// </summary>
        /// <param name="tw_Id"></param>
        /// <returns></returns>
        public long GetTimeStampStan(int tw_Id)
        {
            // Same lookup as GetTimeStamp but for the stock timestamp, which SetStany can change
            // without touching the definition timestamp.
            System.Data.DataTable tab = db.RunSqlQuery("select timestampStan from tw__Towar where tw_Id=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@id", tw_Id));
            if (tab.Rows.Count == 0)
                throw new ArgumentException("brak podanego obiektu w lokalnej bazie danych");
            return (long)tab.Rows[0][0];
        }

        /// <summary>
        /// Sprawdza czy obiekt o podanym internal_id jest sk³adowany lokalnie.
        /// </summary>
        /// <param name="tw_Id"></param>
        /// <returns></returns>
        public bool JestLokalnie(int tw_Id)
        {
            // tw_Id is the primary key of tw__Towar, so the count is 0 or 1.
            int count = (int)db.RunSqlQueryScalar("select count(tw_Id) from tw__Towar where tw_Id=@tw_Id",
                new System.Data.SqlServerCe.SqlCeParameter("@tw_Id", tw_Id));
            return (count > 0);
        }

        /// <summary>
        /// Aktualizuje definicjê podanego obiektu.
        /// </summary>
        /// <param name="tw"></param>
        public void UpdateTowar(Obiekty.Towar tw)
        {
            // Overwrites the main row, leaving mobilny, accessTimestamp and keep as they were; z
            // is the number of rows changed, which is 0 when the product is not stored locally.
            int z = db.RunSQLNonQuery("update tw__Towar set tw_Symbol=@tw_Symbol,tw_Nazwa=@tw_Nazwa,rodzaj=@rodzaj,tw_Opis=@tw_Opis,tw_JednMiary=@tw_JednMiary,tw_przelicznik=@tw_przelicznik,tw_IdGrupa=@tw_IdGrupa,tw_IdRabat=@tw_IdRabat,iloscDostepna=@iloscDostepna,iloscZarezerwowana=@iloscZarezerwowana,tw_IdVatSp=@tw_IdVatSp,uwagi=@uwagi,timestamp=@timestamp,timestampStan=@timestampStan, kodKreskowy=@kodKreskowy, zablokowany=@zablokowany,pkwiu=@pkwiu where tw_Id=@tw_Id",
                new System.Data.SqlServerCe.SqlCeParameter("@tw_Symbol", tw.Symbol),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_Nazwa", tw.Nazwa),
                new System.Data.SqlServerCe.SqlCeParameter("@rodzaj", tw.Rodzaj),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_Opis", tw.Opis),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_JednMiary", tw.Jednostka),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_przelicznik", tw.JednostkaPrzelicznik),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_IdGrupa", tw.Grupa),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_IdRabat", tw.RabatDomyslny),
                new System.Data.SqlServerCe.SqlCeParameter("@iloscDostepna", tw.IloscDostepna),
                new System.Data.SqlServerCe.SqlCeParameter("@iloscZarezerwowana", tw.IloscZarezerwowana),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_IdVatSp", tw.SprzedazVatId),
                new System.Data.SqlServerCe.SqlCeParameter("@uwagi", tw.Uwagi),
                new System.Data.SqlServerCe.SqlCeParameter("@timestamp", tw.UpdateTimeStamp),
                new System.Data.SqlServerCe.SqlCeParameter("@timestampStan", tw.UpdateTimeStampStan),
                new System.Data.SqlServerCe.SqlCeParameter("@kodKreskowy", tw.KodKreskowy),
                new System.Data.SqlServerCe.SqlCeParameter("@zablokowany", tw.Zablokowany),
                new System.Data.SqlServerCe.SqlCeParameter("@pkwiu", tw.PKWiU),
                new System.Data.SqlServerCe.SqlCeParameter("@tw_Id", tw.id));
            // Child rows are replaced only when the main row exists; for an unknown id nothing at
            // all is written, so new products must go through AddTowar instead.
            if (z != 0)
            {
                // Prices, features and extra barcodes are replaced wholesale: old rows are deleted
                // first so the inserts below cannot leave duplicates from an earlier version.
                // Example: a product that had price levels 1 and 2 and now has only 1 ends with a
                // single tw_Ceny row.
                db.RunSQLNonQuery("delete from tw_Cechy where tw_IdObiektu=@id", new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id));
                db.RunSQLNonQuery("delete from tw_Ceny where tw_IdObiektu=@id", new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id));
                db.RunSQLNonQuery("delete from tw_KodyKreskowe where tw_Id=@id", new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id));
                foreach (int i in tw.Cechy)
                    db.RunSQLNonQuery("insert into tw_Cechy (tw_IdObiektu,ctw_Nazwa) values (@id,@cecha)",
                        new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id),
                        new System.Data.SqlServerCe.SqlCeParameter("@cecha", i));
                // Ceny is keyed by price level; each key is cast to int and each value to
                // Obiekty.Cena, so a key or value of another type throws part-way through the
                // inserts.
                foreach (int i in tw.Ceny.Keys)
                    db.RunSQLNonQuery("insert into tw_Ceny (tw_IdObiektu,poziomCeny,netto,brutto) values (@id,@cena,@netto,@brutto)",
                        new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id),
                        new System.Data.SqlServerCe.SqlCeParameter("@cena", i),
                        new System.Data.SqlServerCe.SqlCeParameter("@netto", ((Obiekty.Cena)tw.Ceny[i]).netto),
                        new System.Data.SqlServerCe.SqlCeParameter("@brutto", ((Obiekty.Cena)tw.Ceny[i]).brutto));
                foreach (string kod in tw.KodyKreskowe)
                    db.RunSQLNonQuery("insert into tw_KodyKreskowe (tw_Id, tw_Kod) values (@id,@kod)",
                        new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id),
                        new System.Data.SqlServerCe.SqlCeParameter("@kod", kod));
            }
        }

        /// <summary>
        /// Dodaje definijê obiektu do lokalnej bazy danych.
        /// </summary>
        /// <param name="tw">Obiekt do dodania</param>
        public void AddTowar(Obiekty.Towar tw)
        {
            // The main row and all child rows are written in one transaction, so a failure at any
            // step, such as a tw_Id already present (it is the primary key), leaves none of them
            // behind.
            try
            {
                db.BeginTransaction();
                // mobilny, accessTimestamp and keep are not listed, so a new row gets mobilny=1
                // and NULL for the other two from the column defaults.
                db.RunSQLNonQuery("insert into tw__Towar(tw_Id,tw_Symbol,tw_Nazwa,rodzaj,tw_Opis,tw_JednMiary,tw_przelicznik,tw_IdGrupa,tw_IdRabat,iloscDostepna,iloscZarezerwowana,tw_IdVatSp,uwagi,timestamp,timestampStan, kodKreskowy, zablokowany,pkwiu) values (@tw_Id,@tw_Symbol,@tw_Nazwa,@rodzaj,@tw_Opis,@tw_JednMiary,@tw_przelicznik,@tw_IdGrupa,@tw_IdRabat,@iloscDostepna,@iloscZarezerwowana,@tw_IdVatSp,@uwagi,@timestamp,@timestampStan, @kodKreskowy, @zablokowany,@pkwiu)",
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_Id", tw.id),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_Symbol", tw.Symbol),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_Nazwa", tw.Nazwa),
                    new System.Data.SqlServerCe.SqlCeParameter("@rodzaj", tw.Rodzaj),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_Opis", tw.Opis),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_JednMiary", tw.Jednostka),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_przelicznik", tw.JednostkaPrzelicznik),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_IdGrupa", tw.Grupa),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_IdRabat", tw.RabatDomyslny),
                    new System.Data.SqlServerCe.SqlCeParameter("@iloscDostepna", tw.IloscDostepna),
                    new System.Data.SqlServerCe.SqlCeParameter("@iloscZarezerwowana", tw.IloscZarezerwowana),
                    new System.Data.SqlServerCe.SqlCeParameter("@tw_IdVatSp", tw.SprzedazVatId),
                    new System.Data.SqlServerCe.SqlCeParameter("@uwagi", tw.Uwagi),
                    new System.Data.SqlServerCe.SqlCeParameter("@timestamp", tw.UpdateTimeStamp),
                    new System.Data.SqlServerCe.SqlCeParameter("@timestampStan", tw.UpdateTimeStampStan),
                    new System.Data.SqlServerCe.SqlCeParameter("@kodKreskowy", tw.KodKreskowy),
                    new System.Data.SqlServerCe.SqlCeParameter("@zablokowany", tw.Zablokowany),
                    new System.Data.SqlServerCe.SqlCeParameter("@pkwiu", tw.PKWiU));

                // Child rows use the same statements as UpdateTowar, so both paths store prices,
                // features and barcodes in the same shape.
                foreach (int i in tw.Cechy)
                    db.RunSQLNonQuery("insert into tw_Cechy (tw_IdObiektu,ctw_Nazwa) values (@id,@cecha)",
                        new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id),
                        new System.Data.SqlServerCe.SqlCeParameter("@cecha", i));
                foreach (int i in tw.Ceny.Keys)
                    db.RunSQLNonQuery("insert into tw_Ceny (tw_IdObiektu,poziomCeny,netto,brutto) values (@id,@cena,@netto,@brutto)",
                        new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id),
                        new System.Data.SqlServerCe.SqlCeParameter("@cena", i),
                        new System.Data.SqlServerCe.SqlCeParameter("@netto", ((Obiekty.Cena)tw.Ceny[i]).netto),
                        new System.Data.SqlServerCe.SqlCeParameter("@brutto", ((Obiekty.Cena)tw.Ceny[i]).brutto));
                foreach (string kod in tw.KodyKreskowe)
                    db.RunSQLNonQuery("insert into tw_KodyKreskowe (tw_Id, tw_Kod) values (@id,@kod)",
                        new System.Data.SqlServerCe.SqlCeParameter("@id", tw.id),
                        new System.Data.SqlServerCe.SqlCeParameter("@kod", kod));
                db.CommitTransaction();
            }
            catch
            {
                // Rolls back on any exception and rethrows it unchanged, so callers see the
                // original error and the transaction is not left open on db.
                db.RollBack();
                throw;
            }
        }

        /// <summary>
        /// Usuwa podany towar z lokalnej bazy danych.
        /// </summary>
        /// <param name="tw_id"></param>
        public void DeleteTowar(int tw_id)
        {
            try
            {
                // The three deletes share one transaction, so the product is never left half
                // removed; an unknown id simply matches no rows in each table.
                db.BeginTransaction();
                db.RunSQLNonQuery("delete from tw__Towar where tw_Id=@id",
                    new System.Data.SqlServerCe.SqlCeParameter("@id", tw_id));
                db.RunSQLNonQuery("delete from tw_Cechy where tw_IdObiektu=@id",
                    new System.Data.SqlServerCe.SqlCeParameter("@id", tw_id));
                db.RunSQLNonQuery("delete from tw_Ceny where tw_IdObiektu=@id",
                    new System.Data.SqlServerCe.SqlCeParameter("@id", tw_id));
                db.CommitTransaction();
            }
            catch
            {
                db.RollBack();
                throw;
            }
        }

        /// <summary>
        /// Zamienia wartość z bazy danych na tekst; dla null i DBNull zwraca null.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string Str(object o)
        {
            // The cast requires a string column value; any other non-null type throws
            // InvalidCastException.
            if (o == null || o == DBNull.Value)
                return null;
            else
                return (string)o;
        }

        /// <summary>
        /// Pobiera obiek towar z danego tw_id.
        /// </summary>
        /// <param name="tw_Id"></param>
        /// <returns></returns>
        public Obiekty.Towar ViewTowarDetails(int tw_Id)
        {
            // Delegates with a null barcode; the two-argument overload chooses the search by id
            // for any tw_Id other than -1.
            return ViewTowarDetails(tw_Id, null);
        }

        /// <summary>
        /// Pobiera obiekt towar z danego kodu kreskowego.
        /// </summary>
        /// <param name="kodKreskowy"></param>
        /// <returns></returns>
        public Obiekty.Towar ViewTowarDetails(string kodKreskowy)
        {
            // Passes -1 as the id, which is what makes the two-argument overload search by
            // barcode.
            return ViewTowarDetails(-1, kodKreskowy);
        }

        public int GetTwId(string barCode)
        {
            // Matches either the product's main barcode column or any extra code in
            // tw_KodyKreskowe; the left join keeps products that have no extra codes, so a
            // main-barcode match is still found. When several rows match, only the scalar's single
            // value is returned.
            object result = db.RunSqlQueryScalar("select tw__Towar.tw_Id from (tw__Towar left outer join tw_KodyKreskowe on tw__Towar.tw_Id=tw_KodyKreskowe.tw_Id) where (kodKreskowy=@kod) or (tw_Kod=@kod2)",
                new System.Data.SqlServerCe.SqlCeParameter("@kod", barCode),
                new System.Data.SqlServerCe.SqlCeParameter("@kod2", barCode));
            // A null scalar means no product carries this code, and it is reported as
            // ArgumentException, like the timestamp lookups.
            if (result == null)
                throw new ArgumentException("brak podanego obiektu w lokalnej bazie danych");
            return (int)result;
        }

        /// <summary>
        /// Pobiera obiekt towar z bazy danych. Jeœeli kodKreskowy jest ró¿ny od null pobiera towar po kodzie kreskowym, w przeciwnym wypadku po tw_id.
        /// </summary>
        /// <param name="tw_Id"></param>
        /// <param name="kodKreskowy"></param>
        /// <returns></returns>
        public Obiekty.Towar ViewTowarDetails(int tw_Id, string kodKreskowy)
        {
            System.Data.DataTable tab;
            // The branch is chosen by the id alone: -1 selects the barcode search, and any other
            // value selects the id search.
            if (tw_Id == -1)
                tab = db.RunSqlQuery("select * from tw__Towar where (kodKreskowy=@kod1) or (tw_Id in (select tw_Id from tw_KodyKreskowe where tw_Kod=@kod2))",
                    new System.Data.SqlServerCe.SqlCeParameter("@kod1", kodKreskowy),
                    new System.Data.SqlServerCe.SqlCeParameter("@kod2", kodKreskowy));
            else
                tab = db.RunSqlQuery("select * from tw__Towar where tw_Id=@id",
                    new System.Data.SqlServerCe.SqlCeParameter("@id", tw_Id));
            // No match is reported with a plain Exception, not the ArgumentException used by the
            // other lookups.
            if (tab.Rows.Count == 0)
                throw new Exception("Brak danych towaru w trybie off-line");
            // If the barcode matches more than one product, only the first returned row is used.
            System.Data.DataRow tw = tab.Rows[0];
            Obiekty.Towar o = new Obiekty.Towar();
            // Columns are cast directly to their CLR types; the text columns go through Str so
            // NULLs become null, while the numeric and bool casts expect a value to be present.
            o.id = (int)tw["tw_Id"];
            o.Symbol = Str(tw["tw_Symbol"]);
            o.Nazwa = Str(tw["tw_Nazwa"]);
            o.Rodzaj = (int)tw["rodzaj"];
            o.Opis = Str(tw["tw_Opis"]);
            o.Jednostka = Str(tw["tw_JednMiary"]);
            o.JednostkaPrzelicznik = (decimal)tw["tw_przelicznik"];
            o.Grupa = (int)tw["tw_IdGrupa"];
            o.RabatDomyslny = (int)tw["tw_IdRabat"];
            o.IloscDostepna = (decimal)tw["iloscDostepna"];
            o.IloscZarezerwowana = (decimal)tw["iloscZarezerwowana"];
            o.SprzedazVatId = (int)tw["tw_IdVatSp"];
            o.Uwagi = Str(tw["uwagi"]);
            o.UpdateTimeStamp = (long)tw["timestamp"];
            o.UpdateTimeStampStan = (long)tw["timestampStan"];
            o.KodKreskowy = Str(tw["kodKreskowy"]);
            o.Zablokowany = (bool)tw["zablokowany"];
            o.PKWiU = Str(tw["PKWiU"]);

            // Prices are rebuilt as a Hashtable keyed by poziomCeny, the same shape that AddTowar
            // and UpdateTowar read from; Hashtable.Add throws if two rows share a level.
            o.Ceny = new Hashtable();
            foreach (System.Data.DataRow row in db.RunSqlQuery("select * from tw_Ceny where tw_IdObiektu=@tw_Id",
                new System.Data.SqlServerCe.SqlCeParameter("@tw_Id", o.id)).Rows)
            {
                Obiekty.Cena c = new Obiekty.Cena();
                c.brutto = (decimal)row["brutto"];
                c.netto = (decimal)row["netto"];
                o.Ceny.Add((int)row["poziomCeny"], c);
            }
            // Features come back as a list of ints taken from ctw_Nazwa, matching what AddTowar
            // stores from Cechy.
            o.Cechy = new ArrayList();
            foreach (System.Data.DataRow row in db.RunSqlQuery("select * from tw_Cechy where tw_IdObiektu=@tw_Id",
                new System.Data.SqlServerCe.SqlCeParameter("@tw_Id", o.id)).Rows)
            {
                o.Cechy.Add((int)row["ctw_Nazwa"]);
            }
            return o;
        }

        /// <summary>
        /// Overwrites both quantities and the stock timestamp as absolute values, unlike
        /// UpdateIloscDostepna and UpdateIloscZarezerwowana, which add a delta; the definition
        /// timestamp is left alone.
        /// </summary>
        public void SetStany(int tw_id, decimal iloscDostepna, decimal iloscZarez, long timestamp)
        {
            db.RunSQLNonQuery("update tw__Towar set iloscDostepna=@A, iloscZarezerwowana=@B, timestampStan=@C where tw_Id=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@A", iloscDostepna),
                new System.Data.SqlServerCe.SqlCeParameter("@B", iloscZarez),
                new System.Data.SqlServerCe.SqlCeParameter("@C", timestamp),
                new System.Data.SqlServerCe.SqlCeParameter("@id", tw_id));
        }

        /// <summary>
        /// Zwiêksza iloœæ dostêpnewn obiektu o oIle.
        /// </summary>
        /// <param name="tw_id"></param>
        /// <param name="oIle"></param>
        public void UpdateIloscDostepna(int tw_id, decimal oIle)
        {
            // Adds oIle in SQL, so no read-modify-write is needed here, and a negative oIle lowers
            // the figure. Example: iloscDostepna 10 and oIle -3 give 7. Rows with rodzaj 2 are not
            // changed, and an unknown id changes nothing.
            db.RunSQLNonQuery("UPDATE tw__Towar SET iloscDostepna=iloscDostepna+@A WHERE tw_Id=@B AND rodzaj<>@C",
                new System.Data.SqlServerCe.SqlCeParameter("@A", oIle),
                new System.Data.SqlServerCe.SqlCeParameter("@B", tw_id),
                new System.Data.SqlServerCe.SqlCeParameter("@C", 2) //wszystkie towary poza us³ugami
                );
        }

        /// <summary>
        /// Zwiêksza iloœæ zarezerwowan¹ obiektu o oIle.
        /// </summary>
        /// <param name="tw_id"></param>
        /// <param name="oIle"></param>
        public void UpdateIloscZarezerwowana(int tw_id, decimal oIle)
        {
            // Same delta rule as UpdateIloscDostepna, applied to the reserved quantity. Example: 2
            // reserved plus oIle 5 gives 7.
            db.RunSQLNonQuery("UPDATE tw__Towar SET iloscZarezerwowana=iloscZarezerwowana+@A WHERE tw_Id=@B AND rodzaj<>@C",
                new System.Data.SqlServerCe.SqlCeParameter("@A", oIle),
                new System.Data.SqlServerCe.SqlCeParameter("@B", tw_id),
                new System.Data.SqlServerCe.SqlCeParameter("@C", 2) //wszystkie towary poza us³ugami
                );
        }

        /// <summary>
        /// Pobiera sk³adowe obiektu definiuj¹cego kompleta.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public System.Data.DataTable ViewKompletDetails(int id)
        {
            // The column order Symbol, Nazwa, Ilosc, Id is the order AddKompletDetails reads by
            // position, so a table returned here can be passed straight back.
            return db.RunSqlQuery("select skl_Symbol AS Symbol,skl_Nazwa AS Nazwa,skl_Ilosc AS Ilosc,skl_Id AS Id from tw_Komplet where tw_IdObiektu=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@id", id));
        }

        /// <summary>
        /// Dodaje sk³adowe kompeletu do towaru
        /// </summary>
        /// <param name="id">id towaru</param>
        /// <param name="kpl">Tabela z informacjami o sk³adowych</param>
        public void AddKompletDetails(int id, System.Data.DataTable kpl)
        {
            // Existing components are deleted first, so the call replaces the set; an empty kpl
            // leaves the product with no components.
            db.RunSQLNonQuery("delete from tw_Komplet where tw_IdObiektu=@id",
                new System.Data.SqlServerCe.SqlCeParameter("@id", id));
            foreach (System.Data.DataRow row in kpl.Rows)
            {
                // Columns are read by index and cast, so kpl must hold string, string, decimal and
                // int in its first four columns.
                db.RunSqlQuery("insert into tw_Komplet (tw_IdObiektu,skl_Symbol,skl_Nazwa,skl_Ilosc,skl_Id) values (@id,@symbol,@nazwa,@ilosc,@idSkl)",
                    new System.Data.SqlServerCe.SqlCeParameter("@id", id),
                    new System.Data.SqlServerCe.SqlCeParameter("@symbol", (string)row[0]),
                    new System.Data.SqlServerCe.SqlCeParameter("@nazwa", (string)row[1]),
                    new System.Data.SqlServerCe.SqlCeParameter("@ilosc", (decimal)row[2]),
                    new System.Data.SqlServerCe.SqlCeParameter("@idSkl", (int)row[3]));
            }
        }

        /// <summary>
        /// Wykonuje zapytanie filtruj¹ce towary na podstawie podanych kryteriów.
        /// </summary>
        /// <param name="symbolNazwa"></param>
        /// <param name="rodzaj"></param>
        /// <param name="grupa"></param>
        /// <param name="opis"></param>
        /// <param name="nieZerowe"></param>
        /// <returns></returns>
        public System.Data.DataTable FindTowar(string symbolNazwa, int rodzaj, int grupa, string opis, bool nieZerowe)
        {
            // The five aliased columns, with Dostepne at index 2, Rezerwacja at 3 and Id at 4, are
            // the positions UwzglednijBufor relies on.
            System.Text.StringBuilder sbQ = new StringBuilder("SELECT tw_Symbol AS Symbol,tw_Nazwa AS Nazwa,iloscDostepna AS Dostepne,iloscZarezerwowana AS Rezerwacja,tw_Id AS Id from tw__Towar where zablokowany=0 and mobilny=1");
            List<object> parametry = new List<object>();
            // Null or empty text adds no condition. Otherwise the text matches as a substring of
            // symbol or name, so "ab" becomes the pattern %ab% on both columns.
            if (symbolNazwa != null && symbolNazwa.Length > 0)
            {
                sbQ.Append(" AND (tw_Symbol LIKE @symbol OR tw_Nazwa LIKE @nazwa)");
                parametry.Add(new System.Data.SqlServerCe.SqlCeParameter("@symbol", "%" + symbolNazwa + "%"));
                parametry.Add(new System.Data.SqlServerCe.SqlCeParameter("@nazwa", "%" + symbolNazwa + "%"));
            }
            // -1 or any negative value means no filter; the int is appended as a literal, while
            // the text filters go in as parameters.
            if (rodzaj > -1)
            {
                sbQ.Append(" AND rodzaj = ");
                sbQ.Append(rodzaj);
            }
            if (grupa > -1)
            {
                sbQ.Append(" AND tw_IdGrupa = ");
                sbQ.Append(grupa);
            }
            // Filters on the stored quantity before UwzglednijBufor subtracts buffered amounts.
            // Example: stored 2 with a buffer of 3 passes this filter and is shown as -1.
            if (nieZerowe)
            {
                sbQ.Append(" AND iloscDostepna>0");
            }
            if (opis != null && opis.Length > 0)
            {
                sbQ.Append(" AND tw_Opis LIKE @opis");
                parametry.Add(new System.Data.SqlServerCe.SqlCeParameter("@opis", "%" + opis + "%"));
            }
            // Setting 0 sorts by symbol and setting 1 by name, each with Id as tie-breaker; any
            // other value adds no ORDER BY.
            if (SGTM.AppCode.Settings.TowarFind_poleSortowane == 0)
                sbQ.Append(" ORDER BY Symbol, Id");
            else if (SGTM.AppCode.Settings.TowarFind_poleSortowane == 1)
                sbQ.Append(" ORDER BY Nazwa, Id");

            // Parameters go in as an object array, built in the same order the conditions were
            // appended.
            System.Data.DataTable dt = db.RunSqlQuery(sbQ.ToString(), parametry.ToArray());
            UwzglednijBufor(dt);
            return dt;
        }

        public decimal IloscBufor_bezPZ(int tw_Id)
        {
            // Sums, for one product, the quantities on positions of documents with a negative
            // dok_Id, status 1 or 7 and any type except 10. A product with no such positions
            // yields a NULL sum, which is returned as 0.
            object ret = db.RunSqlQueryScalar("select sum(ilosc) from dok__Dokument join dok_Pozycje on dok_Id=dok_Nr where dok_Id<0 and (statusDokumentu=1 or statusDokumentu=7) and typDokumentu<>10 and tw_Id=@twId",
                new System.Data.SqlServerCe.SqlCeParameter("@twId", tw_Id));
            if (ret != null && ret != DBNull.Value)
                return (decimal)ret;
            return 0;
        }

        public decimal IloscBufor_PZ(int tw_Id)
        {
            // Same sum limited to documents of type 10, with the same statuses and the same 0 when
            // there are no rows.
            object ret = db.RunSqlQueryScalar("select sum(ilosc) from dok__Dokument join dok_Pozycje on dok_Id=dok_Nr where dok_Id<0 and (statusDokumentu=1 or statusDokumentu=7)and typDokumentu=10 and tw_Id=@twId",
                new System.Data.SqlServerCe.SqlCeParameter("@twId", tw_Id));
            if (ret != null && ret != DBNull.Value)
                return (decimal)ret;
            return 0;
        }

        public void UwzglednijBufor(System.Data.DataTable tabela)
        {
            // Per-product sums over documents with negative dok_Id: the first for types other than
            // 10 with status 1 or 7, the second for type 10 with status 1 only. GROUP BY gives
            // each tw_Id once, so Dictionary.Add meets no duplicates.
            System.Data.DataTable bufor = db.RunSqlQuery("select tw_Id, sum(ilosc) AS Bufor from dok__Dokument join dok_Pozycje on dok_Id=dok_Nr where dok_Id<0 and typDokumentu<>10 and (statusDokumentu=1 or statusDokumentu=7) group by tw_Id");
            System.Data.DataTable bufPZ = db.RunSqlQuery("select tw_Id, sum(ilosc) AS PZ from dok__Dokument join dok_Pozycje on dok_Id=dok_Nr where dok_Id<0 and typDokumentu=10 and statusDokumentu=1 group by tw_Id");
            Dictionary<int, decimal> slownikBufor = new Dictionary<int, decimal>();
            Dictionary<int, decimal> slownikBuforPZ = new Dictionary<int, decimal>();
            if (bufor != null)
                foreach (System.Data.DataRow row in bufor.Rows)
                    slownikBufor.Add((int)row[0], (decimal)row[1]);
            if (bufPZ != null)
                foreach (System.Data.DataRow row in bufPZ.Rows)
                    slownikBuforPZ.Add((int)row[0], (decimal)row[1]);

            // Rows are changed in place, so the caller's table holds the adjusted figures and
            // nothing is returned.
            foreach (System.Data.DataRow row in tabela.Rows)
            {
                int id = (int)row[4]; //4 to kolumna z Id towaru

                // Buffered quantities are moved from available to reserved. Example: Dostepne 10,
                // Rezerwacja 2 and a buffer sum of 3 give 7 and 5; a type-10 sum of 1 then raises
                // Rezerwacja to 6 without touching Dostepne.
                if (slownikBufor.ContainsKey(id))
                {
                    row[2] = (decimal)row[2] - (decimal)slownikBufor[id];
                    row[3] = (decimal)row[3] + (decimal)slownikBufor[id];
                }
                if (slownikBuforPZ.ContainsKey(id))
                {
                    row[3] = (decimal)row[3] + (decimal)slownikBuforPZ[id];
                }
            }
        }

        /// <summary>
        /// Lists products used after czas, newest use first; czas is compared in ticks with the
        /// values written by UpdateAccessTimestamp, and rows with a NULL access time never appear.
        /// </summary>
        public System.Data.DataTable FindLastUsed(DateTime czas, bool nieZerowe)
        {
            System.Data.DataTable res;
            // nieZerowe adds iloscDostepna>0 on the stored quantity; otherwise both queries share
            // the filters and the column order UwzglednijBufor expects.
            if (nieZerowe)
                res = db.RunSqlQuery("select tw_Symbol AS Symbol,tw_Nazwa AS Nazwa,iloscDostepna AS Dostepne,iloscZarezerwowana AS Rezerwacja,tw_Id AS Id from tw__Towar where zablokowany=0 and iloscDostepna>0 AND mobilny=1 AND accessTimestamp > @czas ORDER BY accessTimestamp DESC",
                    new System.Data.SqlServerCe.SqlCeParameter("@czas", czas.Ticks));
            else
                res = db.RunSqlQuery("select tw_Symbol AS Symbol,tw_Nazwa AS Nazwa,iloscDostepna AS Dostepne,iloscZarezerwowana AS Rezerwacja,tw_Id AS Id from tw__Towar where zablokowany=0 and mobilny=1 AND accessTimestamp > @czas ORDER BY accessTimestamp DESC",
                    new System.Data.SqlServerCe.SqlCeParameter("@czas", czas.Ticks));
            UwzglednijBufor(res);
            return res;
        }

        /// <summary>
        /// Reads every stored product id, with no filter on mobilny or zablokowany.
        /// </summary>
        public List<int> GetIds()
        {
            List<int> ret = new List<int>();
            System.Data.DataTable dt = db.RunSqlQuery("select tw_Id from tw__Towar");
            foreach (System.Data.DataRow row in dt.Rows)
            {
                ret.Add((int)row[0]);
            }
            return ret;
        }

        public System.Data.DataTable GetIdsAndTimestamps()
        {
            // Returns all products ordered by id, with both timestamps and the mobile flag; where
            // 1=1 adds no condition.
            return db.RunSqlQuery("select tw_Id, timestamp, timestampStan, mobilny from tw__Towar where 1=1 order by tw_Id");
        }

        /// <summary>
        /// Tworzy tablice w lokalnej bazie danych wymagane do odwzorowania obiektu.
        /// </summary>
        private void CreateTables()
        {
            // The barcode table is checked on its own, so it is created even in a database where
            // tw__Towar already exists.
            if (!db.tableExists("tw_KodyKreskowe"))
                db.createTable("tw_KodyKreskowe", new string[] {
                    "tw_Id int",
                    "tw_Kod nvarchar(20)"
                });
            // The other four tables are created only together with tw__Towar; if tw__Towar exists,
            // they are not checked.
            if (!db.tableExists("tw__Towar"))
            {
                // These defaults matter to the writers above: mobilny starts at 1, zablokowany at
                // 0 and accessTimestamp at NULL, since AddTowar never sets mobilny,
                // accessTimestamp or keep.
                db.createTable("tw__Towar", new string[] {
                    "tw_Id int PRIMARY KEY",
                    "tw_Symbol nvarchar(20) NOT NULL",
                    "tw_Nazwa nvarchar(50) NOT NULL",
                    "rodzaj int NOT NULL",
                    "tw_Opis nvarchar(300) NULL",
				    "tw_JednMiary nvarchar(50) NULL",
				    "tw_przelicznik money NULL",
				    "tw_IdGrupa int NULL",
				    "tw_IdRabat int NULL",
				    "tw_IdVatSp int NULL",
				    "uwagi nvarchar(255) NULL",
				    "iloscDostepna money NOT NULL",
				    "iloscZarezerwowana money NOT NULL",
				    "timestamp bigint NOT NULL",
                    "timestampStan bigint NOT NULL",
                    "accessTimestamp bigint NULL DEFAULT NULL",
                    "keep bit NULL DEFAULT NULL",
                    "mobilny bit NULL DEFAULT 1",
                    "kodKreskowy nvarchar(20)",
                    "zablokowany bit NOT NULL default 0",
                    "PKWiU nvarchar(20) default ''"
                });
                // The child tables carry no primary or foreign key, so one row per price level per
                // product depends on the delete-then-insert in UpdateTowar and on AddTowar
                // inserting into a fresh product.
                db.createTable("tw_Ceny", new string[] {
                    "tw_IdObiektu int NOT NULL",
                    "poziomCeny int NOT NULL",
                    "netto money NOT NULL",
                    "brutto money NOT NULL"
                });
                db.createTable("tw_Cechy", new string[] {
                    "tw_IdObiektu int NOT NULL",
                    "ctw_Nazwa int NOT NULL"
                });
                db.createTable("tw_Komplet", new string[] { 
                    "tw_IdObiektu int NOT NULL",
                    "skl_Symbol nvarchar(50) NOT NULL",
                    "skl_Nazwa nvarchar(50) NOT NULL",
                    "skl_Ilosc money NOT NULL",
                    "skl_Id int NOT NULL"
                });
            }
        }
    }
}
