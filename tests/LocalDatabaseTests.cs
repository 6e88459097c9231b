/*
 * Exercises the local database file directly, without the server. Each test opens a DataBase on a
 * new file in its own temporary folder and works through the *Local classes over it. xUnit builds
 * a new instance per test, so the constructor gives every test a fresh file and Dispose deletes
 * the folder. Each test closes its DataBase before it ends. The cases are table creation, offline
 * customers, a goods card read back, rollback of a failed card, and the password.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using SubiektGTMobile.localDB;
using Xunit;

// The local database SubiektGT.sdf: what offline work and synchronization store in it, through the
// program's own *Local classes.
public class LocalDatabaseTests : IDisposable
{
    readonly string dir;
    readonly string path;

    public LocalDatabaseTests()
    {
        // The GUID in N format, 32 hex digits, keeps the folders of different tests apart.
        dir = Path.Combine(Path.GetTempPath(), "sgtm-db-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        path = Path.Combine(dir, "SubiektGT.sdf");
    }

    public void Dispose()
    {
        // Deletes the folder recursively, together with the database file in it.
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Name and town carry Polish letters so the search below can be tried in another case, and the
    /// credit and phone values are checked on the way back.
    /// </summary>
    static Obiekty.Kontrahent NowyKontrahent()
    {
        Obiekty.Kontrahent kh = new Obiekty.Kontrahent();
        kh.Symbol = "KOWAL";
        kh.Nazwa = "Łukasz Kowalski";
        kh.PelnaNazwa = "Łukasz Kowalski Handel Obwoźny";
        kh.Ulica = "Piotrkowska";
        kh.NrDomu = "12";
        kh.Miejscowosc = "Łódź";
        kh.KodPocztowy = "90-001";
        kh.NIP = "7251234567";
        kh.KredytKupiecki = true;
        kh.KredytMaksWartosc = 1500.25m;
        kh.Telefony = new ArrayList();
        kh.Telefony.Add(new Obiekty.Telefon(false, 2, "42 123 45 67", "biuro", true));
        kh.Cechy = new ArrayList();
        kh.Cechy.Add(4);
        return kh;
    }

    /// <summary>
    /// A goods card with a three-place stock, two price levels, one barcode and two features, all
    /// read back in the tests below.
    /// </summary>
    static Obiekty.Towar NowyTowar(int id)
    {
        Obiekty.Towar tw = new Obiekty.Towar();
        tw.id = id;
        tw.Symbol = "KOST-20";
        tw.Nazwa = "Kostka brukowa szara";
        tw.Rodzaj = 1;
        tw.Jednostka = "m2";
        tw.JednostkaPrzelicznik = 1.5m;
        tw.Grupa = 3;
        tw.RabatDomyslny = -1;
        tw.SprzedazVatId = 100001;
        tw.IloscDostepna = 120.375m;
        tw.IloscZarezerwowana = 2m;
        tw.UpdateTimeStamp = 638000000000000001L;
        tw.UpdateTimeStampStan = 638000000000000002L;
        tw.PKWiU = "23.61.11";
        tw.Ceny = new Hashtable();
        tw.Ceny.Add(1, new Obiekty.Cena(41.50m, 51.05m));
        tw.Ceny.Add(2, new Obiekty.Cena(39.99m, 49.19m));
        tw.KodyKreskowe = new ArrayList();
        tw.KodyKreskowe.Add("5901234123457");
        tw.Cechy = new ArrayList();
        tw.Cechy.Add(7);
        tw.Cechy.Add(9);
        return tw;
    }

    [Fact]
    public void Init_CreatesEveryTableInAFreshDatabase_AndOpensItAgain()
    {
        DataBase db = new DataBase(path, "tajne");
        // On a fresh file, init creates the tables. The second init below, on the same file, must
        // open it without failing on the existing ones.
        LocalDatabase.init(db);

        // The table name is the assertion's message, so a failure names the missing table.
        foreach (string t in new string[] {
            "kh__Kontrahent", "tel__Ewid", "kh_CechaKh", "kh_DokOffline",
            "tw__Towar", "tw_Ceny", "tw_Cechy", "tw_Komplet", "tw_KodyKreskowe",
            "dok__Dokument", "dok_Pozycje", "dok__KP", "dok_Email", "pd__Uprawnienia",
            "dok_Promocja", "dok_PromocjaTowar", "dok_PromocjaKontrahent",
            "pd__Dane", "sl_Drukarki", "sl_PortyDrukarki", "sl_Uprawnienia", "sl_PoziomyCen", "kh_Parametry", "dok_Parametry" })
            Assert.True(db.tableExists(t), t);

        db.CloseDatabase();
        db = new DataBase(path, "tajne");
        LocalDatabase.init(db);
        db.CloseDatabase();
    }

    [Fact]
    public void CustomerAddedOffline_IsFoundAndWaitsForSynchronization()
    {
        DataBase db = new DataBase(path, "tajne");
        KontrahenciLocal kontrahenci = new KontrahenciLocal(db);
        // An empty database has nothing waiting, so it counts as synchronized.
        Assert.True(kontrahenci.AllSynchronized());

        // Added offline, the customer gets a negative id, which the search and the synchronization
        // list below must both carry.
        int id = kontrahenci.AddNewKontrahent(NowyKontrahent());

        Assert.True(id < 0);
        // The lower-case name and upper-case town both match the stored Polish spelling.
        DataTable found = kontrahenci.FindKontrahent("łukasz kowal", null, "ŁÓDŹ", null, -1, -1);
        Assert.Equal(1, found.Rows.Count);
        Assert.Equal(id, (int)found.Rows[0]["Id"]);
        Assert.Equal("KOWAL", found.Rows[0]["Symbol"]);
        Assert.Empty(kontrahenci.FindKontrahent("Nowak", null, null, null, -1, -1).Rows);

        Assert.False(kontrahenci.AllSynchronized());
        // The one customer comes back whole, phones and features included.
        ArrayList doWyslania = kontrahenci.GetKontrahentsToSynchronize();
        Obiekty.Kontrahent kh = (Obiekty.Kontrahent)Assert.Single(doWyslania);
        Assert.Equal(id, kh.id);
        Assert.Equal("Łukasz Kowalski Handel Obwoźny", kh.PelnaNazwa);
        Assert.Equal(1500.25m, kh.KredytMaksWartosc);
        Assert.True(kh.KredytKupiecki);
        Obiekty.Telefon tel = (Obiekty.Telefon)Assert.Single(kh.Telefony);
        Assert.Equal("42 123 45 67", tel.Numer);
        Assert.False(tel.TelefonCzyFaks);
        Assert.Equal(new ArrayList { 4 }, kh.Cechy);

        // the next one offline gets the next free negative id
        Assert.Equal(id - 1, kontrahenci.AddNewKontrahent(NowyKontrahent()));
        db.CloseDatabase();
    }

    [Fact]
    public void GoodsCard_IsReadBackByBarcodeWithItsPricesAndFeatures()
    {
        DataBase db = new DataBase(path, "tajne");
        TowaryLocal towary = new TowaryLocal(db);
        new DokumentyLocal(db);

        towary.AddTowar(NowyTowar(15));

        // The barcode leads to the id, and the card read by the same barcode brings its prices and
        // features along.
        Assert.Equal(15, towary.GetTwId("5901234123457"));
        Obiekty.Towar tw = towary.ViewTowarDetails("5901234123457");
        Assert.Equal(15, tw.id);
        Assert.Equal("Kostka brukowa szara", tw.Nazwa);
        Assert.Equal(1.5m, tw.JednostkaPrzelicznik);
        Assert.Equal(120.375m, tw.IloscDostepna);
        Assert.Equal(100001, tw.SprzedazVatId);
        Assert.Equal(638000000000000002L, tw.UpdateTimeStampStan);
        Assert.Equal("23.61.11", tw.PKWiU);
        Assert.False(tw.Zablokowany);
        Assert.Equal(2, tw.Ceny.Count);
        // Prices are keyed by level number: level 1 gross 51.05, level 2 net 39.99.
        Assert.Equal(51.05m, ((Obiekty.Cena)tw.Ceny[1]).brutto);
        Assert.Equal(39.99m, ((Obiekty.Cena)tw.Ceny[2]).netto);
        Assert.Equal(new ArrayList { 7, 9 }, tw.Cechy);

        // Upper-case KOSTKA finds the card, and the list's Dostepne column carries the stock
        // 120.375.
        DataTable lista = towary.FindTowar("KOSTKA", -1, -1, null, true);
        Assert.Equal(15, (int)((DataRow)Assert.Single(lista.Rows))["Id"]);
        Assert.Equal(120.375m, lista.Rows[0]["Dostepne"]);
        db.CloseDatabase();
    }

    [Fact]
    public void FailedGoodsCard_IsRolledBackWhole()
    {
        DataBase db = new DataBase(path, "tajne");
        TowaryLocal towary = new TowaryLocal(db);
        Obiekty.Towar tw = NowyTowar(16);
        // A null feature makes AddTowar throw. The checks below expect no trace of card 16, prices
        // included, and then a clean retry with the same id.
        tw.Cechy.Add(null);

        Assert.ThrowsAny<Exception>(() => towary.AddTowar(tw));

        Assert.False(towary.JestLokalnie(16));
        Assert.Empty(db.RunSqlQuery("select * from tw_Ceny where tw_IdObiektu=16").Rows);
        towary.AddTowar(NowyTowar(16));
        Assert.True(towary.JestLokalnie(16));
        db.CloseDatabase();
    }

    [Fact]
    public void WrongPassword_IsRefused()
    {
        new DataBase(path, "tajne").CloseDatabase();

        // The password is case-sensitive: Tajne is refused with SqlCeException, and the right one
        // still opens the file after that.
        Assert.Throws<SqlCeException>(() => new DataBase(path, "Tajne"));
        new DataBase(path, "tajne").CloseDatabase();
    }

    [Fact]
    public void NewPasswordAndCompacting_KeepTheData()
    {
        DataBase db = new DataBase(path, "stare");
        int id = new KontrahenciLocal(db).AddNewKontrahent(NowyKontrahent());

        // After the password change and a compaction, the same DataBase still reads the customer.
        Assert.True(db.zmienHaslo("nowe"));
        db.Compact();
        Assert.Equal("KOWAL", new KontrahenciLocal(db).ViewKontrahentDetails(id).Symbol);
        db.CloseDatabase();

        // Once closed, the file opens only with the new password.
        Assert.Throws<SqlCeException>(() => new DataBase(path, "stare"));
        db = new DataBase(path, "nowe");
        Assert.Equal("Łódź", new KontrahenciLocal(db).ViewKontrahentDetails(id).Miejscowosc);
        db.CloseDatabase();
    }
}
