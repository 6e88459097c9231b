// Stand-in for the office server "serwer" (the Subiekt GT side that mobilny Subiekt talks to), used because that program can't be had
// here. It answers the remote methods SubiektGTConnection calls from its own data file dane.xml (a user, customers, goods, dictionaries,
// document parameters, documents) and stores there what the calls change. Written from the client's calls, not from the real server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Obiekty;

namespace serwer.test
{
	public class RemoteObject
	{
		static readonly object zamek = new object();
		static readonly CultureInfo CI = CultureInfo.InvariantCulture;
		static DataSet dane;
		static string plik;
		static DateTime wczytany; // czas zmiany pliku przy ostatnim wczytaniu albo zapisie
		static long ostatniZnacznik;
		static Hashtable sesje = new Hashtable(); // czas logowania (Tics) -> wiersz użytkownika

		// stan wyszukiwania tego połączenia, czytany porcjami przez getMore…
		List<DataRow> khWynik, twWynik, dokWynik;
		int khPorcja, twPorcja, dokPorcja;
		bool dokNaglowki;

		// słowniki zwracane jako Hashtable id -> nazwa; indeks to numer tabeli (Obiekty.TableEnum) w GetTable
		static readonly string[] slowniki = { "CechyKontrahentow", "GrupyKontrahentow", "Panstwa", null, null, "RodzajeKontaktowKontrahentow",
			"Wojewodztwa", "TowaryCechy", "TowaryGrupy", "TowaryNazwyWlasne", "TowaryPoziomyCen", null, "Kategorie" };

		public static void Wczytaj(string sciezka)
		{
			plik = sciezka;
			dane = new DataSet();
			dane.ReadXml(sciezka);
			wczytany = File.GetLastWriteTimeUtc(sciezka);
		}

		static void Zapisz()
		{
			dane.WriteXml(plik);
			wczytany = File.GetLastWriteTimeUtc(plik);
		}

		/// <summary>Wykonuje jedno wywołanie; zwraca Response, Error, APPVersion albo LoginResponse.</summary>
		public object Wywolaj(string metoda, object arg)
		{
			lock (zamek)
			{
				try
				{
					// dane zmienione w biurze (np. nowe hasło użytkownika) obowiązują od następnego wywołania
					if (File.GetLastWriteTimeUtc(plik) != wczytany)
						Wczytaj(plik);
					if (metoda == "ProduktVersion")
					{
						APPVersion v = new APPVersion();
						v.ServerAllowConnection = SGTM.AppCode.Globals.AllowConnection(((APPVersion)arg).ProductVersion);
						v.ProductVersion = S(Jeden("Podmiot"), "Wersja");
						return v;
					}
					if (metoda == "loguj")
						return Loguj((LoginRequest)arg);
					Request q = (Request)arg;
					if (metoda == "Ping")
						return Odp(q.Tics == 0 || sesje.ContainsKey(q.Tics) ? 0 : 1);
					if (!sesje.ContainsKey(q.Tics))
						return Blad(3, (string)Common.Errors.ErrorList[3]);
					return Metoda(metoda, q);
				}
				catch (Exception e)
				{
					return Blad(4, e.Message);
				}
			}
		}

		object Loguj(LoginRequest l)
		{
			DataRow u = W("Uzytkownik").FirstOrDefault(r => string.Equals(S(r, "Haslo"), l.Sha1Pass, StringComparison.OrdinalIgnoreCase));
			if (u == null)
				return Blad(1, (string)Common.Errors.ErrorList[1]);
			LoginResponse o = new LoginResponse();
			o.Time = Znacznik();
			o.GUID = S(Jeden("Podmiot"), "GUID");
			o.IdMagazynu = I(u, "IdMagazynu");
			o.EmailOK = B(u, "EmailOK");
			o.CechaKh = I(u, "CechaKh");
			o.Rola = S(u, "Rola");
			sesje[o.Time] = u;
			return o;
		}

		Response Metoda(string metoda, Request q)
		{
			Func<int, object> a = q.getArgument;
			DataRow u = (DataRow)sesje[q.Tics];
			switch (metoda)
			{
				case "GetUprawnieniaTimestamp":
					return Odp(L(u, "UprawnieniaTimestamp"));
				case "GetUprawnienia":
					return Odp(Slownik(14));
				case "GetCechaKh":
					return Odp(I(u, "CechaKh"));
				case "emailOK":
					return Odp(B(u, "EmailOK"));

				// kontrahenci
				case "FindKontrahent":
				case "FindKontrahentInsTYNKT":
				{
					bool instynkt = metoda == "FindKontrahentInsTYNKT";
					string nazwa = (string)a(0), ulica = instynkt ? null : (string)a(1), miasto = instynkt ? null : (string)a(2), nip = instynkt ? null : (string)a(3);
					int grupa = instynkt ? -1 : (int)a(4), cecha = instynkt ? -1 : (int)a(5), cechaSerwer = I(u, "CechaKh");
					khPorcja = (int)a(instynkt ? 1 : 6);
					string pole = (int)a(instynkt ? 2 : 7) == 0 ? "Symbol" : "Nazwa";
					khWynik = W("Kontrahent").Where(r => !B(r, "Zablokowany")
						&& (Zawiera(S(r, "Symbol"), nazwa) || Zawiera(S(r, "Nazwa"), nazwa) || !instynkt && Zawiera(S(r, "PelnaNazwa"), nazwa))
						&& Zawiera(S(r, "Ulica"), ulica) && Zawiera(S(r, "Miejscowosc"), miasto) && Zawiera(S(r, "NIP"), nip)
						&& (grupa == -1 || (grupa == -2 ? I(r, "Grupa") <= 0 : I(r, "Grupa") == grupa))
						&& (cecha == -1 || Lista(r, "Cechy").Contains(cecha)) && (cechaSerwer == -1 || Lista(r, "Cechy").Contains(cechaSerwer)))
						.OrderBy(r => S(r, pole), StringComparer.CurrentCultureIgnoreCase).ToList();
					return Odp(Licznik(khWynik, khPorcja));
				}
				case "getMoreKontrahent":
					if ((bool)a(1))
						return Odp(Wypelnij(Tabela("Id:Int32"), khWynik, r => new object[] { I(r, "id") }));
					return Odp(Wypelnij(Tabela("Symbol", "Nazwa", "Id:Int32"), Porcja(khWynik, khPorcja, (int)a(0)),
						r => new object[] { S(r, "Symbol"), S(r, "Nazwa"), I(r, "id") }));
				case "kontrahentUpToDate":
					return Odp(L(Kh((int)a(1)), "UpdateTimeStamp") == (long)a(0));
				case "ViewKontrahentDetails":
					return Odp(DajKontrahenta(Kh((int)a(0))));
				case "UpdateKontrahent":
				{
					Kontrahent k = (Kontrahent)a(0);
					k.UpdateTimeStamp = Znacznik();
					ZapiszKh(k, Kh(k.id));
					return Odp(k.UpdateTimeStamp);
				}
				case "addKontrahent":
				{
					Kontrahent k = (Kontrahent)a(0);
					if (W("Kontrahent").Any(r => S(r, "Symbol") == k.Symbol))
						throw new Exception("Kontrahent o podanym symbolu już istnieje");
					k.id = NoweId("Kontrahent", "id");
					k.UpdateTimeStamp = Znacznik();
					DataRow nowy = T("Kontrahent").NewRow();
					T("Kontrahent").Rows.Add(nowy);
					ZapiszKh(k, nowy);
					DataTable t = Tabela("id:Int32", "timestamp:Int64");
					t.Rows.Add(k.id, k.UpdateTimeStamp);
					return Odp(t);
				}
				case "pokazNaleznosci":
					return Odp(Wypelnij(Tabela("Id:Int32", "NrPelny", "DataWyst:DateTime", "Wartosc:Decimal", "PozostaloDoZaplaty:Decimal", "TerminPl:DateTime"),
						Wiersze("Dokument", "KontrahentId", (int)a(0)).Where(r => D(r, "PozostaloDoZaplaty") > 0),
						r => new object[] { I(r, "Dok_Id"), S(r, "Symbol"), Data(r, "DataWystawienia"), D(r, "Wartosc"), D(r, "PozostaloDoZaplaty"), Data(r, "PlatnoscKredytTerminRealizacji") }));
				case "SumyZINKontrahenta":
				{
					Kontrahent k = DajKontrahenta(Kh((int)a(0)));
					DataTable t = Tabela("Suma:Decimal");
					foreach (decimal s in new decimal[] { k.SumaNaleznosci, k.SumaZobowiazan, k.SplatyNaleznosci, k.SplatyZobowiazan, k.LiczbaKredytowanychDokumentow })
						t.Rows.Add(s);
					return Odp(t);
				}
				case "KontrahenciSynchronizationInfo":
				{
					Hashtable h = new Hashtable();
					DataTable lok = (DataTable)a(0);
					int cechaSerwer = I(u, "CechaKh");
					List<DataRow> moje = W("Kontrahent").Where(r => cechaSerwer == -1 || Lista(r, "Cechy").Contains(cechaSerwer)).ToList();
					foreach (DataRow l in lok.Rows)
					{
						int id = Convert.ToInt32(l[0]);
						if (id <= 0)
							continue; // dodany w urządzeniu, jeszcze nie wysłany
						DataRow r = moje.FirstOrDefault(x => I(x, "id") == id);
						if (r == null)
							h[id] = 1;
						else if (L(r, "UpdateTimeStamp") != Convert.ToInt64(l[1]))
							h[id] = 2;
						else if (D(r, "SumaNaleznosci") != Convert.ToDecimal(l[2]) || D(r, "SumaZobowiazan") != Convert.ToDecimal(l[3])
							|| D(r, "SplatyNaleznosci") != Convert.ToDecimal(l[4]) || D(r, "SplatyZobowiazan") != Convert.ToDecimal(l[5])
							|| I(r, "LiczbaKredytowanychDokumentow") != Convert.ToInt32(l[6]))
							h[id] = 3;
					}
					foreach (DataRow r in moje)
						if (!lok.Rows.Cast<DataRow>().Any(l => Convert.ToInt32(l[0]) == I(r, "id")))
							h[I(r, "id")] = 0;
					return Odp(h);
				}

				// słowniki
				case "getRabaty":
					return Odp(Slownik(4));
				case "getStawkiVAT":
					return Odp(Slownik(11));
				case "formyPlatnosci":
					return Odp(Kopiuj(W("FormaPlatnosci"), "Id:Int32", "Nazwa", "Okres:Int32"));
				case "getTowaryPoziomyCen":
				case "getTowaryNazwyWlasne":
				case "getTowaryGrupy":
				case "getPanstwa":
				case "getWojewodztwa":
				case "getKategorie":
				case "getCechyKontrahentow":
				case "getTowaryCechy":
				case "getGrupyKontrahentow":
				case "getRodzajeKontaktowKontrahentow":
				{
					Hashtable h = new Hashtable();
					foreach (DataRow r in Wiersze("Slownik", "Tabela", metoda.Substring(3)))
						h[I(r, "Id")] = S(r, "Nazwa");
					return Odp(h);
				}
				case "CheckTableModtimes":
				{
					long czas = L(Jeden("Podmiot"), "Modtime");
					if ((long)a(0) == czas)
						return Odp(new byte[0]);
					List<byte> v = new List<byte>(BitConverter.GetBytes(czas));
					for (int i = 0; i <= 18; i++)
						v.Add((byte)i);
					return Odp(v.ToArray());
				}
				case "GetTable":
					return Odp(Slownik((int)a(0)));
				case "parametryDokumentow":
					return Odp(Kopiuj(W("ParametryDokumentu"), "Typ:Int32", "Podtyp:Int32", "Kategoria:Int32", "Tytul", "Podtytul", "MscWyst", "CenyPoziom:Int32", "CenyTyp:Int32"));

				// towary
				case "FindTowar":
				case "FindTowarInsTYNKT":
				{
					bool instynkt = metoda == "FindTowarInsTYNKT";
					string klucz = (string)a(0), opis = instynkt ? null : (string)a(3);
					int rodzaj = instynkt ? -1 : (int)a(1), grupa = instynkt ? -1 : (int)a(2);
					twPorcja = (int)a(instynkt ? 1 : 4);
					bool nieZerowe = (bool)a(instynkt ? 2 : 5);
					string pole = (int)a(instynkt ? 3 : 6) == 0 ? "Symbol" : "Nazwa";
					twWynik = W("Towar").Where(r => !B(r, "Zablokowany") && Mobilny(r)
						&& (Zawiera(S(r, "Symbol"), klucz) || Zawiera(S(r, "Nazwa"), klucz)) && Zawiera(S(r, "Opis"), opis)
						&& (rodzaj == -1 || I(r, "Rodzaj") == rodzaj) && (grupa == -1 || I(r, "Grupa") == grupa) && (!nieZerowe || D(r, "IloscDostepna") > 0))
						.OrderBy(r => S(r, pole), StringComparer.CurrentCultureIgnoreCase).ToList();
					return Odp(Licznik(twWynik, twPorcja));
				}
				case "getMoreTowar":
					return Odp(Wypelnij(Tabela("Symbol", "Nazwa", "Dostepne:Decimal", "Rezerwacja:Decimal", "Id:Int32"), Porcja(twWynik, twPorcja, (int)a(0)),
						r => new object[] { S(r, "Symbol"), S(r, "Nazwa"), D(r, "IloscDostepna"), D(r, "IloscZarezerwowana"), I(r, "id") }));
				case "ViewTowarDetails":
					return Odp(DajTowar(Tw((int)a(0))));
				case "ViewTowarDetails_BarCode":
				{
					string kod = (string)a(0);
					DataRow r = W("Towar").FirstOrDefault(x => S(x, "KodKreskowy") == kod || Slowa(x, "KodyKreskowe").Contains(kod));
					if (r == null)
						throw new Exception("Brak towaru o kodzie kreskowym " + kod);
					return Odp(DajTowar(r));
				}
				case "towarUpToDate":
					return Odp(L(Tw((int)a(1)), "UpdateTimeStamp") == (long)a(0));
				case "stanUpToDate":
					return Odp(L(Tw((int)a(1)), "UpdateTimeStampStan") == (long)a(0));
				case "IloscMagazynowa":
				{
					DataRow r = Tw((int)a(0));
					return Odp(D(r, "IloscDostepna"), D(r, "IloscZarezerwowana"), L(r, "UpdateTimeStampStan"));
				}
				case "ViewKompletDetails":
					return Odp(Wypelnij(Tabela("Symbol", "Nazwa", "Ilosc:Decimal", "Id:Int32"), Wiersze("Skladnik", "TwId", (int)a(0)),
						r => new object[] { S(Tw(I(r, "SklId")), "Symbol"), S(Tw(I(r, "SklId")), "Nazwa"), D(r, "Ilosc"), I(r, "SklId") }));
				case "TowarSynchronizationInfo":
				{
					Hashtable h = new Hashtable();
					DataTable lok = (DataTable)a(0);
					foreach (DataRow l in lok.Rows)
					{
						int id = Convert.ToInt32(l[0]);
						bool mobLok = Convert.ToBoolean(l[3]);
						DataRow r = Wiersze("Towar", "id", id).FirstOrDefault();
						if (r == null || !Mobilny(r))
						{
							if (mobLok)
								h[id] = -1;
						}
						else if (L(r, "UpdateTimeStamp") != Convert.ToInt64(l[1]))
							h[id] = mobLok ? 1 : 3;
						else if (L(r, "UpdateTimeStampStan") != Convert.ToInt64(l[2]))
							h[id] = mobLok ? 2 : 4;
						else if (!mobLok)
							h[id] = 5;
					}
					foreach (DataRow r in W("Towar"))
						if (Mobilny(r) && !lok.Rows.Cast<DataRow>().Any(l => Convert.ToInt32(l[0]) == I(r, "id")))
							h[I(r, "id")] = 0;
					return Odp(h);
				}

				// dokumenty
				case "wystawDokument":
					return Odp(Wystaw((Dokument)a(0)));
				case "PotwierdzDokument":
					return Odp(Wiersze("Dokument", "GUID", (string)a(0)).Any());
				case "PotwierdzKP":
					return Odp(Wiersze("KP", "GUID", (string)a(0)).Any());
				case "viewDokumentDetails":
					return Odp(DajDokument(Dok((int)a(0))));
				case "wystawKP":
					return Odp(WystawKP((KP)a(0)));
				case "findDokument":
				{
					DateTime od = ((DateTime)a(0)).Date, doDnia = ((DateTime)a(1)).Date;
					int kh = (int)a(2), typ = (int)a(3), podtyp = (int)a(4), sortuj = (int)a(8);
					bool naleznosci = (bool)a(5), tylkoMoje = (bool)a(7);
					dokPorcja = (int)a(6);
					dokNaglowki = false;
					IEnumerable<DataRow> w = W("Dokument").Where(r => Data(r, "DataWystawienia").Date >= od && Data(r, "DataWystawienia").Date <= doDnia
						&& (kh < 0 || I(r, "KontrahentId") == kh) && (typ < 0 || I(r, "TypDokumentu") == typ && I(r, "PodtypDokumentu") == podtyp)
						&& (!naleznosci || D(r, "PozostaloDoZaplaty") != 0) && (!tylkoMoje || B(r, "Moj")));
					string pole = sortuj >= 2 ? "PlatnoscKredytTerminRealizacji" : "DataWystawienia";
					w = sortuj % 2 == 1 ? w.OrderBy(r => Data(r, pole)).ThenBy(r => I(r, "Dok_Id")) : w.OrderByDescending(r => Data(r, pole)).ThenByDescending(r => I(r, "Dok_Id"));
					dokWynik = w.ToList();
					return Odp(Licznik(dokWynik, dokPorcja));
				}
				case "GetNaglowkiDokumentow":
				{
					List<int> pomin = ((DataTable)a(0)).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
					List<int> khIds = ((DataTable)a(2)).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
					DateTime od = ((DateTime)a(1)).Date;
					bool naleznosci = (bool)a(3), wszyscy = (bool)a(4);
					dokPorcja = (int)a(5);
					dokNaglowki = true;
					dokWynik = W("Dokument").Where(r => Data(r, "DataWystawienia").Date >= od && !pomin.Contains(I(r, "Dok_Id"))
						&& (wszyscy || khIds.Contains(I(r, "KontrahentId"))) && (!naleznosci || D(r, "PozostaloDoZaplaty") != 0))
						.OrderByDescending(r => Data(r, "DataWystawienia")).ToList();
					return Odp((int)Licznik(dokWynik, dokPorcja)[1]);
				}
				case "getMoreDokument":
				{
					string[] koniec = dokNaglowki ? new[] { "Typ:Int32", "Podtyp:Int32", "moj:Int32" } : new[] { "moj:Int32", "Typ:Int32", "Podtyp:Int32" };
					DataTable t = Tabela(new[] { "Id:Int32", "NrPelny", "DataWyst:DateTime", "NazwaPelna", "Wartosc:Decimal", "PozostaloDoZaplaty:Decimal", "TerminPl:DateTime", "KhId:Int32" }.Concat(koniec).ToArray());
					return Odp(Wypelnij(t, Porcja(dokWynik, dokPorcja, (int)a(0)), r => new object[] { I(r, "Dok_Id"), S(r, "Symbol"), Data(r, "DataWystawienia"),
						S(r, "NazwaPelnaKontrahenta"), D(r, "Wartosc"), D(r, "PozostaloDoZaplaty"), Data(r, "PlatnoscKredytTerminRealizacji"), I(r, "KontrahentId"),
						dokNaglowki ? I(r, "TypDokumentu") : B(r, "Moj") ? 1 : 0, dokNaglowki ? I(r, "PodtypDokumentu") : I(r, "TypDokumentu"),
						dokNaglowki ? (B(r, "Moj") ? 1 : 0) : I(r, "PodtypDokumentu") }));
				}
				case "GetDocToSynchronize":
				{
					ArrayList zmienione = new ArrayList();
					Hashtable lok = (Hashtable)a(0);
					foreach (int id in lok.Keys)
					{
						DataRow r = Wiersze("Dokument", "Dok_Id", id).FirstOrDefault();
						if (r == null || L(r, "Timestamp") != (long)lok[id])
							zmienione.Add(id);
					}
					return Odp(zmienione);
				}
				case "GetDocKwotyPozostale":
				{
					Hashtable h = new Hashtable();
					Hashtable lok = (Hashtable)a(0);
					foreach (int id in lok.Keys)
					{
						DataRow r = Wiersze("Dokument", "Dok_Id", id).FirstOrDefault();
						if (r != null && D(r, "PozostaloDoZaplaty") != (decimal)lok[id])
							h[id] = D(r, "PozostaloDoZaplaty");
					}
					return Odp(h);
				}
				case "printDokument":
				{
					bool kp = (bool)a(2);
					DataRow r = kp ? Wiersze("KP", "Id", (int)a(0)).FirstOrDefault() : Dok((int)a(0));
					if (r == null)
						throw new Exception("Brak dokumentu w bazie danych");
					return Odp(new Wydruk(Encoding.UTF8.GetBytes(kp ? TekstKP(r) : TekstDok(DajDokument(r))), Wydruk.TypWydruku.TEKSTOWY, S(r, kp ? "NumerPelny" : "Symbol")));
				}
				case "printDokuments":
				{
					StringBuilder sb = new StringBuilder();
					List<int> brak = new List<int>();
					foreach (int id in (ArrayList)a(0))
					{
						DataRow r = (bool)a(2) ? Wiersze("KP", "Id", id).FirstOrDefault() : Wiersze("Dokument", "Dok_Id", id).FirstOrDefault();
						if (r == null)
							brak.Add(id);
						else
							sb.Append((bool)a(2) ? TekstKP(r) : TekstDok(DajDokument(r))).Append("\f\n");
					}
					return Odp(new Wydruk(Encoding.UTF8.GetBytes(sb.ToString()), Wydruk.TypWydruku.TEKSTOWY,
						brak.Count == 0 ? "" : "Brak dokumentów w bazie danych (id: " + string.Join(", ", brak) + ")"));
				}
				case "wyslijEmail":
				{
					bool kp = (bool)a(2);
					DataRow r = kp ? Wiersze("KP", "Id", (int)a(0)).FirstOrDefault() : Dok((int)a(0));
					if (r == null)
						throw new Exception("Brak dokumentu w bazie danych");
					File.AppendAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(plik)), "email.log"), "Data: " + DateTime.Now.ToString("s") + "\nDo: " + (string)a(1)
						+ "\nTemat: " + S(r, kp ? "NumerPelny" : "Symbol") + "\n\n" + (kp ? TekstKP(r) : TekstDok(DajDokument(r))) + "\n----\n", Encoding.UTF8);
					return Odp();
				}
			}
			throw new Exception("Nieznana metoda: " + metoda);
		}

		// wystawia dokument: zapisuje go z numerem, zmienia stany towarów i należności kontrahenta
		ArrayList Wystaw(Dokument d)
		{
			DataRow r = Wiersze("Dokument", "GUID", d.GUID).FirstOrDefault();
			if (r == null)
			{
				DataRow kh = Wiersze("Kontrahent", "id", d.KontrahentId).FirstOrDefault();
				if (kh != null)
				{
					Kontrahent k = DajKontrahenta(kh);
					d.SymbolKh = k.Symbol; d.NazwaPelnaKontrahenta = k.PelnaNazwa; d.NIP = k.NIP; d.AdresKontrahenta = k.GetAdres();
					d.KodMiejscowosciKontrahenta = k.KodPocztowy; d.MiastoKontrahenta = k.Miejscowosc;
				}
				string skrot = d.TypDokumentuToShortString();
				int nr = W("Dokument").Count(x => I(x, "TypDokumentu") == d.TypDokumentu && I(x, "PodtypDokumentu") == d.PodtypDokumentu
					&& Data(x, "DataWystawienia").Year == d.DataWystawienia.Year) + 1;
				d.Dok_Id = NoweId("Dokument", "Dok_Id");
				d.Symbol = skrot + " " + nr + "/" + d.DataWystawienia.Year;
				d.Timestamp = Znacznik();
				// wartość brutto: cena po rabacie w groszach razy ilość; od cen netto brutto liczone od sumy netto w każdej stawce VAT
				decimal wartosc = 0;
				Dictionary<decimal, decimal> nettoWStawce = new Dictionary<decimal, decimal>();
				foreach (Pozycja p in d.Pozycje)
				{
					decimal cena = Grosze((d.LiczonyOdCenNetto ? p.CenaNettoPrzedRabatem : p.CenaBruttoPrzedRabatem) * (100 - p.Rabat) / 100);
					if (d.LiczonyOdCenNetto)
						nettoWStawce[p.VatProcent] = (nettoWStawce.ContainsKey(p.VatProcent) ? nettoWStawce[p.VatProcent] : 0) + Grosze(p.Ilosc * cena);
					else
						wartosc += Grosze(p.Ilosc * cena);
					DataRow tw = Wiersze("Towar", "id", p.TowarId).FirstOrDefault();
					if (tw != null && (d.StatusDokumentu == 1 || d.StatusDokumentu == 7))
					{
						string pole = d.StatusDokumentu == 7 ? "IloscZarezerwowana" : "IloscDostepna";
						Ustaw(tw, pole, D(tw, pole) + (d.TypDokumentu == 10 || d.StatusDokumentu == 7 ? p.Ilosc : -p.Ilosc));
						Ustaw(tw, "UpdateTimeStampStan", Znacznik());
					}
				}
				foreach (KeyValuePair<decimal, decimal> n in nettoWStawce)
					wartosc += Grosze(n.Value * (100 + n.Key) / 100);
				// należność powstaje z części kredytowej faktury, rachunku i paragonu
				d.PozostaloDoZaplaty = d.TypDokumentu == 2 || d.TypDokumentu == 4 || d.TypDokumentu == 21 ? d.PlatnoscKredytKwota : 0;
				r = T("Dokument").NewRow();
				T("Dokument").Rows.Add(r);
				DoWiersza(d, r);
				Ustaw(r, "Wartosc", wartosc);
				Ustaw(r, "Moj", true);
				foreach (Pozycja p in d.Pozycje)
				{
					DataRow pr = T("Pozycja").NewRow();
					T("Pozycja").Rows.Add(pr);
					DoWiersza(p, pr);
					Ustaw(pr, "DokId", d.Dok_Id);
				}
				if (kh != null && d.PozostaloDoZaplaty > 0)
				{
					Ustaw(kh, "SumaNaleznosci", D(kh, "SumaNaleznosci") + d.PozostaloDoZaplaty);
					Ustaw(kh, "LiczbaKredytowanychDokumentow", I(kh, "LiczbaKredytowanychDokumentow") + 1);
				}
				Zapisz();
			}
			return new ArrayList { S(r, "Symbol"), S(r, "Dok_Id"), S(r, "Timestamp") };
		}

		static decimal Grosze(decimal d)
		{
			return Math.Round(d, 2, MidpointRounding.AwayFromZero);
		}

		// wystawia KP: rozlicza wskazany dokument albo (IdNaleznosci = -1) najstarsze należności kontrahenta
		KPResult WystawKP(KP kp)
		{
			DataRow kh = Kh(kp.KontrahentId);
			Kontrahent k = DajKontrahenta(kh);
			KPResult w = new KPResult();
			w.Rozliczenia = new Hashtable();
			decimal kwota = kp.WartoscPoczatkowaWaluta;
			IEnumerable<DataRow> dok = kp.IdNaleznosci > 0 ? (IEnumerable<DataRow>)new[] { Dok(kp.IdNaleznosci) }
				: Wiersze("Dokument", "KontrahentId", kp.KontrahentId).Where(r => D(r, "PozostaloDoZaplaty") > 0).OrderBy(r => Data(r, "DataWystawienia")).ToList();
			foreach (DataRow r in dok)
			{
				decimal x = Math.Min(kwota, D(r, "PozostaloDoZaplaty"));
				if (x <= 0)
					continue;
				kwota -= x;
				Ustaw(r, "PozostaloDoZaplaty", D(r, "PozostaloDoZaplaty") - x);
				w.Rozliczenia[I(r, "Dok_Id")] = D(r, "PozostaloDoZaplaty");
				Ustaw(kh, "SumaNaleznosci", D(kh, "SumaNaleznosci") - x);
				if (D(r, "PozostaloDoZaplaty") == 0)
					Ustaw(kh, "LiczbaKredytowanychDokumentow", I(kh, "LiczbaKredytowanychDokumentow") - 1);
			}
			kp.Id = NoweId("KP", "Id");
			DataRow kr = T("KP").NewRow();
			T("KP").Rows.Add(kr);
			DoWiersza(kp, kr);
			w.NumerPelny = "KP " + W("KP").Count(x => Data(x, "Data").Year == kp.Data.Year) + "/" + kp.Data.Year;
			Ustaw(kr, "NumerPelny", w.NumerPelny);
			Zapisz();
			w.Id = kp.Id;
			w.Data = kp.Data;
			w.Wartosc = kp.WartoscPoczatkowaWaluta;
			w.Tytulem = kp.Tytulem;
			w.KontrahentPelnaNazwa = k.PelnaNazwa;
			w.KontrahentAdres = k.GetAdres();
			w.KontrahentKodMiasto = k.KodPocztowy + " " + k.Miejscowosc;
			w.KontrahentNIP = k.NIP;
			return w;
		}

		static string TekstDok(Dokument d)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(d.TypDokumentuToString() + " " + d.Symbol);
			sb.AppendLine("Data wystawienia: " + d.DataWystawienia.ToString("yyyy-MM-dd") + (d.MiejsceWystawienia != null ? ", " + d.MiejsceWystawienia : ""));
			if (d.KontrahentId > 0)
				sb.AppendLine("Nabywca: " + d.NazwaPelnaKontrahenta + ", " + d.AdresKontrahenta + ", " + d.KodMiejscowosciKontrahenta + " " + d.MiastoKontrahenta + ", NIP " + d.NIP);
			int lp = 0;
			foreach (Pozycja p in d.Pozycje)
				sb.AppendLine(string.Format(CI, "{0}. {1} {2} {3:0.###} {4} x {5:0.00} rabat {6:0.##}%", ++lp, p.TwSymbol, p.TwNazwa, p.Ilosc, p.Jm,
					d.LiczonyOdCenNetto ? p.CenaNettoPrzedRabatem : p.CenaBruttoPrzedRabatem, p.Rabat));
			sb.AppendLine(string.Format(CI, "Gotówka: {0:0.00}  Kredyt: {1:0.00}  termin {2:yyyy-MM-dd}", d.PlatnoscGotowkaKwota, d.PlatnoscKredytKwota, d.PlatnoscKredytTerminRealizacji));
			sb.AppendLine(string.Format(CI, "Pozostało do zapłaty: {0:0.00}", d.PozostaloDoZaplaty));
			if (d.Uwagi != null)
				sb.AppendLine("Uwagi: " + d.Uwagi);
			return sb.ToString();
		}

		static string TekstKP(DataRow r)
		{
			return string.Format(CI, "Kasa przyjmie {0}\nData: {1:yyyy-MM-dd}\nWpłacił: {2}\nKwota: {3:0.00}\nTytułem: {4}\nRozliczenie: {5}\n",
				S(r, "NumerPelny"), Data(r, "Data"), string.IsNullOrEmpty(S(r, "Wplacil")) ? S(r, "NazwaPelnaKontrahenta") : S(r, "Wplacil"), D(r, "WartoscPoczatkowaWaluta"), S(r, "Tytulem"), S(r, "NumerNaleznosci"));
		}

		// obiekty z wierszy danych i z powrotem

		static DataRow Kh(int id)
		{
			DataRow r = Wiersze("Kontrahent", "id", id).FirstOrDefault();
			if (r == null)
				throw new Exception("Brak kontrahenta w bazie danych");
			return r;
		}

		static DataRow Tw(int id)
		{
			DataRow r = Wiersze("Towar", "id", id).FirstOrDefault();
			if (r == null)
				throw new Exception("Brak towaru w bazie danych");
			return r;
		}

		static DataRow Dok(int id)
		{
			DataRow r = Wiersze("Dokument", "Dok_Id", id).FirstOrDefault();
			if (r == null)
				throw new Exception("Brak dokumentu w bazie danych");
			return r;
		}

		static Kontrahent DajKontrahenta(DataRow r)
		{
			Kontrahent k = ZWiersza<Kontrahent>(r);
			k.Cechy = Lista(r, "Cechy");
			k.Telefony = new ArrayList(Wiersze("Telefon", "KhId", k.id).Select(t => ZWiersza<Telefon>(t)).ToList());
			return k;
		}

		// zapisuje kontrahenta; sumy należności prowadzi serwer, więc nie bierze ich od klienta
		static void ZapiszKh(Kontrahent k, DataRow r)
		{
			DoWiersza(k, r, "SumaNaleznosci", "SumaZobowiazan", "SplatyNaleznosci", "SplatyZobowiazan", "LiczbaKredytowanychDokumentow");
			Ustaw(r, "Cechy", k.Cechy == null ? "" : string.Join(" ", k.Cechy.Cast<object>()));
			foreach (DataRow t in Wiersze("Telefon", "KhId", k.id).ToList())
				T("Telefon").Rows.Remove(t);
			if (k.Telefony != null)
				foreach (Telefon tel in k.Telefony)
				{
					DataRow t = T("Telefon").NewRow();
					T("Telefon").Rows.Add(t);
					DoWiersza(tel, t);
					Ustaw(t, "KhId", k.id);
				}
			Zapisz();
		}

		static Towar DajTowar(DataRow r)
		{
			Towar t = ZWiersza<Towar>(r);
			t.Cechy = Lista(r, "Cechy");
			t.KodyKreskowe = new ArrayList(Slowa(r, "KodyKreskowe"));
			t.Ceny = new Hashtable();
			foreach (DataRow c in Wiersze("Cena", "TwId", t.id))
				t.Ceny[I(c, "Poziom")] = new Cena(D(c, "Netto"), D(c, "Brutto"));
			return t;
		}

		static Dokument DajDokument(DataRow r)
		{
			Dokument d = ZWiersza<Dokument>(r);
			d.Pozycje = new ArrayList(Wiersze("Pozycja", "DokId", d.Dok_Id).Select(p => ZWiersza<Pozycja>(p)).ToList());
			return d;
		}

		static bool Mobilny(DataRow r)
		{
			return S(r, "Mobilny") == null || B(r, "Mobilny");
		}

		// pola obiektu przenoszone do danych: publiczne pola i właściwości typów prostych
		static IEnumerable<MemberInfo> Pola(Type t)
		{
			return t.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
				.Concat(t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite))
				.Where(m => Prosty(m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType));
		}

		static bool Prosty(Type t)
		{
			return t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
		}

		static T ZWiersza<T>(DataRow r) where T : new()
		{
			T o = new T();
			foreach (MemberInfo m in Pola(typeof(T)))
			{
				string s = S(r, m.Name);
				if (s == null)
					continue;
				if (m is FieldInfo)
					((FieldInfo)m).SetValue(o, Convert.ChangeType(s, ((FieldInfo)m).FieldType, CI));
				else
					((PropertyInfo)m).SetValue(o, Convert.ChangeType(s, ((PropertyInfo)m).PropertyType, CI), null);
			}
			return o;
		}

		static void DoWiersza(object o, DataRow r, params string[] pomin)
		{
			foreach (MemberInfo m in Pola(o.GetType()))
			{
				if (pomin.Contains(m.Name))
					continue;
				object v = m is FieldInfo ? ((FieldInfo)m).GetValue(o) : ((PropertyInfo)m).GetValue(o, null);
				r[Kolumna(r.Table, m.Name)] = v == null ? (object)DBNull.Value : Tekst(v);
			}
		}

		// dostęp do danych (wszystkie wartości są zapisane w pliku jako tekst)

		static DataTable T(string nazwa)
		{
			return dane.Tables[nazwa] ?? dane.Tables.Add(nazwa);
		}

		static IEnumerable<DataRow> W(string tabela)
		{
			return T(tabela).Rows.Cast<DataRow>();
		}

		static DataRow Jeden(string tabela)
		{
			return T(tabela).Rows[0];
		}

		static void Ustaw(DataRow r, string k, object v)
		{
			r[Kolumna(r.Table, k)] = Tekst(v);
		}

		static string Kolumna(DataTable t, string nazwa)
		{
			if (!t.Columns.Contains(nazwa))
				t.Columns.Add(nazwa).ColumnMapping = MappingType.Attribute;
			return nazwa;
		}

		static IEnumerable<DataRow> Wiersze(string tabela, string kolumna, object wartosc)
		{
			string w = Tekst(wartosc);
			return W(tabela).Where(r => S(r, kolumna) == w);
		}

		static int NoweId(string tabela, string kolumna)
		{
			return W(tabela).Select(r => I(r, kolumna)).DefaultIfEmpty(0).Max() + 1;
		}

		static long Znacznik()
		{
			ostatniZnacznik = Math.Max(DateTime.Now.Ticks, ostatniZnacznik + 1);
			return ostatniZnacznik;
		}

		static string Tekst(object v)
		{
			return v is DateTime ? ((DateTime)v).ToString("s") : Convert.ToString(v, CI);
		}

		static string S(DataRow r, string k)
		{
			return r.Table.Columns.Contains(k) && r[k] != DBNull.Value ? (string)r[k] : null;
		}

		static int I(DataRow r, string k) { return S(r, k) == null ? 0 : int.Parse(S(r, k), CI); }
		static long L(DataRow r, string k) { return S(r, k) == null ? 0 : long.Parse(S(r, k), CI); }
		static decimal D(DataRow r, string k) { return S(r, k) == null ? 0 : decimal.Parse(S(r, k), CI); }
		static bool B(DataRow r, string k) { return S(r, k) != null && bool.Parse(S(r, k)); }
		static DateTime Data(DataRow r, string k) { return S(r, k) == null ? DateTime.MinValue : DateTime.Parse(S(r, k), CI); }

		static ArrayList Lista(DataRow r, string k)
		{
			return new ArrayList(Slowa(r, k).Select(x => int.Parse(x, CI)).ToList());
		}

		// lista zapisana w jednym atrybucie, rozdzielana spacjami
		static string[] Slowa(DataRow r, string k)
		{
			return (S(r, k) ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}

		static bool Zawiera(string pole, string szukany)
		{
			return string.IsNullOrEmpty(szukany) || (pole ?? "").IndexOf(szukany, StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		// wyniki

		static Response Odp(params object[] argumenty)
		{
			Response r = new Response();
			foreach (object o in argumenty)
				r.addArgument(o);
			return r;
		}

		static Error Blad(int id, string msg)
		{
			Error e = new Error();
			e.ErrorId = id;
			e.Msg = msg;
			return e;
		}

		static ArrayList Licznik(List<DataRow> wynik, int porcja)
		{
			return new ArrayList { wynik.Count, (wynik.Count + porcja - 1) / porcja };
		}

		static IEnumerable<DataRow> Porcja(List<DataRow> wynik, int porcja, int nr)
		{
			if (wynik == null)
				throw new Exception("Brak wyników wyszukiwania");
			return wynik.Skip(nr * porcja).Take(porcja);
		}

		// kolumny "Nazwa" (tekst) albo "Nazwa:Typ" (System.Typ)
		static DataTable Tabela(params string[] kolumny)
		{
			DataTable t = new DataTable("Wynik");
			foreach (string k in kolumny)
			{
				string[] p = k.Split(':');
				t.Columns.Add(p[0], p.Length > 1 ? Type.GetType("System." + p[1]) : typeof(string));
			}
			return t;
		}

		static DataTable Wypelnij(DataTable t, IEnumerable<DataRow> wiersze, Func<DataRow, object[]> wartosci)
		{
			foreach (DataRow r in wiersze)
				t.Rows.Add(wartosci(r));
			return t;
		}

		// kopiuje wiersze z danych do tabeli wyniku; kolumny wyniku nazywają się jak atrybuty w pliku danych
		static DataTable Kopiuj(IEnumerable<DataRow> wiersze, params string[] kolumny)
		{
			DataTable t = Tabela(kolumny);
			return Wypelnij(t, wiersze, r => t.Columns.Cast<DataColumn>()
				.Select(c => S(r, c.ColumnName) == null ? (c.DataType.IsValueType ? Activator.CreateInstance(c.DataType) : "") : Convert.ChangeType(S(r, c.ColumnName), c.DataType, CI)).ToArray());
		}

		// tabele słowników wysyłane przez GetTable (numery jak w Obiekty.TableEnum)
		static DataTable Slownik(int e)
		{
			switch (e)
			{
				case 3:
					return Kopiuj(W("KhParametry"), "SymbolAuto:Boolean", "AkcjaLiczba:Int32", "AkcjaJeden:Int32", "AkcjaWszystkie:Int32", "AkcjaSpoznienie:Int32",
						"ZezwalajOdroczone:Boolean", "MaxDokKred:Int32", "MaxWartDokKred:Decimal", "MaxWartKred:Decimal", "MaxDniSp:Int32");
				case 4:
					return Kopiuj(W("Rabat"), "Id:Int32", "Nazwa", "Procent:Decimal");
				case 11:
					return Kopiuj(W("StawkaVAT"), "Id:Int32", "Nazwa", "Stawka:Decimal");
				case 13:
					return Kopiuj(W("ParametryDokumentu"), "Typ:Int32", "Podtyp:Int32", "Kategoria:Int32", "Tytul", "Podtytul", "MscWyst", "CenyPoziom:Int32", "CenyTyp:Int32",
						"KontrolaWart:Int32", "Prog:Int32", "WartoscProgu:Decimal");
				case 14:
				{
					DataTable t = Tabela("upr_Id:Int32");
					foreach (int id in Lista(Jeden("Uzytkownik"), "Uprawnienia"))
						t.Rows.Add(id);
					return t;
				}
				case 15:
					return Kopiuj(W("Promocja"), "pc_Id:Int32", "pc_Rabat:Decimal", "pc_Nazwa", "pc_TwGrId:Int32", "pc_KhGrId:Int32", "pc_CenyPoziom:Int32",
						"pc_NieAktywna:Boolean", "pc_Od:DateTime", "pc_Do:DateTime", "pc_WyborTw:Boolean", "pc_WyborKh:Boolean");
				case 16:
					return Kopiuj(W("PromocjaTowar"), "pct_Id:Int32", "pct_IdPromocja:Int32", "pct_IdTowaru:Int32");
				case 17:
					return Kopiuj(W("PromocjaKontrahent"), "pck_Id:Int32", "pck_IdPromocja:Int32", "pck_IdKontrahent:Int32");
				case 18:
					return Kopiuj(W("Podmiot"), "nazwa", "adres", "kod", "miasto", "telefon", "nip", "rachunek", "bank", "uzytkownik", "strategia:Int32", "ceny:Int32",
						"platnosciOdroczone:Boolean");
				default:
					return Kopiuj(Wiersze("Slownik", "Tabela", slowniki[e]), "Id:Int32", "Nazwa");
			}
		}
	}
}
