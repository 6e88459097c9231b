/*
 * Builds sales documents and sends them through DataProvider.DokAPI, then reads what the server
 * stored with WBiurze XPath queries. Nowy fills a document, prices it with Calculator and prepares
 * it. Zapisz sends a document at once, while ZapiszDoBufora keeps it on the device under a
 * negative id until Zapisz is called with that id. Off-line, validation and credit-limit cases
 * check what is refused or warned about.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using Obiekty;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;
using SubiektGTMobile.localDB;
using Xunit;
using ConnectionState = SGTM.AppCode.ConnectionState;

// A new sales document (Transakcja, TransFinalizujForm) and the document buffer (DokumentyList in buffer mode),
// through DataProvider.DokAPI as the screens call it, on-line against the server stand-in.
public class DocumentsTests : ZalogowanyProgram
{
	public DocumentsTests(SerwerFixture serwer) : base(serwer)
	{
	}

	// as Transakcja builds it: the type's defaults, positions from goods cards (id, quantity, discount), cash for the whole
	static Dokument Nowy(DokumentEnum typ, int khId, params decimal[] pozycje)
	{
		Dokument dok = new Dokument();
		dok.Pozycje = new ArrayList();
		dok.SetDokTyp(typ);
		dok.GUID = Guid.NewGuid().ToString();
		dok.magazynId = UserInfo.MagID;
		dok.DataWystawienia = dok.PlatnoscKredytTerminRealizacji = DateTime.Today;
		dok.PoziomCenyId = 1;
		dok.LiczonyOdCenNetto = true;
		dok.StatusDokumentu = typ == DokumentEnum.ZK ? 6 : 1;
		// A khId of zero or below leaves the customer unset, which the missing-customer check
		// relies on.
		if (khId > 0)
			dok.KontrahentId = khId;
		// Positions come as triples of goods id, quantity and discount, so the argument count must
		// be a multiple of three, and the discount is passed to Pozycja before the quantity. For
		// example 1, 10, 0, 2, 8, 10 is goods 1 times 10 with no discount and goods 2 times 8 less
		// 10%.
		for (int i = 0; i < pozycje.Length; i += 3)
		{
			Towar t = DataProvider.TwAPI.ViewTowarDetails((int)pozycje[i]);
			dok.Pozycje.Add(new Pozycja(t, pozycje[i + 2], pozycje[i + 1], LocalDatabase.Slowniki.VAT_getValue(t.SprzedazVatId),
				t.GetCena(true, 1), t.GetCena(false, 1), t.SprzedazVatId, t.PKWiU, t.Rodzaj));
		}
		// The totals are read from Calculator after CalculateOgolem, so all positions must be
		// added first. Paying the whole gross in cash leaves no credit on the document.
		Calculator.CalculateOgolem(dok);
		dok.PlatnoscGotowkaKwota = Calculator.OgolemBrutto;
		dok.PrepareDokument();
		return dok;
	}

	[Fact]
	public void NewInvoice_IsIssuedNumberedAndConfirmed()
	{
		// milk 10 x 2,50 and bread 8 x 4,20 less 10% (3,78): net 55,24 at 5%
		Dokument dok = Nowy(DokumentEnum.FS, 2, 1, 10, 0, 2, 8, 10);

		int id = DataProvider.DokAPI.Zapisz(dok, null);

		// Zapisz returns the server id, and the XPath looks up the number the server gave that
		// document.
		string numer = WBiurze("//Dokument[@Dok_Id='" + id + "']/@Symbol");
		Assert.Matches("^FS [0-9]+/" + DateTime.Today.Year + "$", numer);
		// 55.24 net plus 5% VAT is 58.002, which the cash amount carries as 58.00.
		Assert.Equal(58.00m, decimal.Parse(WBiurze("//Dokument[@Dok_Id='" + id + "']/@PlatnoscGotowkaKwota"), CultureInfo.InvariantCulture));
		// The [2] predicate picks the document's second position, so the order of positions is
		// kept.
		Assert.Equal("CHLEB-500", WBiurze("//Pozycja[@DokId='" + id + "'][2]/@TwSymbol"));
		Assert.Equal("10", WBiurze("//Pozycja[@DokId='" + id + "'][2]/@Rabat"));
		Assert.Equal(numer, LocalDatabase.Dokumenty.ViewDokumentDetails(id).Symbol);
		Assert.True(DataProvider.DokAPI.AllDokumentySynchronized()); // PotwierdzDokument answered
	}

	[Fact]
	public void Buffer_ListsEditsDeletes_AndSavesAllOnceOnline()
	{
		DataProvider.DokAPI.ZapiszDoBufora(Nowy(DokumentEnum.ZK, 1, 1, 4, 5));
		DataProvider.DokAPI.ZapiszDoBufora(Nowy(DokumentEnum.WZ, 2, 2, 3, 0));
		DataTable bufor = DataProvider.DokAPI.PokazBufor(false);
		int wz = (int)bufor.Rows[0]["Id"], zk = (int)bufor.Rows[1]["Id"]; // the newest first (ids -3, -6, ...)
		// Edytuj: the ZK opens from the buffer and goes back with another quantity
		Dokument edytowany = DataProvider.DokAPI.ViewDokument_FromBufor(zk);
		((Pozycja)edytowany.Pozycje[0]).Ilosc = 6;
		// Saving the edited document back replaces its buffered copy rather than adding one, as
		// the single row checked below shows.
		DataProvider.DokAPI.ZapiszDoBufora(edytowany);
		DataProvider.DokAPI.UsunZBufora(wz);
		DataTable poZmianach = DataProvider.DokAPI.PokazBufor(false);
		// Zapisz wszystkie
		ArrayList wyslane = new ArrayList();
		// Each buffered document is sent by its negative id, Zapisz returns the server id, and the
		// buffer is empty afterwards.
		foreach (DataRow r in poZmianach.Rows)
			wyslane.Add(DataProvider.DokAPI.Zapisz((int)r["Id"], null));

		Assert.Equal(new object[] { "WZ", "ZK" }, new object[] { bufor.Rows[0]["NrPelny"], bufor.Rows[1]["NrPelny"] });
		Assert.True(wz < zk && zk < 0);
		Assert.Equal(zk, (int)((DataRow)Assert.Single(poZmianach.Rows))["Id"]);
		Assert.True(DataProvider.DokAPI.BuforEmpty());
		Assert.StartsWith("ZK ", WBiurze("//Dokument[@Dok_Id='" + wyslane[0] + "']/@Symbol"));
		Assert.Equal(6m, decimal.Parse(WBiurze("//Pozycja[@DokId='" + wyslane[0] + "']/@Ilosc"), CultureInfo.InvariantCulture));
	}

	[Fact]
	public void Offline_TheServerIsOutOfReach_SoTransakcjaBuffersIt()
	{
		Dokument dok = Nowy(DokumentEnum.FS, 1, 1, 2, 0);
		DataProvider.KhAPI.ViewKontrahentDetails(1); // chosen in Transakcja, so known on the device

		DataProvider.ConnProvider.SetConnState(ConnectionState.DISCONNECTED, null);
		try { Assert.Throws<NotAvaibleOfflineException>(() => DataProvider.DokAPI.Zapisz(dok, null)); }
		finally { DataProvider.ConnProvider.SetConnState(ConnectionState.CONNECTED, null); }

		// No document with this GUID reached the server, so the query finds nothing.
		Assert.Null(WBiurze("//Dokument[@GUID='" + dok.GUID + "']/@Symbol"));
	}

	[Fact]
	public void Checks_MissingCustomerRefused_AReceiptNeedsNone()
	{
		Dokument bezKh = Nowy(DokumentEnum.FS, -1, 1, 1, 0);
		Dokument paragon = Nowy(DokumentEnum.PA, -1, 1, 1, 0);

		Assert.Equal("Nie wybrano kontrahenta.", Assert.Throws<DokumentException>(() => DataProvider.DokAPI.Zapisz(bezKh, null)).Message);
		int id = DataProvider.DokAPI.Zapisz(paragon, null);
		Assert.StartsWith("PA ", WBiurze("//Dokument[@Dok_Id='" + id + "']/@Symbol"));
	}

	[Fact]
	public void CreditOverTheCustomersLimits_IsWarnedBeforeFinalizing()
	{
		Kontrahent kh = DataProvider.KhAPI.ViewKontrahentDetails(3);
		// With the count of credited documents at its maximum, a further credit document hits the
		// limit.
		kh.LiczbaKredytowanychDokumentow = kh.KredytMaksLiczbaDokumentow;
		Dokument dok = Nowy(DokumentEnum.FS, 3, 1, 1, 0);
		// Checked while the document is paid all in cash, this gives null: no warning at all.
		string gotowka = DataProvider.DokAPI.SprawdzOstrzezeniaDok(dok, kh);
		dok.PlatnoscKredytKwota = kh.KredytMaksWartoscDokumentu + 200;

		string ostrzezenie = DataProvider.DokAPI.SprawdzOstrzezeniaDok(dok, kh);

		Assert.Null(gotowka);
		Assert.Contains("maksymalną liczbę kredytowanych dokumentów", ostrzezenie);
		Assert.Contains("maksymalną wartość kredytu o 200,00", ostrzezenie);
	}
}
