/*
 * Looks up products on the remote Subiekt GT connection and keeps a local product store in step
 * with it. Detail views first call synchronizeTowar, which compares the local timestamps with the
 * server's and then refreshes either the whole record or only the stock levels; the result is then
 * read from the local store. Listings and set details are fetched from the server and handed to
 * the local store before they are returned.
 */
using System;
using SubiektGTMobile.localDB;
using System.Data;
using SGTM.AppCode;
using System.Collections;

namespace SubiektGTMobile.online
{
    public class TowaryONLINE
    {
        SubiektGTMobile.localDB.TowaryLocal tapi;

        SGTM.AppCode.SubiektGTConnection gtConn;

        SlownikiONLINE slOnline;

        public TowaryONLINE(SubiektGTMobile.localDB.TowaryLocal tapi, SlownikiONLINE slOnline, SGTM.AppCode.SubiektGTConnection gtConn)
        {
            this.tapi = tapi;
            this.gtConn = gtConn;
            this.slOnline = slOnline;
        }


        /// <summary>
        /// Metoda zwraca tablicę danych towarów w ramach karuzelki
        /// </summary>
        /// <param name="porcja"></param>
        /// <returns></returns>
        public System.Data.DataTable GetMoreTowar(int porcja)
        {
            DataTable result = gtConn.GetMoreTowar(porcja);
            // The same table object fetched from the server is returned after tapi.UwzglednijBufor
            // has been applied to it.
            tapi.UwzglednijBufor(result);
            return result;
        }

        /// <summary>
        /// Metoda zwraca tablicę danych towarów pasujących do podanego klucza
        /// </summary>
        /// <param name="klucz"></param>
        /// <returns></returns>
        public ArrayList FindTowarInstynkt(string klucz, bool nieZerowe)
        {

            // Queries the server directly and writes nothing to the local store.
            return gtConn.FindTowarInstynkt(klucz, 20, 20,nieZerowe);
        }
        /// <summary>
        /// Metoda zwraca szczegóły towaru o podanym id lub kodzie kreskowym
        /// </summary>
        /// <param name="tw_Id"></param>
        /// <returns></returns>
        public Obiekty.Towar viewTowarDetails(int tw_Id)
        {
            // Synchronising first means the local read below reflects the server's current data.
            synchronizeTowar(tw_Id, null);
            return tapi.ViewTowarDetails(tw_Id);
        }

        public Obiekty.Towar viewTowarDetails(string barCode)
        {
            // An id of -1 tells synchronizeTowar to resolve the id from the barcode through the
            // local store.
            synchronizeTowar(-1, barCode);
            return tapi.ViewTowarDetails(barCode);
        }

        public void synchronizeTowar(int tw_Id, string barCode)
        {
            //sprawdzanie czy towar w bazie lokalnej jest aktualny
            Obiekty.Towar towar;
            // Any ArgumentException raised in this block leads to the catch branch, which fetches
            // the full record from the server.
            try
            {
                if (tw_Id == -1)
                {
                    tw_Id = tapi.GetTwId(barCode);
                }
                
                Int64 tstamp = tapi.GetTimeStamp(tw_Id);
                Int64 tstampStan = tapi.GetTimeStampStan(tw_Id);
                bool upToDateTowar = gtConn.towarUpToDate(tstamp,tw_Id);
                if (!upToDateTowar)
                {
                    towar = gtConn.ViewTowarDetails(tw_Id);
                    tapi.UpdateTowar(towar);
                }
                else if(!gtConn.stanUpToDate(tstampStan, tw_Id))
                {
                    // This runs only when the product data is current but the stock timestamp is
                    // not. The array is read by position as decimal, decimal and long, so any
                    // other type at those positions makes the cast throw InvalidCastException.
                    object[] iloscs = gtConn.IloscMagazynowa(tw_Id);
                    tapi.SetStany(tw_Id, (decimal)iloscs[0], (decimal)iloscs[1], (long)iloscs[2]);
                }

            }
            catch (ArgumentException)
            {
                // tw_Id is still -1 when the barcode was not resolved to an id, so the server is
                // queried by barcode instead.
                if (tw_Id == -1)
                {
                    towar = gtConn.ViewTowarDetails(barCode);
                }
                else
                {
                    towar = gtConn.ViewTowarDetails(tw_Id);
                }

                // Choosing by the server's id means a product already stored locally is updated,
                // not added a second time.
                if (tapi.JestLokalnie(towar.id))
                {
                    tapi.UpdateTowar(towar);
                }
                else
                {
                    tapi.AddTowar(towar);
                }

            }

            
        }

        public System.Data.DataTable ViewKompletDetails(int id)
        {
            DataTable DT=gtConn.ViewKompletDetails(id);
            // The details are stored locally under the given id before the same table is returned.
            tapi.AddKompletDetails(id, DT);
            return DT;
        }

    }
}
