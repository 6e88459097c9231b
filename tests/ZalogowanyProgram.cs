using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using SGTM.AppCode;
using SubiektGTMobile.localDB;
using Xunit;

// The program started and logged in on-line as the start screens do it (DataProvider.Start, the connection settings,
// DataProvider.Loguj), its files (ServerSet.dat, Settings.dat, SubiektGT.sdf) in a temporary folder, the server stand-in
// on a loopback port. Base of the test classes that go through DataProvider's APIs.
public abstract class ZalogowanyProgram : IClassFixture<SerwerFixture>, IDisposable
{
	static readonly FieldInfo sciezka = typeof(PDA).GetField("path", BindingFlags.NonPublic | BindingFlags.Static);
	/// <summary>
	/// Read at field initialisation, before the constructor redirects the path, so Dispose can
	/// restore it.
	/// </summary>
	readonly string programu = PDA.Path;
	readonly string dir = Path.Combine(Path.GetTempPath(), "sgtm-" + Guid.NewGuid().ToString("N"));
	protected readonly SerwerFixture serwer;

	protected ZalogowanyProgram(SerwerFixture serwer)
	{
		this.serwer = serwer;
		int port = UserInfo.Port;
		RuntimeHelpers.RunClassConstructor(typeof(Settings).TypeHandle); // its defaults come from the program's folder
		Directory.CreateDirectory(dir);
		// Redirects the program's files to the temporary folder. It must follow the Settings class
		// constructor, which reads its defaults from the real folder, and precede
		// DataProvider.Start.
		sciezka.SetValue(null, dir);
		TempData.Blocked = false;
		TempData.CanLogIn = false;
		DataProvider.Start();
		DataProvider.SaveConnSettingsAndConnect("127.0.0.1", port);
		Zaloguj();
	}

	public void Dispose()
	{
		DataProvider.ConnProvider.Disconnect();
		DataProvider.Close();
		LocalDatabase.Kontrahenci = null;
		TempData.CanLogIn = false; // as at the program's start: a later connection watch only connects
		sciezka.SetValue(null, programu);
		Directory.Delete(dir, true);
	}

	// an on-line login with the password, once the connection watch has reached the server
	protected void Zaloguj()
	{
		// Waits at most 100 × 100 ms = 10 s. If the connection is still down then, the login
		// assertion below fails.
		for (int i = 0; i < 100 && DataProvider.ConnProvider.IsConnected != ConnectionState.CONNECTED; i++)
			Thread.Sleep(100);
		Assert.Equal(0, DataProvider.Loguj("demo", null));
	}

	// the stand-in's data: what the office changes (the stand-in reads its file again) and what it holds
	protected void Biuro(Action<XmlDocument> zmiana)
	{
		XmlDocument x = new XmlDocument();
		x.Load(serwer.Plik);
		zmiana(x);
		x.Save(serwer.Plik);
		global::serwer.test.RemoteObject.Wczytaj(serwer.Plik);
	}

	// thirty more records in the office like the one at xpath, with ids from pierwszeId and symbols symbol00..symbol29
	protected void Powiel(string xpath, int pierwszeId, string symbol)
	{
		Biuro(x =>
		{
			XmlNode wzor = x.SelectSingleNode(xpath);
			for (int i = 0; i < 30; i++)
			{
				XmlElement kopia = (XmlElement)wzor.Clone();
				kopia.SetAttribute("id", (pierwszeId + i).ToString());
				kopia.SetAttribute("Symbol", symbol + i.ToString("00"));
				// Each copy goes right after the pattern, so they end in reverse order: symbol29
				// first, symbol00 last.
				wzor.ParentNode.InsertAfter(kopia, wzor);
			}
		});
	}

	protected string WBiurze(string xpath)
	{
		XmlDocument x = new XmlDocument();
		x.Load(serwer.Plik);
		XmlNode n = x.SelectSingleNode(xpath);
		// Null when nothing matches. An element node's Value is also null, so the xpath should
		// select an attribute or text.
		return n == null ? null : n.Value;
	}
}
