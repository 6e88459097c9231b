/*
 * Declares a sender-only clear callback and small enums for edit mode, grid kind, keyboard layout,
 * search mode, result type and phone kind.
 */
namespace SGTM
{
	public delegate void Cleared(object sender);
	public enum EditebleFormMode
	{
		NOWY,EDYCJA
	}
	public enum GridType 
	{
		Common,TowarMain,Skladniki,Podglad,KontrahenciMain,DokumentyList,Naleznosci,Telefony,BuforKP,Wydruki
	}
	public enum KeyboardType
	{
		LETTERS,SMALL_LETTERS,BIG_LETTERS,POLISH_LETTERS_B,POLISH_LETTERS_S,NUMBERS
	}
	public enum Mode
	{
		Szukanie,Moi,Historia
	}
	public enum ResultType
	{
		mString,mDecimal,mInt
	}
	public enum RodzajTelefonu
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches no named member.
		/// </summary>
		SŁUŻBOWY=1,DOMOWY=2,KOMÓRKOWY=3
	}
}
