using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using SGTM.AppCode;
using SubiektGTMobile.localDB;
using Xunit;

// Log in, connection settings and a new password through DataProvider, as the start screens and SetForm call it:
// the server stand-in on a loopback port, the program's files (ServerSet.dat, Settings.dat, SubiektGT.sdf) in a temporary folder.
public class LoginTests : IDisposable
{
	/// <summary>
	/// PDA.Path is backed by this private static field. Pointing it at a temporary folder sends
	/// every program file there; Dispose puts it back.
	/// </summary>
	static readonly FieldInfo sciezka = typeof(PDA).GetField("path", BindingFlags.NonPublic | BindingFlags.Static);
	readonly string programu = PDA.Path;
	readonly string dir = Path.Combine(Path.GetTempPath(), "sgtm-login-" + Guid.NewGuid().ToString("N"));
	readonly SerwerFixture serwer = new SerwerFixture();
	/// <summary>
	/// The port is read before any test saves settings, and Polacz saves it.
	/// </summary>
	readonly int port = UserInfo.Port;

	public LoginTests()
	{
		// Settings takes the printouts' folder beside the program's folder when first touched
		RuntimeHelpers.RunClassConstructor(typeof(Settings).TypeHandle);
		Directory.CreateDirectory(dir);
		sciezka.SetValue(null, dir);
		Uruchom();
	}

	public void Dispose()
	{
		Zamknij();
		serwer.Dispose();
		sciezka.SetValue(null, programu);
		Directory.Delete(dir, true);
		TempData.CanLogIn = false;
		TempData.Password = null;
	}

	// start of the program: DataProvider.Start as MainMenu calls it, then the network watch's first look
	static void Uruchom()
	{
		TempData.Blocked = false;
		TempData.CanLogIn = false;
		LocalDatabase.Kontrahenci = null;
		DataProvider.Start();
		// There is no timeout: the start waits until the network watch reports a network, then a
		// further 300 ms.
		while (!DataProvider.ConnProvider.HasNetwork)
			Thread.Sleep(50);
		Thread.Sleep(300);
	}

	static void Zamknij()
	{
		DataProvider.ConnProvider.Disconnect();
		DataProvider.Close();
	}

	// the connection settings as ConSetForm saves them on the first start
	void Polacz()
	{
		DataProvider.SaveConnSettingsAndConnect("127.0.0.1", port);
		CzekajNaPolaczenie();
	}

	static void CzekajNaPolaczenie()
	{
		// This waits up to 100 x 100 ms = 10 s and asserts nothing; the callers check the state.
		for (int i = 0; i < 100 && DataProvider.ConnProvider.IsConnected != ConnectionState.CONNECTED; i++)
			Thread.Sleep(100);
	}

	[Fact]
	public void FirstStart_ConnectionSettingsAreSaved_AndTheServerIsReached()
	{
		Assert.False(UserInfo.HasData());

		Polacz();

		Assert.Equal(ConnectionState.CONNECTED, DataProvider.ConnProvider.IsConnected);
		// The values are cleared first, so the asserts prove that Load read them from the saved
		// file.
		UserInfo.IP = "";
		UserInfo.Port = 0;
		UserInfo.Load();
		Assert.Equal("127.0.0.1", UserInfo.IP);
		Assert.Equal(port, UserInfo.Port);
	}

	[Fact]
	public void LogIn_Online_OpensTheLocalDatabase_AndFetchesTheDictionaries()
	{
		Polacz();
		// A wrong password on-line throws a ServerException with the message "Loguj".
		Assert.Equal("Loguj", Assert.Throws<ServerException>(() => DataProvider.Loguj("zle", null)).Message);

		Assert.Equal(0, DataProvider.Loguj("demo", null));

		Assert.True(File.Exists(Path.Combine(dir, "SubiektGT.sdf")));
		Assert.Equal("łódzkie", LocalDatabase.Slowniki.Wojewodztwa_getName(5));
		Assert.Equal("akwizytor", UserInfo.Role);
		Assert.True(UserInfo.SlownikiIParametryOK);
	}

	[Fact]
	public void LogIn_Offline_OnlyAfterAnOnlineLogin_WithItsPassword()
	{
		// Before any on-line login there is nothing to check off-line, and the result is 3.
		Assert.Equal(3, DataProvider.Loguj("demo", null));
		Polacz();
		Assert.Equal(0, DataProvider.Loguj("demo", null));
		Zamknij();
		// The server is gone before the restart, so these logins can only be checked against the
		// local database.
		serwer.Dispose();
		Uruchom();

		Assert.Equal(1, DataProvider.Loguj("zle", null));
		Assert.Equal(0, DataProvider.Loguj("demo", null));
		Assert.NotEqual(ConnectionState.CONNECTED, DataProvider.ConnProvider.IsConnected);
	}

	[Fact]
	public void NewPassword_IsCheckedWithTheServer_AndRekeysTheLocalDatabase()
	{
		Polacz();
		Assert.Equal(0, DataProvider.Loguj("demo", null));
		// the password changed in the office
		XmlDocument dane = new XmlDocument();
		dane.Load(serwer.Plik);
		((XmlElement)dane.SelectSingleNode("/dane/Uzytkownik")).SetAttribute("Haslo", Kryptografia.AlgSHA1.EncryptAndGetString("nowe"));
		dane.Save(serwer.Plik);

		Assert.Throws<ServerException>(() => DataProvider.SprawdzHasloIZaloguj("demo"));
		Assert.True(DataProvider.SprawdzHasloIZaloguj("nowe"));
		// Besides the server check, this rekeys the local database, so the old password no longer
		// opens it.
		Assert.True(DataProvider.ChangePassword("", "nowe"));

		Zamknij();
		Assert.Throws<SqlCeException>(() => new DataBase(Path.Combine(dir, "SubiektGT.sdf"), "demo"));
		Uruchom();
		CzekajNaPolaczenie();
		// After the restart the server refuses the old password too.
		Assert.Throws<ServerException>(() => DataProvider.Loguj("demo", null));
		Assert.Equal(0, DataProvider.Loguj("nowe", null));
	}
}
