using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Obiekty;
using SGTM;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;
using SubiektGTMobile.localDB;
using Xunit;
using ConnectionState = SGTM.AppCode.ConnectionState;

// Printing, saving, opening and e-mailing a document as DrukujForm does it (WydrukAPI, WzorceWydruku, DocFilesManager),
// and the saved printouts of WydrukiEksplorer; on a device logged in through DataProvider, printouts in a temporary folder.
public class PrintTests : ZalogowanyProgram, IDisposable
{
	static readonly TransparentMsgBox komunikaty = Forms.tmgBox; // the screens' art is loaded from beside the program, before the base moves PDA.Path
	readonly MasterForm okno = new MasterForm(); // the screen that prints; its handle is destroyed after each test, as nothing here pumps its messages
	/// <summary>
	/// A new GUID-named folder for each test instance, so one test's saved printouts never turn up
	/// in another test's listing.
	/// </summary>
	readonly string katalog = Path.Combine(Path.GetTempPath(), "sgtm-wydruki-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
	/// <summary>
	/// Field initializers run before the constructor body, so this captures the settings in force
	/// before the constructor changes them. Dispose reads the array back by position, so its order
	/// must match the restore lines.
	/// </summary>
	readonly object[] ustawienia = { Settings.Wydruki_path, Settings.Wydruki_zapisz, Settings.Wydruki_otworz, Settings.Wydruki_drukuj, Settings.Wydruki_aplikacjaTXT, Settings.Wydruki_paramTXT };

	public PrintTests(SerwerFixture serwer) : base(serwer)
	{
		// Every saved printout lands here; the tests then find it through
		// DocFilesManager.GetFilePath.
		Settings.Wydruki_path = katalog;
		Settings.Wydruki_zapisz = true; // "Zapisz plik wydruku", "Nie drukuj"
		// With saving on and opening and printing off, DrukujDokument only writes the file, which
		// the tests then read.
		Settings.Wydruki_otworz = Settings.Wydruki_drukuj = false;
	}

	public new void Dispose()
	{
		komunikaty.HideMessageBox(); // a box left on the screen (e.g. after a refusal) would be disposed with it
		okno.Dispose();
		((System.Windows.Forms.Form)okno).Dispose();
		base.Dispose();
		Settings.Wydruki_path = (string)ustawienia[0];
		Settings.Wydruki_zapisz = (bool)ustawienia[1];
		Settings.Wydruki_otworz = (bool)ustawienia[2];
		Settings.Wydruki_drukuj = (bool)ustawienia[3];
		Settings.Wydruki_aplikacjaTXT = (string)ustawienia[4];
		Settings.Wydruki_paramTXT = (string)ustawienia[5];
		// The folder exists only once something has been saved; the offline test saves nothing,
		// for example.
		if (Directory.Exists(katalog))
			Directory.Delete(katalog, true);
	}

	// An invoice for Sklep Nowak (id 2) saved to GT as Transakcja saves it: 10 x milk, a delivery service, 4 returnable crates.
	Dokument Wystaw()
	{
		Dokument dok = new Dokument();
		dok.SetDokTyp(DokumentEnum.FS);
		dok.GUID = Guid.NewGuid().ToString();
		dok.DataWystawienia = dok.PlatnoscKredytTerminRealizacji = DateTime.Today;
		dok.MiejsceWystawienia = "Łódź";
		dok.Tytul = "Faktura sprzedaży";
		dok.FSRSZKWZOdebralPZWystawil = "Anna Nowak";
		dok.KontrahentId = 2;
		dok.StatusDokumentu = 1;
		dok.PoziomCenyId = 1;
		dok.LiczonyOdCenNetto = true;
		dok.Pozycje = new ArrayList();
		// Each pair is {goods id, quantity}: item 1 ×10, item 4 ×1, item 3 ×4.
		foreach (int[] p in new[] { new[] { 1, 10 }, new[] { 4, 1 }, new[] { 3, 4 } })
		{
			Towar t = DataProvider.TwAPI.ViewTowarDetails(p[0]);
			// GetCena(true, 1) is the net price and GetCena(false, 1) the gross price of level 1.
			// The VAT rate comes from the local dictionary for the item's sales VAT id.
			dok.Pozycje.Add(new Pozycja(t, 0, p[1], LocalDatabase.Slowniki.VAT_getValue(t.SprzedazVatId), t.GetCena(true, 1), t.GetCena(false, 1), t.SprzedazVatId, t.PKWiU, t.Rodzaj));
		}
		// The cash paid equals the total the local template prints: 50.85 gross for goods and the
		// service, plus 10.00 for the crates.
		dok.PlatnoscGotowkaKwota = 60.85m;
		dok.PrepareDokument();
		// Zapisz returns the new id. The document is read back so that Symbol and the other fields
		// the server assigns are present for printing and for the assertions.
		dok.Dok_Id = DataProvider.DokAPI.Zapisz(dok, okno);
		return DataProvider.DokAPI.ViewDokumentDetails(dok.Dok_Id);
	}

	string[] Wydrukuj(Dokument dok, int wzorzec)
	{
		// Sets the FS default template first, so DrukujDokument uses the chosen one.
		DataProvider.WydrAPI.SetWzorzecDomyslny(DokumentEnum.FS, wzorzec);
		DataProvider.WydrAPI.DrukujDokument(dok.Dok_Id, DokumentEnum.FS, okno);
		// GetFilePath finds the saved file by the document's symbol. Trailing padding is trimmed
		// so assertions can compare whole lines.
		return File.ReadAllLines(DocFilesManager.GetFilePath(dok.Symbol), Encoding.UTF8).Select(l => l.TrimEnd()).ToArray();
	}

	[Fact]
	public void SavedInvoice_PrintedWithTheServersTemplate_IsSavedUnderItsNumber_AndEmailed()
	{
		Dokument dok = Wystaw();
		// A random address makes the check on the shared email.log match only this test's entry.
		string adres = "sklep" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@nowak.example";

		string[] wydruk = Wydrukuj(dok, 0);
		bool wyslany = DataProvider.DokAPI.WyslijEmail(dok.Dok_Id, adres, false);

		// The '/' in the number becomes '_' in the file name, e.g. "FS 1/2025" → "FS 1_2025.txt".
		Assert.Equal(Path.Combine(katalog, dok.Symbol.Replace('/', '_') + ".txt"), DocFilesManager.GetFilePath(dok.Symbol));
		Assert.Equal("Faktura sprzedaży " + dok.Symbol, wydruk[0]);
		Assert.Contains("2. DOSTAWA Dostawa do klienta 1 usł. x 20.00 rabat 0%", wydruk);
		Assert.True(wyslany);
		// email.log lies beside the fixture's data file. The entry has a "Do:" line with the
		// address, then a "Temat:" line with the symbol.
		Assert.Contains("Do: " + adres + "\nTemat: " + dok.Symbol + "\n", File.ReadAllText(Path.Combine(Path.GetDirectoryName(serwer.Plik), "email.log")));
	}

	[Fact]
	public void LocalTemplate_ListsGoodsAndServices_AndTheReturnableCratesApart()
	{
		string[] wydruk = Wydrukuj(Wystaw(), 1);

		// The default template set by Wydrukuj reads back as 1.
		Assert.Equal(1, DataProvider.WydrAPI.GetWzorzecDomyslny(DokumentEnum.FS));
		Assert.Contains(" Sprzedawca: Hurtownia Przykładowa Sp. z o.o.                         Nabywca: Sklep Spożywczy Anna Nowak", wydruk);
		// The position rows start two lines below this header.
		int lp = Array.IndexOf(wydruk, " L.P. Nazwa                              PKWiU      Ilość  J.M.        Cena netto     Vat[%]     Wartość VAT        Wartość netto");
		// Only goods and services appear in the table; item 3 (the crates) is listed separately.
		// 10 × 2,50 = 25,00 net at 5% gives 1,25 VAT; 20,00 at 23% gives 4,60.
		Assert.Equal(new[] {
			"   1. Mleko 3,2% 1 l                   10.51.11.0  10,000 szt.               2,50       5,00            1,25                25,00",
			" ---------------------------------------------------------------------------------------------------------------------------------",
			"   2. Dostawa do klienta               49.41.19.0   1,000 usł.              20,00      23,00            4,60                20,00",
			" =================================================================================================================================" },
			wydruk.Skip(lp + 2).Take(4));
		// 25,00 + 20,00 = 45,00 net, 1,25 + 4,60 = 5,85 VAT, 50,85 gross.
		Assert.Contains("                                                                            RAZEM:           45,00            5,85           50,85", wydruk);
		// 4 crates × 2,50 = 10,00.
		Assert.Contains("                                                                           Wartość wydanych opakowań zwrotnych:              10,00", wydruk);
		// 50,85 + 10,00 = 60,85.
		Assert.Contains("                                                                           Razem do zapłaty:                                 60,85", wydruk);
		Assert.Contains("                                                                           Słownie:  sześćdziesiąt  PLN 85/100", wydruk);
		int wykaz = Array.IndexOf(wydruk, " Wykaz opakowań zwrotnych dla dokumentu:");
		// The first crate row sits four lines below the heading of the list.
		Assert.Equal("                      1. Skrzynka plastikowa                                                4,000 szt.          2,50         10,00", wydruk[wykaz + 4]);
	}

	[Fact]
	public void KP_LocalTemplate_ShowsThePayerAndTheAmountInWords()
	{
		// A receipt of 250 from customer 3 against receivable id 2.
		KP kp = new KP();
		kp.GUID = Guid.NewGuid().ToString();
		kp.Data = DateTime.Today;
		kp.KategoriaId = 2;
		kp.KontrahentId = 3;
		kp.IdNaleznosci = 2;
		kp.NumerNaleznosci = "FS 2/2025";
		kp.WartoscPoczatkowaWaluta = 250m;
		kp.Tytulem = "Zapłata za FS 2/2025";
		KPResult wynik = DataProvider.DokAPI.ZapiszKP(kp);
		DataProvider.WydrAPI.SetWzorzecDomyslny(DokumentEnum.KP, 1);

		DataProvider.WydrAPI.DrukujDokumentKP(wynik, okno);
		string[] wydruk = File.ReadAllLines(DocFilesManager.GetFilePath(wynik.NumerPelny), Encoding.UTF8);

		// The number is centred in 45 characters and the date (d-MM-yyyy) right-aligned in 24,
		// between '|' borders.
		Assert.Contains(" |DOWÓD WPŁATY          |" + WzorceWydruku.Wysrodkuj(wynik.NumerPelny, 45) + "|" + DateTime.Today.ToString("d-MM-yyyy").PadLeft(24) + "|", wydruk);
		Assert.Contains(" |Wpłacający: |" + "Apteka pod Lipą Ewa Zielińska".PadRight(80) + "|", wydruk);
		Assert.Contains(" |Tytułem:    |" + "Zapłata za FS 2/2025".PadRight(55) + "|Wartość:          250,00|", wydruk);
		// The amount in words, with "0/100" for no grosze.
		Assert.Contains(" |Słownie:    |" + "dwieście pięćdziesiąt  PLN 0/100".PadRight(80) + "|", wydruk);
	}

	[Fact]
	public void Offline_TheEmailIsQueued_AndTheServersTemplateIsRefused()
	{
		Dokument dok = Wystaw();
		DataProvider.WydrAPI.SetWzorzecDomyslny(DokumentEnum.FS, 0);

		DataProvider.ConnProvider.SetConnState(ConnectionState.DISCONNECTED, null); // as RunFunction leaves it after a failed call
		// Offline, WyslijEmail returns false and the message goes to the local queue instead.
		bool wyslany = DataProvider.DokAPI.WyslijEmail(dok.Dok_Id, "sklep@nowak.example", false);
		Assert.Throws<NotAvaibleOfflineException>(() => DataProvider.WydrAPI.DrukujDokument(dok.Dok_Id, DokumentEnum.FS, okno));
		// Reconnect before any assertion can fail, so the shared connection state is not left
		// disconnected for the next test.
		DataProvider.ConnProvider.SetConnState(ConnectionState.CONNECTED, null);

		// The newest queued row; its columns 1 and 2 hold the document id and the address.
		DataRow email = LocalDatabase.Email.GetEmails().Rows.Cast<DataRow>().Last();
		Assert.False(wyslany);
		Assert.Equal(new object[] { dok.Dok_Id, "sklep@nowak.example" }, new object[] { email[1], email[2] });
		// The refused print saved nothing for the symbol.
		Assert.Null(DocFilesManager.GetFilePath(dok.Symbol));
	}

	[Fact]
	public void OpenedPrintout_GoesToTheApplicationSetForText_WithItsPathInPlaceOfPlik()
	{
		string plik = DocFilesManager.SaveFile(new Wydruk(Encoding.UTF8.GetBytes("FS 7/2025"), Wydruk.TypWydruku.TEKSTOWY, "FS 7/2025"), true);
		string kopia = Path.Combine(katalog, "otwarty.txt");
		// "cp" is run as the text program, with "(plik)" replaced by the saved file's path. If the
		// copy appears, the program was started with that path.
		Settings.Wydruki_aplikacjaTXT = "cp";
		Settings.Wydruki_paramTXT = "(plik) " + kopia;

		DataProvider.WydrAPI.OperacjaNaPlikuWydruku_LokalnyPlik(false, true, plik, okno);

		// The program runs on its own, so the test polls for up to 50 × 100 ms = 5 s.
		for (int i = 0; i < 50 && !File.Exists(kopia); i++)
			Thread.Sleep(100);
		Assert.Equal("FS 7/2025", File.ReadAllText(kopia));
	}

	[Fact]
	public void SavedPrintouts_AreListedByType_AndDeletedOneOrAll()
	{
		DocFilesManager.SaveFile(new Wydruk(Encoding.UTF8.GetBytes("FS 1/2025"), Wydruk.TypWydruku.TEKSTOWY, "FS 1/2025"), true);
		// A text printout is saved as .txt and a graphic one as .pdf, with '/' changed to '_' in
		// the name.
		DocFilesManager.SaveFile(new Wydruk(Encoding.ASCII.GetBytes("%PDF-1.4"), Wydruk.TypWydruku.GRAFICZNY, "FS 2/2025"), true);

		DataTable wszystkie = DocFilesManager.GetWydruki(true, true);
		// The first argument false leaves only the text printouts in the list.
		DataTable tekstowe = DocFilesManager.GetWydruki(false, true);
		// DeleteFile takes the file name, not the document symbol.
		DocFilesManager.DeleteFile("FS 2_2025.pdf");
		int poUsunieciu = DocFilesManager.GetWydruki(true, true).Rows.Count;
		DocFilesManager.DeleteAll();

		// Sorted, because the order of the listing is not part of what is checked.
		Assert.Equal(new[] { "FS 1_2025.txt TXT", "FS 2_2025.pdf PDF" }, wszystkie.Rows.Cast<DataRow>().Select(r => r["Nazwa"] + " " + r["Typ"]).OrderBy(s => s));
		Assert.Equal("FS 1_2025.txt", tekstowe.Rows.Cast<DataRow>().Single()["Nazwa"]);
		Assert.Equal(1, poUsunieciu);
		Assert.Empty(Directory.GetFiles(katalog));
	}
}
