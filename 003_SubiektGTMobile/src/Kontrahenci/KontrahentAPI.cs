using System;
using System.Collections;
using SGTM.AppCode;
using System.Data;

using SubiektGTMobile.localDB;
using LocalDatabase = SubiektGTMobile.localDB.LocalDatabase;

namespace SubiektGTMobile.AppCode
{
    public class KontrahentAPI :
        RunFunction
    {
        private SubiektGTConnection gtC;

        private KontrahenciLocal kapi;

        public KontrahentAPI(SubiektGTConnection gtConn, ConnProvider cp)
            : base(gtConn, cp)
        {
            gtC = gtConn;
            kapi = LocalDatabase.Kontrahenci;
        }

        
        /// <summary>
        /// Wyszukuje kontrahentów wg. podanych kryteriów (AND).
        /// </summary>
        /// <param name="nazwa"></param>
        /// <param name="ulica"></param>
        /// <param name="miejscowosc"></param>
        /// <param name="NIP"></param>
        /// <param name="idGrupy"></param>
        /// <param name="idCechy"></param>
        /// <returns></returns>
        public ArrayList FindKontrahent(string nazwa, string ulica, string miejscowosc, string NIP, int idGrupy, int idCechy)
        {
            return (ArrayList)Run(Functions.FindKontrahent, nazwa, ulica, miejscowosc, NIP, idGrupy, idCechy);
        }

        /// <summary>
        /// Wyszukuje kontrahentów wg. podanych kryteriów (AND) w bazie lokalnej
        /// </summary>
        /// <param name="nazwa"></param>
        /// <param name="ulica"></param>
        /// <param name="miejscowosc"></param>
        /// <param name="NIP"></param>
        /// <param name="idGrupy"></param>
        /// <param name="idCechy"></param>
        /// <returns></returns>
        public DataTable FindKontrahentLocal(string nazwa, string ulica, string miejscowosc, string NIP, int idGrupy, int idCechy)
        {
                return LocalDatabase.Kontrahenci.FindKontrahent(nazwa,ulica,miejscowosc,NIP,idGrupy,idCechy);
        }


        /// <summary>
        /// Wyszukuje kontrahentów o nazwie lub symbolu zawierającym słowo kluczowe
        /// </summary>
        /// <param name="klucz"></param>
        /// <returns></returns>
        public ArrayList FindKontrahentInstynkt(string klucz)
        {
            return (ArrayList)Run(Functions.FindKontrahentInstynkt, klucz);
        }

        /// <summary>
        /// Pobiera kontynuację wyszukiwania rozpoczętego funkcją FindKontrahent (online)
        /// </summary>
        /// <param name="porcja">kolejna porcja danych</param>
        /// <param name="tylkoId">czy kolumna ma zawierać wszystkie dane czy tylko id</param>
        /// <returns></returns>
        public DataTable GetMoreKontrahents(int porcja, bool tylkoId)
        {
            return (DataTable)Run(Functions.GetMoreKontrahent, porcja, tylkoId);
        }

        /// <summary>
        /// Pobiera szczegóły kontrahenta o podanym Id. Metoda Synchronizuje kontrachenta jeżeli na serwerze znajdują sie nowsze dane
        /// </summary>
        /// <param name="nr"></param>
        /// <returns></returns>
        public Obiekty.Kontrahent ViewKontrahentDetails(int nr)
        {
            // Ids below zero are read straight from the local database without going through Run,
            // so such a contact is never looked up on the GT server.
            if (nr < 0)
                return kapi.ViewKontrahentDetails(nr);

            return (Obiekty.Kontrahent)Run(Functions.ViewKontrahentDetails, nr);
        }

        /// <summary>
        /// Uaktualnia kontrahnta o podanym Id
        /// </summary>
        /// <param name="k"></param>
        public void UpdateKontrahent(Obiekty.Kontrahent k)
        {
            // The Zsynchronizowany check comes first, so a contact with that flag always takes the
            // UpdateKontrahentFromLocal path, even with a positive id. Only otherwise does the
            // sign decide: a positive id is updated in GT, and zero or negative is added from the
            // local copy.
            if (LocalDatabase.Kontrahenci.Zsynchronizowany(k.id))
                Run(Functions.UpdateKontrahentFromLocal, k);
            else if (k.id > 0)
                Run(Functions.UpdateKontrahent, k);
            else
                Run(Functions.AddKontrahentFromLocal, k);
        }

        /// <summary>
        /// Dodaje nowego kontrahenta do bazy danych; w przypadku trybu online zwraca id kontrahenta w bazie GT
        /// </summary>
        /// <param name="newKontrahent"></param>
        public int AddKontrahent(Obiekty.Kontrahent newKontrahent)
        {
            // The symbol is checked only against the local database. This happens before the
            // caller's object is changed or the server is called.
            if (kapi.IsSymbol(newKontrahent.Symbol))
                throw new Exception("Kontrahent o podanym symbolu już istnieje");

            #region Dodaj cechę przypisywaną kontrahentowi przez komórę

            // A value of -1 or lower disables adding the cecha. Contains stops it being added
            // twice, and the caller's Cechy list is changed in place.
            if (Settings.KontrahentFind_cechaSerwer > -1)
            {
                if (newKontrahent.Cechy == null)
                    newKontrahent.Cechy = new ArrayList();

                if (!newKontrahent.Cechy.Contains(Settings.KontrahentFind_cechaSerwer))
                    newKontrahent.Cechy.Add(Settings.KontrahentFind_cechaSerwer);
            }

            #endregion
            return (int)Run(Functions.AddKontrahent, newKontrahent);
        }

        /// <summary>
        /// Zwraca dataTable z danymi Kontrahentów otwieranych ostatnio (wg ustawień w SGTM)
        /// Zawiera kolumny Nazwa, id 
        /// </summary>
        /// <returns></returns>
        public DataTable GetLastKontrahents()
        {
            // The cutoff is midnight today minus Historia_Kh days. For example, 7 means midnight
            // seven days before today.
            return kapi.FindLastUsed(DateTime.Today.Subtract(new TimeSpan(Settings.Historia_Kh, 0, 0, 0)));
        }

        /// <summary>
        /// Zwraca dataTable ze szczególnymi Kontrahentami. W aktualnej wersji zawiera ostatnio zamawianych Kontrahentów
        /// Zawiera kolumny Nazwa, id 
        /// </summary>
        /// <returns></returns>
        public DataTable GetKeepKontrahents()
        {
            return kapi.FindVIP();
        }

        

        public DataTable GetNiezsynchronizowani()
        {
            return kapi.GetNiezsynchronizowani();
        }

        /// <summary>
        /// Najszybciej jak to Możliwe sprawdza czy kontrahent otrzymany do zamówienia (z GetLastKontrahents,GetKeepKontrahents) jest szczególny (KeepIt)
        /// 0 jeżeli nie, 1 jeżeli tak
        /// </summary>
        /// <param name="khId"></param>
        /// <returns></returns>
        public int IsKeepKh(int khId)
        {
            return kapi.IsVIP(khId);
        }

        /// <summary>
        /// Wstawia lub usuwa kh_id do tabeli Vip
        /// </summary>
        /// <param name="kh_id">Id kontrahenta</param>
        /// <param name="keep">czy kontrahent ma być dodany, czy usunięty</param>
        public void SetKeepKontrahent(int kh_id, bool keep)
        {
            try
            {
                // SetVipFlag throws ArgumentException when it cannot apply the flag locally. When
                // adding, the details are fetched through Run, which stores the contact locally
                // when online, and the flag is set once more. A failed removal is ignored, and an
                // exception from the second attempt is not caught.
                kapi.SetVipFlag(kh_id, keep);
            }
            catch (ArgumentException)
            {
                if (keep)
                {
                    Obiekty.Kontrahent k = (Obiekty.Kontrahent)Run(Functions.ViewKontrahentDetails, kh_id);
                    if (k != null)
                        kapi.SetVipFlag(kh_id, keep);
                }
            }
        }

        /// <summary>
        /// Uaktualnia czas ostatniego wyboru kontrahenta kh_id
        /// </summary>
        /// <param name="kh_id">Id kontrahenta, którego czas ostatniego wykorzystania ma być ustawiony na czas teraźniejszy</param>
        public void UpdateKhAccessTimestamp(int kh_id)
        {
            kapi.UpdateAccessTimestamp(kh_id);
        }

        /// <summary>
        /// Kasuje czasy ostatniego wykorzystania z tabeli Kh (zet. w 0)
        /// </summary>
        public void ClearKhAccessTimestamps()
        {
            kapi.ClearLastAccessTimestamps();
        }


        /// <summary>
        /// Kasuje zawartość ostatnio wykorzystywanych
        /// </summary>
        public void ResetVIP()
        {
            kapi.ClearAllVIP();
        }

        /// <summary>
        /// Sprawdza czy kontrahenci są zsynchronizowani.
        /// Przecięższa operacja        
        /// </summary>
        /// <returns></returns>
        public bool AllKhSynchronized()
        {
            return kapi.AllSynchronized();
        }

        private DataTable GetMoreKontrahent(int porcja, bool tylkoId)
        {
            DataTable dt = gtC.GetMoreKontrahent(porcja, tylkoId);

            if (!tylkoId)
            {
                // The column is appended, so it lands at index 3 only when GT returns exactly
                // three columns. Index 2 must hold the Int32 contact id.
                dt.Columns.Add("moi", typeof(Boolean));

                foreach (DataRow dr in dt.Rows)
                    if (kapi.IsVIP((Int32)dr[2]) == 1)
                        dr[3] = true;
                    else
                        dr[3] = false;
            }
            return dt;

        }

        private Obiekty.Kontrahent viewKontrahentDetails(int kh_Id)
        {
            this.synchronizeKontrahent(kh_Id);
            return kapi.ViewKontrahentDetails(kh_Id);
        }
     
        /// <summary>
        /// Sprawdza czy znaleziony w wynikach wyszukiwania kontrahent jest starszy niż w bazie GT. Jeżeli tak; synchronizuje go do lokalnej bazy danych
        /// </summary>
        /// <param name="kh_Id"></param>
        private void synchronizeKontrahent(int kh_Id)
        {
            try
            {
                // An ArgumentException here is taken to mean the contact is not stored locally
                // yet. The catch then fetches it from GT and adds it.
                long khGtTimestamp = kapi.GetTimeStamp(kh_Id);

                bool upToDate = gtC.kontrahentUpToDate(khGtTimestamp, kh_Id);

                // When the local copy is current, only the totals from SumyZINKontrahenta are
                // refreshed, not the whole record.
                if (!upToDate)
                {
                    Obiekty.Kontrahent k = gtC.ViewKontrahentDetails(kh_Id);
                    kapi.UpdateKontrahent(k, true);
                }
                else
                {
                    DataTable sumy = gtC.SumyZINKontrahenta(kh_Id);
                    kapi.UpdateKontrahentSumy(kh_Id, sumy);
                }
            }
            catch (ArgumentException)
            {
                Obiekty.Kontrahent k = gtC.ViewKontrahentDetails(kh_Id);
                kapi.AddKontrahent(k, true);
            }
        }


        private void AddKontrahentFromLocalToGT(Obiekty.Kontrahent kh)
        {
            // The id is kept before the GT insert because the local row and its documents are
            // still stored under it until ChangeId runs.
            int oldId = kh.id;
            DataTable dt = gtC.AddKontrahent(kh);

            // This runs before ChangeId, so the local row is still looked up under the old id.
            kapi.UpdateKontrahent(kh, true);

            int newId = (int)dt.Rows[0]["id"];

            kapi.ChangeId(oldId, newId);
            // Documents are moved to the new id together with the contact, so none keep pointing
            // at the old local id.
            LocalDatabase.Dokumenty.ChangeKhId(oldId,newId);

            // The contact is marked with the new id because the row was renamed above.
            kapi.UstawZsynchronizowany(newId);
        }

        private void UpdateKontrahentFromLocalToGT(int khId)
        {
            Obiekty.Kontrahent kh = kapi.ViewKontrahentDetails(khId);

            long newTimeStamp = gtC.UpdateKontrahent(kh);

            kapi.SetUpdateTimestamp(kh.id, newTimeStamp);

            kapi.UstawZsynchronizowany(khId);
        }

        private int AddKontrahentPrivate(Obiekty.Kontrahent newKontrahent)
        {
            DataTable dt = gtC.AddKontrahent(newKontrahent);
            // The GT id and timestamp come from the first row of the returned table and are
            // written into the caller's object before it is stored locally.
            newKontrahent.id = (int)dt.Rows[0]["id"];
            newKontrahent.UpdateTimeStamp = (long)dt.Rows[0]["timestamp"];

            kapi.AddKontrahent(newKontrahent, true);

            // Setting the access time makes the new contact appear among the recently used ones.
            kapi.UpdateAccessTimestamp(newKontrahent.id);
            return newKontrahent.id;
        }

        private void UpdateKontrahentPrivate(Obiekty.Kontrahent k)
        {
            long updateTimestamp = gtC.UpdateKontrahent(k);
            // The timestamp returned by GT is stored, so the next synchronizeKontrahent sees the
            // local copy as current.
            k.UpdateTimeStamp = updateTimestamp;
            kapi.UpdateKontrahent(k, true);
        }

   

        /// <summary>
        /// The p entries follow the argument order passed to Run by the public methods.
        /// </summary>
        protected override object RunOnline(Functions Functions, params object[] p)
        {
            switch (Functions)
            {
                case SubiektGTMobile.AppCode.Functions.FindKontrahent:
                    // The page size is liczbaStronWPorcji times 6. For example, 5 gives 30 rows.
                    return gtC.FindKontrahent((string)p[0], (string)p[1], (string)p[2], (string)p[3], (int)p[4], (int)p[5],Globals.liczbaStronWPorcji * 6);
                case SubiektGTMobile.AppCode.Functions.GetMoreKontrahent:
                    return this.GetMoreKontrahent((int)p[0],(bool)p[1]);
                case SubiektGTMobile.AppCode.Functions.FindKontrahentInstynkt:
                    return gtC.FindKontrahentInstynkt((string)p[0], 10000,Globals.liczbaStronWPorcji * 6);
           
                   
                    
            case  SubiektGTMobile.AppCode.Functions.AddKontrahent:
                    return this.AddKontrahentPrivate((Obiekty.Kontrahent)p[0]);

                case SubiektGTMobile.AppCode.Functions.AddKontrahentFromLocal:
                    AddKontrahentFromLocalToGT((Obiekty.Kontrahent)p[0]); return null;

                case SubiektGTMobile.AppCode.Functions.ViewKontrahentDetails:
                    return this.viewKontrahentDetails((int)p[0]);

                case SubiektGTMobile.AppCode.Functions.UpdateKontrahent:
                    UpdateKontrahentPrivate((Obiekty.Kontrahent)p[0]); return null;

                case SubiektGTMobile.AppCode.Functions.UpdateKontrahentFromLocal:
                    kapi.UpdateKontrahent((Obiekty.Kontrahent)p[0], false); // najpierw zmiany do bazy lokalnej, wysyłana jest jej kopia
                    UpdateKontrahentFromLocalToGT(((Obiekty.Kontrahent)p[0]).id); return 0;
                

            }

            // Every Functions value not handled above throws, including ones this class never
            // passes.
            throw new Exception("Funkcja nie została zaimplementowana w wersji online");

        }

        protected override object RunOffline(Functions Functions, params object[] p)
        {
            switch (Functions)
            {
                // Searching offline returns null, so FindKontrahent and FindKontrahentInstynkt
                // give null rather than an empty list.
                case SubiektGTMobile.AppCode.Functions.FindKontrahentInstynkt:
                    return null;

                case SubiektGTMobile.AppCode.Functions.FindKontrahent:
                    return null;


                case SubiektGTMobile.AppCode.Functions.AddKontrahent:
                    return kapi.AddNewKontrahent((Obiekty.Kontrahent)p[0]);
                    

                // Offline, only the local copy is saved, with false instead of the true used after
                // a successful GT write.
                case SubiektGTMobile.AppCode.Functions.AddKontrahentFromLocal:
                    kapi.UpdateKontrahent((Obiekty.Kontrahent)p[0],false);
                    return null;

                case SubiektGTMobile.AppCode.Functions.ViewKontrahentDetails:
                    return kapi.ViewKontrahentDetails((int)p[0]);

                case SubiektGTMobile.AppCode.Functions.UpdateKontrahent:
                    kapi.UpdateKontrahent((Obiekty.Kontrahent)p[0], false); return null;

                case SubiektGTMobile.AppCode.Functions.UpdateKontrahentFromLocal:
                     kapi.UpdateKontrahent((Obiekty.Kontrahent)p[0], false); return null;


            }
            // GetMoreKontrahent, among others, reaches this point offline.
            throw new NotAvaibleOfflineException("Funkcja dostępna tylko w trybie on-line");
        }
        


    }
}
