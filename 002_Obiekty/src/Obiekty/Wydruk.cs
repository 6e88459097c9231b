/*
 * Holds one printout as raw bytes together with its kind and number, and derives a file name from
 * them; the parameterless form starts as TEKSTOWY with no data or number.
 */
using System;

namespace Obiekty
{
	/// <summary>
	/// Summary description for Wydruk.
	/// </summary>
	public class Wydruk
	{
		public enum TypWydruku
		{
			TEKSTOWY = 1,
			GRAFICZNY = 2
		}

		private int type;
		private byte[] data;
		private string numer;


		public int Type
		{
			get { return type; }
			set { type = value; }
		}


		public byte[] Data
		{
			get { return data; }
			set { data = value; }
		}


		public string Numer
		{
			get { return numer; }
			set { numer = value; }
		}

		public string GetNazwaPliku()
		{
			// Slashes become underscores, and type 1 gets .txt while any other value gets .pdf;
			// "FS/12/2" with GRAFICZNY gives "FS_12_2.pdf". A null numer throws.
			return numer.Replace( '/', '_' ) + ( type == 1 ? ".txt" : ".pdf" );
		}

		public Wydruk()
		{
			this.data = null;
			this.type = (int)TypWydruku.TEKSTOWY;
			this.numer = null;
		}

		public Wydruk( byte[] data, TypWydruku typ, string numer )
		{
			this.data = data;
			this.type = (int)typ;
			this.numer = numer;
		}
	}
}
