using System;
namespace Obiekty
{
	/// <summary>
	/// Zawiera cene jako brutto i netto
	/// </summary>
	[Serializable]
	public class Cena
	{
		/// <summary>
		/// Stored as given. Nothing ties brutto to netto.
		/// </summary>
		public decimal netto;
		public decimal brutto;
		
		public Cena( decimal netto, decimal brutto )
		{
			this.netto = netto;
			this.brutto = brutto;
		}

		public Cena( ) 
		{ }
	}
}
