/*
 * Enumerates operation identifiers, such as finding, paging, viewing and updating Kontrahent and
 * Towar records, saving documents and KP, buffer, e-mail and file fetching, and declares a
 * callback reporting whether printing ended successfully.
 */
namespace SubiektGTMobile.AppCode
{
    public enum Functions
    {
        FindKontrahent,
        FindKontrahentInstynkt,
        GetMoreKontrahent,
        Loguj,
        ViewKontrahentDetails,
        UpdateKontrahent,
        UpdateKontrahentFromLocal,
        AddKontrahent,
        AddKontrahentFromLocal,
        pokazNaleznosci,
        FindTowar,
        FindTowarInstynkt,
        GetMoreTowar,
        ViewTowarDetails,
        ViewTowarDetails_BarCode,
        ViewKompletDetails,
        dostepnosc,
        ZapiszDokument,
        ZapiszKP,
        FindDocuments,
        GetMoreDokuments,
        ViewDokumentDetails,
        Bufor,
        Email,
        GetFile,
        GetFiles
    };
    
    public delegate void PrintingFinished(bool ok);
}
