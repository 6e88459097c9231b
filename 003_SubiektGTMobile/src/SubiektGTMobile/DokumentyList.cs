/*
 * Shows a list of documents in one of two modes: search results, drawn from the server in parts
 * with a local-database fallback, or the local buffer of unsent documents and KP settlements.
 * ShowDialog picks the mode. Find and SetGrid fill the shared dataTableFind table and the paging
 * fields (nrPorcji, liczbaPorcji, liczbaStron), which the grid's page and part events read to
 * build the title and to fetch neighbouring parts. Buttons, F1/F2 keys and two context menus all
 * route to the same actions: show, settle (Rozlicz), save, edit, delete and print. Each action
 * works on the grid's selected row, read by column position or name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SubiektGTMobile;
using Obiekty;
using SGTM;
using SGTM.AppCode;
using SubiektGTMobile.localDB;
using menuTest;
using SubiektGTMobile.AppCode;


namespace SubiektGTMobile
{
    public partial class DokumentyList : MasterForm
    {
        /// <summary>
        /// Tworzy formatkę do prezentujania nowego wyszukanego dokumentu. 
        /// Wczytuje dane z tabeli Dokumenty i przedstawia je w formie listy. 
        /// Formatka ta jest też wykorzystywana podczas przeglądania buforu. 
        /// </summary>
        public DokumentyList()
        {
            // Builds the controls first; the menus below must exist before their items can be set.
            InitializeComponent();

            // The item texts must match, letter for letter, the case labels in menu_itemSelected,
            // which dispatches on the chosen text. menuLok is used in buffer mode and menuSer in
            // search mode.
            this.menuLok.SetItems(new string[] { "Zapisz", "Edytuj", "Pokaż", "Usuń" });
            this.menuSer.SetItems(new string[] { "Pokaż", "Rozlicz", "Drukuj..." });
        }

        /// <summary>
        /// -1 means no fixed contractor: Find then uses Settings.DokumentFind_khId and the grid's
        /// title subtitle comes from Settings. Any other value restricts the search to that
        /// contractor.
        /// </summary>
        private int khId = 0;
        private string khNazwa = null;
        /// <summary>
        /// Total of the contractor's receivables, refreshed in Rozlicz just before the KP form
        /// opens and passed to it.
        /// </summary>
        private decimal razem = 0;
        /// <summary>
        /// Rows currently behind the grid. In search mode this is one part of the server result or
        /// the whole local result; in buffer mode it is the buffered documents or KP records.
        /// ZapiszWszystko and SetGrid read its Rows, and paging replaces and disposes it.
        /// </summary>
        private DataTable dataTableFind = null;
        /// <summary>
        /// True when browsing the local buffer rather than search results; it decides the meaning
        /// of both buttons, F1/F2 and which context menu opens.
        /// </summary>
        private bool bufor = false;
        /// <summary>
        /// Inside buffer mode, switches the list from buffered documents to buffered KP
        /// settlements. Grid function 0 toggles it, and most actions then use the KP variants of
        /// the API.
        /// </summary>
        private bool buforRozliczenia = false;
        private string tytul;
        /// <summary>
        /// When true, SetGrid positions the grid on the last page of the loaded part, which is used
        /// after stepping back to a previous part.
        /// </summary>
        private bool setGridOdTylu = false;
        /// <summary>
        /// Number of parts the server result is split into. Find sets it to 1 for local results so
        /// that no next part is ever requested.
        /// </summary>
        private int liczbaPorcji;
        private int nrPorcji;
        private int liczbaStron;

        /// <summary>
        /// Podania id wybranego kontrahenta, 
        /// informacji czy formatka ma przeglądać bufor i 
        /// wyszukuje w zależności od parametrów dokumenty 
        /// i prezentuje je na ekranie
        /// </summary>
        /// <param name="khId">id kontrahenta</param>
        public DialogResult ShowDialog(int khId, string khSymbol, bool bufor)
        {
            // Stored before the mode is set up because Find and SetGrid read khId and khNazwa.
            this.khId = khId;
            this.khNazwa = khSymbol;
            grid.Focus();
            this.bufor = bufor;
            // Every opening starts on buffered documents, not settlements, whatever state the
            // reused form was left in.
            this.buforRozliczenia = false;
            if (bufor)
            {
                btLewy.ButtonText = "Zapisz wszystkie";
                btPrawy.ButtonText = "...";
                this.tytul = "Bufor - dokumenty"; 
                // Buffer mode skips Find; SetGrid loads the buffer contents itself.
                SetGrid();
            }
            else
            {
                btLewy.ButtonText = "Pokaż";
                btPrawy.ButtonText = "...";
                if (khId == -1)
                    this.tytul = "Dokumenty";
                else
                    this.tytul = "Informator";
                // Search mode runs the search immediately with the criteria saved in Settings, so
                // the list is filled before the dialog appears.
                Find();
            }
            
            // Hides any progress box a caller may have opened before the modal dialog blocks.
            Forms.tmgBox.HideMessageBox();
            return this.ShowDialog();
        }

        /// <summary>
        /// All three paging values are set together so the title and the grid's next/previous flags
        /// in SetGrid stay consistent.
        /// </summary>
        void SetFindGridParameters(int nrPorcji, int liczbaPorcji, int liczbaStron)
        {
            this.nrPorcji = nrPorcji;
            this.liczbaPorcji = liczbaPorcji;
            this.liczbaStron = liczbaStron;
        }

        /// <summary>
        /// tworzy listę zdefiniowaną przez parametry ustawione w Settings
        /// </summary>
        void Find()
        {
            // Filled by the server search; element 0 is the total number of matching documents and
            // element 1 the number of parts, as read below.
            ArrayList resultInfo;
            DateTime odData;
            DateTime doData;

            // An unset date limit is replaced by a wide range, 100 years back and one year ahead
            // of today, so the date filter lets practically everything through.
            odData = Settings.DokumentFind_okresOd ? Settings.DokumentFind_odData : DateTime.Today.AddYears(-100);
            doData = Settings.DokumentFind_okresDo ? Settings.DokumentFind_doData : DateTime.Today.AddYears(1);
            // The last-but-one argument tells the API whether this is the general list (khId ==
            // -1); in that case the contractor id comes from the saved search settings instead of
            // the caller.
            resultInfo = DataProvider.DokAPI.FindDokument(odData, doData, this.khId == -1 ? Settings.DokumentFind_khId : this.khId,
                Settings.DokumentFind_dokTyp, Settings.DokumentFind_dokPodtyp, Settings.DokumentFind_nierozliczone,
                this.khId == -1, Settings.DokumentFind_sortujWg);
            if (resultInfo != null)
            {
                // Zero matches: no table, one part and zero pages, so SetGrid shows the empty text
                // and no page counter.
                if ((int)resultInfo[0] == 0)//brak dokumentów
                {
                    dataTableFind = null;
                    this.SetFindGridParameters(0, 1, 0);
                }
                else
                {
                    // Loads the first part from the server. A null result is read as a lost
                    // connection, so the search is repeated in the local database.
                    dataTableFind = DataProvider.DokAPI.GetMoreDokuments(0);
                    if(dataTableFind != null)
                    {
                        int dokLiczba = (int)resultInfo[0];
                        // Pages hold six rows, so the page count is the row count rounded up: 13
                        // documents give 13 / 6 = 2 plus 1 for the remainder, so 3 pages.
                        this.SetFindGridParameters(0, (int)resultInfo[1], dokLiczba / 6 + ((dokLiczba % 6) > 0 ? 1 : 0));
                    }
                    else //nie ma połączenia z serwerem
                    {                     
                        // Local fallback returns everything in one table, so the part count is
                        // forced to 1 below.
                        dataTableFind = DataProvider.DokAPI.FindDokumentLocal(odData, doData, this.khId == -1 ? Settings.DokumentFind_khId : this.khId,
                            Settings.DokumentFind_dokTyp, Settings.DokumentFind_dokPodtyp, Settings.DokumentFind_nierozliczone,
                            this.khId == -1, Settings.DokumentFind_sortujWg);
                        int dokLiczba = dataTableFind.Rows.Count;
                        this.SetFindGridParameters(0, 1, dokLiczba / 6 + ((dokLiczba % 6) > 0 ? 1 : 0));
                    }
                }
            }
            else //resultInfo == null, nie ma połączenia z serwerem, szukac dokumentów w bazie lokalnej
            {
                    // A null resultInfo means the server could not be asked at all; the search
                    // runs on the local database with the same criteria.
                    dataTableFind = DataProvider.DokAPI.FindDokumentLocal(odData, doData, this.khId == -1 ? Settings.DokumentFind_khId : this.khId,
                            Settings.DokumentFind_dokTyp, Settings.DokumentFind_dokPodtyp, Settings.DokumentFind_nierozliczone,
                            this.khId == -1, Settings.DokumentFind_sortujWg);
                    int dokLiczba = dataTableFind.Rows.Count;
                    this.SetFindGridParameters(0, 1, dokLiczba / 6 + ((dokLiczba % 6) > 0 ? 1 : 0));
            }
            // A fresh search always starts from the first page of part 0.
            this.setGridOdTylu = false;
            SetGrid();
        }
        private void SetGrid()
        {
            // A contractor-specific search uses the receivables (Naleznosci) grid layout; the
            // general list and the buffer use the plain document layout.
            if((this.khId != -1 || Settings.DokumentFind_khId != -1)
                && bufor == false)
                grid.Typ = GridType.Naleznosci;
            else
                grid.Typ = GridType.DokumentyList;
            if (bufor)
            {
                if (buforRozliczenia)
                {
                    // Buffered KP settlements use their own grid layout and icon, and the title
                    // tracks which half of the buffer is shown.
                    grid.Typ = GridType.BuforKP;
                    grid.Show1Icon(6);
                    // The buffer is reloaded from storage on every call, so SetGrid also acts as
                    // the refresh after saving, deleting or toggling.
                    dataTableFind = DataProvider.DokAPI.PokazBufor(true);
                    grid.SetRows(dataTableFind, -1);
                    tytul = "Bufor - rozliczenia";
                    // The page counter is shown only for more than one page, for example "Bufor -
                    // rozliczenia  (1/3)".
                    SetTitle(tytul + " " + (grid.PageCount > 1 ? " (1/" + grid.PageCount + ")" : ""));
                }
                else
                {
                    grid.Typ = GridType.DokumentyList;
                    grid.Show1Icon(5);
                    dataTableFind = DataProvider.DokAPI.PokazBufor(false);
                    grid.SetRows(dataTableFind, -1);
                    tytul = "Bufor - dokumenty";
                    SetTitle(tytul + " " + (grid.PageCount > 1 ? " (1/" + grid.PageCount + ")" : ""));
                }
                grid.EmptyText = "Bufor jest pusty.";
                // The buffer is always one part; paging values are recomputed from its row count
                // with the same six-rows-per-page rounding as Find.
                this.SetFindGridParameters(0, 1, dataTableFind.Rows.Count / 6 + ((dataTableFind.Rows.Count % 6) > 0 ? 1 : 0));
            }
            else
            {
                // Enables fetching a previous part only past part 0 and a next part only before
                // the last one; setGridOdTylu asks the grid to open on the part's last page.
                grid.SetRows(dataTableFind, -1, false, this.nrPorcji > 0, this.nrPorcji < this.liczbaPorcji - 1, this.setGridOdTylu);
                grid.EmptyText = "Aby wyszukać, kliknij listę.";
                grid.Show1Icon(4);
                // Absolute page number of the page shown first: forward it is the first page of
                // the current part, 1 + nrPorcji * pages per part; backward it is that part's last
                // page, (nrPorcji + 1) * pages per part. With 5 pages per part, entering part 2
                // gives 11, returning to part 1 gives 10.
                string strLiczbaSzukanych = this.liczbaStron <= 1 ? "" : " (" + ((this.setGridOdTylu ? 0 : 1) + (this.setGridOdTylu ? (nrPorcji + 1) : nrPorcji) * Globals.liczbaStronWPorcji) 
                    + "/" + liczbaStron + ")";
                // The subtitle is the caller's contractor name if given, otherwise the contractor
                // symbol saved in the search settings, otherwise none.
                if (khNazwa != null && khNazwa.Length > 0)
                    SetTitle(tytul + " " + strLiczbaSzukanych, khNazwa);
                else if (Settings.DokumentFind_khSymbol != null && Settings.DokumentFind_khSymbol.Length > 0 && bufor == false)
                    SetTitle(tytul + " " + strLiczbaSzukanych, Settings.DokumentFind_khSymbol);
                else
                    SetTitle(tytul + " " + strLiczbaSzukanych);
            }
        }

        /// <summary>
        /// Otwiera formatkę umożliwiającą podgląd wybranego dokumentu (wszystkie dane)
        /// </summary>
        void PokazDokument()
        {
            // All checks finish before the loading box appears so the box is never left open by an
            // early return.
            if (grid.SelectedRow == null)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano dokumentu.", 1u, "Ok", null);
                return;
            }
            else if (bufor == false && (int)grid.SelectedDataRow[8] == 0)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Dokument został wystawiony przez inną osobę i nie może być przeglądany.", 1u, "Ok", null);
                return;
            }
            Dokument dok = new Dokument();
            try
            {
                Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie dokumentu...", false, null);
                // The inner handler catches every failure from loading the document, so the outer
                // handlers only see failures from opening the document form.
                try
                {              
                    if (bufor == false)
                    {
                        dok = DataProvider.DokAPI.ViewDokumentDetails((int)grid.SelectedRow[0]);                  
                    }
                    else
                    {
                        // A buffered KP has no read-only view; showing it opens the KP editor
                        // through Edytuj.
                        if (buforRozliczenia)
                        {
                            this.Edytuj();
                            return;
                        }
                         dok = DataProvider.DokAPI.ViewDokument_FromBufor((int)grid.SelectedRow[0]);
                    }
                }
                catch (Exception ex)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1u, "Ok", null);
                    return;
                }
                // The progress box is closed only after a successful load, before the modal
                // document form opens.
                Forms.tmgBox.HideMessageBox();
                DokumentForm dokForm = Forms.GetDokumentForm();
                dokForm.Owner = this;
                dokForm.ShowDialog(dok);
            }
            catch (ServerException ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Wystąpił błąd na serwerze:\n" + ex.Message, 1u, "Ok", null);
            }
            catch (Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1u, "Ok", null);
            }
        }

        /// <summary>
        /// Umożliwia rozliczenie wybranego dokumentu, powoduje wystawienie odpowiedniego 
        /// dokumentu KP z wybranym dokumentem
        /// </summary>
        private void Rozlicz()
        {
            DataRow row = grid.SelectedDataRow;
            if (row == null)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano dokumentu.", 1u, "Ok", null);
            }
            else
            {
                // Requires one of the listed permissions; SprawdzUprawnienie receives the form, so
                // any refusal message is expected to come from there.
                if (!LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, new int[] { 1202, 1203 }))
                    return;

                // A KP for this document already waiting in the buffer is not an error, but the
                // user must confirm issuing another one.
                if (SubiektGTMobile.localDB.LocalDatabase.Dokumenty.IsKPinBuforForDocument((int)row["Id"]))
                {
                    DialogResult dr = Forms.tmgBox.ShowDialogMessageBox(this, "W buforze istnieje już KP dla tego dokumentu. Czy chcesz wystawić kolejne KP?",
                        2u, "Tak", "Nie");
                    if (dr != DialogResult.OK)
                        return;
                }
                // Only documents with an amount still to pay can be settled; zero or negative
                // remainders get the fully-settled message.
                if ((decimal)row["PozostaloDoZaplaty"] > 0)
                {
                     //ustal odpowiednie wartości
                    razem = DataProvider.DokAPI.SumaNaleznosci((int)row["KhId"]);
                    
                   DokumentKP dokForm = Forms.GetDokKP();
                    dokForm.Owner = this;
                    // The KP form gets contractor id and name, document number and id, the
                    // remaining amount and the contractor's total receivables computed just above.
                    dokForm.ShowDialog((int)row["KhId"], (string)row["NazwaPelna"], (string)row["NrPelny"],
                       (int)row["Id"], (decimal)row["PozostaloDoZaplaty"], razem);
                    if (dokForm.DialogResult == DialogResult.OK)
                    {
                        // When the KP went to the buffer the list is left as is; otherwise the
                        // grid's rows are updated from the form's Rozliczenia result.
                        if (!dokForm.toBufor)
                            grid.EditRows(dokForm.Rozliczenia, 5, 0);
                    }
                }
                else
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Dokument jest już w całości rozliczony", 1u, "Ok", null);
                }
            }
        }

        /// <summary>
        /// Zapisuje wszystkie wyszukane dokumenty będące w buforze na serwerze
        /// </summary>
        void ZapiszWszystko()
        {
            // Called only in buffer mode, where SetGrid has just loaded dataTableFind, so the
            // table is in place here.
            int liczbaDokumentow = dataTableFind.Rows.Count;
            if (liczbaDokumentow == 0)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Brak dokumentów do zapisania.", 1u, "Ok", null);
                return;
            }
            // The connection is checked once up front; a drop during the loop surfaces as
            // per-document exceptions instead.
            if (DataProvider.ConnProvider.IsConnected != SGTM.AppCode.ConnectionState.CONNECTED)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Problem z połączeniem. Dokumenty nie zostały zapisane.", 1u, "Ok", null);
                return; 
            }
                
            // licznik numbers the progress messages from 1, i counts successful saves, and syncAll
            // turns false after any failure.
            int licznik = 1;
            int i = 0;
            bool syncAll = true;
            if (buforRozliczenia)
            {
                //rozliczenia
                List<KPResult> lista = new List<KPResult>();
                // This local list of saved ids hides the bufor field within this block.
                ArrayList bufor = new ArrayList();
                KPResult result;
                // Rows are walked from last to first; a failed record is skipped, syncAll is
                // cleared and the loop goes on.
                for (int j = dataTableFind.Rows.Count - 1; j >= 0; j--)
                {
                    int idDok = (int)dataTableFind.Rows[j][0];
                    Forms.tmgBox.ShowMessageBox(this, "Trwa zapisywanie dokumentu " + licznik++ + " z " + liczbaDokumentow, false, null);
                    try
                    {
                        // Each KP is read in full from the local database by the row's id and sent
                        // to the server; the returned KPResult is kept for printing.
                        Obiekty.KP kp = LocalDatabase.Dokumenty.ViewKPDetails(idDok);
                        result = DataProvider.DokAPI.ZapiszKP(kp);
                        lista.Add(result);
                        i++;
                        bufor.Add(result.Id);
                        
                    }
                    catch (Exception)
                    {
                        syncAll = false;
                    }
                }
                // The print question comes only if something was saved, and the message compares
                // saved to total, for example "Zapisano 4 z 5".
                if (bufor.Count > 0)
                {
                    DialogResult dr = Forms.tmgBox.ShowDialogMessageBox(this, "Zapisano " + bufor.Count + " z " + dataTableFind.Rows.Count + " dokumentów.\n\nCzy chcesz wydrukować zapisane dokumenty?",
                        2u, "Tak", "Nie");
                    if (dr == DialogResult.OK)
                    {
                        try
                        {
                            // A printing failure is reported but does not undo the saves.
                            DataProvider.WydrAPI.DrukujWieleDokumentowKP(lista, this);
                        }
                        catch (Exception ex)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, "Wystąpił problem z drukowaniem: " + ex.Message, 1u, "Ok", null);
                        }
                    }
                }
                
            }
            else
            {
                ArrayList bufor = new ArrayList();
                for (int j = dataTableFind.Rows.Count - 1; j >= 0; j--)
                {
                    int idDok = (int)dataTableFind.Rows[j][0];
                    Forms.tmgBox.ShowMessageBox(this, "Trwa zapisywanie dokumentu " + licznik++ + " z " + liczbaDokumentow, false, null);
                    try
                    {
                        // Zapisz returns the id the document got once saved, and those ids are
                        // what DrukujWieleDokumentow prints.
                        int id = DataProvider.DokAPI.Zapisz(idDok, null);
                        bufor.Add(id);
                        i++;
                    }
                    catch (Exception)
                    {
                        syncAll = false;
                    }
                }
                if (bufor.Count > 0)
                {
                    DialogResult dr = Forms.tmgBox.ShowDialogMessageBox(this, "Zapisano " + bufor.Count + " z " + dataTableFind.Rows.Count + " dokumentów.\n\nCzy chcesz wydrukować zapisane dokumenty?",
                        2u, "Tak", "Nie");
                    if (dr == DialogResult.OK)
                    {
                        try
                        {
                            DataProvider.WydrAPI.DrukujWieleDokumentow(bufor, this);
                        }
                        catch (Exception ex)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, "Wystąpił problem z drukowaniem: " + ex.Message, 1u, "Ok", null);
                        }
                    }
                }
            }

            // i equals the number of ids collected in whichever branch ran, so zero here means
            // every save failed.
            if (i == 0)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Zapisano 0 z " + dataTableFind.Rows.Count + "  dokumentów.", 1u, "Ok", null);
            }
            else
            {
                // Only a fully successful run closes the progress box and asks whether everything
                // is now synchronised, which decides through PDA.UninstallPossible if uninstalling
                // is allowed.
                if(syncAll)
                {
                    Forms.tmgBox.HideMessageBox();
                    PDA.UninstallPossible(SGTM.AppCode.DataProvider.DokAPI.AllSynchronized());
                    
                }
            }

            // Reloads the buffer so saved records leave the list.
            SetGrid();
        }

        /// <summary>
        /// Zwraca mail kontrahenta z podanym id, jeżeli takiego mail wystąpi problem 
        /// z połączeniem to zwraca pusty string
        /// </summary>
        /// <param name="khId">id kontrahenta</param>
        /// <returns>email kontrahenta</returns>
        string GetKhEmail(int khId)
        {
            // Any exception, not only a connection problem, turns into an empty e-mail address, so
            // printing and sending forms can still open.
            try
            {
                return DataProvider.KhAPI.ViewKontrahentDetails(khId).Email;            
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Zapisuje zaznaczony dokument i informuje o tym operatora
        /// </summary>
        void Zapisz()
        {
            int id;
            if (grid.SelectedRow == null)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano dokumentu do zapisania.", 1u, "Ok", null);
            }
            else if (DataProvider.ConnProvider.IsConnected != SGTM.AppCode.ConnectionState.CONNECTED)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Problem z połączeniem. Dokument nie został zapisany.", 1u, "Ok", null);
            }
            else
            {
               Forms.tmgBox.ShowMessageBox(this, "Trwa zapisywanie dokumentu", false, null);
                try
                {
                    // KP rows keep the contractor id in column 5, document rows in column 7; each
                    // branch reads its own column.
                    if (buforRozliczenia)
                    {
                        Obiekty.KP kp = LocalDatabase.Dokumenty.ViewKPDetails((int)grid.SelectedRow[0]);
                        KPResult kpr = DataProvider.DokAPI.ZapiszKP(kp);
                        string khEmail = GetKhEmail((int)grid.SelectedDataRow[5]);

                        Forms.tmgBox.HideMessageBox();
                        DrukujForm drForm = Forms.drukujForm;
                        drForm.Owner = this;
                        
                        // After a save the print form opens straight away, pre-filled with the
                        // contractor's e-mail.
                        drForm.ShowDialogKP(kpr, khEmail);
                    }
                    else 
                    {
                        id = DataProvider.DokAPI.Zapisz((int)grid.SelectedRow[0], this);
                        string khEmail = GetKhEmail((int)grid.SelectedDataRow[7]);
                        Forms.tmgBox.HideMessageBox();
                        DrukujForm drForm = Forms.drukujForm;
                        drForm.Owner = this;
                        // Columns 9 and 10 hold the document's type and subtype, which GetDokEnum
                        // turns into the DokumentEnum the print form expects.
                        drForm.ShowDialogDokument(id, khEmail, Dokument.GetDokEnum((int)grid.SelectedDataRow[9], (int)grid.SelectedDataRow[10]));
                    }

                    // The row is removed only when saving did not throw, so a failed document
                    // stays in the list for another try.
                    grid.RemoveSelectedRow();
                    // Each single save also re-checks whether everything is synchronised and
                    // updates whether uninstalling is allowed.
                    PDA.UninstallPossible(SGTM.AppCode.DataProvider.DokAPI.AllSynchronized());
                    
                    Forms.tmgBox.HideMessageBox();
                }
                catch(NotAvaibleOfflineException)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Nie udało się zapisać dokumentu z powodu problemu z połączeniem", 1u, "Ok", null);    
                }
                catch (Exception ex)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1u, "Ok", null);
                }
            }
        }

        /// <summary>
        /// Usuwa zaznaczony dokument
        /// </summary>
        void Usun()
        {
            if (grid.SelectedRow == null)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie ma żadnych dokumentów.", 1u, "Ok", null);
            }
            else
            {
                // The answer is read from tmgBox.DialogResult on the next line rather than from
                // the return value.
                Forms.tmgBox.ShowDialogMessageBox(this, "Czy napewno chcesz usunąć zaznaczony dokument?", 2u, "Tak", "Nie");
                if (Forms.tmgBox.DialogResult == DialogResult.OK)
                {
                    // Deletes from the buffer matching the current view, KP or document, by the id
                    // in column 0, then drops the row without reloading the list.
                    if (buforRozliczenia)
                        DataProvider.DokAPI.UsunKpZBufora((int)grid.SelectedRow[0]);
                    else
                        DataProvider.DokAPI.UsunZBufora((int)grid.SelectedRow[0]);
                    grid.RemoveSelectedRow();
                }
            }
        }

        /// <summary>
        /// Otwiera zaznaczony dokument w trybie edycji, dodaje edytowany dokument 
        /// z powrotem do tablicy z wyszukanymi dokumentami
        /// </summary>
        void Edytuj()
        {
            if (grid.SelectedRow == null)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano dokumentu do edycji.", 1u, "Ok", null);
            }
            else
            {
                int id = (int)grid.SelectedRow[0];
                if (buforRozliczenia == false)
                {
                    // The buffered document is opened in the transaction form for editing; ToBufor
                    // says whether it went back to the buffer or left it.
                    Dokument dok = DataProvider.DokAPI.ViewDokument_FromBufor(id);
                    Transakcja trans = Forms.GetTransakcjaForm();
                    trans.Owner = this;
                    trans.ShowDialog(dok, this);
                    if (trans.DialogResult == DialogResult.OK)
                    {
                        if (trans.ToBufor)
                        {
                            // Instead of reloading, the visible columns are patched from the
                            // edited object: 1 type, 2 issue date, 3 contractor, 4 total (cash
                            // plus credit) and 5 credit part.
                            this.grid.EditSelectedRow(dok.TypDokumentuToShortString(), 1);
                            this.grid.EditSelectedRow(dok.DataWystawienia, 2);
                            this.grid.EditSelectedRow(dok.NazwaPelnaKontrahenta, 3);
                            this.grid.EditSelectedRow(dok.PlatnoscGotowkaKwota + dok.PlatnoscKredytKwota, 4);
                            this.grid.EditSelectedRow(dok.PlatnoscKredytKwota, 5);
                        }
                        else
                            grid.RemoveSelectedRow();
                    }//trans DialogResult = OK
                }
                else
                {
                    KP kp = DataProvider.DokAPI.ViewKP_FromBufor(id);
                    DokumentKP forma = Forms.GetDokKP();
                    forma.Owner = this;
                    forma.ShowDialog(kp);
                    if (forma.DialogResult == DialogResult.OK)
                    {
                        if (forma.toBufor)
                        {
                            // For a KP only date (column 2) and amount (column 4) are refreshed.
                            this.grid.EditSelectedRow(kp.Data, 2);
                            this.grid.EditSelectedRow(kp.WartoscPoczatkowaWaluta, 4);
                        }
                        else
                            grid.RemoveSelectedRow();
                    }//trans DialogResult = OK
                }
            }
        }

        /// <summary>
        /// The left button, like F1, saves the whole buffer in buffer mode and shows the selected
        /// document in search mode.
        /// </summary>
        void btLewy_Click(object sender, EventArgs e)
        {
            if (bufor)
            {
                ZapiszWszystko();
            }
            else
            {
                PokazDokument();
            }
        }

        private void btPowrot_Click(object sender, EventArgs e)
        {
            // Releasing the table before closing leaves the reused form without stale rows;
            // setting DialogResult closes the modal dialog.
            if (dataTableFind != null) dataTableFind.Dispose();
            dataTableFind = null;
            DialogResult = DialogResult.Cancel;
        }

        private void grid_FunctionEvent(object sender, int functionNr)
        {
            // Function 0 is the grid's first function icon, whose picture SetGrid sets per mode
            // with Show1Icon.
            if (functionNr == 0)
            {
                if (bufor == false)
                {
                    // In search mode it opens the search-criteria form; the chosen criteria are
                    // read from Settings by Find, so only an OK answer re-runs the search.
                    DokumentWidok formaWid = Forms.GetDokWidok();
                    formaWid.ShowDialog(khNazwa);
                    if (formaWid.DialogResult == DialogResult.OK)
                    {
                        Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie dokumentów...", false, null);
                        Find();
                        Forms.tmgBox.HideMessageBox();
                    }
                }
                else
                {
                    // In buffer mode the same icon flips between buffered documents and buffered
                    // settlements and reloads.
                    buforRozliczenia = !buforRozliczenia;
                    SetGrid();
                }
            }
        }

        private void btPrawy_Click(object sender, EventArgs e)
        {
            if (bufor)
            {
                // Menu positions are design coordinates multiplied by the device scale factor;
                // ShowHide toggles, so a second press closes the menu.
                menuLok.Location = new Point((int)(110 * PDA.ScaleFactor), (int)(120 * PDA.ScaleFactor));
                menuLok.ShowHide();
            }
            else
            {
                menuSer.Location = new Point((int)(110 * PDA.ScaleFactor), (int)(160 * PDA.ScaleFactor));

                menuSer.ShowHide();
            }
        }

        /// <summary>
        /// Any click on the grid closes both menus and gives the grid the focus back.
        /// </summary>
        private void grid_ClickArea(object sender, int page, int pageCount)
        {
            menuLok.Visible = false;
            menuSer.Visible = false;
            grid.Focus();
        }

        /// <summary>
        /// Both menus share this handler, so dispatch depends only on the item text; buffer-only
        /// items (Zapisz, Edytuj, Usuń) appear in menuLok alone.
        /// </summary>
        private void menu_itemSelected(object sender, ContextMenuEventArgs e)
        {
            if (e.SelectedItemValue != null)
            {
                switch (e.SelectedItemValue)
                {
                    case "Zapisz":
                        Zapisz();
                        break;
                    case "Edytuj":
                        Edytuj();
                        break;
                    case "Pokaż":
                        // A buffered KP has no read-only view, so Pokaż opens its editor;
                        // otherwise the document view opens.
                        if (buforRozliczenia)
                            Edytuj();
                        else
                            PokazDokument();
                        break;
                    case "Rozlicz":
                        Rozlicz();
                        break;
                    case "Usuń":
                        Usun();
                        break;
                    case "Drukuj...":
                        this.Drukuj();
                            break;
                    default:
                        break;
                }
            }
            // Focus goes back to the grid whatever was chosen, so the keys keep working on the
            // list.
            grid.Focus();
        }

        /// <summary>
        /// Drukuje wybrany dokument
        /// </summary>
        private void Drukuj()
        {
            if (grid.SelectedRow == null)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie ma żadnych dokumentów.", 1u, "Ok", null);
                return;
            }
            else if (bufor == false && (int)grid.SelectedDataRow[8] == 0)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Dokument został wystawiony przez inną osobę i nie może być drukowany.", 1u, "Ok", null);
                return;
            }

            DataRow row = grid.SelectedDataRow;
            int id = (int)row["Id"];
            string numerDokumentu = (string)row["NrPelny"];
            // Column 7 holds the contractor id in document rows; the e-mail is fetched up front
            // for the print form.
            string mail = GetKhEmail((int)row[7]);
            DokumentEnum dok = Dokument.GetDokEnum((int)grid.SelectedDataRow[9], (int)grid.SelectedDataRow[10]);
            //Jeżeli istnieje zapisany plik z wydrukiem
            string path = DocFilesManager.GetFilePath(numerDokumentu);
            if (path != null)
            {
                string plik = System.IO.Path.GetFileName(path);
                Forms.tmgBox.ShowDialogMessageBox(this, string.Format("Istnieje zapisany plik wydruku:\n{0}\n\nUtworzony:\n{1}\n\nCzy chcesz go użyć?", plik,
                    DocFilesManager.GetFileCreationTime(path)), 2u, "Tak", "Nie");
                if (Forms.tmgBox.DialogResult == DialogResult.OK)
                {
                    try
                    {
                        // OK here means the left button "Drukuj"; any other answer means "Otwórz"
                        // and the file is opened instead.
                        Forms.tmgBox.ShowDialogMessageBox(this, "Wybierz operację na pliku " + plik, 2u, "Drukuj", "Otwórz");
                        if (Forms.tmgBox.DialogResult == DialogResult.OK)
                        {
                            // Only TXT printouts can be sent to the printer; for other formats the
                            // user may build a new printout instead.
                            if (!path.ToUpper().EndsWith("TXT"))
                            {
                                Forms.tmgBox.ShowDialogMessageBox(this, "Wydruk jest w formacie innym niż TXT i nie może zostać wydrukowany. Czy chcesz stworzyć nowy wydruk?",
                                    2u, "Tak", "Nie");
                                if (Forms.tmgBox.DialogResult == DialogResult.OK)
                                {
                                    DrukujForm drForm = Forms.drukujForm;
                                    drForm.Owner = this;

                                    drForm.ShowDialogDokument(id, mail, dok);
                                }
                            }
                            else
                            {
                                // The first two arguments choose the operation on the local file:
                                // print, not open, matching the "Drukuj" button.
                                DataProvider.WydrAPI.OperacjaNaPlikuWydruku_LokalnyPlik(true, false, path, this);
                            }
                        }
                        else
                            DataProvider.WydrAPI.OperacjaNaPlikuWydruku_LokalnyPlik(false, true, path, this);
                    }
                    catch (Exception ex)
                    {
                        Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1u, "Ok", null);
                    }
                }
                else
                {
                        // The user declined the saved file, so a fresh printout is built through
                        // the print form.
                        DrukujForm drForm = Forms.drukujForm;
                        drForm.Owner = this;
                        drForm.ShowDialogDokument(id, mail, dok);
                    return;
                }
            }
            else
            {
                DrukujForm drForm = Forms.drukujForm;
                drForm.Owner = this;
                drForm.ShowDialogDokument(id, mail, dok);
            }
        }

        private void grid_Select(object sender, SGTM.Grid.SelectEventArgs e)
        {
            // Only a double-click opens the context menu for the current mode at the touched
            // point.
            if (e.DoubleClick)
            {
                menuTest.ContextMenu contextMenu;
                if (bufor)
                {
                    contextMenu = menuLok;
                }
                else
                {
                    contextMenu = menuSer;
                }
                // The position is clamped so the menu stays on the form; the menu is drawn 43
                // pixels below the touch unless it would run past the bottom. On a 240x320 form
                // with the 130x80 menuSer, a touch at (150, 200) gives x = 240 - 130 = 110 and,
                // since 200 + 80 + 43 = 323 > 320, y = 320 - 80 = 240.
                int x = (e.X + contextMenu.Width) > this.Width ? this.Width - contextMenu.Width : e.X;
                int y = (e.Y + contextMenu.Height + 43) > this.Height ? this.Height - contextMenu.Height : e.Y + 43;
                contextMenu.Show(x, y);
            }
        }

        /// <summary>
        /// The designer sets KeyPreview, so these keys reach the form even while the grid has
        /// focus.
        /// </summary>
        private void DokumentyList_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 mirrors the left button after closing any open menu.
            if (e.KeyData == Keys.F1)
            {
                menuLok.Visible = false;
                menuSer.Visible = false;
                if(bufor)
                {
                    ZapiszWszystko();
                }
                else
                {
                    PokazDokument();
                }
            }
            else if (e.KeyData == Keys.F2)
            {
                menuSer.Visible = false;
                menuLok.Visible = false;
                // In the buffer F2 opens the action menu; in search mode it settles the selected
                // document directly without going through menuSer.
                if(bufor)
                {
                    menuLok.ShowHide();
                    
                }
                else
                {
                    Rozlicz();
                    grid.Focus();    
                }
            }
            else if (e.KeyData == Keys.Left)
            {
                menuLok.Visible = false;
                menuSer.Visible = false;                
                grid.Focus();
            }
        }

        /// <summary>
        /// Called when the grid turns a page; the page number within the current part is shifted by
        /// the pages of earlier parts. With 5 pages per part, page 3 of part 1 shows as 8.
        /// </summary>
        private void grid_visiblePageChanged(object sender, int page, int pageCount)
        {
            string strLiczbaSzukanych = this.liczbaStron <= 1 ? "" : " (" + (page + nrPorcji * Globals.liczbaStronWPorcji)
                    + "/" + liczbaStron + ")";
            if (khNazwa != null && khNazwa.Length > 0)
                SetTitle(tytul + " " + strLiczbaSzukanych, khNazwa);
            else if (Settings.DokumentFind_khSymbol != null && Settings.DokumentFind_khSymbol.Length > 0 && bufor == false)
                SetTitle(tytul + " " + strLiczbaSzukanych, Settings.DokumentFind_khSymbol);
            else
                SetTitle(tytul + " " + strLiczbaSzukanych);
        }

        /// <summary>
        /// The grid asks for a neighbouring part when paging past the first or last page of the
        /// loaded one.
        /// </summary>
        private void grid_NextOrPrevPartNeeded(object sender, bool next)
        {
            Forms.tmgBox.ShowMessageBox(this, "Proszę czekać", false, null);
            // The part number moves before the fetch and is moved back in the catch, so a failed
            // request leaves the paging state unchanged.
            this.nrPorcji = next ? this.nrPorcji + 1 : this.nrPorcji - 1;
            // The old table is disposed only after the request returned without throwing, so on an
            // exception the grid keeps valid rows.
            DataTable tabela = this.dataTableFind;
            try
            {
                this.dataTableFind = DataProvider.DokAPI.GetMoreDokuments(this.nrPorcji);
                if(tabela != null)
                    tabela.Dispose();
            }
            catch (Exception ex)
            {
                this.nrPorcji = next ? this.nrPorcji - 1 : this.nrPorcji + 1;
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1u, "Ok", null);
                return;
            }
            // Going back opens the previous part on its last page, so paging looks continuous to
            // the user.
            this.setGridOdTylu = !next;
            // A null part means the server is unreachable; the whole search is redone locally as
            // one part from the first page, losing the position in the server result.
            if (this.dataTableFind == null) //problem z połączeniem z serwerem - szukam dokumentow w bazie lokalnej
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Problem z połączeniem z serwerem. Zostanie przeprowadzone ponowne wyszukiwanie w danych lokalnych", 1u, "Ok", null);
                Forms.tmgBox.ShowMessageBox(this, "Trwa wyszukiwanie, prosze czekać...", false, null);
                DateTime odData = Settings.DokumentFind_okresOd ? Settings.DokumentFind_odData : DateTime.Today.AddYears(-100);
                DateTime doData = Settings.DokumentFind_okresDo ? Settings.DokumentFind_doData : DateTime.Today.AddYears(1);
                this.dataTableFind= DataProvider.DokAPI.FindDokumentLocal(odData, doData, this.khId == -1 ? Settings.DokumentFind_khId : this.khId,
                                Settings.DokumentFind_dokTyp, Settings.DokumentFind_dokPodtyp, Settings.DokumentFind_nierozliczone,
                                this.khId == -1, Settings.DokumentFind_sortujWg);
                int dokLiczba = dataTableFind.Rows.Count;
                this.SetFindGridParameters(0, 1, dokLiczba / 6 + ((dokLiczba % 6) > 0 ? 1 : 0));
                this.setGridOdTylu = false;
            }
            // Redraws with the new part and paging values.
            SetGrid();
            Forms.tmgBox.HideMessageBox();
        }

        /// <summary>
        /// Override of the base form's message-box button hook: a button click in the message box
        /// stops printing started for this form.
        /// </summary>
        public override void MessageBoxButtonClicked()
        {
            SubiektGTMobile.AppCode.Printer.StopPrinting(this);
        }

    }
}
