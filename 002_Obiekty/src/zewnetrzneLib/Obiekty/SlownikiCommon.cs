/*
 * Maps each dictionary kind in SlownikiEnum to a table-name string and keeps an array of those
 * kinds. The static constructor fills both before any member is read, so callers need no setup.
 */
using System.Collections;

namespace Obiekty
{
    public static class SlownikiCommon
    {
        private static Hashtable slownikiTablice;

        /// <summary>
        /// Returns the shared Hashtable itself, so a change made by one caller is seen by every
        /// caller. Keys are boxed SlownikiEnum values, so looking up the plain int 2 finds nothing,
        /// while (SlownikiEnum)2 finds "sl_Panstwo".
        /// </summary>
        public static Hashtable SlownikiTablice
        {
            get { return SlownikiCommon.slownikiTablice; }
        }

        static SlownikiCommon()
        {
            // Index 0 is never assigned, so it keeps default(SlownikiEnum), which is
            // KontrahenciCechy. Each slot i therefore holds the kind whose value is i, covering
            // all 15.
            WszystkieSlowniki = new SlownikiEnum[15];
            WszystkieSlowniki[1] = SlownikiEnum.KontrahenciGrupy;
            WszystkieSlowniki[2] = SlownikiEnum.Panstwa;
            WszystkieSlowniki[3] = SlownikiEnum.KontrahenciParametry;
            WszystkieSlowniki[4] = SlownikiEnum.DokumentyParametry;
            WszystkieSlowniki[5] = SlownikiEnum.Rabaty;
            WszystkieSlowniki[6] = SlownikiEnum.RodzajeKontaktow;
            WszystkieSlowniki[7] = SlownikiEnum.Wojewodztwa;
            WszystkieSlowniki[8] = SlownikiEnum.TowaryCechy;
            WszystkieSlowniki[9] = SlownikiEnum.TowaryGrupy;
            WszystkieSlowniki[10] = SlownikiEnum.TowaryNazwyWlasne;
            WszystkieSlowniki[11] = SlownikiEnum.TowaryPoziomyCen;
            WszystkieSlowniki[12] = SlownikiEnum.StawkiVAT;
            WszystkieSlowniki[13] = SlownikiEnum.Kategorie;
            WszystkieSlowniki[14] = SlownikiEnum.FormyPlatnosci;

            slownikiTablice = new Hashtable();
            slownikiTablice.Add(SlownikiEnum.KontrahenciCechy, "sl_CechaKh");
            slownikiTablice.Add(SlownikiEnum.KontrahenciGrupy, "sl_GrupaKh");
            slownikiTablice.Add(SlownikiEnum.Panstwa, "sl_Panstwo");
            slownikiTablice.Add(SlownikiEnum.KontrahenciParametry, "kh_Parametr");
            slownikiTablice.Add(SlownikiEnum.DokumentyParametry, "dok_Parametr");
            slownikiTablice.Add(SlownikiEnum.Rabaty, "sl_Rabat");
            slownikiTablice.Add(SlownikiEnum.RodzajeKontaktow, "sl_RodzajKontaktu");
            slownikiTablice.Add(SlownikiEnum.Wojewodztwa, "sl_Wojewodztwo");
            slownikiTablice.Add(SlownikiEnum.TowaryCechy, "sl_CechaTw");
            slownikiTablice.Add(SlownikiEnum.TowaryGrupy, "sl_GrupaTw");
            // Two keys share "tw_Parametr". Add only rejects repeated keys, not repeated values.
            slownikiTablice.Add(SlownikiEnum.TowaryNazwyWlasne, "tw_Parametr");
            slownikiTablice.Add(SlownikiEnum.TowaryPoziomyCen, "tw_Parametr");
            slownikiTablice.Add(SlownikiEnum.StawkiVAT, "sl_StawkaVAT");
            slownikiTablice.Add(SlownikiEnum.Kategorie, "sl_Kategoria");
            slownikiTablice.Add(SlownikiEnum.FormyPlatnosci, "sl_FormaPlatnosci");
        }

        /// <summary>
        /// The field is public and writable, so code outside can replace the array or its slots.
        /// </summary>
        public static SlownikiEnum[] WszystkieSlowniki;
    }

    /// <summary>
    /// Member order fixes the values 0 to 14 that WszystkieSlowniki relies on. Inserting or
    /// reordering members shifts them.
    /// </summary>
    public enum SlownikiEnum
    {
        KontrahenciCechy, 
        KontrahenciGrupy, 
        Panstwa, 
        KontrahenciParametry,
        DokumentyParametry,
        Rabaty,
        RodzajeKontaktow, 
        Wojewodztwa,
        TowaryCechy, 
        TowaryGrupy, 
        TowaryNazwyWlasne, 
        TowaryPoziomyCen,
        StawkiVAT,
        Kategorie,
        FormyPlatnosci
    
    }
}
