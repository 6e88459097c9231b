/*
 * Serializable record of one counterparty: identity and address, tax numbers, contact lists, sales
 * discount and price level ids, merchant-credit limits, and running totals of receivables,
 * liabilities and their repayments. Besides property pairs it has two helpers. GetAdres builds a
 * one-line street address from three fields. upToDate compares the stored timestamp with one from
 * the server to tell whether a cached copy is stale. Most identity and address strings start as
 * empty strings and the lookup ids start at -1.
 */
using System;
using System.Collections;
namespace Obiekty
{
	[Serializable]
	public class Kontrahent
	{
		/// <summary>
		/// Public field rather than a property, unlike the rest; it has no initializer and so
		/// starts at 0.
		/// </summary>
		public int id;
		/// <summary>
		/// These strings default to empty rather than null, so GetAdres can format them directly;
		/// www, email, uwagi and the employee names have no initializer and start null.
		/// </summary>
		private string symbol = "";
		private string nazwa = "";
		private string pelnaNazwa = "";
		private string ulica = "";
		private string nrDomu = "";
		private string nrLokalu = "";
		private string miejscowosc = "";
		private string kodPocztowy = "";
		/// <summary>
		/// Lookup ids here default to -1 instead of 0.
		/// </summary>
		private int wojewodztwo = -1;
		private int panstwo = -1;
		/// <summary>
		/// telefony and cechy are untyped lists and start null.
		/// </summary>
		private ArrayList telefony;
		private string nip = "";
		private string regon = "";
		private int rabatPrzySprzedazyId = -1;
		private int poziomCenPrzySprzedazyId = -1;
		private string www;
		private string email;
		private bool kredytKupiecki;
		private int kredytMaksLiczbaDokumentow;
		private decimal kredytMaksWartoscDokumentu;
		private decimal kredytMaksWartosc;
		private int kredytMaksLiczbaDniSpoznienia;
		private string uwagi;
		private int rodzajKontaktu = -1;
		private int grupa = -1;
		private string pracownikImie;
		private string pracownikNazwisko;
		private decimal sumaNaleznosci;
		private decimal sumaZobowiazan;
		private decimal splatyNaleznosci;
		private decimal splatyZobowiazan;
		private int liczbaKredytowanychDokumentow;
		private ArrayList cechy;
		private bool zablokowany;
		private long updateTimeStamp;

		/// <summary>
		/// "ul." is always prefixed and postal code and town are left out. Ulica "Lipowa", NrDomu
		/// "5", NrLokalu "3" gives "ul. Lipowa 5/3"; with NrLokalu null or empty it gives "ul.
		/// Lipowa 5".
		/// </summary>
		public string GetAdres()
		{
			return String.Format( "ul. {0} {1}{2}", 
				Ulica, NrDomu, (NrLokalu != null && NrLokalu.Length > 0 ? "/"+NrLokalu : "") );
		}

		public bool Zablokowany
		{
			get { return zablokowany; }
			set { zablokowany = value; }
		}

		public ArrayList Cechy
		{
			get { return cechy; }
			set { cechy = value; }
		}


		public int Grupa
		{
			get { return grupa; }
			set { grupa = value; }
		}


		public string PodstawowyPracownikImie
		{
			get { return pracownikImie; }
			set { pracownikImie = value; }
		}


		public string PodstawowyPracownikNazwisko
		{
			get { return pracownikNazwisko; }
			set { pracownikNazwisko = value; }
		}


		public int RodzajKontaktu
		{
			get { return rodzajKontaktu; }
			set { rodzajKontaktu = value; }
		}

		public long UpdateTimeStamp
		{
			get { return updateTimeStamp; }
			set { updateTimeStamp = value; }
		}

		/// <summary>
		/// sprawdza czy wczesniej uzyskana wersja danych nadal jest zgodna z aktualnymi na serwerze
		/// </summary>
		/// <param name="serverTimeStamp">znacznik uzyskany z serwera przez konwersacje system.getTimestamp()</param>
		/// <returns>true - wszystko uptodate</returns>
		public bool upToDate( long serverTimeStamp )
		{
			// Exact equality, not ordering: any differing server value, older or newer, counts as
			// stale, and since updateTimeStamp starts at 0 a fresh object matches only a server
			// value of 0.
			return ( updateTimeStamp == serverTimeStamp ); 
		}

		public string Symbol
		{
			get { return symbol; }
			set { symbol = value; }
		}


		public string Nazwa
		{
			get { return nazwa; }
			set { nazwa = value; }
		}


		public string PelnaNazwa
		{
			get { return pelnaNazwa; }
			set { pelnaNazwa = value; }
		}


		public string Ulica
		{
			get { return ulica; }
			set { ulica = value; }
		}


		public string NrDomu
		{
			get { return nrDomu; }
			set { nrDomu = value; }
		}


		public string NrLokalu
		{
			get { return nrLokalu; }
			set { nrLokalu = value; }
		}


		public string Miejscowosc
		{
			get { return miejscowosc; }
			set { miejscowosc = value; }
		}


		public string KodPocztowy
		{
			get { return kodPocztowy; }
			set { kodPocztowy = value; }
		}


		public int Wojewodztwo
		{
			get { return wojewodztwo; }
			set { wojewodztwo = value; }
		}


		public int Panstwo
		{
			get { return panstwo; }
			set { panstwo = value; }
		}


		public ArrayList Telefony
		{
			get { return telefony; }
			set { telefony = value; }
		}


		public string NIP
		{
			get { return nip; }
			set { nip = value; }
		}


		public string REGON
		{
			get { return regon; }
			set { regon = value; }
		}


		public int RabatPrzySprzedazyId
		{
			get { return rabatPrzySprzedazyId; }
			set { rabatPrzySprzedazyId = value; }
		}


		public int PoziomCenPrzySprzedazyId
		{
			get { return poziomCenPrzySprzedazyId; }
			set { poziomCenPrzySprzedazyId = value; }
		}


		public string WWW
		{
			get { return www; }
			set { www = value; }
		}


		public string Email
		{
			get { return email; }
			set { email = value; }
		}


		public bool KredytKupiecki
		{
			get { return kredytKupiecki; }
			set { kredytKupiecki = value; }
		}


		public int KredytMaksLiczbaDokumentow
		{
			get { return kredytMaksLiczbaDokumentow; }
			set { kredytMaksLiczbaDokumentow = value; }
		}


		public decimal KredytMaksWartoscDokumentu
		{
			get { return kredytMaksWartoscDokumentu; }
			set { kredytMaksWartoscDokumentu = value; }
		}


		public decimal KredytMaksWartosc
		{
			get { return kredytMaksWartosc; }
			set { kredytMaksWartosc = value; }
		}


		public int KredytMaksLiczbaDniSpoznienia
		{
			get { return kredytMaksLiczbaDniSpoznienia; }
			set { kredytMaksLiczbaDniSpoznienia = value; }
		}


		public string Uwagi
		{
			get { return uwagi; }
			set { uwagi = value; }
		}


		public decimal SumaNaleznosci
		{
			get { return sumaNaleznosci; }
			set { sumaNaleznosci = value; }
		}


		public decimal SumaZobowiazan
		{
			get { return sumaZobowiazan; }
			set { sumaZobowiazan = value; }
		}


		public decimal SplatyNaleznosci
		{
			get { return splatyNaleznosci; }
			set { splatyNaleznosci = value; }
		}

	
		public decimal SplatyZobowiazan
		{
			get { return splatyZobowiazan; }
			set { splatyZobowiazan = value; }
		}


		public int LiczbaKredytowanychDokumentow
		{
			get { return liczbaKredytowanychDokumentow; }
			set { liczbaKredytowanychDokumentow = value; }
		}

		/// <summary>
		/// Both fields already default to 0; the other totals also start at 0, and telefony and
		/// cechy stay null.
		/// </summary>
		public Kontrahent()
		{
			sumaNaleznosci = 0;
			liczbaKredytowanychDokumentow = 0;
		}
	}
}
