using System;
using System.Collections;
using System.Data;
using System.Xml;
using Obiekty;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;
using SubiektGTMobile.localDB;
using Xunit;

// Goods: the list (search, portions, Ostatnie) and the card (prices, stock, barcode, a kit's components) through
// DataProvider.TwAPI as the program joins it: the connection watch, the server stand-in and a local database in a temporary folder.
public class GoodsTests : ZalogowanyProgram
{
	/// <summary>
	/// Shorthand for the goods API, which DataProvider holds for the whole session.
	/// </summary>
	TowarAPI tw { get { return DataProvider.TwAPI; } }

	public GoodsTests(SerwerFixture serwer) : base(serwer)
	{
	}

	void ZmianaWBiurze(int twId, string atrybut, string wartosc)
	{
		// This edits the server's copy of one attribute of a good, as a change made in the office
		// would.
		Biuro(x => ((XmlElement)x.SelectSingleNode("//Towar[@id='" + twId + "']")).SetAttribute(atrybut, wartosc));
	}

	[Fact]
	public void GoodsList_IsFoundOnlineInPortions_AndOfflineInTheLocalCopy()
	{
		// thirty services more, without stock: the list comes in portions of 30
		Powiel("//Towar[@id='4']", 200, "USL-");

		ArrayList wszystkie = tw.FindTowar(null, -1, -1, null, false);
		DataTable druga = tw.GetMoreTowar(1);
		ArrayList mleko = tw.FindTowarInstynkt("mle", false);
		DataTable znalezione = tw.GetMoreTowar(0);

		// 35 goods in portions of 30 make two portions. Portions count from 0, so portion 1 holds
		// the last 5.
		Assert.Equal(35, (int)wszystkie[0]);
		Assert.Equal(2, (int)wszystkie[1]);
		Assert.Equal(5, druga.Rows.Count);
		Assert.Equal("ZESTAW-SN", druga.Rows[4]["Symbol"]);
		Assert.Equal(1, (int)mleko[0]);
		Assert.Equal(1, (int)znalezione.Rows[0]["Id"]);
		Assert.Equal(0, (int)tw.FindTowar("xyz", -1, -1, null, false)[0]);
		// With true, only goods with stock are counted; the added services have none.
		Assert.Equal(4, (int)tw.FindTowar(null, -1, -1, null, true)[0]);
		Assert.Equal(1, (int)tw.FindTowar(null, 8, 1, "chleb", false)[0]);

		// a card seen online stays on the device; a good chosen into a document goes to Ostatnie
		tw.ViewTowarDetails(1);
		tw.UpdateTwAccessTimestamp(1);
		DataProvider.ConnProvider.Disconnect();

		// Once disconnected, the on-line search returns null. The local search finds only cards
		// already stored on the device.
		Assert.Null(tw.FindTowar("mle", -1, -1, null, false));
		Assert.Equal("MLEKO-1L", tw.FindTowarLocal("mle", -1, -1, null, false).Rows[0]["Symbol"]);
		Assert.Equal(0, tw.FindTowarLocal("xyz", -1, -1, null, false).Rows.Count);
		Assert.Equal(1, (int)tw.GetLastTowary().Rows[0]["Id"]);
	}

	[Fact]
	public void GoodsCard_ByBarcode_KeepsPricesAndStockCurrent_AndShowsAKitsComponents()
	{
		Towar komplet = tw.ViewTowarDetails("5900000000059");
		DataTable skladniki = tw.ViewKompletDetails(komplet.id);
		Towar skladnik = tw.ViewTowarDetails((int)skladniki.Rows[0]["Id"]);

		Assert.Equal(8, komplet.Rodzaj);
		Assert.Equal(6.30m, komplet.GetCena(false, 2));
		Assert.Equal(2, skladniki.Rows.Count);
		Assert.Equal("MLEKO-1L", skladnik.Symbol);
		Assert.Equal(120m, skladnik.IloscDostepna);

		// the office sells milk (stock only), then edits its card
		ZmianaWBiurze(1, "IloscDostepna", "95.000");
		// Each change carries a newer timestamp of its own kind: UpdateTimeStampStan for stock,
		// UpdateTimeStamp for the rest of the card.
		ZmianaWBiurze(1, "UpdateTimeStampStan", "638700000000000311");
		Assert.Equal(95m, tw.ViewTowarDetails(1).IloscDostepna);
		ZmianaWBiurze(1, "Opis", "Mleko UHT w butelce");
		ZmianaWBiurze(1, "UpdateTimeStamp", "638700000000000211");
		Assert.Equal("Mleko UHT w butelce", tw.ViewTowarDetails("5900000000028").Opis);
		// the office gives the bread, seen before, a new barcode and no others
		tw.ViewTowarDetails(2);
		ZmianaWBiurze(2, "KodKreskowy", "5900000000097");
		ZmianaWBiurze(2, "KodyKreskowe", "");
		ZmianaWBiurze(2, "UpdateTimeStamp", "638700000000000212");
		Assert.Equal("CHLEB-500", tw.ViewTowarDetails("5900000000097").Symbol);

		DataProvider.ConnProvider.Disconnect();

		Assert.Equal("CHLEB-500", tw.ViewTowarDetails("5900000000097").Symbol);

		Assert.Equal("CHLEB-500", tw.ViewKompletDetails(5).Rows[1]["Symbol"]);
		Assert.Equal(95m, tw.ViewTowarDetails("5900000000028").IloscDostepna);
		// An unknown barcode off-line throws a plain Exception with this text, not null.
		Assert.Equal("Brak danych towaru w trybie off-line", Assert.Throws<Exception>(() => tw.ViewTowarDetails("1234567890123")).Message);
	}
}
