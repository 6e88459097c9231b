/*
 * Holds one shared DataBase and its table wrappers in static fields, so the rest of the program
 * reaches local storage through this class.
 */
namespace SubiektGTMobile.localDB
{
    public class LocalDatabase
    {
        public static DataBase DataBase;
        public static DokumentyLocal Dokumenty;
        public static KontrahenciLocal Kontrahenci;
        public static TowaryLocal Towary;
        public static GTTablesLocal Slowniki;
        public static EmailLocal Email;
        public static UprawnieniaLocal Uprawnienia;
        public static PromocjaLocal Promocja;

        /// <summary>
        /// Must be called before any field is used. Each wrapper is built over the same db, and
        /// calling it again replaces them all.
        /// </summary>
        public static void init(DataBase db)
        {
            DataBase = db;
            Slowniki = new GTTablesLocal(db);
            Kontrahenci = new KontrahenciLocal(db);
            Towary = new TowaryLocal(db);
            Dokumenty = new DokumentyLocal(db);
            Email = new EmailLocal(db);
            Uprawnienia = new UprawnieniaLocal(db);
            Promocja = new PromocjaLocal(db);
        }

        public static void Compact()
        {
            DataBase.Compact();
        }
    }
}
