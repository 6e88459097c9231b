/*
 * Error ids from the server map to user messages through a static Hashtable keyed by boxed int,
 * filled once by the static constructor; an id not in it reads back as null.
 */
using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// Komunikaty błędów zwracanych przez serwer (serwer.test.Error.ErrorId -> komunikat)
	/// </summary>
	public class Errors
	{
		public static Hashtable ErrorList = new Hashtable();

		static Errors()
		{
			ErrorList.Add(1, "Niepoprawne hasło lub nieznany użytkownik");
			ErrorList.Add(2, "Urządzenie lub użytkownik jest zablokowany");
			ErrorList.Add(3, "Sesja wygasła, proszę zalogować się ponownie");
			ErrorList.Add(4, "Błąd serwera");
		}
	}
}
