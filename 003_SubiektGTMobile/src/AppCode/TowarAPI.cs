using System;
using System.Data;
using System.Windows.Forms;
using Obiekty;
using SGTM.AppCode;
using System.Collections;
using System.Data.SqlServerCe;
using SubiektGTMobile.localDB;

namespace SubiektGTMobile.AppCode
{
    /// <summary>
    /// obsługa tabeli "TOWARY"[towary]
    /// </summary>
    public class TowarAPI : RunFunction
    {
        private SubiektGTConnection gtC;
        private TowaryLocal tapi;

        public TowarAPI(SubiektGTConnection gtConn, ConnProvider cp)
            : base(gtConn, cp)
        {
            this.gtC = gtConn;
            this.tapi = LocalDatabase.Towary;
        }

        #region online

        /// <summary>
        /// szuka tworów.
        /// UWAGA: funkcja uwzględnia aktualny stan bufora
        /// </summary>
        /// <param name="symbolNazwa">tekst do wyszukiwania w symbolu i nazwie. wyszukiwanie przybliżone (od lewej)</param>
        /// <param name="rodzaj">rodzaj, do wyboru rodzaj z ComboBoxa (w GUI) lub Rodzaj_Typ (tw_Rodzaj (Rodzaj a nie typ))</param>
        /// <param name="grupa">grupa w drzewku</param>
        /// <param name="opis">tekst do wyszukiwania w opisie. wyszukiwanie przybliżone (od lewej)</param>
        /// <param name="nieZerowe">czy ignorować towary o stanie 0</param>
        /// <returns></returns>
        public ArrayList FindTowar(string symbolNazwa, int rodzaj, int grupa, string opis, bool nieZerowe)
        {
            // Run passes these values on as p[0]..p[4] in this order. RunOnline and RunOffline
            // index them the same way.
            return (ArrayList)this.Run(Functions.FindTowar, symbolNazwa, rodzaj, grupa, opis, nieZerowe);
        }

        /// <summary>
        /// szuka tworów BEZ SYNCHRONIZACJI. 
        /// </summary>
        /// <param name="symbolNazwa">tekst do wyszukiwania w symbolu i nazwie. wyszukiwanie przybliżone (od lewej)</param>
        /// <param name="rodzaj">rodzaj, do wyboru rodzaj z ComboBoxa (w GUI) lub Rodzaj_Typ (tw_Rodzaj (Rodzaj a nie typ))</param>
        /// <param name="grupa">grupa w drzewku</param>
        /// <param name="opis">tekst do wyszukiwania w opisie. wyszukiwanie przybliżone (od lewej)</param>
        /// <param name="nieZerowe">czy ignorować towary o stanie 0</param>
        /// <returns></returns>
        public DataTable FindTowarLocal(string symbolNazwa, int rodzaj, int grupa, string opis, bool nieZerowe)
        {
            return this.tapi.FindTowar(symbolNazwa, rodzaj, grupa, opis, nieZerowe);
        }
        public ArrayList FindTowarInstynkt(string klucz, bool nieZerowe)
        {
            return (ArrayList)this.Run(Functions.FindTowarInstynkt, klucz, 20, 20, nieZerowe);
        }

        /// <summary>
        /// pobiera następne porcje towarów z pamięci bufora. 
        /// Przygotowuje do wyświetlania 
        /// </summary>
        /// <param name="porcja"></param>
        /// <returns></returns>
        public DataTable GetMoreTowar(int porcja)
        {
            return (DataTable)this.Run(Functions.GetMoreTowar, porcja);
        }

        /// <summary>
        /// zwraca szczegóły karty towaru w wersji online
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Towar ViewTowarDetails(int id)
        {
            return (Towar)this.Run(Functions.ViewTowarDetails, id);
        }

        /// <summary>
        /// zwraca szczegóły karty towaru w wersji online
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public Towar ViewTowarDetails(string barCode)
        {
            return (Towar)this.Run(Functions.ViewTowarDetails_BarCode, barCode);
        }

        /// <summary>
        /// pobiera szczegóły kompletu
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable ViewKompletDetails(int id)
        {
            return (DataTable)this.Run(Functions.ViewKompletDetails, id);
        }

        #endregion online

        #region offline

        /// <summary>
        /// zwraca listę ostatnio użytych towarów z pamięci bufora
        /// </summary>
        /// <returns></returns>
        public DataTable GetLastTowary()
        {
            int porcja;
            porcja = Settings.Historia_Tw;
            bool nieZerowe = Settings.TowarFind_nieZerowe;
            try
            {
                DataTable dt;
                // DateTime.Today is midnight, so with Historia_Tw = 7 the cutoff is midnight seven
                // days ago, not the same hour.
                dt = tapi.FindLastUsed(DateTime.Today.Subtract(new TimeSpan(porcja, 0, 0, 0)), nieZerowe);
                // Column 4 becomes the key by position, so this depends on the column order
                // FindLastUsed returns.
                dt.PrimaryKey = new DataColumn[] { dt.Columns[4] };
                return dt;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// uaktualnia znacznik czasu ostatniego użycia towaru w pamięci bufora
        /// </summary>
        /// <param name="kh_id"></param>
        public void UpdateTwAccessTimestamp(int kh_id)
        {
            tapi.UpdateAccessTimestamp(kh_id);
        }

        public void ClearTwAccessTimestamps()
        {
            this.tapi.ClearLastAccessTimestamps();
        }
        #endregion offline

        #region private online

        private DataTable GetMoreTowarLocal(int porcja)
        {
            DataTable dt = this.gtC.GetMoreTowar(porcja);
            // Adjusts the fetched rows by the local buffer state before they are shown.
            this.tapi.UwzglednijBufor(dt);
            return dt;
        }

        private Towar viewTowarDetails(int tw_Id)
        {
            //sprawdza lokalny stan karty towaru i jej aktualizuje jeśli jest to potrzebne
            this.synchronizeTowar(tw_Id, null);
            return this.tapi.ViewTowarDetails(tw_Id);
        }

        /// <summary>
        /// Udostępnia szczegóły towaru po kodzie kreskowym - GTIN
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        private Towar viewTowarDetails(string barCode)
        {
            //sprawdza lokalny stan karty towaru i jej aktualizuje jeśli jest to potrzebne
            this.synchronizeTowar(-1, barCode);
            return this.tapi.ViewTowarDetails(barCode);
        }

        /// <summary>
        /// sprawdza lokalny stan karty towaru i jej aktualizuje jeśli jest to potrzebne
        /// </summary>
        /// <param name="tw_Id"></param>
        /// <param name="barCode"></param>
        private void synchronizeTowar(int tw_Id, string barCode)
        {
            Towar tw;
            try
            {
                // -1 means "look up by barcode", so -1 can never be used as a real item id.
                if (tw_Id == -1)
                {
                    tw_Id = this.tapi.GetTwId(barCode);
                }
                // Two separate timestamps are kept, one for the item card and one for its stock. A
                // stale card triggers a full reload, which also brings new stock. A current card
                // with stale stock gets only the stock quantities refreshed.
                long timestamp = this.tapi.GetTimeStamp(tw_Id);
                long stanTimestamp = this.tapi.GetTimeStampStan(tw_Id);
                bool towarUpToDate = gtC.towarUpToDate(timestamp, tw_Id);
                if (!towarUpToDate)
                {
                    tw = this.gtC.ViewTowarDetails(tw_Id);
                    this.tapi.UpdateTowar(tw);
                }
                else if (!this.gtC.stanUpToDate(stanTimestamp, tw_Id))
                {
                    object[] IloscMagazynowa = this.gtC.IloscMagazynowa(tw_Id);
                    // IloscMagazynowa must return two decimals and a long, in that order. Any
                    // other type at these positions throws InvalidCastException.
                    this.tapi.SetStany(tw_Id, (decimal)IloscMagazynowa[0],
                        (decimal)IloscMagazynowa[1], (long)IloscMagazynowa[2]);
                }
            }
            catch (ArgumentException) // Towar nie istnieje na lokalnej bazie danych
            {
                // tw_Id is still -1 here only if the barcode lookup itself failed. If a later step
                // failed, tw_Id already holds the resolved id and the fetch goes by id.
                if (tw_Id == -1)
                {
                    tw = this.gtC.ViewTowarDetails(barCode);
                }
                else
                {
                    tw = this.gtC.ViewTowarDetails(tw_Id);
                }
                // An ArgumentException from any call in the try block ends up here. The item may
                // therefore already exist locally, and the id check decides between update and
                // insert so no duplicate row is added.
                if (this.tapi.JestLokalnie(tw.id))
                {
                    this.tapi.UpdateTowar(tw);
                }
                else
                {
                    this.tapi.AddTowar(tw);
                }
            }
        }

        private DataTable ViewKompletDetailsLocal(int id)
        {
            DataTable dt = this.gtC.ViewKompletDetails(id);
            // The fetched set is stored locally so the offline branch can answer
            // ViewKompletDetails from tapi.
            this.tapi.AddKompletDetails(id, dt);
            return dt;
        }

        //--------------------------------------------------
        // Interfejs RodFunction
        //--------------------------------------------------
        protected override object RunOnline(Functions function, params object[] p)
        {
            switch (function)
            {
                case Functions.ViewKompletDetails:
                    return this.ViewKompletDetailsLocal((int)p[0]);
                case Functions.FindTowar:
                    // Arguments are read by position as FindTowar passed them to Run. The portion
                    // size is liczbaStronWPorcji * 6; with 5 pages per portion, 30 rows are
                    // fetched.
                    return this.gtC.FindTowar((string)p[0], (int)p[1], (int)p[2], (string)p[3], Globals.liczbaStronWPorcji * 6, (bool)p[4]);
                case Functions.FindTowarInstynkt:
                    return this.gtC.FindTowarInstynkt((string)p[0], (int)p[1], Globals.liczbaStronWPorcji * 6, (bool)p[3]);
                case Functions.GetMoreTowar:
                    return this.GetMoreTowarLocal((int)p[0]);
                case Functions.ViewTowarDetails:
                    return this.viewTowarDetails((int)p[0]);
                case Functions.ViewTowarDetails_BarCode:
                    return this.viewTowarDetails((string)p[0]);
                default:
                    throw new Exception("Funkcja nie została zaimplementowana w wersji online");
            }
        }

        protected override object RunOffline(Functions function, params object[] p)
        {
            switch (function)
            {
                case Functions.ViewKompletDetails:
                    return this.tapi.ViewKompletDetails((int)p[0]);
                case Functions.FindTowar:
                    // Offline searches return null, not an empty list, so FindTowar and
                    // FindTowarInstynkt callers must handle null.
                    return null;
                case Functions.FindTowarInstynkt:
                    return null;
                case Functions.ViewTowarDetails:
                    return this.tapi.ViewTowarDetails((int)p[0]);
                case Functions.ViewTowarDetails_BarCode:
                    return this.tapi.ViewTowarDetails((string)p[0]);
                default:
                    // This exception type lets callers tell "online only" apart from an
                    // unsupported function, which the online path reports with a plain Exception.
                    throw new NotAvaibleOfflineException("Funkcja dostępna tylko w trybie on-line");
            }
        }
    }
#endregion online
}
