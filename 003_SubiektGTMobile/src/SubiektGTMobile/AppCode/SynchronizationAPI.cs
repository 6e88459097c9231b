/*
 * Keeps the local SQL Server CE database in step with the server reached through
 * SubiektGTConnection. Three pull methods handle goods, documents and contractors. Each sends
 * local ids and timestamps to the server and gets back which records need work. It then fetches
 * details per id, writes them locally, compacts the database periodically, and shows percent
 * progress when a form is given. Cancellation is cooperative: Stop sets a flag, and Stopped checks
 * it at checkpoints and throws the private StopException, which each pull method turns into a
 * false result. SendAllChangesToServerAndUpdateSlowniki pushes local contractors, confirmations
 * and queued emails in the other direction and then refreshes the server tables.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Data;
using SubiektGTMobile.localDB;
using Obiekty;
using System.Data.SqlServerCe;
using static SGTM.AppCode.DataProvider;
namespace SGTM.AppCode
{
    public class SynchronizationAPI
    {
        /// <summary>
        /// Used only to unwind from a Stopped checkpoint to the calling method's own catch, which
        /// returns false.
        /// </summary>
        private class StopException : Exception { public StopException() { } }
        private SubiektGTConnection gtC;
        /// <summary>
        /// Its UpdateAllTables is called at the end of runs, and also from Stopped when a cancelled
        /// run asks for it.
        /// </summary>
        SubiektGTMobile.online.GT_TablesSynchronization gtTables;
        private ConnProvider connProvider;
        /// <summary>
        /// Reset to false at the start of every Synchronize method. Stop sets it, and only Stopped
        /// reads it.
        /// </summary>
        private bool stop;
        /// <summary>
        /// Replaced at the start of each Synchronize method so Stop and Stopped show their messages
        /// on the current caller's form.
        /// </summary>
        private Form callingForm;
        public SynchronizationAPI(SubiektGTConnection gtC, ConnProvider connProv)
        {
            this.gtC = gtC;
            this.gtTables = new SubiektGTMobile.online.GT_TablesSynchronization(gtC);
            this.connProvider = connProv;
        }
        /// <summary>
        /// Does not interrupt anything directly. The running method notices the flag at its next
        /// Stopped call, so the message stays until that checkpoint is reached.
        /// </summary>
        public void Stop()
        {
            stop = true;
            Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przerywanie synchronizacji...", false, null);
        }
        /// <summary>
        /// Checkpoint. When stopped, it optionally refreshes the tables first, shows the
        /// cancellation dialog and throws StopException.
        /// </summary>
        private void Stopped(bool updateSlowniki)
        {
            if (stop)
            {
                if (updateSlowniki)
                    gtTables.UpdateAllTables();
                Forms.tmgBox.ShowDialogMessageBox(callingForm, "Synchronizacja została przerwana.", 1, "Ok", null);
                throw new StopException();
            }
        }
        /// <summary>
        /// Returns true only when every record was processed. razemzKh changes only the wording of
        /// the final message.
        /// </summary>
        public bool SynchronizeAllTowars(Form callingForm, bool razemzKh)
        {
            this.callingForm = callingForm;
            this.stop = false;
            // With no form, all messages and dialogs are skipped and failures are reported only
            // through the false result.
            bool noGUI = callingForm == null;
            try
            {
                if (!noGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przygotowywanie danych towarów do synchronizacji", true, "Przerwij");
                LocalDatabase.Compact();
                Stopped(false);
                DataTable towarsTimestamps = LocalDatabase.Towary.GetIdsAndTimestamps();
                Stopped(false);
                if (!noGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Sprawdzanie danych towarów", true, "Przerwij");
                // Maps each goods id to an action code decided by the server from the local
                // timestamps. The switch below handles the codes it knows and ignores any other
                // code.
                Hashtable synchInfo = gtC.TowarSynchronizationInfo(towarsTimestamps);
                Stopped(false);
                // The timestamp table is no longer needed once the server has answered.
                towarsTimestamps.Dispose();
                int towarsCount = synchInfo.Count;
                int towarsProcessed = 0;
                int lastProcent = -1;
                Obiekty.Towar towar;
                foreach (int t_Id in synchInfo.Keys)
                {
                    // Passing true here means a cancellation in the middle of the loop still
                    // refreshes the tables before the method leaves.
                    Stopped(true);
                    // For example, 250 of 1000 gives 25. The box is redrawn only when the whole
                    // percent changes, so at most about 101 updates are shown. With an empty
                    // hashtable the loop never runs, so there is no division by zero.
                    int procent = (int)(((double)towarsProcessed / (double)towarsCount) * 100.0);
                    if (!noGUI && procent != lastProcent)
                    {
                        Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie towarów\n\n " + procent + " %", true, "Przerwij");
                        lastProcent = procent;
                    }
                    switch ((int)synchInfo[t_Id])
                    {
                        // Code 0 adds a new goods record fetched from the server and marks it
                        // mobile.
                        case 0:
                            towar = gtC.ViewTowarDetails(t_Id);
                            LocalDatabase.Towary.AddTowar(towar);
                            LocalDatabase.Towary.SetMobilny(t_Id, true);
                            break;
                        // Code -1 keeps the local row but marks it not mobile.
                        case -1:
                            LocalDatabase.Towary.SetMobilny(t_Id, false);
                            break;
                        case 1:
                            towar = gtC.ViewTowarDetails(t_Id);
                            LocalDatabase.Towary.UpdateTowar(towar);
                            break;
                        case 3:
                            towar = gtC.ViewTowarDetails(t_Id);
                            LocalDatabase.Towary.UpdateTowar(towar);
                            LocalDatabase.Towary.SetMobilny(t_Id, true);
                            break;
                        // Codes 2 and 4 refresh only stock quantities. The returned array is cast
                        // as two decimals and a long, and a different type fails as
                        // InvalidCastException, which the general catch handles.
                        case 2:
                            object[] stany = gtC.IloscMagazynowa(t_Id);
                            LocalDatabase.Towary.SetStany(t_Id, (decimal)stany[0], (decimal)stany[1], (long)stany[2]);
                            break;
                        case 4:
                            object[] stany2 = gtC.IloscMagazynowa(t_Id);
                            LocalDatabase.Towary.SetStany(t_Id, (decimal)stany2[0], (decimal)stany2[1], (long)stany2[2]);
                            LocalDatabase.Towary.SetMobilny(t_Id, true);
                            break;
                        // Code 5 only marks the goods as mobile again.
                        case 5:
                            LocalDatabase.Towary.SetMobilny(t_Id, true);
                            break;
                    }
                    towarsProcessed++;
                    // Compacts after every 1000th record (1000, 2000 and so on) to keep the CE
                    // file from growing during large runs.
                    if (towarsProcessed % 1000 == 0)
                        LocalDatabase.Compact();
                }

                Stopped(true);
                LocalDatabase.Compact();
                gtTables.UpdateAllTables();
                Stopped(false);
                if (!noGUI)
                {
                    if (razemzKh)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Dane zostały uaktualnione.", 1, "Ok", null);
                    else
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Uaktualniono dane towarów.", 1, "Ok", null);
                }
                return true;
            }
            catch (StopException) { return false; }
            catch (SqlCeException sqlE)
            {
                if (!noGUI)
                {
                    string wiad;
                    // The low-storage error is replaced by advice to compact; other SQL CE errors
                    // are shown as they are.
                    if (sqlE.Message.StartsWith("Not enough storage is avaible"))
                        wiad = "Należy skompaktować bazę danych";
                    else
                        wiad = sqlE.Message;
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów. Wystąpił problem z SQL Serwerem: " + wiad, 1, "Ok", null);
                }
                return false;
            }
            catch (ServerException servE)
            {
                if (!noGUI)
                {
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Wystąpił problem na serwerze:\n" + servE.Message, 1, "Ok", null);
                }
                return false;
            }
            catch (Exception E)
            {
                // Ping tells a broken connection apart from other errors. If it fails, the
                // connection is reopened and a connection message is shown instead of the original
                // error.
                try
                {
                    this.gtC.Ping();
                    if (!noGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów.\nBłąd: " + E.Message, 1, "Ok", null);
                }
                catch
                {
                    this.connProvider.Disconnect();
                    this.connProvider.TryConnect();
                    if (!noGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów. Wystąpił problem z połaczeniem.", 1, "Ok", null);
                }
                return false;
            }
        }

        public bool SynchronizeAllDokuments(Form callingForm, bool pokazOk)
        {
            this.callingForm = callingForm;
            this.stop = false;
            bool noGUI = callingForm == null;
            // Collects the symbols of local documents removed because the server no longer has
            // them. Shown instead of the success message when okDok becomes false.
            StringBuilder dokUsuniete = new StringBuilder();
            dokUsuniete.Append("Dokumenty usunięte:\n");
            bool okDok = true;
            try
            {
                if (!noGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przygotowywanie danych dokumentów do synchronizacji...", true, "Przerwij");
                var dokTimestamps = LocalDatabase.Dokumenty.GetTimestamps();

                // With no local documents the detail refresh is skipped, but outstanding amounts
                // and headers below are still processed.
                if (dokTimestamps.Count != 0)
                {              
                    Stopped(false);
                    if (!noGUI)
                        Forms.tmgBox.ShowMessageBox(callingForm, "Trwa sprawdzanie danych dokumentów...", true, "Przerwij");
                    ArrayList dokIdsToSynch = gtC.GetDocToSynchronize(dokTimestamps);
                    Stopped(false);
                    int dokCount = dokIdsToSynch.Count;
                    int dokProcessed = 0;
                    int lastProcent = -1;
                   // Compacts before the loop only when there is something to download.
                   if (dokCount > 0)
                        LocalDatabase.Compact();
                    Stopped(false);

                    foreach (int dok_Id in dokIdsToSynch)
                    {
                        Stopped(false);
                        int procent = (int)(((double)dokProcessed / (double)dokCount) * 100.0);
                        if (procent != lastProcent)
                        {
                            if (!noGUI)
                            {
                                Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie dokumentów\n\n " + procent + " %", true, "Przerwij");
                                lastProcent = procent;
                            }
                        }

                        try
                        {
                            // Every refreshed document is stored with status POTWIERDZONY.
                            Obiekty.Dokument dok = gtC.ViewDokumentDetails(dok_Id);
                            LocalDatabase.Dokumenty.AddOrUpdate(dok_Id, dok, StatusDokumentuOffline.POTWIERDZONY);
                        }
                        catch (ServerException SE)
                        {
                            // Only this exact server message counts as deletion. Any other
                            // ServerException is rethrown and ends the whole run through the outer
                            // ServerException handler.
                            if (SE.Message.Equals("Brak dokumentu w bazie danych"))
                            {
                                // The symbol is read from the local copy before UsunDokument
                                // removes it, so this order must stay.
                                dokUsuniete.Append(LocalDatabase.Dokumenty.ViewDokumentDetails(dok_Id).Symbol);
                                dokUsuniete.Append("\n");
                                okDok = false;
                                LocalDatabase.Dokumenty.UsunDokument(dok_Id);
                            }
                            else
                                throw;
                        }

                        dokProcessed++;
                        // Documents are heavier than goods, so compaction runs every 150 items
                        // instead of every 1000.
                        if (dokProcessed % 150 == 0)
                            LocalDatabase.Compact();
                    }
                }

                if (!noGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie kwot pozostałych do zapłaty", true, "Przerwij");
                Stopped(false);
                Hashtable kwotyPozos1 = LocalDatabase.Dokumenty.GetKwotyPozostale();
                Stopped(false);
                // The local amounts are sent to the server. Each id in the returned hashtable has
                // its local remaining amount replaced by the returned decimal.
                Hashtable kwotyPozos2 = gtC.GetKwotyPozostale(kwotyPozos1);
                foreach (int dok_Id in kwotyPozos2.Keys)
                {
                    LocalDatabase.Dokumenty.ZmienKwotePozostala(dok_Id, (decimal)kwotyPozos2[dok_Id]);
                }

                Stopped(false);

                // Stored headers are always cleared, so they disappear even when header download
                // is switched off in settings.
                LocalDatabase.Dokumenty.UsunNaglowki();
                if (Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz)
                {
                    if (!noGUI)
                        Forms.tmgBox.ShowMessageBox(callingForm, "Trwa pobieranie należności...", true, "Przerwij");
                    DataTable dokIds = LocalDatabase.Dokumenty.GetMojeDokIds();
                    DataTable khIds = null;
                    // Mode 0 sends an empty id table together with a true flag, mode 1 sends VIP
                    // contractor ids, and mode 2 sends chosen contractors. Any other mode leaves
                    // khIds null.
                    switch (Settings.Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode)
                    {
                        case 0:
                            khIds = new DataTable();
                            break;
                        case 1:
                            khIds = LocalDatabase.Kontrahenci.GetVipIds();
                            break;
                        case 2:
                            khIds = LocalDatabase.Kontrahenci.GetKhWybrani();
                            break;
                    }

                    // Returns how many header batches are available. Each batch is then fetched by
                    // index with GetMoreDokument and saved.
                    int dostepne = gtC.GetNaglowkiDokumentow(dokIds, Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd,
                                khIds, false, Settings.Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode == 0, 50);
                    for (int odczytane = 0; odczytane < dostepne; odczytane++)
                    {
                        if (!noGUI)
                            Forms.tmgBox.ShowMessageBox(callingForm, "Trwa pobieranie należności...\n\n" + ((odczytane * 100) / dostepne) + " %", true, "Przerwij");
                        Stopped(false);
                        DataTable dostepneNaglowki = gtC.GetMoreDokument(odczytane);
                        LocalDatabase.Dokumenty.ZapiszNaglowki(dostepneNaglowki);
                    }
                }

                // Final compaction is done only when the caller asked for the success message.
                if (pokazOk)
                    LocalDatabase.Compact();
                Stopped(false);

                if (!noGUI)
                {
                    if (okDok)
                    {
                        if (pokazOk)
                            Forms.tmgBox.ShowDialogMessageBox(callingForm, "Uaktualniono dane dokumentów", 1, "Ok", null);
                    }
                    else
                    {
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, dokUsuniete.ToString(), 1, "Ok", null);
                    }
                }
                return true;
            }
            catch (StopException) { return false; }
            catch (SqlCeException sqlE)
            {
                if (!noGUI)
                {
                    string wiad;
                    if (sqlE.Message.StartsWith("Not enough storage is avaible"))
                        wiad = "Należy skompaktować bazę danych";
                    else
                        wiad = sqlE.Message;
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych dokumentów. Wystąpił problem z SQL Serwerem: " + wiad, 1, "Ok", null);
                }
                return false;
            }
            catch (ServerException servE)
            {
                if (!noGUI)
                {
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Wystąpił problem na serwerze:\n" + servE.Message, 1, "Ok", null);
                }
                return false;
            }
            catch (Exception E)
            {
                try
                {
                    this.gtC.Ping();
                    if (!noGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych dokumentów.\nBłąd: " + E.Message, 1, "Ok", null);
                }
                catch
                {
                    this.connProvider.Disconnect();
                    this.connProvider.TryConnect();
                    if (!noGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych dokumentów. Wystąpił problem z połączeniem.", 1, "Ok", null);
                }
                return false;
            }
        }

        // sprawdza zmiany u kontrahentów
        public bool SynchronizeAllKontrahents(Form callingForm, bool pokazOk)
        {
            this.callingForm = callingForm;
            this.stop = false;
            bool noGUI = callingForm == null;
            try
            {
                if (!noGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przygotowywanie danych kontrahentów do synchronizacji", true, "Przerwij");
                LocalDatabase.Compact();
                Stopped(false);

                DataTable khTimestamps = LocalDatabase.Kontrahenci.GetDataToSynchronize();
                Stopped(false);
                if (!noGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Sprawdzanie danych kontrahentów...", true, "Przerwij");
                // The server codes are: 0 add, 1 removed on the server, 2 update and 3 refresh
                // sums only.
                Hashtable synchInfo = gtC.KontrahenciSynchronizationInfo(khTimestamps);
                // The server's cecha value is cached in settings, and the settings file is written
                // only when the value changes.
                int wynikCecha = gtC.getCechaServer();
                if (Settings.KontrahentFind_cechaSerwer != wynikCecha)
                {
                    Settings.KontrahentFind_cechaSerwer = wynikCecha;
                    Settings.SaveToFile();
                }
                khTimestamps.Dispose();
                Stopped(false);

                int kontrahencidCount = synchInfo.Count;
                int kontrahencidProcessed = 0;
                int lastProcent = -1;
                

                Obiekty.Kontrahent kh;
                foreach (int kh_id in synchInfo.Keys)
                {
                    Stopped(true);
                    int procent = (int)(((double)kontrahencidProcessed / (double)kontrahencidCount) * 100.0);
                    if (!noGUI && procent != lastProcent)
                    {
                        Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie kontrahentów\n\n " + procent + " %", true, "Przerwij");
                        lastProcent = procent;
                    }
                    switch ((int)synchInfo[kh_id])
                    {
                        case 0:
                            kh = gtC.ViewKontrahentDetails(kh_id);
                            LocalDatabase.Kontrahenci.AddKontrahent(kh, true);
                            break;
                        case 1:
                            // A contractor still referenced by a local document is only marked
                            // inactive, so that document keeps a valid contractor row. Otherwise
                            // the row is deleted.
                            if (LocalDatabase.Dokumenty.IsOnDokument(kh_id))
                                LocalDatabase.Kontrahenci.SetInActive(kh_id);
                            else
                                LocalDatabase.Kontrahenci.DelKontrahent(kh_id);
                            break;
                        case 2:
                            kh = gtC.ViewKontrahentDetails(kh_id);
                            LocalDatabase.Kontrahenci.UpdateKontrahent(kh, true);
                            break;
                        case 3:
                            DataTable sumy = gtC.SumyZINKontrahenta(kh_id);
                            LocalDatabase.Kontrahenci.UpdateKontrahentSumy(kh_id, sumy);
                            break;
                    }
                    kontrahencidProcessed++;
                    // Same compaction every 1000 contractors as for goods.
                    if (kontrahencidProcessed % 1000 == 0)
                        LocalDatabase.Compact();
                }
                Stopped(true);
                // Compaction and table refresh run only when the caller asked for the success
                // message.
                if (pokazOk)
                {
                    LocalDatabase.Compact();
                    gtTables.UpdateAllTables();
                }
                Stopped(false);
                if (!noGUI)
                {
                    if (pokazOk)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Uaktualniono dane kontrahentów", 1, "Ok", null);
                }
                return true;
            }
            catch (StopException) { return false; }
            catch (SqlCeException sqlE)
            {
                if (!noGUI)
                {
                    string wiad;
                    if (sqlE.Message.StartsWith("Not enough storage is avaible"))
                        wiad = "Należy skompaktować bazę danych";
                    else
                        wiad = sqlE.Message;
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów. Wystąpił problem z SQL Serwerem: " + wiad, 1, "Ok", null);
                }
                return false;
            }
            catch (ServerException servE)
            {
                if (!noGUI)
                {
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Wystąpił problem na serwerze:\n" + servE.Message, 1, "Ok", null);
                }
                return false;
            }
            catch (Exception E)
            {
                try
                {
                    this.gtC.Ping();
                    if (!noGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych kontrahentów.\nBłąd: " + E.Message, 1, "Ok", null);
                }
                catch
                {
                    this.connProvider.Disconnect();
                    this.connProvider.TryConnect();
                    if (!noGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych kontrahentów. Wystąpił problem z połączeniem.", 1, "Ok", null);
                }
                return false;
            }
        }

        // Zapisuje zmiany na serwerze i uaktualnienia słowniki
        public void SendAllChangesToServerAndUpdateSlowniki()
        {
            ArrayList khToSynchronize = LocalDatabase.Kontrahenci.GetKontrahentsToSynchronize();
            foreach (Obiekty.Kontrahent kh in khToSynchronize)
            {
                try
                {
                    // A negative id marks a contractor created on the device. For example, local
                    // -3 receives server id 1542, and both the contractor row and the documents
                    // referencing -3 are rewritten before it is marked synchronized.
                    if (kh.id < 0)
                    {
                        //nowy kontrachent             
                        int deviceID =kh.id;
                        DataTable newID_DT =this.gtC.AddKontrahent(kh);
                        int serverKontrahentId = (int)newID_DT.Rows[0]["id"];
                        //jesli jest na dokumentach to podmien id
                        LocalDatabase.Kontrahenci.ChangeId(deviceID, serverKontrahentId);
                        LocalDatabase.Dokumenty.ChangeKhId(deviceID, serverKontrahentId);
                        LocalDatabase.Kontrahenci.UstawZsynchronizowany(serverKontrahentId);
                    }
                    else
                    {
                        //aktualizacja
                        long updateTimestamp = this.gtC.UpdateKontrahent(kh);
                        // The timestamp returned by the server is stored with the local contractor
                        // before it is marked synchronized.
                        LocalDatabase.Kontrahenci.SetUpdateTimestamp(kh.id, updateTimestamp);
                        LocalDatabase.Kontrahenci.UstawZsynchronizowany(kh.id);
                    }
                }
                catch (ServerException)
                {
                    // A server rejection marks only this contractor as failed, and the loop
                    // continues with the next one.
                    LocalDatabase.Kontrahenci.Bladsynchronizacji(kh.id);
                }
            }

            List<string> potwierdz =LocalDatabase.Dokumenty.PobierzGUIDDokumentowDoPotwierdzenia();
            bool success;
            foreach(string guid in potwierdz){
                success = this.gtC.PotwierdzDokument(guid);
                // Documents are marked confirmed locally only when the server returns true. The
                // rest stay in the list for the next run.
                if (success)
                {
                    LocalDatabase.Dokumenty.PotwierdzDok(guid);
                }
            }

            List<string> potwierdzKP = LocalDatabase.Dokumenty.PobierzGuidKPDoPotwierdzenia();
            bool success2;
            foreach (string guid2 in potwierdzKP)
            {
                success2 = this.gtC.PotwierdzKP(guid2);
                if (success2)
                {
                    // A KP entry is deleted locally once the server confirms it.
                    LocalDatabase.Dokumenty.UsunKP(guid2);
                }
            }

            this.gtTables.UpdateAllTables();
            // Same cached cecha check as in SynchronizeAllKontrahents.
            int wynikCecha = gtC.getCechaServer();
            if (Settings.KontrahentFind_cechaSerwer != wynikCecha)
            {
                Settings.KontrahentFind_cechaSerwer = wynikCecha;
                Settings.SaveToFile();
            }
            //kopie emaili
            DataTable emaile = LocalDatabase.Email.GetEmails();
         
            // Columns are read by position: 0 is the local row id, 1 and 2 are passed to
            // WyslijDokument, and 3 is an int where 1 becomes true.
            foreach (DataRow row in emaile.Rows)
            {
                try
                {
                    this.gtC.WyslijDokument((int)row[1], (string)row[2], ((int)row[3] == 1) ? true : false);
                    LocalDatabase.Email.UsunEmail((int)row[0]);
                }
                catch (ServerException)
                {
                    // The queued email is removed even when the server rejects it, so it is not
                    // retried. Other exceptions leave the row in place.
                    LocalDatabase.Email.UsunEmail((int)row[0]);
                }
            }
            // Passes whether the document buffer is empty to PDA.UninstallPossible.
            PDA.UninstallPossible(DataProvider.DokAPI.BuforEmpty());
        } 
    }
}
