/*
 * Serializable short reference to a product: id, name, description and a quantity, used by Towar
 * as its AsortymentPowiazany. The parameterless constructor sets the same values the fields would
 * default to anyway.
 */
using System;
namespace Obiekty
{
	/// <summary>
	/// Summary description for TowarShortInfo.
	/// </summary>
	[Serializable]
	public class TowarShortInfo
	{
		private int id;
		private string nazwa;
		private string opis;
		private decimal ilosc;

		public int Id
		{
			get { return id; }
			set { id = value; }
		}



		public string Nazwa
		{
			get { return nazwa; }
			set { nazwa = value; }
		}



		public string Opis
		{
			get { return opis; }
			set { opis = value; }
		}



		public decimal Ilosc
		{
			get { return ilosc; }
			set { ilosc = value; }
		}

		public TowarShortInfo()
		{
			id = 0;
			nazwa = null;
			opis = null;
			ilosc = 0;
		}

		public TowarShortInfo( int id, string nazwa, string opis, decimal ilosc )
		{
			this.id = id;
			this.nazwa = nazwa;
			this.opis = opis;
			this.ilosc = ilosc;
		}

	}
}
