using System;
using System.Collections;
using System.Data;
using System.Xml;
using Obiekty;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;
using SubiektGTMobile.localDB;
using Xunit;

// Customers: the list and its search parameters, the card, adding and editing, through KontrahentAPI as the
// customers' screens call it (DataProvider.KhAPI), on-line against the server stand-in and off-line in the local database.
public class CustomersTests : ZalogowanyProgram
{
	readonly KontrahentAPI kh;

	public CustomersTests(SerwerFixture serwer) : base(serwer)
	{
		kh = DataProvider.KhAPI;
	}

	static void BezSieci()
	{
		DataProvider.ConnProvider.Disconnect();
	}

	// as KontrahenciEditableForm fills a new customer
	static Kontrahent Nowy(string symbol, string nazwa)
	{
		Kontrahent k = new Kontrahent();
		k.Symbol = symbol;
		k.Nazwa = k.PelnaNazwa = nazwa;
		k.Miejscowosc = "Zgierz";
		k.Telefony = new ArrayList { new Telefon(false, 3, "600 111 222", "sklep", true) };
		return k;
	}

	[Fact]
	public void List_IsFoundOnlineInPortions_AndOfflineInTheLocalCopy()
	{
		Powiel("//Kontrahent[@id='2']", 300, "SKLEP");

		ArrayList sklepy = kh.FindKontrahent("sklep", null, null, null, -1, -1);
		DataTable druga = kh.GetMoreKontrahents(1, false);
		kh.FindKontrahentInstynkt("kow");
		DataTable kowal = kh.GetMoreKontrahents(0, false);
		kh.ViewKontrahentDetails(1); // the card keeps a local copy
		BezSieci();

		Assert.Equal(new ArrayList { 31, 2 }, sklepy);
		Assert.Single(druga.Rows);
		Assert.Equal("KOWALSKI", kowal.Rows[0]["Symbol"]);
		Assert.False((bool)kowal.Rows[0]["moi"]);
		// Off-line, the server search gives null, and the local search finds KOWALSKI only because
		// its card was opened while on-line.
		Assert.Null(kh.FindKontrahent("kow", null, null, null, -1, -1));
		Assert.Equal("KOWALSKI", kh.FindKontrahentLocal("kow", null, null, null, -1, -1).Rows[0]["Symbol"]);
	}

	[Fact]
	public void Card_ShowsAddressPhonesAndWhatIsOwed_FollowingTheOffice()
	{
		Kontrahent k = kh.ViewKontrahentDetails(1);
		// the office books a payment: only the sums change (SumyZINKontrahenta)
		Biuro(x => ((XmlElement)x.SelectSingleNode("//Kontrahent[@id='1']")).SetAttribute("SumaNaleznosci", "100.00"));
		Kontrahent poWplacie = kh.ViewKontrahentDetails(1);
		BezSieci();

		Assert.Equal("Piotrkowska", k.Ulica);
		Assert.Equal("601 200 300", ((Telefon)k.Telefony[1]).Numer);
		Assert.False(((Telefon)k.Telefony[1]).TelefonCzyFaks);
		Assert.Equal(100m, poWplacie.SumaNaleznosci);
		// The off-line card shows the sums stored by the last on-line view, so the second view has
		// to come before disconnecting.
		Assert.Equal(100m, kh.ViewKontrahentDetails(1).SumaNaleznosci);
	}

	[Fact]
	public void AddAndEdit_Online_ReachTheServer()
	{
		int id = kh.AddKontrahent(Nowy("LIS", "Kwiaciarnia Lis"));
		Kontrahent k = kh.ViewKontrahentDetails(1);
		k.NIP = "725-999-00-11";
		kh.UpdateKontrahent(k);

		Assert.True(id > 0);
		Assert.Equal("Kwiaciarnia Lis", WBiurze("//Kontrahent[@id='" + id + "']/@Nazwa"));
		Assert.Equal("725-999-00-11", WBiurze("//Kontrahent[@id='1']/@NIP"));
		// On-line changes go straight to the office, so nothing is left waiting for
		// synchronization.
		Assert.Equal(0, kh.GetNiezsynchronizowani().Rows.Count);
	}

	[Fact]
	public void AddAndEdit_Offline_WaitLocally_AndAreSentOnceOnlineAgain()
	{
		Kontrahent k = kh.ViewKontrahentDetails(2);
		BezSieci();
		int id = kh.AddKontrahent(Nowy("ZAJAC", "Piekarnia Zając"));
		k.NIP = "526-999-00-11";
		kh.UpdateKontrahent(k);
		// The two waiting records are the new customer and the edit of customer 2.
		int czekajacy = kh.GetNiezsynchronizowani().Rows.Count;

		// the server is back: the connection watch logs in again and sends what waits, then the login (as from PasswordForm)
		DataProvider.ConnProvider.TryConnect();
		Zaloguj();
		// The customer is looked up by symbol because sending it replaced its negative local id
		// with the office's id.
		int noweId = (int)DataProvider.KhAPI.FindKontrahentLocal("ZAJAC", null, null, null, -1, -1).Rows[0]["Id"];

		// Off-line additions get a negative local id until they are sent.
		Assert.True(id < 0);
		Assert.Equal(2, czekajacy);
		Assert.Equal(0, DataProvider.KhAPI.GetNiezsynchronizowani().Rows.Count);
		Assert.Equal("Piekarnia Zając", WBiurze("//Kontrahent[@id='" + noweId + "']/@Nazwa"));
		Assert.Equal("526-999-00-11", WBiurze("//Kontrahent[@id='2']/@NIP"));
		// its phone moved to the office id with it, and the next customer added off-line under the freed id has none
		Assert.Equal("600 111 222", ((Telefon)LocalDatabase.Kontrahenci.ViewKontrahentDetails(noweId).Telefony[0]).Numer);
		BezSieci();
		Kontrahent bezTelefonu = Nowy("LIS", "Kwiaciarnia Lis");
		bezTelefonu.Telefony = null;
		// With Telefony left null, the phone list must come out empty rather than carry the phones
		// of the customer who held this id before.
		Assert.Equal(id, kh.AddKontrahent(bezTelefonu));
		Assert.Empty(LocalDatabase.Kontrahenci.ViewKontrahentDetails(id).Telefony);
	}

	[Fact]
	public void Add_ASymbolThatExists_IsRefused_ByTheDeviceAndByTheServer()
	{
		// Opening card 1 stores KOWALSKI on the device, so the device itself refuses that symbol
		// with a plain Exception; for NOWAK the refusal comes from the server as a
		// ServerException.
		kh.ViewKontrahentDetails(1);

		Assert.Equal("Kontrahent o podanym symbolu już istnieje", Assert.Throws<Exception>(() => kh.AddKontrahent(Nowy("KOWALSKI", "Drugi Kowalski"))).Message);
		// NOWAK is not on the device yet
		Assert.Equal("Kontrahent o podanym symbolu już istnieje", Assert.Throws<ServerException>(() => kh.AddKontrahent(Nowy("NOWAK", "Drugi Nowak"))).Message);
	}

	[Fact]
	public void SearchParameters_GroupFeatureHistoryAndVipRule_NarrowTheLists()
	{
		kh.FindKontrahent(null, null, null, null, 2, -1); // group Apteki
		DataTable apteki = kh.GetMoreKontrahents(0, false);
		kh.FindKontrahent(null, null, null, null, -1, 2); // feature Hurt
		DataTable hurt = kh.GetMoreKontrahents(0, false);
		// Cards 1 to 3 are opened so that the local search, the recent list and the VIP rule find
		// them on the device.
		for (int id = 1; id <= 3; id++)
			kh.ViewKontrahentDetails(id);
		kh.UpdateKhAccessTimestamp(3); // chosen in a document
		LocalDatabase.Kontrahenci.SetAllVIP("", "Łódź", -1, -1); // KontrahenciSettingsForm's VIP rule

		Assert.Equal("ZIELINSKA", apteki.Rows[0]["Symbol"]);
		Assert.Single(apteki.Rows);
		Assert.Equal("KOWALSKI", hurt.Rows[0]["Symbol"]);
		Assert.Single(hurt.Rows);
		Assert.Equal(2, kh.FindKontrahentLocal(null, null, null, null, 1, -1).Rows.Count);
		Assert.Equal("ZIELINSKA", kh.GetLastKontrahents().Rows[0]["Symbol"]);
		Assert.Equal("KOWALSKI", kh.GetKeepKontrahents().Rows[0]["Symbol"]);
		Assert.Single(kh.GetKeepKontrahents().Rows);
		kh.ClearKhAccessTimestamps();
		kh.ResetVIP();
		// Clearing the timestamps and resetting VIP must leave both lists empty.
		Assert.Equal(0, kh.GetLastKontrahents().Rows.Count + kh.GetKeepKontrahents().Rows.Count);
	}
}
