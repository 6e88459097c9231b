/*
 * Plain data holder for a KP record: who paid and who issued it, the counterparty, a title and
 * description, an initial amount, and the receivable it is linked to by id and number. It has no
 * logic, and each member is a get/set pair over a private field. Unlike Dokument and Kontrahent,
 * it has no [Serializable] attribute.
 */
using System;
namespace Obiekty
{
	/// <summary>
	/// Summary description for KP.
	/// </summary>
	public class KP
	{
		private string guid;
		private DateTime data;
		private int kategoriaId;
		private int kontrahentId;
		private string nazwaPelnaKontrahenta;
		private string opis;
		private string tytulem;
		private decimal wartoscPoczatkowaWaluta;
		private string wplacil;
		private string wystawil;
		private int idNaleznosci;
		private string numerNaleznosci;

		public string NumerNaleznosci
		{
			get { return numerNaleznosci; }
			set { numerNaleznosci = value; }
		}

		public string NazwaPelnaKontrahenta
		{
			get { return nazwaPelnaKontrahenta; }
			set { nazwaPelnaKontrahenta = value; }
		}


		public string GUID
		{
			get { return guid; }
			set { guid = value; }
		}

		public int IdNaleznosci
		{
			get { return idNaleznosci; }
			set { idNaleznosci = value; }
		}

		/// <summary>
		/// Starts at -1, while kontrahentId and idNaleznosci keep the int default of 0.
		/// </summary>
		private int id=-1;

 
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
 

		public DateTime Data
		{
			get { return data; }
			set { data = value; }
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


		public string Opis
		{
			get { return opis; }
			set { opis = value; }
		}


		public string Tytulem
		{
			get { return tytulem; }
			set { tytulem = value; }
		}


		public decimal WartoscPoczatkowaWaluta
		{
			get { return wartoscPoczatkowaWaluta; }
			set { wartoscPoczatkowaWaluta = value; }
		}
 
		public string Wplacil
		{
			get { return wplacil; }
			set { wplacil = value; }
		}


		public string Wystawil
		{
			get { return wystawil; }
			set { wystawil = value; }
		}
	
		/// <summary>
		/// Sets nothing, so data stays DateTime.MinValue and the strings stay null until assigned.
		/// </summary>
		public KP()
		{	}
	}
}
