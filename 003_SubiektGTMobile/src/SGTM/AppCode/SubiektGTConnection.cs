/*
 * Wraps a remote-object connection to a server so the rest of the client can call server
 * operations as ordinary typed methods. Connect builds the ORBClient and its remote object. Loguj
 * authenticates and creates the shared Request, which carries the device ID and the server's time.
 * Most later calls clear that Request, append positional arguments, invoke a named remote
 * operation and cast the first argument of the reply to the expected type. Every call runs under
 * one lock because all methods use the same remote object and shared Request, and closeConnection
 * releases the remote object and disconnects.
 */
using System;
using System.Data;
using System.Collections;

using org.fg.sORB;
using serwer.test;
using Obiekty;

namespace SGTM.AppCode
{
    public class SubiektGTConnection
    {
	/// <summary>
	/// Guards every remote call. The shared req and remoteObject are used by all methods, so two
	/// threads interleaving clear() and addArgument() on req could send a mix of both calls'
	/// arguments.
	/// </summary>
	object lockObject = new object();
	/// <summary>
	/// Shared request reused by most calls. Loguj replaces it with one carrying Id_pda and Tics,
	/// while Ping and the two permission calls create a bare one if none exists. The other methods
	/// call req.clear() directly, so one of those must have run first.
	/// </summary>
	serwer.test.Request req;
	org.fg.sORB.ORBClient client = null;
	/// <summary>
	/// Proxy created by Connect; every server operation goes through its invoke or invokeLogOn.
	/// </summary>
	org.fg.sORB.ORBObject remoteObject;

	// informacje zwracane zalogowanemu
	public int idMag;
	/// <summary>
	/// Filled from the LoginResponse in Loguj. Before a successful login they keep their default
	/// values (0, false, null).
	/// </summary>
	public bool emailOK;
	public string dataBaseGUID;
	public int cechaKh;

	// techniczne
	public void closeConnection()
	{
	    // Any exception is swallowed, including a null reference when Connect never succeeded, so
	    // closing an unconnected or already closed instance shows nothing to the caller.
	    lock (lockObject)
	    {
		try
		{
		    remoteObject.release();
		    client.disConnect();
		}
		catch (Exception)
		{ }
	    }
	}
	public bool Connect(string IP, int port)
	{
	    lock (lockObject)
	    {
		// A null or empty address returns false at once, without creating a client; the port is
		// passed on unchecked.
		if (IP == null || IP == "")
		    return false;
		try
		{
		    // If creating the remote object throws, client already holds the new ORBClient while
		    // remoteObject keeps its previous value; the caller only sees false.
		    client = new ORBClient(IP, port);
		    // The assembly-qualified type name selects which server class the proxy is bound to.
		    remoteObject = client.createRemoteObject("serwer.test.RemoteObject, serwer, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
		    return true;
		}
		catch (Exception)
		{
		    return false; ;
		}
	    }
	}

	// handlewanie klasy Podmiot
	public string GetPodmiotDetails()
	{
	    return "test";
	}

	// pytanie o wersję serwera i dostępność
	public APPVersion WersjaSerwera()
	{
	    lock (lockObject)
	    {
		// This local req hides the shared field, so this call neither needs nor changes the login
		// Request. A reply that is not an APPVersion throws InvalidCastException unwrapped.
		APPVersion req = new APPVersion();
		req.ProductVersion = Globals.WersjaKlienta;
		APPVersion res = (APPVersion)remoteObject.invoke("ProduktVersion", req);

		return res;
	    }
	}
	public int Ping()
	{
	    lock (lockObject)
	    {
		// Creates the shared Request if no login has happened yet, so Ping works straight after
		// Connect. The result is the first reply argument unboxed to int, and a reply that is not
		// a Response throws InvalidCastException.
		if (req == null)
		    req = new Request();
		else
		    req.clear();
		Response rsp = (Response)remoteObject.invoke("Ping", req);
		return (int)rsp.getArgument(0);
	    }
	}


	// uprawnienia
	public long GetUprawnieniaTimestamp()
	{
	    lock (lockObject)
	    {
		// Creates req lazily, the same way as Ping. The reply is checked by type: an Error becomes
		// a ServerException carrying the server's Msg, and any other object becomes a generic
		// exception.
		if (req == null)
		    req = new Request();
		else
		    req.clear();
		object resObj = remoteObject.invoke("GetUprawnieniaTimestamp", req);
		if (resObj is Response)
		{
		    return (long)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public DataTable GetUprawnienia()
	{
	    lock (lockObject)
	    {
		if (req == null)
		    req = new Request();
		else
		    req.clear();
		object resObj = remoteObject.invoke("GetUprawnienia", req);
		if (resObj is Response)
		{
		    return (DataTable)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}

	// logowanie
	public string Loguj(string haslo)
	{
	    lock (lockObject)
	    {
		// Built fresh rather than from the shared req, because that one is only created from this
		// call's reply. Both the current and the old device ID are sent.
		LoginRequest req = new LoginRequest();
		req.Id_pda = PDA.ID;
		req.Id_pda_old = PDA.OldID;
		// The password is hashed twice: the SHA-1 string goes inside the request, and the MD5
		// string is passed separately to invokeLogOn.
		req.Sha1Pass = Kryptografia.AlgSHA1.EncryptAndGetString(haslo);

		try
		{
		    object obj = remoteObject.invokeLogOn("loguj", req, Kryptografia.AlgMD5.EncryptAndGetString(haslo));
		    if (obj is Error)
		    {
			// Thrown inside the try but not caught by the InvalidCastException handler below, so
			// the Error object reaches the caller inside the ServerException.
			throw new ServerException("Loguj", (Error)obj);
		    }
		    LoginResponse res = (LoginResponse)obj;
		    // Replaces any Request created earlier by Ping or the permission calls, so later calls
		    // carry this device's ID and the Time value from the login reply.
		    this.req = new Request();
		    this.req.Id_pda = PDA.ID;
		    this.req.Tics = res.Time;
		    this.dataBaseGUID = res.GUID;
		    this.idMag = res.IdMagazynu;
		    this.emailOK = res.EmailOK;
		    this.cechaKh = res.CechaKh;
		    return res.Rola;
		}
		catch (InvalidCastException e)
		{
		    // Reached when the reply is neither an Error nor a LoginResponse.
		    throw new ServerException("Loguj");
		}
	    }
	}
	public int getCechaServer()
	{
	    lock (lockObject)
	    {
		// Any reply that is not a Response, a server Error included, is reported only as a
		// ServerException named after the remote operation, without the server's message. Many
		// methods below follow this cast-and-catch pattern.
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("GetCechaKh", req);
		    return (int)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("GetCechaKh");
		}
	    }
	}

	// wyszukiwanie kontrahentów
	public ArrayList FindKontrahent(string nazwa, string ulica, string miejscowosc, string NIP,
	    int idGrupy, int idCechy, int ileWierszy)
	{
	    // The Request has no argument names, only positions, so the order of these eight additions
	    // is what the remote FindKontrahent receives. The sort field from Settings goes last.
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(nazwa);
		req.addArgument(ulica);
		req.addArgument(miejscowosc);
		req.addArgument(NIP);
		req.addArgument(idGrupy);
		req.addArgument(idCechy);
		req.addArgument(ileWierszy);
		req.addArgument(Settings.KontrahentFind_poleSortowane);
		try
		{
		    Response res = (Response)remoteObject.invoke("FindKontrahent", req);
		    return (ArrayList)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("FindKontrahent");
		}
	    }
	}
	public ArrayList FindKontrahentInstynkt(string klucz, int ileInstynkt, int ilePorcja)
	{
	    lock (lockObject)
	    {
		// Sends the key, the batch size ilePorcja and the Settings sort field, in that order, to
		// the remote operation spelled FindKontrahentInsTYNKT.
		req.clear();
		req.addArgument(klucz);
		req.addArgument(ilePorcja);
		req.addArgument(Settings.KontrahentFind_poleSortowane);
		try
		{
		    Response res = (Response)remoteObject.invoke("FindKontrahentInsTYNKT", req);
		    return (ArrayList)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("FindKontrahentInsTYNKT");
		}
	    }
	}
	public DataTable GetMoreKontrahent(int porcja, bool tylkoId)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(porcja);
		req.addArgument(tylkoId);
		// Uses the type-checked reply pattern. A Response yields its first argument as a
		// DataTable, and an Error becomes a ServerException with its Msg.
		object resObj = remoteObject.invoke("getMoreKontrahent", req);
		if (resObj is Response)
		{
		    return (DataTable)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public bool kontrahentUpToDate(long timestamp, int id)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(timestamp);
		req.addArgument(id);
		// timestamp is sent before id. The bool answer is unboxed directly from the first reply
		// argument, so a null there would throw NullReferenceException.
		object resObj = remoteObject.invoke("kontrahentUpToDate", req);
		if (resObj is Response)
		{
		    return (bool)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public Kontrahent ViewKontrahentDetails(int id)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(id);
		object resObj = remoteObject.invoke("ViewKontrahentDetails", req);
		if (resObj is Response)
		{
		    return (Kontrahent)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}


	// dodawanie i aktualizacja kontrahentów
	public long UpdateKontrahent(Kontrahent k)
	{
	    lock (lockObject)
	    {
		req.clear();
		// The whole Kontrahent object is sent as a single argument, and the reply's first argument
		// is read as a long.
		req.addArgument(k);
		object resObj = remoteObject.invoke("UpdateKontrahent", req);
		if (resObj is Response)
		{
		    return (long)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd.");
	    }
	}
	public DataTable AddKontrahent(Kontrahent newKontrahent)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(newKontrahent);
		// The remote name is the lower-case addKontrahent, and the first reply argument is cast to
		// DataTable.
		object resObj = remoteObject.invoke("addKontrahent", req);
		if (resObj is Response)
		{
		    return (DataTable)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd.");
	    }
	}


	// dane o kontrahentach pomocnicze przydatne przy kontrahencie
	public DataTable pokazNaleznosci(int khId)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(khId);
		try
		{
		    // A reply that is not a Response becomes a ServerException named pokazNaleznosci.
		    Response res = (Response)remoteObject.invoke("pokazNaleznosci", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("pokazNaleznosci");
		}
	    }
	}
	public DataTable SumyZINKontrahenta(int khId)
	{	
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(khId);
		try
		{
		    Response res = (Response)remoteObject.invoke("SumyZINKontrahenta", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("SumyZINKontrahenta");
		}
	    }
	}
	public DataTable getRabaty()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getRabaty", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getRabaty");
		}
	    }
	}
	public DataTable getKredyty()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    // The remote operation is formyPlatnosci, and that name, not getKredyty, is what the
		    // ServerException carries.
		    Response res = (Response)remoteObject.invoke("formyPlatnosci", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("formyPlatnosci");
		}
	    }
	}

	public DataTable getPoziomyVAT()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    // Calls the remote getStawkiVAT; the first reply argument is cast to DataTable.
		    Response res = (Response)remoteObject.invoke("getStawkiVAT", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getStawkiVAT");
		}
	    }
	}
	public Hashtable getPoziomyCen()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    // The remote name getTowaryPoziomyCen differs from the method name; the first reply
		    // argument is cast to Hashtable.
		    Response res = (Response)remoteObject.invoke("getTowaryPoziomyCen", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getTowaryPoziomyCen");
		}
	    }
	}
	public Hashtable getNazwyWlasne()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getTowaryNazwyWlasne", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getTowaryNazwyWlasne");
		}
	    }
	}

	// komplety
	public DataTable ViewKompletDetails(int id)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(id);
		try
		{
		    Response res = (Response)remoteObject.invoke("ViewKompletDetails", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("ViewKompletDetails");
		}
	    }
	}
	public Hashtable getDostepneGrupyTw()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    // Calls the remote getTowaryGrupy.
		    Response res = (Response)remoteObject.invoke("getTowaryGrupy", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getTowaryGrupy");
		}
	    }
	}

	// kraje, województwa
	public Hashtable getPanstwa()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getPanstwa", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getPanstwa");
		}
	    }
	}
	public Hashtable getWojewodztwa()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getWojewodztwa", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getWojewodztwa");
		}
	    }
	}
	public Hashtable getKategorie()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getKategorie", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getKategorie");
		}
	    }
	}
	public Hashtable getCechyKontrahentow()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getCechyKontrahentow", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getCechyKontrahentow");
		}
	    }
	}
	public Hashtable getCechyTowarow()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    // Calls getTowaryCechy. The other lookups under this heading use the same name for the
		    // method and the remote operation.
		    Response res = (Response)remoteObject.invoke("getTowaryCechy", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getTowaryCechy");
		}
	    }
	}
	public Hashtable getGrupyKontrahentow()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getGrupyKontrahentow", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getGrupyKontrahentow");
		}
	    }
	}
	public Hashtable getRodzajeKontaktowKontrahentow()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("getRodzajeKontaktowKontrahentow", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("getRodzajeKontaktowKontrahentow");
		}
	    }
	}


	// synchronizacja
	public byte[] CheckTableModtimes(long localModTime)
	{
	    lock (lockObject)
	    {
		req.clear();
		// localModTime is sent as a long. The reply's first argument comes back as a raw byte
		// array, which the caller interprets.
		req.addArgument(localModTime);
		try
		{
		    Response res = (Response)remoteObject.invoke("CheckTableModtimes", req);
		    return (byte[])res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("CheckTableModtimes");
		}
	    }
	}
	public DataTable GetTable(TableEnum table)
	{
	    lock (lockObject)
	    {
		req.clear();
		// The enum is sent as its int value, so changing the TableEnum numbering changes what the
		// server receives.
		req.addArgument((int)table);
		try
		{
		    Response res = (Response)remoteObject.invoke("GetTable", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("GetTable");
		}
	    }
	}
	public ArrayList FindTowar(string symbolNazwa, int rodzaj, int grupa, string opis, int rozmiarPorcji, bool nieZerowe)
	{
	    lock (lockObject)
	    {
		// As in FindKontrahent, arguments go by position with the Settings sort field last;
		// rozmiarPorcji comes before nieZerowe.
		req.clear();
		req.addArgument(symbolNazwa);
		req.addArgument(rodzaj);
		req.addArgument(grupa);
		req.addArgument(opis);
		req.addArgument(rozmiarPorcji);
		req.addArgument(nieZerowe);
		req.addArgument(Settings.TowarFind_poleSortowane);
		try
		{
		    Response res = (Response)remoteObject.invoke("FindTowar", req);
		    return (ArrayList)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("FindTowar");
		}
	    }
	}

	// synchronizacja towarów i kontrahentów
	public Hashtable TowarSynchronizationInfo(DataTable lokalne)
	{
	    lock (lockObject)
	    {
		Response res;

		req.clear();
		req.addArgument(lokalne);
		try
		{
		    // Unlike its neighbours, this method does not wrap a failed cast. The catch only
		    // rethrows, so an InvalidCastException from a reply that is not a Response reaches the
		    // caller unchanged.
		    res = (Response)remoteObject.invoke("TowarSynchronizationInfo", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (Exception e)
		{
		    throw;
		}
	    }
	}
	public Hashtable KontrahenciSynchronizationInfo(DataTable lokalne)
	{
	    lock (lockObject)
	    {
		Response res;

		req.clear();
		req.addArgument(lokalne);
		try
		{
		    // Rethrows the same way as TowarSynchronizationInfo. The local DataTable is the only
		    // argument sent.
		    res = (Response)remoteObject.invoke("KontrahenciSynchronizationInfo", req);
		    return (Hashtable)res.getArgument(0);
		}
		catch (Exception e)
		{
		    throw;
		}
	    }
	}

	// szybkie wyszukiwanie
	public ArrayList FindTowarInstynkt(string klucz, int ileInstynkt, int rozmiarPorcji, bool nieZerowe)
	{
	    lock (lockObject)
	    {
		req.clear();
		// Sends the key, batch size, nieZerowe and the sort field. The ServerException is named
		// FindTowarInstynkt, while the remote operation is FindTowarInsTYNKT.
		req.addArgument(klucz);
		req.addArgument(rozmiarPorcji);
		req.addArgument(nieZerowe);
		req.addArgument(Settings.TowarFind_poleSortowane);
		try
		{
		    Response res = (Response)remoteObject.invoke("FindTowarInsTYNKT", req);
		    return (ArrayList)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("FindTowarInstynkt");
		}
	    }
	}
	public DataTable GetMoreTowar(int porcja)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(porcja);
		object resObj = remoteObject.invoke("getMoreTowar", req);
		if (resObj is Response)
		{
		    return (DataTable)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public Towar ViewTowarDetails(int id)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(id);
		// The int overload calls ViewTowarDetails and the string overload calls
		// ViewTowarDetails_BarCode. Both return the first reply argument as a Towar.
		object resObj = remoteObject.invoke("ViewTowarDetails", req);
		if (resObj is Response)
		{
		    return (Towar)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public Towar ViewTowarDetails(string barCode)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(barCode);
		object resObj = remoteObject.invoke("ViewTowarDetails_BarCode", req);
		if (resObj is Response)
		{
		    return (Towar)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}

	// do synchronizacji nowszych i brakujących towarów
	public bool towarUpToDate(long timestamp, int id)
	{
	    lock (lockObject)
	    {
		Response res;

		req.clear();
		req.addArgument(timestamp);
		req.addArgument(id);
		try
		{
		    // Sends the same positional pair as kontrahentUpToDate, timestamp then id; a reply
		    // that is not a Response becomes a ServerException.
		    res = (Response)remoteObject.invoke("towarUpToDate", req);
		    return (bool)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("towarUpToDate");
		}
	    }
	}

	// stany i ceny magazynowe
	public object[] IloscMagazynowa(int id)
	{
	    lock (lockObject)
	    {
		Response res;

		req.clear();
		req.addArgument(id);
		try
		{
		    res = (Response)remoteObject.invoke("IloscMagazynowa", req);
		    // Returns the first three reply arguments untyped and in reply order, and the caller
		    // casts each one.
		    return new object[] {
			res.getArgument(0), 
			res.getArgument(1),
			res.getArgument(2)
		    };
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("IloscMagazynowa");
		}
	    }
	}
	public bool stanUpToDate(long timestamp, int id)
	{
	    lock (lockObject)
	    {
		Response res;

		req.clear();
		req.addArgument(timestamp);
		req.addArgument(id);
		try
		{
		    res = (Response)remoteObject.invoke("stanUpToDate", req);
		    // The bool is unboxed straight from the first reply argument, as in towarUpToDate.
		    return (bool)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("stanUpToDate");
		}
	    }
	}

	// wystawianie dokumentu
	public ArrayList WystawDokument(Dokument d)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(d);
		// WystawDokument is overloaded. This version calls wystawDokument and returns an
		// ArrayList; the KP version calls wystawKP and returns a KPResult.
		object resObj = remoteObject.invoke("wystawDokument", req);
		if (resObj is Response)
		{
		    return (ArrayList)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}

	// wydruki 
	public Wydruk GetFile(int dokId, byte typPliku, bool KP)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(dokId);
		req.addArgument(typPliku);
		req.addArgument(KP);
		// GetFile sends one document id to printDokument, and GetFiles sends an ArrayList of ids
		// to printDokuments. Both then send typPliku and the KP flag in the same order.
		object resObj = remoteObject.invoke("printDokument", req);
		if (resObj is Response)
		{
		    return (Wydruk)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public Wydruk GetFiles(ArrayList dokId, byte typPliku, bool KP)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(dokId);
		req.addArgument(typPliku);
		req.addArgument(KP);
		object resObj = remoteObject.invoke("printDokuments", req);
		if (resObj is Response)
		{
		    return (Wydruk)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}

	// synchronizacja dokumentów
	public ArrayList GetDocToSynchronize(Hashtable ht)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(ht);
		object resObj = remoteObject.invoke("GetDocToSynchronize", req);
		if (resObj is Response)
		{
		    return (ArrayList)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}

	// maile
	public void WyslijDokument(int dokId, string email, bool KP)
	{
	    lock (lockObject)
	    {
		object resObj;

		req.clear();
		req.addArgument(dokId);
		req.addArgument(email);
		req.addArgument(KP);
		// A Response means success and its contents are not read; only an Error or some other
		// object throws.
		resObj = remoteObject.invoke("wyslijEmail", req);
		if (resObj is Response)
		{
		    return;
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public bool CanSendEmail()
	{
	    lock (lockObject)
	    {
		object resObj;
		req.clear();
		// Asks the server every time, separately from the emailOK field filled at login.
		resObj = remoteObject.invoke("emailOK", req);
		if (resObj is Response)
		{
		    return (bool)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public KPResult WystawDokument(KP d)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(d);
		object resObj = remoteObject.invoke("wystawKP", req);
		if (resObj is Response)
		{
		    return (KPResult)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}

	// handling dokumentów
	public ArrayList FindDokument(DateTime odData, DateTime doData,
							int khId,
							int dokTyp, int dokPodtyp,
							bool naleznosci, bool tylkoMoje,
							int sortujWg, int rozmiarPorcji)
	{
	    lock (lockObject)
	    {
		// Arguments are not sent in parameter order: rozmiarPorcji goes before tylkoMoje and
		// sortujWg. Reordering here changes which value sits at each position of the request.
		req.clear();
		req.addArgument(odData);
		req.addArgument(doData);
		req.addArgument(khId);
		req.addArgument(dokTyp);
		req.addArgument(dokPodtyp);
		req.addArgument(naleznosci);
		req.addArgument(rozmiarPorcji);
		req.addArgument(tylkoMoje);
		req.addArgument(sortujWg);
		try
		{
		    Response res = (Response)remoteObject.invoke("findDokument", req);
		    return (ArrayList)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("findDokument");
		}
	    }
	}
	public int GetNaglowkiDokumentow(DataTable pominId, DateTime odData, DataTable khId,
						    bool naleznosci, bool wszyscyKh, int rozmiarPorcji)
	{
	    lock (lockObject)
	    {
		// Sends the DataTables pominId and khId on either side of odData, then the two flags and
		// the batch size. The first reply argument is read as an int.
		req.clear();
		req.addArgument(pominId);
		req.addArgument(odData);
		req.addArgument(khId);
		req.addArgument(naleznosci);
		req.addArgument(wszyscyKh);
		req.addArgument(rozmiarPorcji);
		try
		{
		    Response res = (Response)remoteObject.invoke("GetNaglowkiDokumentow", req);
		    return (int)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("GetNaglowkiDokumentow");
		}
	    }
	}
	public DataTable GetMoreDokument(int porcja)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(porcja);
		object resObj = remoteObject.invoke("getMoreDokument", req);
		if (resObj is Response)
		{
		    return (DataTable)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public Dokument ViewDokumentDetails(int id)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(id);
		object resObj = remoteObject.invoke("viewDokumentDetails", req);
		if (resObj is Response)
		{
		    return (Dokument)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}
	public DataTable GetParametryDokumentow()
	{
	    lock (lockObject)
	    {
		req.clear();
		try
		{
		    Response res = (Response)remoteObject.invoke("parametryDokumentow", req);
		    return (DataTable)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("parametryDokumentow");
		}
	    }
	}
	public bool PotwierdzDokument(string guid)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(guid);
		try
		{
		    Response res = (Response)remoteObject.invoke("PotwierdzDokument", req);
		    // A null first argument yields false. Without this check, the unboxing cast below
		    // would throw NullReferenceException, which the InvalidCastException handler does not
		    // catch.
		    if ((Object)res.getArgument(0) == null)
			return false;
		    return (bool)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("PotwierdzDokument");
		}
	    }
	}
	public bool PotwierdzKP(string guid)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(guid);
		try
		{
		    Response res = (Response)remoteObject.invoke("PotwierdzKP", req);
		    // Turns a null first argument into false, as PotwierdzDokument does, here against the
		    // remote PotwierdzKP.
		    if ((Object)res.getArgument(0) == null)
			return false;
		    return (bool)res.getArgument(0);
		}
		catch (InvalidCastException e)
		{
		    throw new ServerException("PotwierdzKP");
		}
	    }
	}
	public Hashtable GetKwotyPozostale(Hashtable kwotyLokalne)
	{
	    lock (lockObject)
	    {
		req.clear();
		req.addArgument(kwotyLokalne);
		// The local Hashtable is sent whole to GetDocKwotyPozostale, and the server's Hashtable
		// comes back as the first reply argument.
		object resObj = remoteObject.invoke("GetDocKwotyPozostale", req);
		if (resObj is Response)
		{
		    return (Hashtable)((Response)resObj).getArgument(0);
		}
		else if (resObj is Error)
		{
		    throw new ServerException(((Error)resObj).Msg);
		}
		else
		    throw new Exception("Nieznany błąd");
	    }
	}

    }
}
