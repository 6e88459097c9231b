/*
 * Maps each read-only synchronized table, named by a TableEnum value, to its database table name,
 * and lists those tables in AllTables. The static constructor fills both static members once,
 * before either is first read, so callers need no setup call. Callers look up a table name through
 * TableNames with a TableEnum key.
 */
using System.Collections;

namespace Obiekty
{
    /// <summary>
    /// Identifiers of the read-only synchronized tables. AllTables uses a different order, with
    /// PromocjeKontrahenci before PromocjeTowary.
    /// </summary>
    public enum TableEnum
    {
        KontrahenciCechy,
        KontrahenciGrupy,
        Panstwa,
        KontrahenciParametry,
        Rabaty,
        RodzajeKontaktow,
        Wojewodztwa,
        TowaryCechy,
        TowaryGrupy,
        TowaryNazwyWlasne,
        TowaryPoziomyCen,
        StawkiVAT,
        Kategorie,
        ParametryDokumentow,
        Uprawnienia,
        Promocje,
        PromocjeTowary,
        PromocjeKontrahenci,
        DanePodmiotu,
    }
    //Zawiera nazwy wszystkich tabel synchronizowanych tylko do odczytu
    public static class GT_ReadOnlySynchronizedTables
    {
        /// <summary>
        /// Keys are boxed TableEnum values, so a lookup must pass the enum:
        /// TableNames[TableEnum.Panstwa] gives "sl_Panstwo", but an int key finds nothing because a
        /// boxed int never equals a boxed enum. For a missing key the Hashtable indexer returns
        /// null and does not throw.
        /// </summary>
        static public Hashtable TableNames
        {
            get { return tableNames; }
        }
        static private Hashtable tableNames;

        static GT_ReadOnlySynchronizedTables()
        {
            // Lists all 19 TableEnum values, and not every one of them gets an entry in tableNames
            // below.
            AllTables = new TableEnum[]
            {
                TableEnum.KontrahenciCechy,
                TableEnum.KontrahenciGrupy,
                TableEnum.Panstwa,
                TableEnum.KontrahenciParametry,
                TableEnum.Rabaty,
                TableEnum.RodzajeKontaktow,
                TableEnum.Wojewodztwa,
                TableEnum.TowaryCechy,
                TableEnum.TowaryGrupy,
                TableEnum.TowaryNazwyWlasne,
                TableEnum.TowaryPoziomyCen,
                TableEnum.StawkiVAT,
                TableEnum.Kategorie,
                TableEnum.ParametryDokumentow,
                TableEnum.Uprawnienia,
                TableEnum.Promocje,
                TableEnum.PromocjeKontrahenci,
                TableEnum.PromocjeTowary,
                TableEnum.DanePodmiotu
            };

            // Hashtable.Add throws on a duplicate key, so each TableEnum value can be added only
            // once, while two keys may share a table name.
            tableNames = new Hashtable();
            tableNames.Add(TableEnum.KontrahenciCechy, "sl_CechaKh");
            tableNames.Add(TableEnum.KontrahenciGrupy, "sl_GrupaKh");
            tableNames.Add(TableEnum.Panstwa, "sl_Panstwo");
            tableNames.Add(TableEnum.KontrahenciParametry, "kh_Parametr");
            tableNames.Add(TableEnum.Rabaty, "sl_Rabat");
            tableNames.Add(TableEnum.RodzajeKontaktow, "sl_RodzajKontaktu");
            tableNames.Add(TableEnum.Wojewodztwa, "sl_Wojewodztwo");
            tableNames.Add(TableEnum.TowaryCechy, "sl_CechaTw");
            tableNames.Add(TableEnum.TowaryGrupy, "sl_GrupaTw");
            tableNames.Add(TableEnum.TowaryNazwyWlasne, "tw_Parametr");
            // Shares the table name tw_Parametr with TowaryNazwyWlasne, so both keys resolve to
            // the same table.
            tableNames.Add(TableEnum.TowaryPoziomyCen, "tw_Parametr");
            tableNames.Add(TableEnum.StawkiVAT, "sl_StawkaVAT");
            tableNames.Add(TableEnum.Kategorie, "sl_Kategoria");
            tableNames.Add(TableEnum.Promocje, "dok_Promocja");
            tableNames.Add(TableEnum.PromocjeKontrahenci, "dok_PromocjaKontrahent");
            tableNames.Add(TableEnum.PromocjeTowary, "dok_PromocjaTowar");            
        }

        /// <summary>
        /// This is a public writable field, so other code can replace the array or its elements
        /// after the static constructor fills it.
        /// </summary>
        public static TableEnum[] AllTables;                           
    }
}
