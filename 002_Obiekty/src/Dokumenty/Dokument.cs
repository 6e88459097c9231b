/*
 * Enumerations for document kinds, document fields and document statuses, where the statuses have
 * fixed numbers that skip 2 through 5.
 */
namespace Obiekty
{
    public enum DokumentEnum { FS, RS, ZK, PZ, WZ, KP, PA, PAi, Undefined }
    public enum PoleDokumentu { kategoria, tytul, podtytul, rodzajCeny, poziomCeny, miejsceWyst}
    //Wycofany=0, Wywolany=1, Zrealizowany=8, Zarezerwowany=7, BezRezerwacji=6
    public enum StatusDokumentuEnum { Wycofany = 0, Wywolany = 1, BezRezerwacji = 6, Zarezerwowany = 7, Zrealizowany = 8}

}
