/*
 * Declares the status values for documents kept in the local database.
 */
namespace SubiektGTMobile.localDB
{
   	public enum StatusDokumentuOffline
    {
        NIE_ZAMKNIĘTY,
        WYSŁANY,
        POTWIERDZONY,
        NAGŁÓWEK
    };
}
