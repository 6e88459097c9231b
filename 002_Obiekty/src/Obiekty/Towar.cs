using System;
using System.Collections;
namespace Obiekty
{
	/// <summary>
	/// przechowuje pelen opis pojedynczego towaru
	/// </summary>
	[Serializable]
	public class Towar
	{
		public int id;
		private string symbol;
		private string nazwa;
		private int rodzaj;
		private string opis;
		private string jednostka;
		/// <summary>
		/// Defaults to 0, and GetCena multiplies by it, so every price reads as 0 until it is set.
		/// </summary>
		private decimal jednostkaPrzelicznik;
		private int grupa;

		private int rabatDomyslny;
		private decimal iloscDostepna;
		private decimal iloscZarezerwowana;
		/// <summary>
		/// Price levels map level to Cena. ContainsKey on a boxed int matches only int keys, so a
		/// level stored as long is not found.
		/// </summary>
		private Hashtable ceny;
		private int sprzedazVatId;
		private ArrayList cechy;
		private TowarShortInfo asortymentPowiazany;
		private string uwagi;
		/// <summary>
		/// updateTimeStampStan is kept separately. upToDate checks only updateTimeStamp.
		/// </summary>
		private long updateTimeStamp = 0;
		private long updateTimeStampStan = 0;
		private string kodKreskowy;
		private ArrayList kodyKreskowe;
		private bool zablokowany;
		private string pkwiu;

		public string PKWiU
		{
			get { return pkwiu; }
			set { pkwiu = value; }
		}

		public bool Zablokowany
		{
			get { return zablokowany; }
			set { zablokowany = value; }
		}    
 
		public decimal JednostkaPrzelicznik
		{
			get { return jednostkaPrzelicznik; }
			set { jednostkaPrzelicznik = value; }
		}
 
		public string KodKreskowy
		{
			get { return kodKreskowy; }
			set { kodKreskowy = value; }
		}   
 
		public ArrayList KodyKreskowe
		{
			get { return kodyKreskowe; }
			set { kodyKreskowe = value; }
		}

		public long UpdateTimeStamp
		{
			get { return updateTimeStamp; }
			set { updateTimeStamp = value; }
		}

		public long UpdateTimeStampStan
		{
			get { return updateTimeStampStan; }
			set { updateTimeStampStan = value; }
		}

		/// <summary>
		/// sprawdza czy wczesniej uzyskana wersja danych nadal jest zgodna z aktualnymi na serwerze
		/// </summary>
		/// <param name="serverTimeStamp">znacznik uzyskany z serwera przez konwersacje system.getTimestamp()</param>
		/// <returns>true - wszystko uptodate</returns>
		public bool upToDate( long serverTimeStamp )
		{
			return ( updateTimeStamp == serverTimeStamp ); 
		}


		public TowarShortInfo AsortymentPowiazany
		{
			get { return asortymentPowiazany; }
			set { asortymentPowiazany = value; }
		}


		public string Uwagi
		{
			get { return uwagi; }
			set { uwagi = value; }
		}


		public Hashtable Ceny
		{
			get { return ceny; }
			set { ceny = value; }
		}


		public decimal IloscDostepna
		{
			get { return iloscDostepna; }
			set { iloscDostepna = value; }
		}


		public decimal IloscZarezerwowana
		{
			get { return iloscZarezerwowana; }
			set { iloscZarezerwowana = value; }
		}


		public int RabatDomyslny
		{
			get { return rabatDomyslny; }
			set { rabatDomyslny = value; }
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


		public int Rodzaj
		{
			get { return rodzaj; }
			set { rodzaj = value; }
		}


		public string Opis
		{
			get { return opis; }
			set { opis = value; }
		}


		public string Jednostka
		{
			get { return jednostka; }
			set { jednostka = value; }
		}


		public int Grupa
		{
			get { return grupa; }
			set { grupa = value; }
		}


		public int SprzedazVatId
		{
			get { return sprzedazVatId; }
			set { sprzedazVatId = value; }
		}


		public ArrayList Cechy
		{
			get { return cechy; }
			set { cechy = value; }
		}

		public Towar()
		{}

		public decimal GetCena( bool netto, int poziom )
		{
			// Throws ArgumentException for an unknown level and NullReferenceException while ceny
			// is null.
			if ( !ceny.ContainsKey( poziom ) )
				throw new System.ArgumentException();

			decimal cena;
			// Example: netto 10.00 × 1.235 = 12.35; 1.00 × 0.333 = 0.333, rounded to 0.33.
			// Math.Round rounds halves to even: 0.125 becomes 0.12 and 0.135 becomes 0.14.
			if ( netto )
				cena = ( (Cena) ceny[poziom] ).netto * jednostkaPrzelicznik;
			else
				cena = ( (Cena) ceny[poziom] ).brutto * jednostkaPrzelicznik;
			// poniższe zaokrąglenie jest potrzebne ze względu na to, że
			// w przypadku cen przeliczanych z jednostki bazowej do jednostki
			// w pozycji faktury może pojawić się 4 miejsce po przecinku, które jest
			// odrzucane w drukach, a na ekranie pozostaje
			// jest to lokalny patch, by nie zmieniać obiektów serwera
			return Math.Round(cena, 2);
		}

		// enum to rodzaje towarow, powinien byc w Kodach
		public enum RodzajeEnum
		{
			/// <summary>
			/// The values are powers of two, but Pozycja compares Rodzaj with Opakowanie by
			/// equality, so a combined value never counts as packaging.
			/// </summary>
			Towar = 1,
 			Usługa = 2,
			Opakowanie = 4,
			Komplet = 8
		}
	}
}
