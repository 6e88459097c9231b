/*
 * Runs two-way synchronization between the local SQL Server CE database and the server. Products,
 * documents and contractors are pulled by sending local ids, timestamps or amounts and applying
 * the changes the server reports. Local contractor changes, pending confirmations and queued
 * emails are pushed the other way. The three Synchronize methods share static state: each one sets
 * callingForm and clears stop, Stop sets the flag, and Stopped turns it into a StopException
 * between steps. Each Synchronize method returns true on success and false after an abort or an
 * error, and shows messages only when a form was given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Obiekty;
using SubiektGTMobile;

namespace SGTM.AppCode
{
    /// <summary>
    /// Do synchronizacji w obie strony
    /// </summary>
    public class Synchronization : DataProvider
    {
        /// <summary>
        /// Abort flag shared by all runs. Stop sets it, every Synchronize method clears it on
        /// entry, and Stopped polls it.
        /// </summary>
        private static bool stop;
        /// <summary>
        /// Form used for progress and result messages, where null means no GUI. Each Synchronize
        /// call overwrites it, so Stop shows its message on the form of the latest run.
        /// </summary>
        private static Form callingForm;

        /// <summary>
        /// Only requests an abort. The running loop sees the flag at its next Stopped check, so a
        /// server call or database write already in progress still completes.
        /// </summary>
        public static void Stop()
        { stop = true;
        Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przerywanie synchronizacji...", false, null);
        }

        /// <summary>
        /// Converts a pending abort into a StopException, which the caller's catch turns into a
        /// false return. Callers pass true from the product and contractor loops, where local rows
        /// may already have changed, so the dictionaries are refreshed before the abort is
        /// reported.
        /// </summary>
        private static void Stopped(bool updateSlowniki)
        {
            if (stop)
            {
                if(updateSlowniki)
                    slownikiONline.UpdateAllSlowniki();
                Forms.tmgBox.ShowDialogMessageBox(callingForm, "Synchronizacja została przerwana.", DialogBoxButtons.OK);
                throw new StopException();
            }
        }

        /// <summary>
        /// robi update  do lokalengo magazynu danych. Pobranie nowych towarów ustawianie flag mobile, pobranie stanów towarów jesli
        /// mamy juz towary w lokalnym magazynie danych
        /// </summary>
        public static bool SynchronizeAllTowars(Form callingForm,bool razemzKh)
        {
            // Resetting the static state here means a Stop left over from an earlier run does not
            // abort this one.
            Synchronization.callingForm = callingForm;
            stop = false;
            bool showGUI = callingForm != null;
            try
            {
                if (showGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przygotowywanie danych towarów do synchronizacji", true, "Przerwij");
                // Compacts before the bulk work. SQL CE errors starting with "Not enough storage
                // is available" are reported below as a need to compact.
                localDB.LocalDatabase.Compact();
                Stopped(false);
                // Local ids and timestamps go to the server, which answers with a map from product
                // id to the change code handled in the switch.
                DataTable dtLocal = localDB.LocalDatabase.Towary.GetIdsAndTimestamps();
                Stopped(false);
                if (showGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Sprawdzanie danych towarów", true, "Przerwij");
                Hashtable changes = subiektGTConnection.TowarSynchronizationInfo(dtLocal);
                Stopped(false);
                dtLocal.Dispose();
                int changedCount = changes.Count;
                int done = 0;
                int lastShownDone = -1;
                int percentageDone;
                foreach (int towarId in changes.Keys)
                {
                    Stopped(true);
                    // Computed before the item is handled, so it runs from 0 to below 100. For
                    // example, done 1 of 3 gives (1/3)*100 = 33. The box is redrawn only when this
                    // integer changes, so 10000 changes cause about 100 redraws. With no changes
                    // the loop never runs, so the zero divisor is never used.
                    percentageDone = (int)(((double)done / (double)changedCount) * 100);
                    if (showGUI && percentageDone != lastShownDone)
                    {
                        Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie towarów\n\n " + percentageDone + " %", true, "Przerwij");
                        lastShownDone = percentageDone;
                    }
                    // Codes: 0 fetches the product, adds it and sets mobile; -1 only clears
                    // mobile; 1 and 3 fetch the product and update it, and 3 also sets mobile; 2
                    // and 4 refresh stock only, and 4 also sets mobile; 5 only sets mobile. Any
                    // other code is skipped but still counted in done.
                    switch ((int)changes[towarId])
                    {
                        case 0:
                            Towar t0 = subiektGTConnection.ViewTowarDetails(towarId);
                            localDB.LocalDatabase.Towary.AddTowar(t0);
                            localDB.LocalDatabase.Towary.SetMobilny(towarId, true);
                            break;
                        case -1:
                            localDB.LocalDatabase.Towary.SetMobilny(towarId, false);
                            break;
                        case 1:
                            Towar t1 = subiektGTConnection.ViewTowarDetails(towarId);
                            localDB.LocalDatabase.Towary.UpdateTowar(t1);
                            break;
                        case 3:
                            Towar t3 = subiektGTConnection.ViewTowarDetails(towarId);
                            localDB.LocalDatabase.Towary.UpdateTowar(t3);
                            localDB.LocalDatabase.Towary.SetMobilny(towarId, true);
                            break;
                        case 2:
                            object[] stany = subiektGTConnection.IloscMagazynowa(towarId);
                            // The three values from IloscMagazynowa are unboxed as decimal,
                            // decimal and long. Any other boxed type throws InvalidCastException,
                            // which ends the run through the generic catch.
                            localDB.LocalDatabase.Towary.SetStany(towarId, (decimal)stany[0], (decimal)stany[1], (long)stany[2]);
                            break;
                        case 4:
                            object[] stany_2 = subiektGTConnection.IloscMagazynowa(towarId);
                            localDB.LocalDatabase.Towary.SetStany(towarId, (decimal)stany_2[0], (decimal)stany_2[1], (long)stany_2[2]);
                            localDB.LocalDatabase.Towary.SetMobilny(towarId, true);
                            break;
                        case 5:
                            localDB.LocalDatabase.Towary.SetMobilny(towarId, true);
                            break;
                    }

                    done++;
                    // Compacts after every 1000 handled items, for example after the 1000th and
                    // the 2000th, to reclaim space during long runs.
                    if (done % 1000 == 0)
                    {
                        localDB.LocalDatabase.Compact();
                    }
                }
                // If an abort arrives after the last item, the dictionaries are refreshed inside
                // Stopped(true) and the run returns false before the final compact.
                Stopped(true);
                localDB.LocalDatabase.Compact();

                // The dictionaries are refreshed after every completed product run. The following
                // check uses false so they are not refreshed a second time.
                slownikiONline.UpdateAllSlowniki();
                Stopped(false);
                // razemzKh only chooses the wording of the success message.
                if (showGUI)
                    if (razemzKh)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Dane zostały uaktualnione.", DialogBoxButtons.OK);
                    else
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Uaktualniono dane towarów.", DialogBoxButtons.OK);
                return true;
            }
            catch (StopException)
            {
                // Stopped has already shown the abort message, so nothing more is shown.
                return false;
            }
            catch (System.Data.SqlServerCe.SqlCeException ex)
            {
                // Storage-exhaustion errors are replaced with an instruction to compact, and other
                // SQL CE messages are shown as they are.
                if (showGUI)
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów. Wystąpił problem z SQL Serwerem: " + (ex.Message.StartsWith("Not enough storage is available") ? "Należy skompaktować bazę danych" : ex.Message), DialogBoxButtons.OK);
                return false;
            }
            catch (ServerException ex)
            {
                if (showGUI)
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Wystąpił problem na serwerze:\n" + ex.Message, DialogBoxButtons.OK);
                return false;
            }
            catch (Exception ex)
            {
                // A Ping separates a local failure from a lost link. If the Ping throws, the
                // connection is dropped and reopened before the failure is reported, so the next
                // operation starts on a fresh connection.
                try
                {
                    subiektGTConnection.Ping();
                    if (showGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów.\nBłąd: " + ex.Message, DialogBoxButtons.OK);
                }
                catch
                {
                    GetConnProvider().Disconnect();
                    GetConnProvider().TryConnect();
                    if (showGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów. Wystąpił problem z połaczeniem.", DialogBoxButtons.OK);
                }
                return false;
            }
        }

        /// <summary>
        /// pobranie dokumentów (nowosci)
        /// </summary>
        public static bool SynchronizeAllDokuments(Form callingForm, bool pokazOk)
        {
            // Resets the shared state the same way as the product run.
            Synchronization.callingForm = callingForm;
            stop = false;
            bool showGUI = callingForm != null;
            // Collects the symbols of documents the server no longer has. jestDodane turns false
            // on the first one, and the list then replaces the success message.
            StringBuilder sb = new StringBuilder();
            sb.Append("Dokumenty usunięte:\n");
            bool jestDodane = true;
            try
            {
                if (showGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przygotowywanie danych dokumentów do synchronizacji...", true, "Przerwij");
                Hashtable MyTimestamps = localDB.LocalDatabase.Dokumenty.GetTimestamps();
                // With no local documents, nothing is sent to the server and the remaining-amount
                // step is skipped as well.
                if (MyTimestamps.Count == 0)
                {
                    if (showGUI)
                        if (pokazOk)
                            Forms.tmgBox.ShowDialogMessageBox(callingForm, "Uaktualniono dane dokumentów", DialogBoxButtons.OK);
                    return true;
                }
                Stopped(false);
                if (showGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa sprawdzanie danych dokumentów...", true, "Przerwij");
                // Local timestamps go to the server, which answers with the ids of the documents
                // to reload.
                ArrayList documentsToAdd = subiektGTConnection.GetDocToSynchronize(MyTimestamps);
                Stopped(false);
                int dodaneCount = documentsToAdd.Count;
                int done = 0;
                int lastShownDone = -1;
                int percentageDone;
                // Compacts once before the loop, and only when there is something to load.
                if (dodaneCount > 0)
                {
                    localDB.LocalDatabase.Compact();
                }
                Stopped(false);
                foreach (int Dok_Id in documentsToAdd)
                {
                    Stopped(false);
                    percentageDone = (int)(((double)done / (double)dodaneCount) * 100);
                    // lastShownDone changes only when a GUI is shown. Without a form the
                    // comparison stays true, but no box is drawn.
                    if (percentageDone != lastShownDone)
                    {
                        if (showGUI)
                        {
                            Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie dokumentów\n\n " + percentageDone + " %", true, "Przerwij");
                            lastShownDone = percentageDone;
                        }
                    }
                    try
                    {
                        // Each listed document is reloaded in full and stored as POTWIERDZONY
                        // under the same id.
                        Dokument d = subiektGTConnection.ViewDokumentDetails(Dok_Id);
                        localDB.LocalDatabase.Dokumenty.AddOrUpdate(Dok_Id, d, StatusDokumentuOffline.POTWIERDZONY);
                    }
                    catch (ServerException ex)
                    {
                        // Only this exact server message marks a deleted document. Its symbol is
                        // read from the local copy before the local copy is removed. Any other
                        // server error is rethrown and ends the whole run through the outer
                        // ServerException handler.
                        if (ex.Message.Equals("Brak dokumentu w bazie danych"))
                        {
                            sb.Append(localDB.LocalDatabase.Dokumenty.ViewDokumentDetails(Dok_Id).Symbol);
                            sb.Append("\n");
                            jestDodane = false;
                            localDB.LocalDatabase.Dokumenty.UsunDokument(Dok_Id);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    done++;
                    // Documents are compacted every 150 items, more often than products or
                    // contractors.
                    if (done % 150 == 0)
                    {
                        localDB.LocalDatabase.Compact();
                    }
                }
                if (showGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie kwot pozostałych do zapłaty", true, "Przerwij");
                Stopped(false);
                // Local remaining amounts are sent to the server, and each returned id-to-decimal
                // entry is written back locally.
                Hashtable kwotyPozostalewLokalnej = localDB.LocalDatabase.Dokumenty.GetKwotyPozostale();
                Stopped(false);
                Hashtable zmienionePozostale = subiektGTConnection.GetKwotyPozostale(kwotyPozostalewLokalnej);
                foreach (int dokumentId in zmienionePozostale.Keys)
                {
                    localDB.LocalDatabase.Dokumenty.ZmienKwotePozostala(dokumentId, (decimal)zmienionePozostale[dokumentId]);
                }
                Stopped(false);
                // pokazOk also decides whether the closing compact runs.
                if (pokazOk)
                {
                    localDB.LocalDatabase.Compact();
                }
                Stopped(false);
                if (showGUI)
                {
                    // The list of removed documents is shown even when pokazOk is false. The plain
                    // success message appears only with pokazOk.
                    if (!jestDodane)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, sb.ToString(), DialogBoxButtons.OK);
                    else
                        if (pokazOk)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Uaktualniono dane dokumentów", DialogBoxButtons.OK);
                }
                return true;
            }
            catch (StopException)
            {
                return false;
            }
            catch (System.Data.SqlServerCe.SqlCeException ex)
            {
                if (showGUI)
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych dokumentów. Wystąpił problem z SQL Serwerem: " + (ex.Message.StartsWith("Not enough storage is available") ? "Należy skompaktować bazę danych" : ex.Message), DialogBoxButtons.OK);
                return false;
            }
            catch (ServerException ex)
            {
                if (showGUI)
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Wystąpił problem na serwerze:\n" + ex.Message, DialogBoxButtons.OK);
                return false;
            }
            catch (Exception ex)
            {
                try
                {
                    subiektGTConnection.Ping();
                    if (showGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych dokumentów.\nBłąd: " + ex.Message, DialogBoxButtons.OK);
                }
                catch
                {
                    GetConnProvider().Disconnect();
                    GetConnProvider().TryConnect();
                    if (showGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych dokumentów. Wystąpił problem z połączeniem.", DialogBoxButtons.OK);
                }
                return false;
            }
        }

        public static bool SynchronizeAllKontrahents(Form callingForm, bool pokazOk)
        {
            // Resets the shared state the same way as the other runs.
            Synchronization.callingForm = callingForm;
            stop = false;
            bool showGUI = callingForm != null;
            try
            {
                if (showGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Trwa przygotowywanie danych kontrahentów do synchronizacji", true, "Przerwij");
                localDB.LocalDatabase.Compact();
                Stopped(false);
                DataTable dtLocal = localDB.LocalDatabase.Kontrahenci.GetDataToSynchronize();
                Stopped(false);
                if (showGUI)
                    Forms.tmgBox.ShowMessageBox(callingForm, "Sprawdzanie danych kontrahentów...", true, "Przerwij");
                // Along with the change map, the server's cecha value is fetched and saved to
                // settings and to file before the loop, so it is kept even if the loop is later
                // aborted.
                Hashtable changes = subiektGTConnection.KontrahenciSynchronizationInfo(dtLocal);
                Settings.GetNewCechaFromSerwer(subiektGTConnection.getCechaServer());
                Settings.SaveNewCecha();
                Settings.SaveToFile();
                dtLocal.Dispose();
                Stopped(false);
                int changedCount = changes.Count;
                int done = 0;
                int lastShownDone = -1;
                int percentageDone;
                foreach (int kontrahentId in changes.Keys)
                {
                    Stopped(true);
                    percentageDone = (int)(((double)done / (double)changedCount) * 100);
                    if (showGUI && percentageDone != lastShownDone)
                    {
                        Forms.tmgBox.ShowMessageBox(callingForm, "Trwa uaktualnianie kontrahentów\n\n " + percentageDone + " %", true, "Przerwij");
                        lastShownDone = percentageDone;
                    }
                    // Codes: 0 fetches the contractor and adds it; 1 deactivates it if a local
                    // document refers to it, otherwise deletes it; 2 fetches it and updates it; 3
                    // refreshes only its sums from SumyZINKontrahenta. Other codes are skipped but
                    // still counted.
                    switch ((int)changes[kontrahentId])
                    {
                        case 0:
                            Kontrahent k0 = subiektGTConnection.ViewKontrahentDetails(kontrahentId);
                            localDB.LocalDatabase.Kontrahenci.AddKontrahent(k0, true);
                            break;
                        case 1:
                            // A contractor referenced by a local document is kept as inactive
                            // rather than deleted, so documents that point to it keep a matching
                            // local row.
                            if (localDB.LocalDatabase.Dokumenty.IsOnDokument(kontrahentId))
                                localDB.LocalDatabase.Kontrahenci.SetInActive(kontrahentId);
                            else
                                localDB.LocalDatabase.Kontrahenci.DelKontrahent(kontrahentId);
                            break;
                        case 2:
                            Kontrahent k1 = subiektGTConnection.ViewKontrahentDetails(kontrahentId);
                            localDB.LocalDatabase.Kontrahenci.UpdateKontrahent(k1, true);
                            break;
                        case 3:
                            DataTable dt = subiektGTConnection.SumyZINKontrahenta(kontrahentId);
                            localDB.LocalDatabase.Kontrahenci.UpdateKontrahentSumy(kontrahentId, dt);
                            break;
                    }
                    done++;
                    if (done % 1000 == 0)
                    {
                        localDB.LocalDatabase.Compact();
                    }
                }
                Stopped(true);
                // Without pokazOk, both the final compact and the dictionary refresh are skipped,
                // unless an abort triggered the refresh in Stopped(true).
                if (pokazOk)
                {
                    localDB.LocalDatabase.Compact();
                    slownikiONline.UpdateAllSlowniki();
                }
                Stopped(false);
                if (showGUI)
                {
                    if (pokazOk)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Uaktualniono dane kontrahentów", DialogBoxButtons.OK);
                }
                return true;
            }
            catch (StopException)
            {
                return false;
            }
            catch (System.Data.SqlServerCe.SqlCeException ex)
            {
                if (showGUI)
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych towarów. Wystąpił problem z SQL Serwerem: " + (ex.Message.StartsWith("Not enough storage is available") ? "Należy skompaktować bazę danych" : ex.Message), DialogBoxButtons.OK);
                return false;
            }
            catch (ServerException ex)
            {
                if (showGUI)
                    Forms.tmgBox.ShowDialogMessageBox(callingForm, "Wystąpił problem na serwerze:\n" + ex.Message, DialogBoxButtons.OK);
                return false;
            }
            catch (Exception ex)
            {
                try
                {
                    subiektGTConnection.Ping();
                    if (showGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych kontrahentów.\nBłąd: " + ex.Message, DialogBoxButtons.OK);
                }
                catch
                {
                    GetConnProvider().Disconnect();
                    GetConnProvider().TryConnect();
                    if (showGUI)
                        Forms.tmgBox.ShowDialogMessageBox(callingForm, "Nie udało się uaktualnić danych kontrahentów. Wystąpił problem z połączeniem.", DialogBoxButtons.OK);
                }
                return false;
            }
        }

        /// <summary>
        /// Pushes local changes and then refreshes server-side settings. Unlike the Synchronize
        /// methods, it shows no GUI and ignores the stop flag. Any exception other than a
        /// per-contractor or per-email ServerException reaches the caller and skips the steps after
        /// it.
        /// </summary>
        public static void SendAllChangesToServerAndUpdateSlowniki()
        {
            ArrayList kontrahenci = localDB.LocalDatabase.Kontrahenci.GetKontrahentsToSynchronize();
            foreach (Kontrahent k in kontrahenci)
            {
                // A ServerException marks only this contractor as failed, and the loop continues
                // with the next one.
                try
                {
                    // A negative id marks a contractor created on the device. After the server
                    // adds it, the local row and every local document that refers to it move from
                    // the old id to the server's id (for example from -3 to 1520) before the
                    // contractor is marked synchronized.
                    if (k.id < 0)
                    {
                        int oldId = k.id;
                        DataTable result = subiektGTConnection.AddKontrahent(k);
                        int newId = (int)result.Rows[0]["id"];
                        localDB.LocalDatabase.Kontrahenci.ChangeId(oldId, newId);
                        localDB.LocalDatabase.Dokumenty.ChangeKhId(oldId, newId);
                        localDB.LocalDatabase.Kontrahenci.UstawZsynchronizowany(newId);
                    }
                    else
                    {
                        // For an existing contractor, the timestamp returned by the server is
                        // stored so that later timestamp comparisons match the server's copy.
                        long tsSubiekt = subiektGTConnection.UpdateKontrahent(k);
                        localDB.LocalDatabase.Kontrahenci.SetUpdateTimestamp(k.id, tsSubiekt);
                        localDB.LocalDatabase.Kontrahenci.UstawZsynchronizowany(k.id);
                    }
                }
                catch (ServerException) { localDB.LocalDatabase.Kontrahenci.Bladsynchronizacji(k.id); }
            }
            {
                // Documents and KPs still waiting for confirmation are retried here. A false
                // result leaves them waiting, and an exception stops everything after this point.
                List<string> guidDokumenty = localDB.LocalDatabase.Dokumenty.PobierzGUIDDokumentowDoPotwierdzenia();
                foreach (string guid in guidDokumenty)
                {
                    bool res = subiektGTConnection.PotwierdzDokument(guid);
                    if (res)
                    {
                        localDB.LocalDatabase.Dokumenty.PotwierdzDok(guid);
                    }
                }

                List<string> guidKP = localDB.LocalDatabase.Dokumenty.PobierzGuidKPDoPotwierdzenia();
                foreach (string guid in guidKP)
                {
                    bool res = subiektGTConnection.PotwierdzKP(guid);
                    if (res)
                    {
                        localDB.LocalDatabase.Dokumenty.UsunKP(guid);
                    }
                }

                // Refreshes the dictionaries, the cecha value and the contractor defaults from the
                // server on every call.
                slownikiONline.UpdateAllSlowniki();
                Settings.GetNewCechaFromSerwer(subiektGTConnection.getCechaServer());
                Settings.SetWarunkiKred_SetKhDefaults(subiektGTConnection.getKontrahentDefaults());

                long uprawnieniaTimestamp = localDB.LocalDatabase.Uprawnienia.GetTimestamp();
                long uprawnieniaTimestampSerwer = subiektGTConnection.GetUprawnieniaTimestamp();
                // Permissions are downloaded again only when the server timestamp differs from the
                // stored one. The new timestamp is saved after the update.
                if (uprawnieniaTimestampSerwer != uprawnieniaTimestamp)
                {
                    localDB.LocalDatabase.Uprawnienia.UpdateUprawnienia(subiektGTConnection.GetUprawnienia());
                    localDB.LocalDatabase.Uprawnienia.SetTimestamp(uprawnieniaTimestampSerwer);
                }

                // Each queued row holds the queue id in column 0, followed by the send-call
                // arguments. Column 3 equal to 1 becomes true.
                DataTable dtEmail = localDB.LocalDatabase.Email.GetEmails();
                foreach (DataRow r in dtEmail.Rows)
                {
                    try
                    {
                        subiektGTConnection.WyslijDokument((int)r[1], (string)r[2], (int)r[3]==1?true:false);
                        localDB.LocalDatabase.Email.UsunEmail((int)r[0]);
                    }
                    catch (ServerException)
                    {
                        // A ServerException still deletes the queued row, so a rejected email is
                        // not retried. Other exceptions leave the row queued and end the method.
                        localDB.LocalDatabase.Email.UsunEmail((int)r[0]);
                    }
                }
                // Called after all queues above have been processed, so BuforEmpty sees the state
                // they leave behind.
                PDA.UninstallPossible(BuforEmpty());
            }
        }

        /// <summary>
        /// Private marker thrown only by Stopped. Each Synchronize method catches it and returns
        /// false without showing another message.
        /// </summary>
        private class StopException : Exception
        {
            public StopException()
                : base() { }
        }
   
    }
}
