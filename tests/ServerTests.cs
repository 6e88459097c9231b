using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Obiekty;
using SGTM.AppCode;
using serwer.test;
using Xunit;

// Starts the office server stand-in (stubs/serwer) on a free loopback port with a fresh copy of its data file.
public class SerwerFixture : IDisposable
{
	TcpListener nasluch;
	string plik;

	/// <summary>The stand-in's data file, which a test may edit as the office would and load again (RemoteObject.Wczytaj).</summary>
	public string Plik { get { return plik; } }

	public SerwerFixture()
	{
		// dane.xml is taken from the folder the test assembly runs from.
		string katalog = Path.GetDirectoryName(new Uri(typeof(SerwerFixture).Assembly.CodeBase).LocalPath);
		// A fresh copy for each fixture, so a test class that edits it through Plik never changes
		// the source file.
		plik = Path.Combine(Path.GetTempPath(), "serwer-" + Guid.NewGuid().ToString("N") + ".xml");
		File.Copy(Path.Combine(katalog, "dane.xml"), plik);
		nasluch = serwer.Program.Start(0, plik);
		UserInfo.IP = "127.0.0.1";
		// Connections are made through these static values, so every class that uses the fixture
		// reaches this server.
		UserInfo.Port = ((IPEndPoint)nasluch.LocalEndpoint).Port;
	}

	public void Dispose()
	{
		nasluch.Stop();
		File.Delete(plik);
	}
}

// The client's SubiektGTConnection against the server stand-in.
public class ServerTests : IClassFixture<SerwerFixture>, IDisposable
{
	SubiektGTConnection gtC = new SubiektGTConnection();

	public ServerTests(SerwerFixture serwer)
	{
		Assert.True(gtC.Connect(UserInfo.IP, UserInfo.Port));
	}

	public void Dispose()
	{
		gtC.closeConnection();
	}

	void Zaloguj()
	{
		// With the password "demo" the server answers with the role "akwizytor".
		Assert.Equal("akwizytor", gtC.Loguj("demo"));
	}

	[Fact]
	public void LogIn_AfterVersionCheck_GivesRoleAndCompany()
	{
		APPVersion wersja = gtC.WersjaSerwera();
		Assert.True(wersja.ServerAllowConnection);
		Assert.True(Globals.AllowConnection(wersja.ProductVersion));

		Assert.True(Rola.IsProperRole(gtC.Loguj("demo")));
		Assert.False(string.IsNullOrEmpty(gtC.dataBaseGUID));
		Assert.Equal(0, gtC.Ping());
	}

	[Fact]
	public void LogIn_WrongPassword_IsRefusedWithAKnownError()
	{
		// The exception's message names the refusing method, and its ErrorId must be one the
		// client knows.
		ServerException e = Assert.Throws<ServerException>(() => gtC.Loguj("zle-haslo"));

		Assert.Equal("Loguj", e.Message);
		Assert.True(Common.Errors.ErrorList.ContainsKey(e.SerwerError.ErrorId));
	}

	[Fact]
	public void FindKontrahent_ByPartOfName_ListsThatCustomer()
	{
		Zaloguj();

		// licznik[0] is the number of matches; GetMoreKontrahent then fetches the first portion,
		// starting at offset 0.
		ArrayList licznik = gtC.FindKontrahent("kowal", null, null, null, -1, -1, 30);
		DataTable porcja = gtC.GetMoreKontrahent(0, false);

		Assert.Equal(1, (int)licznik[0]);
		Assert.Equal("KOWALSKI", porcja.Rows[0]["Symbol"]);
		Assert.Equal(1, (int)porcja.Rows[0]["Id"]);
	}

	[Fact]
	public void AddKontrahent_IsStoredWithIdAndTimestamp_AndReadBack()
	{
		Zaloguj();
		Kontrahent k = new Kontrahent();
		// A random symbol, so the new customer cannot clash with one already in the data.
		k.Symbol = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
		k.Nazwa = "Hurtownia Testowa";
		k.Miejscowosc = "Łódź";
		k.Telefony = new ArrayList { new Telefon(true, 1, "42 111 22 33", "biuro", true) };
		k.Cechy = new ArrayList();

		DataTable dodany = gtC.AddKontrahent(k);
		// AddKontrahent answers with a row holding the new id and timestamp. The details read back
		// carry the same timestamp, which kontrahentUpToDate accepts.
		int id = (int)dodany.Rows[0]["id"];
		long znacznik = (long)dodany.Rows[0]["timestamp"];
		Kontrahent odczytany = gtC.ViewKontrahentDetails(id);

		Assert.Equal(k.Symbol, odczytany.Symbol);
		Assert.Equal("Łódź", odczytany.Miejscowosc);
		Assert.Equal("42 111 22 33", ((Telefon)odczytany.Telefony[0]).Numer);
		Assert.Equal(znacznik, odczytany.UpdateTimeStamp);
		Assert.True(gtC.kontrahentUpToDate(znacznik, id));
	}

	[Fact]
	public void ViewTowarDetails_GivesCardPricesAndStock()
	{
		Zaloguj();

		Towar t = gtC.ViewTowarDetails(1);
		object[] stan = gtC.IloscMagazynowa(1);

		Assert.Equal("MLEKO-1L", t.Symbol);
		Assert.Equal(2.63m, t.GetCena(false, 1));
		Assert.Equal(t.IloscDostepna, (decimal)stan[0]);
		Assert.Equal(t.UpdateTimeStampStan, (long)stan[2]);
		// The second overload finds an item by its barcode.
		Assert.Equal("CHLEB-500", gtC.ViewTowarDetails("5900000000035").Symbol);
	}

	[Fact]
	public void WystawDokument_IsNumbered_AndReadBackByItsNumber()
	{
		Zaloguj();
		Towar t = gtC.ViewTowarDetails(1);
		Dokument d = new Dokument();
		d.SetDokTyp(DokumentEnum.FS);
		d.GUID = Guid.NewGuid().ToString();
		d.KontrahentId = 2;
		d.StatusDokumentu = 1;
		d.PoziomCenyId = 1;
		// 10 × 2.63 gross = 26.30 paid in cash.
		d.PlatnoscGotowkaKwota = 26.30m;
		d.Pozycje = new ArrayList { new Pozycja(t, 0, 10, 5, t.GetCena(true, 1), t.GetCena(false, 1), t.SprzedazVatId, t.PKWiU, t.Rodzaj) };
		d.PrepareDokument();

		ArrayList wynik = gtC.WystawDokument(d);
		// wynik[0] is the full number and wynik[1] the new id as a string.
		Dokument odczytany = gtC.ViewDokumentDetails(int.Parse((string)wynik[1]));
		// The printout is fetched with template 1, and its text must contain the number.
		Wydruk wydruk = gtC.GetFile(odczytany.Dok_Id, 1, false);

		Assert.StartsWith("FS ", (string)wynik[0]);
		Assert.Equal((string)wynik[0], odczytany.Symbol);
		Assert.Equal(10m, ((Pozycja)odczytany.Pozycje[0]).Ilosc);
		Assert.True(gtC.PotwierdzDokument(d.GUID));
		Assert.Equal(odczytany.Symbol, wydruk.Numer);
		Assert.Contains(odczytany.Symbol, Encoding.UTF8.GetString(wydruk.Data));
	}
}
