/*
 * Sends a sales document or a KP to the server through the connection and stores the server's
 * reply locally with status WYSŁANY. It then asks the server to confirm the document or KP. A
 * confirmed document is marked as confirmed in the local store, and a confirmed KP is removed from
 * it.
 */
using System;
using System.Collections;

using Obiekty;
using SubiektGTMobile.localDB;
using System.Windows.Forms;

namespace SubiektGTMobile.online
{
    public class DokumentyOnline
    {
        private DokumentyAPI dapi;
        private SGTM.AppCode.SubiektGTConnection gtConn;
        private TowaryLocal tapi;

        public DokumentyOnline(DokumentyAPI dapi, SGTM.AppCode.SubiektGTConnection gtConn, TowaryLocal tapi)
        {
            this.dapi = dapi;
            this.gtConn = gtConn;
            this.tapi = tapi;
        }

        public int Zapisz(Dokument d)
        {
            // The pre-send local id is passed to AddOrUpdate together with the reply. The reply
            // holds the symbol, the id and the timestamp as strings at indexes 0, 1 and 2.
            int oldID = d.Dok_Id;
            ArrayList ar=gtConn.WystawDokument(d);
            d.Dok_Id = Int32.Parse((string)ar[1]);
            d.Symbol = (string)ar[0];
            d.Timestamp = Int64.Parse((string)ar[2]);
            dapi.AddOrUpdate(oldID, d, StatusDokumentuOffline.WYSŁANY);
            // Confirmation errors are swallowed, so the method still returns the new id and the
            // record keeps its WYSŁANY status.
            try
            {
                bool res = gtConn.PotwierdzDokument(d.GUID);
                if (res)
                {
                    dapi.PotwierdzDok(d.GUID);
                }
            }
            catch (Exception)
            {
            }
            return d.Dok_Id;
        }

        public Hashtable Zapisz(KP d)
        {
            // The settlements table from the server reply is stored with the KP and also returned
            // to the caller.
            Hashtable resdok =gtConn.WystawDokument(d).Rozliczenia;
            dapi.AddOrUpdateKP(d, StatusDokumentuOffline.WYSŁANY, resdok);
            try
            {
                bool res = gtConn.PotwierdzKP(d.GUID);
                if (res)
                {
                    dapi.UsunKP(d.GUID);
                }
            }
            catch (Exception)
            {
            }
            return resdok;
        }
    }
}
