/*
 * Round-trip tests for the org.fg Serializer/Deserializer and the sORB client, over a real
 * loopback TCP connection so every value crosses the actual byte stream. A Serializer writes into
 * one socket and a Deserializer reads from its peer. Reads must mirror the writes type for type
 * and in the same order. Each batch ends with endDataStructure on both sides, plus flush on the
 * writer. The ORB tests connect an ORBClient to the same listener, accept its socket and answer
 * from EchoLoop on a thread, so the assertions see exactly what the client put on the wire. The
 * last two tests cover a dropped connection and a refused one.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Obiekty;
using org.fg;
using org.fg.sORB;
using serwer.test;
using Xunit;

public class SerializationTests : IDisposable
{
	TcpListener listener;
	TcpClient clientSide, serverSide;
	Serializer s;
	Deserializer d;

	// Serializer on one end of a loopback socket, Deserializer on the other.
	public SerializationTests()
	{
		// Port 0 lets the OS pick a free port, which is then read back from LocalEndpoint.
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		clientSide = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		// The connect already made is queued by the listener, so this accept returns its
		// server-side socket.
		serverSide = listener.AcceptTcpClient();
		// The writer and reader sit on opposite ends, so what s writes is what d reads.
		s = new Serializer(new FGSocketStream(clientSide.GetStream()));
		d = new Deserializer(new FGSocketStream(serverSide.GetStream()));
	}

	public void Dispose()
	{
		clientSide.Close();
		serverSide.Close();
		listener.Stop();
	}

	/// <summary>
	/// A customer with a null Email, a decimal, a flag, a long timestamp, two phones and an empty
	/// Cechy list, so nulls, empty lists and nested objects all cross the wire. It is built again
	/// as the expected value for the phone list.
	/// </summary>
	static Kontrahent NewKontrahent()
	{
		Kontrahent kh = new Kontrahent();
		kh.id = 17;
		kh.Symbol = "ABC";
		kh.Nazwa = "Łódzka Hurtownia";
		kh.Email = null;
		kh.Wojewodztwo = 5;
		kh.KredytMaksWartosc = 1500.50m;
		kh.KredytKupiecki = true;
		kh.UpdateTimeStamp = 636000000000000001L;
		kh.Telefony = new ArrayList();
		kh.Telefony.Add(new Telefon(false, 2, "601 200 300", "komórka", true));
		kh.Telefony.Add(new Telefon(true, 1, "42 600 00 00", "biuro", false));
		kh.Cechy = new ArrayList();
		return kh;
	}

	/// <summary>
	/// Prices are keyed by level in a Hashtable; level 1 is 10.00 net / 12.30 gross. Barcodes and a
	/// linked short item with a null description are nested too.
	/// </summary>
	static Towar NewTowar()
	{
		Towar tw = new Towar();
		tw.id = 3;
		tw.Symbol = "TW-1";
		tw.Nazwa = "Śruba";
		tw.JednostkaPrzelicznik = 1.000m;
		tw.IloscDostepna = 12.5m;
		tw.Ceny = new Hashtable();
		tw.Ceny.Add(1, new Cena(10.00m, 12.30m));
		tw.Ceny.Add(2, new Cena(9.50m, 11.69m));
		tw.Cechy = new ArrayList();
		tw.KodyKreskowe = new ArrayList();
		tw.KodyKreskowe.Add("5901234123457");
		tw.AsortymentPowiazany = new TowarShortInfo(4, "Nakrętka", null, 2m);
		return tw;
	}

	[Fact]
	public void EveryKindSerializerWrites_ComesBackEqual()
	{
		// The 123 ms part checks that writeDateTime keeps milliseconds.
		DateTime when = new DateTime(2024, 5, 17, 13, 45, 10, 123);
		ArrayList ints = new ArrayList(new object[] { 1, -2, int.MaxValue });
		ArrayList strings = new ArrayList(new object[] { "zażółć", "" });
		Hashtable h = new Hashtable();
		h.Add(7, 1.25m);
		h.Add(8, -3m);
		// One column of each cell type the serializer handles. The second row holds DBNull, zeros
		// and false.
		DataTable dt = new DataTable("Towary");
		dt.Columns.Add("Id", typeof(int));
		dt.Columns.Add("Ts", typeof(long));
		dt.Columns.Add("Nazwa", typeof(string));
		dt.Columns.Add("Data", typeof(DateTime));
		dt.Columns.Add("F", typeof(float));
		dt.Columns.Add("Cena", typeof(decimal));
		dt.Columns.Add("B", typeof(byte));
		dt.Columns.Add("Mobilny", typeof(bool));
		dt.Rows.Add(1, 2L, "Gwóźdź", when, 1.5f, 19.99m, (byte)7, true);
		dt.Rows.Add(2, -1L, DBNull.Value, when, 0f, 0m, (byte)0, false);

		s.writeInt32(-123456);
		s.writeLong(-9876543210123L);
		s.writeString("Zażółć gęślą jaźń");
		s.writeStringUTF8("kod ąę");
		s.writeDecimal(-1234.5600m);
		// decimal.MaxValue, the largest value the decimal encoding must carry.
		s.writeDecimal(79228162514264337593543950335m);
		s.writeDateTime(when);
		s.writeSingle(3.25f);
		s.writeBool(true);
		s.writeByte(200);
		s.writeArrayList(ints);
		s.writeArrayList(strings);
		s.writeArrayList(new ArrayList());
		s.writeArrayList(null);
		s.writeHashTable(h);
		s.writeHashTable(null);
		s.writeDataTable(dt);
		// Closes the structure so the reader's endDataStructure lines up with it; flush pushes the
		// bytes to the socket.
		s.endDataStructure();
		s.flush();

		Assert.Equal(-123456, d.readInt32());
		Assert.Equal(-9876543210123L, d.readLong());
		Assert.Equal("Zażółć gęślą jaźń", d.readString());
		Assert.Equal("kod ąę", d.readStringUTF8());
		// Compared as an invariant string because decimal equality ignores scale (1234.56m ==
		// 1234.5600m). This way the trailing zeros must survive too.
		Assert.Equal("-1234.5600", d.readDecimal().ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal(79228162514264337593543950335m, d.readDecimal());
		Assert.Equal(when, d.readDateTime());
		Assert.Equal(3.25f, d.readSingle());
		Assert.True(d.readBool());
		Assert.Equal((byte)200, d.readByte());
		Assert.Equal(ints.ToArray(), d.readArrayList().ToArray());
		Assert.Equal(strings.ToArray(), d.readArrayList().ToArray());
		Assert.Empty(d.readArrayList());
		Assert.Empty(d.readArrayList()); // a null list comes back empty, never null
		Hashtable h2 = d.readHashTable();
		Assert.Equal(2, h2.Count);
		Assert.Equal(1.25m, h2[7]);
		Assert.Equal(-3m, h2[8]);
		// Unlike a list, a null Hashtable comes back as null.
		Assert.Null(d.readHashTable());
		DataTable dt2 = d.readDataTable();
		d.endDataStructure();
		Assert.Equal("Towary", dt2.TableName);
		Assert.Equal(8, dt2.Columns.Count);
		Assert.Equal(typeof(decimal), dt2.Columns["Cena"].DataType);
		// Row 0 matches value for value, including the float, the byte and the decimal.
		Assert.Equal(dt.Rows[0].ItemArray, dt2.Rows[0].ItemArray);
		// The DBNull name comes back as an empty string, which is why row 1 is not compared by
		// ItemArray.
		Assert.Equal("", dt2.Rows[1]["Nazwa"]);
	}

	[Fact]
	public void ObiektyInRequest_ComeBackWithTheirListsAndPrices()
	{
		Dokument dok = new Dokument();
		dok.Dok_Id = 55;
		dok.Symbol = "FS 1/2024";
		dok.DataWystawienia = new DateTime(2024, 1, 2);
		dok.PlatnoscKredytKwota = 24.60m;
		dok.Pozycje = new ArrayList();
		Pozycja p = new Pozycja();
		p.TowarId = 3;
		p.TwNazwa = "Śruba";
		p.Ilosc = 2m;
		p.CenaBruttoPrzedRabatem = 12.30m;
		dok.Pozycje.Add(p);
		Wydruk w = new Wydruk(new byte[] { 0, 1, 255 }, Wydruk.TypWydruku.GRAFICZNY, "FS 1/2024");

		// Six arguments: three business objects, a null, a raw byte array and a Wydruk.
		Request req = new Request();
		req.Id_pda = "PDA-1";
		req.Tics = 42L;
		req.addArgument(NewKontrahent());
		req.addArgument(NewTowar());
		req.addArgument(dok);
		req.addArgument(null);
		req.addArgument(new byte[] { 9, 8 });
		req.addArgument(w);
		s.writeObject(req);
		s.endDataStructure();
		s.flush();

		Request r = (Request)d.readObject();
		d.endDataStructure();
		Assert.Equal("PDA-1", r.Id_pda);
		Assert.Equal(42L, r.Tics);
		// The null argument still counts.
		Assert.Equal(6, r.getArgumentsCount());

		Kontrahent kh = (Kontrahent)r.getArgument(0);
		Assert.Equal(17, kh.id);
		Assert.Equal("Łódzka Hurtownia", kh.Nazwa);
		Assert.Null(kh.Email);
		Assert.Equal(5, kh.Wojewodztwo);
		Assert.Equal(1500.50m, kh.KredytMaksWartosc);
		Assert.True(kh.KredytKupiecki);
		Assert.Equal(636000000000000001L, kh.UpdateTimeStamp);
		Assert.Equal(NewKontrahent().Telefony.ToArray(), kh.Telefony.ToArray());
		Assert.NotNull(kh.Cechy);
		Assert.Empty(kh.Cechy);

		Towar tw = (Towar)r.getArgument(1);
		Assert.Equal(3, tw.id);
		Assert.Equal(12.5m, tw.IloscDostepna);
		// GetCena(false, 2) is the gross price of level 2.
		Assert.Equal(11.69m, tw.GetCena(false, 2));
		Assert.Equal(10.00m, tw.GetCena(true, 1));
		Assert.Empty(tw.Cechy);
		Assert.Equal(new object[] { "5901234123457" }, tw.KodyKreskowe.ToArray());
		Assert.Equal("Nakrętka", tw.AsortymentPowiazany.Nazwa);
		Assert.Null(tw.AsortymentPowiazany.Opis);

		Dokument dok2 = (Dokument)r.getArgument(2);
		Assert.Equal(55, dok2.Dok_Id);
		Assert.Equal("FS 1/2024", dok2.Symbol);
		Assert.Equal(new DateTime(2024, 1, 2), dok2.DataWystawienia);
		Assert.Equal(24.60m, dok2.PlatnoscKredytKwota);
		Pozycja p2 = (Pozycja)Assert.Single(dok2.Pozycje);
		// Towar was never set on the sent position and stays null.
		Assert.Null(p2.Towar);
		Assert.Equal("Śruba", p2.TwNazwa);
		Assert.Equal(2m, p2.Ilosc);
		Assert.Equal(12.30m, p2.CenaBruttoPrzedRabatem);

		Assert.Null(r.getArgument(3));
		Assert.Equal(new byte[] { 9, 8 }, r.getArgument(4));
		Wydruk w2 = (Wydruk)r.getArgument(5);
		// GRAFICZNY arrives as Type 2, and the bytes 0 and 255 come through unchanged.
		Assert.Equal(2, w2.Type);
		Assert.Equal(new byte[] { 0, 1, 255 }, w2.Data);
		Assert.Equal("FS 1/2024", w2.Numer);
	}

	[Fact]
	public void ObjectWrittenTwice_IsTheSameObjectUntilTheStructureEnds()
	{
		// The same Error is added twice, and the Response is written twice in one structure.
		Error err = new Error();
		err.Msg = "Brak dokumentu w bazie danych";
		err.ErrorId = 4;
		Response rsp = new Response();
		rsp.addArgument(err);
		rsp.addArgument(err);
		s.writeObject(rsp);
		s.writeObject(rsp);
		s.endDataStructure();
		s.writeObject(rsp); // a reused object is sent whole again in the next structure
		s.endDataStructure();
		s.flush();

		Response r1 = (Response)d.readObject();
		// Inside one structure, a second write of the same object is read back as the same
		// instance.
		Assert.Same(r1, d.readObject());
		Error e1 = (Error)r1.getArgument(0);
		// The shared Error is one instance on the reading side as well.
		Assert.Same(e1, r1.getArgument(1));
		Assert.Equal("Brak dokumentu w bazie danych", e1.Msg);
		Assert.Equal(4, e1.ErrorId);
		d.endDataStructure();
		Response r2 = (Response)d.readObject();
		d.endDataStructure();
		// Once the structure has ended, the next read builds a new object.
		Assert.NotSame(r1, r2);
		Assert.Equal("Brak dokumentu w bazie danych", ((Error)r2.getArgument(0)).Msg);
	}

	// Answers each call on the accepted socket with a Response: method name, log-on flag, password digest, then the request's arguments.
	static void EchoLoop(TcpClient socket, int calls)
	{
		// One stream serves both directions: requests are read from it and responses written to
		// it.
		FGSocketStream stream = new FGSocketStream(socket.GetStream());
		Serializer ss = new Serializer(stream);
		Deserializer dd = new Deserializer(stream);
		for (int i = 0; i < calls; i++)
		{
			// A call arrives as method name, log-on flag, MD5 digest (only when the flag is true),
			// then one argument object, and ends with the structure end.
			string method = dd.readString();
			bool logOn = dd.readBool();
			string md5 = logOn ? dd.readString() : null;
			object arg = dd.readObject();
			dd.endDataStructure();
			Response rsp = new Response();
			rsp.addArgument(method);
			rsp.addArgument(logOn);
			rsp.addArgument(md5);
			// A Request's arguments are echoed one by one; for a LoginRequest only its Sha1Pass is
			// echoed.
			if (arg is Request)
				for (int k = 0; k < ((Request)arg).getArgumentsCount(); k++)
					rsp.addArgument(((Request)arg).getArgument(k));
			else if (arg is LoginRequest)
				rsp.addArgument(((LoginRequest)arg).Sha1Pass);
			ss.writeObject(rsp);
			ss.endDataStructure();
			ss.flush();
		}
		// The socket is closed after exactly `calls` answers, so a test must make that many
		// invokes.
		socket.Close();
	}

	[Fact]
	public void OrbCalls_CarryMethodAndArguments_AndReusedRequestTravelsWhole()
	{
		// The constructor connects at once; the accept below takes that connection.
		ORBClient client = new ORBClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		TcpClient orbSide = listener.AcceptTcpClient();
		// invoke blocks until a response arrives, so the echo loop must run on another thread;
		// three calls match the three invokes below.
		Thread server = new Thread(delegate() { EchoLoop(orbSide, 3); });
		server.Start();

		ORBObject remote = client.createRemoteObject("serwer.test.RemoteObject, serwer, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
		Request req = new Request();
		req.addArgument("Kowalski");
		req.addArgument(-1);
		Response r = (Response)remote.invoke("FindKontrahent", req);
		// The echoed method name, false for an ordinary call, a null digest, then the request's
		// two arguments.
		Assert.Equal(new object[] { "FindKontrahent", false, null, "Kowalski", -1 }, new object[] { r.getArgument(0), r.getArgument(1), r.getArgument(2), r.getArgument(3), r.getArgument(4) });

		// The Request is reused after clear. The count of 4 (name, flag, digest, date) shows that
		// only the new argument is sent.
		req.clear();
		req.addArgument(new DateTime(2024, 3, 1));
		r = (Response)remote.invoke("findDokument", req);
		Assert.Equal("findDokument", r.getArgument(0));
		Assert.Equal(4, r.getArgumentsCount());
		Assert.Equal(new DateTime(2024, 3, 1), r.getArgument(3));

		LoginRequest login = new LoginRequest();
		login.Sha1Pass = SGTM.AppCode.Kryptografia.AlgSHA1.EncryptAndGetString("abc");
		// invokeLogOn sends the flag true and the MD5 digest, followed by the LoginRequest.
		r = (Response)remote.invokeLogOn("loguj", login, SGTM.AppCode.Kryptografia.AlgMD5.EncryptAndGetString("abc"));
		Assert.Equal(true, r.getArgument(1));
		// The digest strings the two helpers must yield for "abc"; index 2 is the MD5 sent with
		// the call, index 3 the LoginRequest's SHA-1 password.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", r.getArgument(2));
		Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", r.getArgument(3));

		// Waits for the loop to finish its three answers and close its socket before the client is
		// released.
		server.Join();
		remote.release();
		client.disConnect();
	}

	[Fact]
	public void LostConnection_Throws()
	{
		ORBClient client = new ORBClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		TcpClient orbSide = listener.AcceptTcpClient();
		// The server side is closed before any call is made.
		orbSide.Close();
		ORBObject remote = client.createRemoteObject("serwer.test.RemoteObject, serwer");
		// The first invoke on the dead connection must fail with an IOException or a subclass of
		// it.
		Assert.ThrowsAny<IOException>(delegate() { remote.invoke("Ping", new Request()); });
		client.disConnect();
	}

	[Fact]
	public void ConnectingWhereNoServerListens_Throws()
	{
		// The port is taken before Stop, so nothing listens on it any more.
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		// Because the constructor connects at once, the refusal comes out as a SocketException.
		Assert.ThrowsAny<SocketException>(delegate() { new ORBClient("127.0.0.1", port); });
	}
}
