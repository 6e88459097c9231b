/*
 * Carries result data for a KP: full number, id, title, date, amount and a copy of the
 * counterparty's name, address and NIP, plus a table of settlements. It has only get/set pairs and
 * no [Serializable] attribute.
 */
using System;
using System.Collections;
namespace Obiekty
{
	/// <summary>
	/// Summary description for KPResult.
	/// </summary>
	public class KPResult
	{
		/// <summary>
		/// Untyped Hashtable; the trailing note gives the intended key and value types, but nothing
		/// here enforces them, so readers must cast entries themselves.
		/// </summary>
		private Hashtable rozliczenia; // <int NaleznoscId, BPTransfer >

		private string numerPelny;
		private int id;
		private string tytulem;
		private string kontrahentPelnaNazwa;
		private string kontrahentAdres;
		private string kontrahentKodMiasto;
		private string kontrahentNIP;
		private DateTime data;
		private decimal wartosc;

		public decimal Wartosc
		{
			get { return wartosc; }
			set { wartosc = value; }
		}

		public DateTime Data
		{
			get { return data; }
			set { data = value; }
		}


		public Hashtable Rozliczenia
		{
			get { return rozliczenia; }
			set { rozliczenia = value; }
		}


		public string NumerPelny
		{
			get { return numerPelny; }
			set { numerPelny = value; }
		}

	
		public int Id
		{
			get { return id; }
			set { id = value; }
		}


		public string Tytulem
		{
			get { return tytulem; }
			set { tytulem = value; }
		}

	
		public string KontrahentPelnaNazwa
		{
			get { return kontrahentPelnaNazwa; }
			set { kontrahentPelnaNazwa = value; }
		}


		public string KontrahentAdres
		{
			get { return kontrahentAdres; }
			set { kontrahentAdres = value; }
		}


		public string KontrahentKodMiasto
		{
			get { return kontrahentKodMiasto; }
			set { kontrahentKodMiasto = value; }
		}


		public string KontrahentNIP
		{
			get { return kontrahentNIP; }
			set { kontrahentNIP = value; }
		}

	
		/// <summary>
		/// Leaves rozliczenia null, so a Hashtable must be assigned before any settlement can be
		/// added.
		/// </summary>
		public KPResult()
		{

		}
	}
}
