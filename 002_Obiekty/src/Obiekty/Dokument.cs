/*
 * Holds one business document: header fields, a copy of the counterparty's name and address, cash
 * and credit payment amounts, and an untyped list of Pozycja items. It also converts between the
 * integer type/subtype pair stored on it and DokumentEnum. PrepareDokument and RecoverDocument
 * work as a pair around a trip to the server. The first moves every item's Towar into a private
 * typed list and leaves only copied fields on the item. The second puts the same Towar objects
 * back by index. The type mappings repeat one code table in several switches, so a code added to
 * one switch has to be added to the others for conversions to agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;   
namespace Obiekty
{
    /// <summary>
    /// Exception type with only the parameterless and message constructors; the mapping methods in
    /// Dokument throw plain System.Exception rather than this type.
    /// </summary>
    public class DokumentException: Exception
    {
        public DokumentException()
            : base()
        { }

        public DokumentException(String message)
            : base(message)
        { }
    }

	/// <summary>
	/// Obiekt pozwalający na z gromadzenie informacji nt. dokumentu
	/// </summary>
	[Serializable]
	public class Dokument
	{
		/// <summary>
		/// Starts at -1 rather than the int default of 0, as does kontrahentId.
		/// </summary>
		private int dok_Id = -1;
		private string guid;
        public int magazynId;
		/// <summary>
		/// Both date fields take DateTime.Today when the object is constructed, so a document built
		/// before midnight and used after it keeps the earlier date.
		/// </summary>
		private DateTime dataWystawienia = DateTime.Today;
		private string fSRSZKWZOdebralPZWystawil;
		private int kategoriaId;
		private int kontrahentId = -1;
		private bool liczonyOdCenNetto;
		private string miejsceWystawienia;
		private string numerOryginalu;
		private decimal platnoscGotowkaKwota;
		private decimal platnoscKredytKwota;
		private DateTime platnoscKredytTerminRealizacji = DateTime.Today;
		private string podtytul;
		private int poziomCenyId;
		/// <summary>
		/// PrepareDokument and RecoverDocument cast every entry to Pozycja, so any other element
		/// type throws InvalidCastException there.
		/// </summary>
		private ArrayList pozycje;
		private int statusDokumentu;
        private string symbol;
		private int typDokumentu;
        private int podtypDokumentu;
        private string tytul;
		private string uwagi;
		private string symbolKh;
        private string nazwaPelnaKontrahenta;
		private string adresKontrahenta;
		private string kodMiejscowosciKontrahenta;
		private string miastoKontrahenta;
		private string nip;
		private string email;
		private long timestamp;        
	    private decimal pozostaloDoZaplaty;
        /// <summary>
        /// Created only by PrepareDokument; it holds the Towar taken from each item, at the same
        /// index as that item in pozycje.
        /// </summary>
        private List<Towar> towary;

        public long Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }  
 
		public string GUID
		{
			get { return guid; }
			set { guid = value; }
		}

		public string Email
		{
			get { return email; }
			set { email = value; }
		}

		public string SymbolKh
		{
			get { return symbolKh; }
			set { symbolKh = value; }
		}

  
		public string NIP
		{
			get { return nip; }
			set { nip = value; }
		}


		public string AdresKontrahenta
		{
			get { return adresKontrahenta; }
			set { adresKontrahenta = value; }
		}


		public string KodMiejscowosciKontrahenta
		{
			get { return kodMiejscowosciKontrahenta; }
			set { kodMiejscowosciKontrahenta = value; }
		}


		public string MiastoKontrahenta
		{
			get { return miastoKontrahenta; }
			set { miastoKontrahenta = value; }
		}

		public string NazwaPelnaKontrahenta
		{
			get { return nazwaPelnaKontrahenta; }
			set { nazwaPelnaKontrahenta = value; }
		}

		public DateTime DataWystawienia
		{
			get { return dataWystawienia; }
			set { dataWystawienia = value; }
		}


		public string FSRSZKWZOdebralPZWystawil
		{
			get { return fSRSZKWZOdebralPZWystawil; }
			set { fSRSZKWZOdebralPZWystawil = value; }
		}


		public int KategoriaId
		{
			get { return kategoriaId; }
			set { kategoriaId = value; }
		}


		public int KontrahentId
		{
			get { return kontrahentId; }
			set { kontrahentId = value; }
		}


		public bool LiczonyOdCenNetto
		{
			get { return liczonyOdCenNetto; }
			set { liczonyOdCenNetto = value; }
		}


		public string MiejsceWystawienia
		{
			get { return miejsceWystawienia; }
			set { miejsceWystawienia = value; }
		}


		public int Dok_Id
		{
			get { return dok_Id; }
			set { dok_Id = value; }
		}


		public string NumerOryginalu
		{
			get { return numerOryginalu; }
			set { numerOryginalu = value; }
		}


		public decimal PozostaloDoZaplaty
		{
			get { return pozostaloDoZaplaty; }
			set { pozostaloDoZaplaty = value; }
		}


		public decimal PlatnoscKredytKwota
		{
			get { return platnoscKredytKwota; }
			set { platnoscKredytKwota = value; }
		}


		public decimal PlatnoscGotowkaKwota
		{
			get { return platnoscGotowkaKwota; }
			set { platnoscGotowkaKwota = value; }
		}


		public DateTime PlatnoscKredytTerminRealizacji
		{
			get { return platnoscKredytTerminRealizacji; }
			set { platnoscKredytTerminRealizacji = value; }
		}

		public string Podtytul
		{
			get { return podtytul; }
			set { podtytul = value; }
		}


		public int PoziomCenyId
		{
			get { return poziomCenyId; }
			set { poziomCenyId = value; }
		}

 
		public ArrayList Pozycje
		{
			get { return pozycje; }
			set { pozycje = value; }
		}


		public int StatusDokumentu
		{
			get { return statusDokumentu; }
			set { statusDokumentu = value; }
		}

		public string Symbol
		{
			get { return symbol; }
			set { symbol = value; }
		}

        public int TypDokumentu
        {
            get { return typDokumentu; }
            set { typDokumentu = value; }
        }

		public int PodtypDokumentu
		{
			get { return podtypDokumentu; }
			set { podtypDokumentu = value; }
		}

		public string Tytul
		{
			get { return tytul; }
			set { tytul = value; }
		}

		public string Uwagi
		{
			get { return uwagi; }
			set { uwagi = value; }
		}
        

		/// <summary>
		/// Leaves pozycje and towary null; Pozycje must be assigned before PrepareDokument or
		/// RecoverDocument, which both read its Count.
		/// </summary>
		public Dokument( )
		{

		}
		/// <summary>
		/// Przygotowuje dokument przed wysłaniem do serwera
		/// </summary>
		public void PrepareDokument()
		{
			// A new list is made on each call, and PreparePozycja nulls each item's Towar, so a
			// second call before RecoverDocument fails inside PreparePozycja.
			towary = new System.Collections.Generic.List<Towar>();
			for( int i=0; i<this.Pozycje.Count; i++ )
			{
				// Each item copies its product fields, receives PoziomCenyId and hands back its
				// Towar, which is stored at the item's own index; items [A, B] give towary
				// [A.Towar, B.Towar].
				towary.Add( ((Pozycja)Pozycje[i]).PreparePozycja( this.PoziomCenyId ) );
			}
		}

		/// <summary>
		/// Przywraca dokument po odebraniu go z serwera
		/// </summary>
		public void RecoverDocument()
		{
			// Matches towary to Pozycje by position, so the items must keep the count and order
			// they had when PrepareDokument ran; a longer Pozycje list throws on towary[i].
			for( int i=0; i<this.Pozycje.Count; i++ )
			{
				((Pozycja)Pozycje[i]).Towar = towary[i];
			}
			// Emptied after restoring, so the Towar objects are referenced only from their items
			// again.
			towary.Clear();
		}		
	
		/// <summary>
		/// Exact, case-sensitive match on a Polish status name, e.g. "Zarezerwowany" gives 7; any
		/// other text, including null, reaches the default branch and throws.
		/// </summary>
		public static int String2Status( string nazwa ) 
		{ 			
			switch( nazwa )
			{
				case "Wycofany":	return 0;
				case "Wywołany":	return 1;
				case "Bez rezerwacji":	return 6;
				case "Zarezerwowany":	return 7;
				case "Zrealizowany":	return 8;
				default: throw new System.Exception( "String2Status - wrong status name" ); 
			}
		}

		/// <summary>
		/// Inverse of String2Status over the same five codes 0, 1, 6, 7 and 8; any other value
		/// throws.
		/// </summary>
		public static string Status2String( int status ) 
		{ 			
			switch( status )
			{
				case 6:	return "Bez rezerwacji";
				case 0:	return "Wycofany";
				case 1:	return "Wywołany";
				case 7:	return "Zarezerwowany";
				case 8:	return "Zrealizowany";
				default: throw new System.Exception( "Status2String - wrong status" ); 
			}
		}

		/// <summary>
		/// GetDokEnum throws first for unknown codes and never returns KP or Undefined, so only the
		/// seven listed names can come back.
		/// </summary>
		public string TypDokumentuToString()
		{
			DokumentEnum dokEnum = GetDokEnum();
			switch( dokEnum )
			{
				case DokumentEnum.FS:
					return "Faktura sprzedaży";
				case DokumentEnum.PZ:
					return "Przyjęcie zewnętrzne";
				case DokumentEnum.RS:
					return "Rachunek sprzedaży";
				case DokumentEnum.WZ:
					return "Wydanie zewnętrzne";
				case DokumentEnum.ZK:
					return "Zamówienie od klienta";
                case DokumentEnum.PA:
                    return "Paragon";
                case DokumentEnum.PAi:
                    return "Paragon imienny";
                default:
					throw new System.Exception( "TypDokumentuToString" );
			}
		}

		/// <summary>
		/// Same lookup as TypDokumentuToString but returns the short code; its error message reuses
		/// the other method's name.
		/// </summary>
		public string TypDokumentuToShortString()
		{
			DokumentEnum dokEnum = GetDokEnum();
			switch( dokEnum )
			{
				case DokumentEnum.FS:
					return "FS";
				case DokumentEnum.PZ:
					return "PZ";
				case DokumentEnum.RS:
					return "RS";
				case DokumentEnum.WZ:
					return "WZ";
				case DokumentEnum.ZK:
					return "ZK";
				case DokumentEnum.PA:
					return "PA";
				case DokumentEnum.PAi:
					return "PAi";
				default:
					throw new System.Exception( "TypDokumentuToString" );
			}
		}

		/// <summary>
		/// Sets both codes together so they stay consistent: PAi gives typ 21 and podtyp 2, and
		/// every other value gives podtyp 0.
		/// </summary>
		public void SetDokTyp( DokumentEnum dokEnum )
		{
			this.typDokumentu = GetTyp( dokEnum );
			this.podtypDokumentu = GetPodtyp( dokEnum );
		}

		/// <summary>
		/// Unlike the static overload it has no case for -1, so a document whose type is Undefined,
		/// or still 0 from construction, throws here.
		/// </summary>
		public DokumentEnum GetDokEnum()
		{
			switch( this.typDokumentu )
			{
				case 2:
					return DokumentEnum.FS;
				case 10: 
					return DokumentEnum.PZ;
				case 4:
					return DokumentEnum.RS;
				case 11:
					return DokumentEnum.WZ;
				case 16:
					return DokumentEnum.ZK;
				case 21:
					// Type 21 is split by subtype: 0 gives PA, 2 gives PAi, and anything else
					// throws.
					if( this.podtypDokumentu == 0 )
						return DokumentEnum.PA;
					else if(  this.podtypDokumentu == 2 )
						return DokumentEnum.PAi;
					else
						throw new System.Exception( "TypDokumentuToString" );
				default:
					throw new System.Exception( "TypDokumentuToString" );
			}
		}
	
		/// <summary>
		/// Only PAi has a nonzero subtype; all other values, including Undefined, give 0.
		/// </summary>
		public static int GetPodtyp( DokumentEnum dokEnum )
		{
			switch( dokEnum )
			{
				case DokumentEnum.PAi:
					return 2;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Forward table used by SetDokTyp; PA and PAi share 21 and are told apart only by
		/// GetPodtyp, while Undefined and unlisted values give -1.
		/// </summary>
		public static int GetTyp( DokumentEnum dokEnum )
		{
			switch( dokEnum )
			{
				case DokumentEnum.FS:
					return 2;
				case DokumentEnum.KP:
					return 17;
				case DokumentEnum.PA:
				case DokumentEnum.PAi:
					return 21;
				case DokumentEnum.PZ:
					return 10;
				case DokumentEnum.RS:
					return 4;
				case DokumentEnum.WZ:
					return 11;
				case DokumentEnum.ZK:
					return 16;
				case DokumentEnum.Undefined:
					return -1;
				default:
					return -1;					
			}
		}

		/// <summary>
		/// Reverse of GetTyp/GetPodtyp for codes held outside a Dokument; unlike the instance
		/// method it maps -1 to Undefined. For example, (21, 2) gives PAi and (-1, 0) gives
		/// Undefined.
		/// </summary>
		public static DokumentEnum GetDokEnum( int typ, int podtyp )
		{
			switch( typ )
			{
				case 2:
					return DokumentEnum.FS;
				case 10: 
					return DokumentEnum.PZ;
				case 4:
					return DokumentEnum.RS;
				case 11:
					return DokumentEnum.WZ;
				case 16:
					return DokumentEnum.ZK;
				case -1:
					return DokumentEnum.Undefined;
				case 21:
					if( podtyp == 0 )
						return DokumentEnum.PA;
					else if( podtyp == 2 )
						return DokumentEnum.PAi;
					else
						throw new System.Exception( "TypDokumentuToString" );
				default:
					throw new System.Exception( "TypDokumentuToString" );
			}
		}

		/// <summary>
		/// Static counterpart of the instance TypDokumentuToString that takes the enum directly; KP
		/// and Undefined fall to the default branch and throw.
		/// </summary>
		public static string TypDokumentuToString( DokumentEnum dokEnum )
		{
			switch( dokEnum )
			{
				case DokumentEnum.FS:
					return "Faktura sprzedaży";
				case DokumentEnum.PZ:
					return "Przyjęcie zewnętrzne";
				case DokumentEnum.RS:
					return "Rachunek sprzedaży";
				case DokumentEnum.WZ:
					return "Wydanie zewnętrzne";
				case DokumentEnum.ZK:
					return "Zamówienie od klienta";
				case DokumentEnum.PA:
					return "Paragon";
				case DokumentEnum.PAi:
					return "Paragon imienny";
				default:
					throw new System.Exception( "TypDokumentuToString" );
			}
		}

	}
}
