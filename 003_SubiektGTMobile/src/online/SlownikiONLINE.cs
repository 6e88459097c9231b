/*
 * Refreshes the locally cached dictionaries from GT. The document-parameters table is overwritten
 * on every call. Each of the thirteen dictionaries is reloaded only when GT reports a modification
 * time newer than the one stored locally. Every dictionary block follows the same pattern: read
 * GT's modtime, compare it with the TableModtime kept in slowniki.SlownikiModtime under the same
 * enum key, overwrite the local table, then store the new modtime.
 */
using SubiektGTMobile.localDB;
using Obiekty;
using SGTM.AppCode;
using SGTM;

namespace SubiektGTMobile.online
{
    public class SlownikiONLINE
    {
        /// <summary>
        /// slowniki is the local store that is overwritten; it also holds the per-dictionary
        /// modification times.
        /// </summary>
        public Slowniki slowniki;
        
        public SGTM.AppCode.SubiektGTConnection gtConn;

        public SlownikiONLINE(Slowniki sl, SGTM.AppCode.SubiektGTConnection gtConn)
        {
            this.slowniki = sl;
            this.gtConn = gtConn;
        }

        public void UpdateAllSlowniki()
        {
            // This table has no modtime check, so it is replaced on every call.
            slowniki.overwriteDocDefTable(gtConn.GetParametryDokumentow());

            long x;
//---------DostepneGrupyTw--------------------------------------
            SlownikiEnum se = SlownikiEnum.TowaryGrupy;
            // x is GT's current modification time for this dictionary. The same variable is reused
            // for every block below.
            x = gtConn.checkSlownikModtime(se);
            // The comparison is strict. For example, with 100 stored locally, a GT value of 120
            // triggers a reload and stores 120, while a GT value of 100 skips the reload.
            // SlownikiModtime must hold a TableModtime for every key checked here.
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                // The overwrite runs before setVal. If fetching or writing throws, the stored
                // modtime stays old, and the next call retries this dictionary.
                slowniki.overwriteDostepneGrupyTw(gtConn.getDostepneGrupyTw());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
//---------TwNazwyWlasne------------------------------
            se = SlownikiEnum.TowaryNazwyWlasne;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwriteTwNazwyWlasne(gtConn.getNazwyWlasne());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
// ---------Panstwa------------------------------
            se = SlownikiEnum.Panstwa;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwritePanstwa(gtConn.getPanstwa());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
// ---------PoziomyCen------------------------------
            se = SlownikiEnum.TowaryPoziomyCen;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwritePoziomyCen(gtConn.getPoziomyCen());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
//---------PoziomyVAT-----------------------------------------
            se = SlownikiEnum.StawkiVAT;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                // The StawkiVAT key controls the VAT levels table.
                slowniki.overwritePoziomyVAT(gtConn.getPoziomyVAT());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
//------rabaty-----------------------------------
            se = SlownikiEnum.Rabaty;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwriteRabaty(gtConn.getRabaty());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
//-------WojewodztwaSlownik
            se = SlownikiEnum.Wojewodztwa;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwriteWojewodztwa(gtConn.getWojewodztwa());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
 //-------CechKh--------
            se = SlownikiEnum.KontrahenciCechy;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                // The KontrahenciCechy key controls the contractor features table.
                slowniki.overwriteCechyKh(gtConn.getCechyKontrahentow());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
//------GrupaKh------- 
            se = SlownikiEnum.KontrahenciGrupy;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwriteGrupa(gtConn.getGrupyKontrahentow());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
 //-------RodzKontaktuKh------  
            se = SlownikiEnum.RodzajeKontaktow;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                // The RodzajeKontaktow key reloads contact types through the contractor
                // contact-type query.
                slowniki.overwriteRodzajKontaktu(
                    gtConn.getRodzajeKontaktowKontrahentow());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
//--------CechyTw--------
            se = SlownikiEnum.TowaryCechy;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwriteCechyTw(gtConn.getCechyTowarow());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }

// ---------Kategorie------------------------------
            se = SlownikiEnum.Kategorie;
            x = gtConn.checkSlownikModtime(se);
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                // The Kategorie block follows the same check-then-overwrite pattern as the others.
                slowniki.overwriteKategorie(gtConn.getKategorie());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }

// --------- Kredyty ------------------------------
            se = SlownikiEnum.FormyPlatnosci;
            x = gtConn.checkSlownikModtime(se);
            // The FormyPlatnosci key controls the table written by overwriteKredyty. This is the
            // last dictionary refreshed, so a failure in an earlier block leaves it unchecked for
            // this call.
            if (x > ((TableModtime)slowniki.SlownikiModtime[se]).getVal())
            {
                slowniki.overwriteKredyty(gtConn.getKredyty());
                ((TableModtime)slowniki.SlownikiModtime[se]).setVal(x);
            }
        }
    }
}
