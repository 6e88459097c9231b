/*
 * One line item of a document: a Towar reference plus quantity, discount and prices before
 * discount. It also keeps copies of the product's name, description, unit, symbol, PKWiU and kind.
 * The full constructor and PreparePozycja both give the packaging kind VAT id 5. PreparePozycja is
 * what Dokument.PrepareDokument calls to copy product fields into the item and detach the Towar.
 */
using System;
namespace Obiekty
{
	/// <summary>
	/// Pozycja dokumentu posiada czesciowe informacje tego samego towaru
	/// </summary>   
	[Serializable]
	public class Pozycja
	{
		private Towar towar;
		private decimal ilosc;
		private decimal rabat;
		private decimal cenaNettoPrzedRabatem;
		private decimal cenaBruttoPrzedRabatem;

		private string jm;
		private int towarId;
		private string twNazwa;
		private string twOpis;
		private decimal vatProcent;
		private string twSymbol;
		private int vatId;
		private string twPkwiu;
		private int twRodzaj;

		public Towar Towar
		{
			get { return towar; }
			set { towar = value; }
		}

		public string TwPkwiu
		{
			get { return twPkwiu; }
			set { twPkwiu = value; }
		}

 
		public string TwSymbol
		{
			get { return twSymbol; }
			set { twSymbol = value; }
		}

	
		public decimal VatProcent
		{
			get { return vatProcent; }
			set { vatProcent = value; }
		}


		public string TwOpis
		{
			get { return twOpis; }
			set { twOpis = value; }
		}

	
		public string TwNazwa
		{
			get { return twNazwa; }
			set { twNazwa = value; }
		}

	
		public string Jm
		{
			get { return jm; }
			set { jm = value; }
		}


		public decimal Ilosc
		{
			get { return ilosc; }
			set { ilosc = value; }
		}


		public decimal Rabat
		{
			get { return rabat; }
			set { rabat = value; }
		}


		public int TowarId
		{
			get { return towarId; }
			set { towarId = value; }
		}


		public int TwRodzaj
		{
			get { return twRodzaj; }
			set { twRodzaj = value; }
		}
 
		
		public int VatId
		{
			get { return vatId; }
			set { vatId = value; }
		}


		public decimal CenaNettoPrzedRabatem
		{
			get { return cenaNettoPrzedRabatem; }
			set { cenaNettoPrzedRabatem = value; }
		}

		
		public decimal CenaBruttoPrzedRabatem
		{
			get { return cenaBruttoPrzedRabatem; }
			set { cenaBruttoPrzedRabatem = value; }
		}

		public Pozycja() 
		{}

		/// <summary>
		/// towar must not be null, since towar.id is read; the packaging test uses the twRodzaj
		/// argument, not towar.Rodzaj.
		/// </summary>
		public Pozycja( Towar towar, decimal rabat, decimal ilosc,
			decimal procentVAT, decimal cenaNettoPrzedRabatem, decimal cenaBruttoPrzedRabatem,
			int vatId, string pkwiu, int twRodzaj )
		{
			this.towar = towar;
			this.rabat = rabat;
			this.ilosc = ilosc;
			this.towarId = towar.id;
			// For the packaging kind (value 4) the VAT arguments are ignored: the percent becomes
			// 0 and the id 5.
			if( twRodzaj == (int)Towar.RodzajeEnum.Opakowanie )
			{
				vatProcent = 0;
				this.vatId = 5;
			}
			else
			{
				vatProcent = procentVAT;
				this.vatId = vatId;
			}
			this.cenaNettoPrzedRabatem = cenaNettoPrzedRabatem;
			this.cenaBruttoPrzedRabatem = cenaBruttoPrzedRabatem;
			this.twPkwiu = pkwiu;
			this.twRodzaj = twRodzaj;		
		}

		/// <summary>
		/// zwraca cene brutto lub netto w zaleznosci od parametru
		/// </summary>
		/// <param name="zVat">bierze cene z VAT-em - true</param>
		public decimal getCena( bool zVat, int poziomCeny )
		{
			// Reads towar.Ceny directly, with no unit conversion or rounding, unlike
			// Towar.GetCena; a level missing from the table gives null and reading its field
			// throws NullReferenceException.
			if ( zVat )
				return ( (Cena) towar.Ceny[ poziomCeny ] ).brutto;
			else
				return ( (Cena) towar.Ceny[ poziomCeny ] ).netto;
		}

		/// <summary>
		/// Refreshes the copied fields from the current Towar and then drops the reference, so a
		/// second call finds towar null and throws; vatProcent is not touched, only vatId.
		/// </summary>
		public Towar PreparePozycja( int poziomCeny )
		{
			this.towarId = this.towar.id;
			this.twNazwa = this.towar.Nazwa;
			this.twOpis = this.towar.Opis;
			this.jm = this.towar.Jednostka;
			this.twSymbol = this.towar.Symbol;
			this.twPkwiu = this.towar.PKWiU;
			this.twRodzaj = this.towar.Rodzaj;
			if( this.twRodzaj == (int)Towar.RodzajeEnum.Opakowanie )
				this.vatId = 5;
			else
				this.vatId = this.towar.SprzedazVatId;
			// The local keeps the object for the caller, which stores it so
			// Dokument.RecoverDocument can reattach it.
			Towar towar = this.towar;

			//zerujemy odwolanie do obiektu - dane nie sa powielane
			this.towar = null;
			return towar;
		}
	}
}
