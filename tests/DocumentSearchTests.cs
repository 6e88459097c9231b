/*
 * Drives document search and cash receipts through the static DataProvider.DokAPI, on
 * ZalogowanyProgram and its SerwerFixture. A search takes two calls in order. FindDokument runs
 * the query and returns a list of counts, then GetMoreDokuments reads one portion of that result
 * as a DataTable. Off-line cases run inside BezPolaczenia, which changes the shared connection
 * state and restores it afterwards. There FindDokument gives null, and FindDokumentLocal or the
 * buffer are used instead.
 */
using System;
using System.Collections;
using System.Data;
using Obiekty;
using SGTM.AppCode;
using SubiektGTMobile.localDB;
using Xunit;
using ConnectionState = SGTM.AppCode.ConnectionState;

// Finding and viewing documents (DokumentyList, DokumentWidok, DokumentForm) and the cash receipt KP (DokumentKP),
// through DataProvider.DokAPI as the screens call it; dane.xml holds FS 1-4/2025 and RS 1/2025.
public class DocumentSearchTests : ZalogowanyProgram
{
	/// <summary>
	/// A period from a hundred years back to a year ahead, so no document date in the data falls
	/// outside it.
	/// </summary>
	static readonly DateTime Od = DateTime.Today.AddYears(-100), Do = DateTime.Today.AddYears(1);

	public DocumentSearchTests(SerwerFixture serwer) : base(serwer)
	{
	}

	// the action with the connection marked lost, as RunFunction sees it after a failed call
	static void BezPolaczenia(Action a)
	{
		// The connection state is static and shared by every test, so the finally block sets it
		// back to CONNECTED even when an assertion inside the action throws.
		DataProvider.ConnProvider.SetConnState(ConnectionState.DISCONNECTED, null);
		try { a(); }
		finally { DataProvider.ConnProvider.SetConnState(ConnectionState.CONNECTED, null); }
	}

	[Fact]
	public void CustomersDocuments_AreFoundInPortions_AndOneOpensWithItsItems()
	{
		// Informator: all documents of the customer, newest first
		ArrayList licznik = DataProvider.DokAPI.FindDokument(Od, Do, 1, -1, 0, false, false, 0);
		// Reads portion 0 of the result of the FindDokument call just above, so the two calls must
		// come in this order.
		DataTable porcja = DataProvider.DokAPI.GetMoreDokuments(0);
		Dokument dok = DataProvider.DokAPI.ViewDokumentDetails((int)porcja.Rows[0]["Id"]);

		Assert.Equal(new ArrayList { 2, 1 }, licznik);
		Assert.Equal("FS 3/2025", porcja.Rows[0]["NrPelny"]);
		Assert.Equal("FS 1/2025", porcja.Rows[1]["NrPelny"]);
		Assert.Equal(0, (int)porcja.Rows[1][8]); // wystawiony przez inną osobę: DokumentyList nie pokazuje
		Assert.Equal(2, dok.Pozycje.Count);
		Assert.Equal("Przedsiębiorstwo Handlowe Kowalski Sp. z o.o.", dok.NazwaPelnaKontrahenta);
	}

	[Fact]
	public void Filter_OwnUnsettledInvoices_OldestFirst()
	{
		// Compared with the first test, the last argument changes from 0 to 1, and the rows come
		// oldest first: FS 2 before FS 3.
		ArrayList licznik = DataProvider.DokAPI.FindDokument(Od, Do, -1, 2, 0, true, true, 1);
		DataTable porcja = DataProvider.DokAPI.GetMoreDokuments(0);

		Assert.Equal(2, (int)licznik[0]);
		Assert.Equal(new object[] { "FS 2/2025", "FS 3/2025" }, new object[] { porcja.Rows[0]["NrPelny"], porcja.Rows[1]["NrPelny"] });
	}

	[Fact]
	public void Offline_DocumentsAreFoundLocally_UpToTheLastDayOfThePeriod()
	{
		Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz = true; // należności wszystkich kontrahentów
		Settings.Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode = 0;
		Assert.True(DataProvider.SyncAPI.SynchronizeAllDokuments(null, false));
		Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz = false;

		BezPolaczenia(() =>
		{
			// With the connection marked lost, the on-line search returns null, and the headers
			// synchronized above are searched locally instead.
			Assert.Null(DataProvider.DokAPI.FindDokument(Od, Do, -1, -1, 0, false, true, 0));
			DataTable lokalne = DataProvider.DokAPI.FindDokumentLocal(new DateTime(2025, 3, 1), new DateTime(2025, 3, 12), -1, 2, 0, false, true, 1);

			Assert.Equal(2, lokalne.Rows.Count);
			Assert.Equal("FS 3/2025", lokalne.Rows[0]["NrPelny"]);
			Assert.Equal("FS 4/2025", lokalne.Rows[1]["NrPelny"]);
		});
	}

	static KP NoweKP(int khId, int dokId, string numer, decimal kwota)
	{
		KP kp = new KP();
		kp.GUID = Guid.NewGuid().ToString();
		kp.Data = DateTime.Today;
		kp.KategoriaId = 2;
		kp.KontrahentId = khId;
		kp.IdNaleznosci = dokId;
		kp.NumerNaleznosci = numer;
		kp.WartoscPoczatkowaWaluta = kwota;
		return kp;
	}

	[Fact]
	public void KP_ForAnOwedDocument_SettlesThatAmountOnTheServer()
	{
		// Customer 3 owes 324.60 in all. A payment of 30 on RS 1/2025 leaves 44.60 on that
		// document, so it owed 74.60 before, and the total drops to 294.60.
		decimal razem = DataProvider.DokAPI.SumaNaleznosci(3);

		KPResult wynik = DataProvider.DokAPI.ZapiszKP(NoweKP(3, 5, "RS 1/2025", 30m));

		Assert.Equal(324.60m, razem);
		Assert.StartsWith("KP ", wynik.NumerPelny);
		Assert.Equal(44.60m, (decimal)wynik.Rozliczenia[5]); // DokumentyList wpisuje to do kolumny PozostaloDoZaplaty
		Assert.Equal(294.60m, DataProvider.DokAPI.SumaNaleznosci(3));
	}

	[Fact]
	public void KP_Offline_GoesToTheBuffer_AndTheServerIsUntouched()
	{
		KP kp = NoweKP(1, 3, "FS 3/2025", 10m);

		BezPolaczenia(() =>
		{
			Assert.Throws<NotAvaibleOfflineException>(() => DataProvider.DokAPI.ZapiszKP(kp));
			DataProvider.DokAPI.ZapiszDoBufora(kp);
		});

		// The receipt waits in the buffer for document 3, and customer 1's total owed stays
		// 1319.40 because nothing reached the server.
		Assert.True(LocalDatabase.Dokumenty.IsKPinBuforForDocument(3));
		Assert.Equal(1319.40m, DataProvider.DokAPI.SumaNaleznosci(1));
	}
}
