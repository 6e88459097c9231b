/*
 * Keeps local contractor (Kontrahent) records in step with the GT server through two
 * collaborators: the GT connection reads and writes server data, and the local API stores records,
 * timestamps and sync flags. Pulls from GT compare the local timestamp with the server's, then
 * either reload the full record or refresh only its sums. Pushes to GT hand the record to the
 * server and write the id or timestamp it returns back into local storage. A record created
 * locally gets a new GT id, which must be rewritten in both the contractor table and the documents
 * that refer to it.
 */
using System;
using SubiektGTMobile.localDB;
using SGTM.AppCode;
using Obiekty;
using System.Data;

namespace SubiektGTMobile.online
{
    public class KontrahenciONLINE
    {
        private KontrahenciAPI kapi;
        private SubiektGTConnection gtConn;
        private SlownikiONLINE slOnline;

        public KontrahenciONLINE(KontrahenciAPI kapi, 
            SlownikiONLINE slOnline,
            SubiektGTConnection gtConn)
        {
            this.kapi = kapi;
            this.gtConn = gtConn;
            this.slOnline = slOnline;
        }

        /// <summary>
        /// Get more Kontrahents from GT to local
        /// </summary>
        public DataTable GetMoreKontrahent(int porcja)
        {
            // The second argument passed here is always false.
            DataTable list = gtConn.GetMoreKontrahent(porcja, false);
            // The new column holds the VIP flag for each row of the batch.
            list.Columns.Add("moi", typeof(bool));

            foreach (DataRow dr in list.Rows)
            {
                // Column 2 must hold a boxed int contractor id. Index 3 is the added "moi" column
                // only when the fetched table has exactly three columns.
                if (kapi.IsVIP((int)dr[2]) == 1) 
                {
                    dr[3] = true;
                }
                else
                {
                    dr[3] = false;
                }
            }

            return list;
        }

        /// <summary>
        /// Update selected Kontrahent from GT to local
        /// </summary>
        /// <param name="kh_Id">Kontrahent to sync</param>
        public Kontrahent viewKontrahentDetails(int kh_Id)
        {
            // Syncing first means the local read below returns data at least as fresh as GT.
            this.synchronizeKontrahent(kh_Id);
            return kapi.ViewKontrahentDetails(kh_Id);
        }

        public void synchronizeKontrahent(int kh_Id)
        {
            Kontrahent kh;
            try
            {
                //sprawdzanie czy nie jest aktualny
                long tsOnLocal = this.kapi.GetTimeStamp(kh_Id);
                bool UpToDate = this.gtConn.kontrahentUpToDate(tsOnLocal, kh_Id);
                // When the record is stale, the whole record is refetched. When it is current,
                // only the sums from GT are refreshed.
                if (!UpToDate)
                {
                    //pobranie danych
                    kh = gtConn.ViewKontrahentDetails(kh_Id);
                    //dodanie do lokalnej bazy
                    this.kapi.UpdateKontrahent(kh, true);
                }
                else
                {
                    DataTable dt = gtConn.SumyZINKontrahenta(kh_Id);
                    this.kapi.UpdateKontrahentSumy
                        (kh_Id, dt);
                }
            }
            catch (ArgumentException)
            {//jesli kontrahent nie istnieje w lokalnej bazie
                kh = gtConn.ViewKontrahentDetails(kh_Id);
                this.kapi.AddKontrahent(kh, true);
            }
        }

        /// <summary>
        /// Dodaje kontrahenta do GT i zmienia jego id w lokalnej bazie
        /// </summary>
        public void AddKontrahentFromLocalToGT(Kontrahent kh)
        {
            // The local id must be kept before the GT insert, so that local rows and documents can
            // be re-keyed afterwards.
            int oldid = kh.id;
            DataTable dt = gtConn.AddKontrahent(kh);
            kapi.UpdateKontrahent(kh, true);
            // GT's id comes from the first row of the insert result, which is assumed non-empty.
            int newid = (int)dt.Rows[0]["id"];
            kapi.ChangeId(oldid, newid);
//dodatkowo musimy zmienic id naszego kontrahenta w dokumencie
            LocalDatabase.Dokumenty.ChangeKhId(oldid, newid);

            // This uses newid because ChangeId has already re-keyed the record.
            kapi.UstawZsynchronizowany(newid);
        }

        /// <summary>
        /// Update kontrahenta w gt na podst lokalnej bazy
        /// </summary>
        public void UpdateKontrahentFromLocalToGT(int khId)
        {
            Kontrahent kh = kapi.ViewKontrahentDetails(khId);
            long ts = gtConn.UpdateKontrahent(kh);
            // Storing GT's returned timestamp keeps a later up-to-date check from refetching this
            // record.
            kapi.SetUpdateTimestamp(kh.id, ts);
            kapi.UstawZsynchronizowany(khId);
        }

        public int AddKontrahent(Kontrahent newKontrahent)
        {
            DataTable dt = gtConn.AddKontrahent(newKontrahent);
            // The id and timestamp both come from GT's insert result, so the local copy matches
            // the server before it is stored.
            newKontrahent.id = (int)dt.Rows[0]["id"];
            newKontrahent.UpdateTimeStamp = (long)dt.Rows[0]["timestamp"];
            kapi.AddKontrahent(newKontrahent, true);            
//zmienia atrybut lastupdate na TimeNow            
            kapi.UpdateAccessTimestamp(newKontrahent.id);

            return newKontrahent.id;
        }

        public void UpdateKontrahent(Kontrahent k)
        {
            // The server timestamp is copied into the object before the local update, so the local
            // record carries it.
            long ts = gtConn.UpdateKontrahent(k);
            k.UpdateTimeStamp = ts;
            kapi.UpdateKontrahent(k, true);
        }
    }

}
