using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SGTM.AppCode;
using SubiektGTMobile;
using SubiektGTMobile.localDB;
using Xunit;

// Synchronization (SynchronizationAPI against the server stand-in, into a local database in a temporary folder)
// and the list settings of the configuration screen.
public class SynchronizationTests : IClassFixture<SerwerFixture>, IDisposable
{
	readonly SerwerFixture serwer;
	readonly string dir = Path.Combine(Path.GetTempPath(), "sgtm-sync-" + Guid.NewGuid().ToString("N"));
	SubiektGTConnection gtC = new SubiektGTConnection();
	DataBase db;

	public SynchronizationTests(SerwerFixture serwer)
	{
		this.serwer = serwer;
		Directory.CreateDirectory(dir);
		db = new DataBase(Path.Combine(dir, "SubiektGT.sdf"), "demo");
		// LocalDatabase is shared static state, so it must point at this database before any
		// synchronization.
		LocalDatabase.init(db);
		Assert.True(gtC.Connect(UserInfo.IP, UserInfo.Port));
		gtC.Loguj("demo");
	}

	public void Dispose()
	{
		// Turned on by the first test; reset so other tests start without header download.
		Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz = false;
		gtC.closeConnection();
		db.CloseDatabase();
		Directory.Delete(dir, true);
	}

	// what the office changes in its data between two synchronizations (the stand-in reads its file again)
	void ZmianaWBiurze(string xpath, string atrybut, string wartosc)
	{
		XmlDocument x = new XmlDocument();
		x.Load(serwer.Plik);
		XmlElement e = (XmlElement)x.SelectSingleNode(xpath);
		// With a null attribute the matched element is removed; otherwise the attribute is set.
		if (atrybut == null)
			e.ParentNode.RemoveChild(e);
		else
			e.SetAttribute(atrybut, wartosc);
		x.Save(serwer.Plik);
		global::serwer.test.RemoteObject.Wczytaj(serwer.Plik);
	}

	[Fact]
	public void Synchronization_BringsTheOfficeChangesIntoTheLocalDatabase()
	{
		SynchronizationAPI sync = new SynchronizationAPI(gtC, null);
		Assert.True(sync.SynchronizeAllTowars(null, false));
		Assert.True(sync.SynchronizeAllKontrahents(null, false));
		// a document issued earlier from this device
		LocalDatabase.Dokumenty.AddOrUpdate(2, gtC.ViewDokumentDetails(2), StatusDokumentuOffline.POTWIERDZONY);
		Assert.Equal(2.63m, ((Obiekty.Cena)LocalDatabase.Towary.ViewTowarDetails(1).Ceny[1]).brutto);

		// Each edited customer or item also gets a new UpdateTimeStamp on the same element.
		ZmianaWBiurze("//Cena[@TwId='1' and @Poziom='1']", "Brutto", "2.94");
		ZmianaWBiurze("//Towar[@id='1']", "UpdateTimeStamp", "638700000000000211");
		ZmianaWBiurze("//Kontrahent[@id='1']", "Ulica", "Zgierska");
		ZmianaWBiurze("//Kontrahent[@id='1']", "UpdateTimeStamp", "638700000000000111");
		ZmianaWBiurze("//Kontrahent[@id='2']", null, null);
		ZmianaWBiurze("//Dokument[@Dok_Id='2']", "PozostaloDoZaplaty", "0.00");
		ZmianaWBiurze("//Dokument[@Dok_Id='2']", "Timestamp", "638700000000000412");
		Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz = true;
		// Header download is on, with mode 0, for the document synchronization below.
		Settings.Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode = 0;
		Assert.True(sync.SynchronizeAllDokuments(null, false));
		Assert.True(sync.SynchronizeAllKontrahents(null, false));
		Assert.True(sync.SynchronizeAllTowars(null, false));

		// read back as the program does off-line
		Assert.Equal(2.94m, ((Obiekty.Cena)LocalDatabase.Towary.ViewTowarDetails(1).Ceny[1]).brutto);
		Assert.Equal("Zgierska", LocalDatabase.Kontrahenci.ViewKontrahentDetails(1).Ulica);
		DataTable kh = LocalDatabase.Kontrahenci.FindKontrahent(null, null, null, null, -1, -1);
		// Customer 2, removed at the office, is gone locally too.
		Assert.DoesNotContain(kh.Rows.Cast<DataRow>(), r => (int)r["Id"] == 2);
		Assert.Equal(0m, LocalDatabase.Dokumenty.ViewDokumentDetails(2).PozostaloDoZaplaty);
		// Documents issued from 2000-01-01 up to today.
		DataTable dok = LocalDatabase.Dokumenty.FindDokuments(new DateTime(2000, 1, 1), DateTime.Today, -1, -1, 0, false, false, 0);
		Assert.Contains(dok.Rows.Cast<DataRow>(), r => (string)r["NrPelny"] == "FS 1/2025"); // header of another's document
	}

	[Fact]
	public void ListSettings_AreSavedForTheLists_AndTheScreenStillDraws()
	{
		string plik = Path.Combine(PDA.Path, "Settings.dat");
		byte[] poprzedni = File.Exists(plik) ? File.ReadAllBytes(plik) : null;
		Settings.Grid_naGorzeNazwa = true;
		Settings.Grid_fontSize1 = 10;
		// The screens' bitmaps are loaded only once.
		if (SubiektGTMobile.AppCode.BitmapProvider.bitmaps == null)
			SubiektGTMobile.AppCode.BitmapProvider.Initialize();
		GridSettings f = new GridSettings();
		// A Forms Timer ticks inside the message loop of ShowDialog, so the clicks run while the
		// dialog is open; Stop comes first so the timer acts only once.
		Timer t = new Timer();
		t.Interval = 100;
		t.Tick += delegate
		{
			t.Stop();
			Kliknij(f, "rbPierwszyWiersz", 200); // "symbol"
			Kliknij(f, "bitmapIGORadioButton1", 200); // 11
			Kliknij(f, "btOK", 100);
		};
		try
		{
			t.Start();
			f.ShowDialog();
			// Drawing after the dialog closes checks that the screen still renders.
			using (Bitmap b = new Bitmap(240, 320))
				f.DrawToBitmap(b, new Rectangle(0, 0, 240, 320));
			// Set to true before Load, so reading false proves Load took the value from the saved
			// file.
			Settings.Grid_naGorzeNazwa = true;
			Settings.Load();

			Assert.False(Settings.Grid_naGorzeNazwa);
			Assert.Equal(11, Settings.Grid_fontSize1);
		}
		finally
		{
			f.Dispose();
			if (poprzedni != null) File.WriteAllBytes(plik, poprzedni);
			else File.Delete(plik);
			Settings.Grid_naGorzeNazwa = true;
			Settings.Grid_fontSize1 = 10;
		}
	}

	/// <summary>
	/// The controls are private fields of GridSettings, and OnMouseDown is protected, so both are
	/// reached by reflection. The click is a left button press at (x, 10).
	/// </summary>
	static void Kliknij(Form f, string kontrolka, int x)
	{
		Control c = (Control)typeof(GridSettings).GetField(kontrolka, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
		typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0) });
	}
}
