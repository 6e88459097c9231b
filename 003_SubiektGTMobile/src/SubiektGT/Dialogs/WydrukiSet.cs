/*
 * This is the print-settings dialog. ShowDialog(bool) copies the current Settings into the
 * controls of three overlapping panels: printer type, port and font on A, external viewer apps on
 * B, and the printout list's sort and file types on C. It then shows the form modally. Edits stay
 * in the controls and in the two path fields until Zapisz writes them back to Settings and calls
 * SaveToFile. Both the save button and the printer test go through Zapisz. The viewer-app boxes
 * react to gestures: a click edits or picks a value, and a left swipe clears it.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using SGTM;
using SGTM.AppCode;
using SubiektGTMobile.localDB;
using SubiektGTMobile.AppCode;

namespace SubiektGTMobile
{
    public partial class WydrukiSet : MasterForm
    {
        //=====================================================
        #region ---------- Pola prywatne ------------
        //=====================================================
        private string tmpPathPdf;
        /// <summary>
        /// These hold the full application paths, while the text boxes show only the file name from
        /// GetFileName. Zapisz saves these fields, not the box text, so btb_Click and btb_Left must
        /// update the field and the box together.
        /// </summary>
        private string tmpPathTxt;
        //=====================================================
        #endregion
        //=====================================================
        #region ------------ Konstruktor ------------
        //=====================================================
        public WydrukiSet() : base()
        {
            InitializeComponent();
            SetTitle("Ustawienia wydruków");
        }
        //=====================================================
        #endregion
        //=====================================================
        #region ---------- Publiczne metody -----------
        //=====================================================
        public DialogResult ShowDialog(bool fromExplorer)
        {
            // All three panels share location (0,40) and size 240x240, so the panel brought to
            // front is the only one visible. Coming from the explorer opens tab C; any other
            // caller gets the printer tab A.
            if (fromExplorer)
            {
                panel3.BringToFront();
                tabC.Checked = true;
            }
            else
            {
                panel1.BringToFront();
                tabA.Checked = true;
            }
            // The address box is shown only for port id 10. Zapisz checks the same id before it
            // requires an address. comboBox_MouseDown makes the same show/hide choice by the
            // display name instead.
            if (Settings.Wydruki_portDrukarki == 10)
            {
                btbAdresSieciowej.Visible = true;
            }
            else
            {
                btbAdresSieciowej.Visible = false;
            }
            // The address is loaded even when the box is hidden, so switching to the network port
            // later shows the stored address.
            btbAdresSieciowej.Value = Settings.GetAdresDrukarkiSieciowejFromRegistry();
            // Stored ids are turned into display names here. Zapisz turns them back with the
            // matching _getID lookups.
            btbTypDrukarki.Value = LocalDatabase.Slowniki.RodzajeDrukarki_getName(Settings.Wydruki_drukarka);
            btbPortDrukarki.Value = LocalDatabase.Slowniki.PortyDrukarki_getName(Settings.Wydruki_portDrukarki);
            // A stored value of 1 selects "Zawsze TXT" and any other value selects "TXT lub PDF".
            // Zapisz writes back 1 or 2.
            rbFormat.CurrentItem = (Settings.Wydruki_formatPlikow == 1) ? "Zawsze TXT" : "TXT lub PDF";
            this.tmpPathPdf = Settings.Wydruki_aplikacjaPDF;
            btbPDFAplikacja.Value = System.IO.Path.GetFileName(Settings.Wydruki_aplikacjaPDF);
            btbPDFLiniaKomend.Value = Settings.Wydruki_paramPDF;
            this.tmpPathTxt = Settings.Wydruki_aplikacjaTXT;
            btbTekstoweAplikacja.Value = System.IO.Path.GetFileName(Settings.Wydruki_aplikacjaTXT);
            btbTekstoweLiniaKomend.Value = Settings.Wydruki_paramTXT;
            // The font size is matched as text against the items "4" to "12". For example, 7
            // becomes "7".
            rbCzcionka.CurrentItem = Settings.Wydruki_czcionka.ToString();
            
            // Sort order is kept as the item index, not the item text.
            rbSort.CurrentItemId = Settings.Wydruki_sortBy;
            cbPDF.Checked = Settings.Wydruki_showPDF;
            cbTxt.Checked = Settings.Wydruki_showTXT;

            // The result is whatever DialogResult the buttons set: OK after a successful save,
            // Cancel from btPowrot.
            return ShowDialog();
        }
        //=====================================================
        #endregion
        //=====================================================
        #region ---------- Zdarzenia przycisków -----------
        //=====================================================
        private void tab_MouseDown(object sender, MouseEventArgs e)
        {
            // Any sender other than tabA or tabB, which here is tabC, brings panel3 forward.
            if (sender.Equals(tabA))
                panel1.BringToFront();
            else if (sender.Equals(tabB))
                panel2.BringToFront();
            else
                panel3.BringToFront();
        }
        private void btPowrot_MouseDown(object sender, MouseEventArgs e)
        {
            // Cancel does not touch Settings. Edits, including the temporary paths, are replaced
            // on the next ShowDialog, which reloads everything.
            DialogResult = DialogResult.Cancel;
        }
        private void comboBox_MouseDown(object sender, MouseEventArgs e)
        {
            // One handler serves the three selector boxes on panel1, all through the shared
            // Forms.gComboBox.
            GetFocus();
            GridComboBox cbox = Forms.gComboBox;
            cbox.Owner = this;

            if (sender.Equals(btbPortDrukarki))
            {
                cbox.ShowDialog("Port drukarki", LocalDatabase.Slowniki.PortyDrukarki_List(), true);
                if (cbox.DialogResult == DialogResult.OK)
                {
                    btbPortDrukarki.Value = cbox.Value;
                    // The show/hide choice is made by display name here, so this text must stay
                    // equal to the name that PortyDrukarki_getName returns for the network port.
                    if (cbox.Value.Equals("Drukarka sieciowa"))
                    {
                        btbAdresSieciowej.Visible = true;
                    }
                    else
                    {
                        btbAdresSieciowej.Visible = false;
                    }
                }
            }
            else if (sender.Equals(btbTypDrukarki))
            {
                cbox.ShowDialog("Typ drukarki", LocalDatabase.Slowniki.RodzajeDrukarki_List(), false);
                if (cbox.DialogResult == DialogResult.OK)
                {
                    btbTypDrukarki.Value = cbox.Value;
                }
            }
            else if (sender.Equals(btbAdresSieciowej))
            {
                DataTable dtDrukarki;
                dtDrukarki = Settings.GetDrukarkiSiecioweFromRegistry();
                // A null table means the registry could not be read, so only a message is shown
                // and no list opens.
                if (dtDrukarki == null)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Błąd odczytu rejestru", (byte)1, "Ok", null);
                }
                else
                {
                    cbox.ShowDialog("Adres drukarki sieciowej", dtDrukarki, false);
                    if (cbox.DialogResult == DialogResult.OK)
                    {
                        // "Nowa..." and "Usuń drukarkę..." are action entries in the list, not
                        // addresses. A new address is typed in (up to 255 characters) and added to
                        // the registry only when SetBitmapTextBox returns true.
                        if (cbox.Value.Equals("Nowa..."))
                        {
                            if (SetBitmapTextBox(btbAdresSieciowej, "Adres drukarki:", 255, ResultType.mString))
                            {
                                Settings.AddDrukarkaSiecioweToRegistry(btbAdresSieciowej.Value);
                            }
                        }
                        else if (cbox.Value.Equals("Usuń drukarkę..."))
                        {
                            DataTable dtDrukarkiDelete;
                            dtDrukarkiDelete = Settings.GetDrukarkiSiecioweToDeleteFromRegistry();
                            cbox.ShowDialog("Wybierz drukarkę do usunięcia", dtDrukarkiDelete);
                            if (cbox.DialogResult == DialogResult.OK)
                            {
                                Settings.DeleteDrukarka(cbox.Value);
                                // If the deleted printer was the selected one, the box is cleared.
                                // With port 10, Zapisz will then refuse to save until a new
                                // address is chosen.
                                if (cbox.Value.Equals(btbAdresSieciowej.Value))
                                {
                                    btbAdresSieciowej.Value = "";
                                }
                            }
                        }
                        else
                        {
                            btbAdresSieciowej.Value = cbox.Value;
                        }
                    }
                }
            }
            // The shared combo box is disposed after every use, whichever branch ran.
            cbox.Dispose();
        }
        private bool Zapisz()
        {
            // Type and port are assigned to Settings before the address check. A false return
            // below leaves them changed in memory, but SaveToFile is not reached.
            Settings.Wydruki_drukarka = LocalDatabase.Slowniki.RodzajeDrukarki_getID(btbTypDrukarki.Value);
            Settings.Wydruki_portDrukarki = LocalDatabase.Slowniki.PortyDrukarki_getID(btbPortDrukarki.Value);
            if (Settings.Wydruki_portDrukarki == 10)
            {
                if (btbAdresSieciowej.Value.Equals(""))
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Należy podać adres drukarki sieciowej.", (byte)1, "Ok", null);
                    return false;
                }
                else
                {
                    try
                    {
                        Settings.SetAdresDrukarkiSieciowej(btbAdresSieciowej.Value);
                    }
                    catch (System.Exception)
                    {
                        Forms.tmgBox.ShowDialogMessageBox(this, "Nie udało się zapisać adresu drukarki sieciowej", (byte)1, "Ok", null);
                        return false;
                    }
                }
            }
            // The choice is detected by prefix. "Zawsze TXT" gives 1 and "TXT lub PDF" gives 2.
            Settings.Wydruki_formatPlikow = (rbFormat.CurrentItem.StartsWith("Zawsze")) ? (byte)1 : (byte)2;
            Settings.Wydruki_aplikacjaTXT = tmpPathTxt;
            Settings.Wydruki_aplikacjaPDF = tmpPathPdf;
            Settings.Wydruki_paramPDF = btbPDFLiniaKomend.Value;
            Settings.Wydruki_paramTXT = btbTekstoweLiniaKomend.Value;
            Settings.Wydruki_sortBy = rbSort.CurrentItemId;
            Settings.Wydruki_showPDF = cbPDF.Checked;
            Settings.Wydruki_showTXT = cbTxt.Checked;
            // Int32.Parse works here because every item is a digit string; for example, "10" gives
            // 10.
            Settings.Wydruki_czcionka = Int32.Parse(rbCzcionka.CurrentItem);
            // The file is written only after every field is assigned, and only when the address
            // checks passed.
            Settings.SaveToFile();
            return true;
        }
        private void btZapisz_MouseDown(object sender, MouseEventArgs e)
        {
            // The dialog closes only when the save succeeded. On false, the message has already
            // been shown and the form stays open.
            if (Zapisz())
                DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// The parameter boxes open a text editor limited to 100 characters. The application boxes
        /// open the shared file picker; on OK, the full path goes to the temporary field and the
        /// box shows only the file name.
        /// </summary>
        private void btb_Click(object sender)
        {
            if (sender.Equals(btbTekstoweLiniaKomend))
                SetBitmapTextBox(btbTekstoweLiniaKomend, "Paramerty uruchomienia (txt):", 100, ResultType.mString);
            else if (sender.Equals(btbPDFLiniaKomend))
                SetBitmapTextBox(btbPDFLiniaKomend, "Paramerty uruchomienia (pdf):", 100, ResultType.mString);
            else if (sender.Equals(btbTekstoweAplikacja))
            {
                MyOpenFileDialog ofd = Forms.openFile;
                ofd.Owner = this;
                ofd.ShowDialog("Wybierz program");
                if (ofd.DialogResult == DialogResult.OK)
                {
                    tmpPathTxt = ofd.File;
                    btbTekstoweAplikacja.Value = System.IO.Path.GetFileName(tmpPathTxt);
                }
            }
            else if (sender.Equals(btbPDFAplikacja))
            {
                MyOpenFileDialog ofd = Forms.openFile;
                ofd.Owner = this;
                ofd.ShowDialog("Wybierz program");
                if (ofd.DialogResult == DialogResult.OK)
                {
                    tmpPathPdf = ofd.File;
                    btbPDFAplikacja.Value = System.IO.Path.GetFileName(tmpPathPdf);
                }
            }
        }
        /// <summary>
        /// A left swipe clears the value. For the application boxes the path field is emptied too,
        /// so Zapisz saves an empty path.
        /// </summary>
        private void btb_Left(object sender)
        {
            if (sender.Equals(btbTekstoweLiniaKomend))
                btbTekstoweLiniaKomend.Value = "";
            else if (sender.Equals(btbPDFLiniaKomend))
                btbPDFLiniaKomend.Value = "";
            else if (sender.Equals(btbTekstoweAplikacja))
            {
                tmpPathTxt = "";
                btbTekstoweAplikacja.Value = "";
            }
            else if (sender.Equals(btbPDFAplikacja))
            {
                tmpPathPdf = "";
                btbPDFAplikacja.Value = "";
            }
        }
        /// <summary>
        /// Only click and left-swipe gestures do anything; every other gesture is ignored.
        /// </summary>
        private void btb_GestureEvent(object sender, GesturePlugin.GestureEnum eGesture)
        {
            if (eGesture == GesturePlugin.GestureEnum.gestClick)
                btb_Click(sender);
            else if (eGesture == GesturePlugin.GestureEnum.gestLeft)
                btb_Left(sender);
        }

        private void btTestuj_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The second argument and the two button texts request a yes/no prompt. Printing
                // happens only after the user confirms and Zapisz succeeds, so the test uses the
                // saved printer settings.
                Forms.tmgBox.ShowDialogMessageBox(this, "Ustawienia drukarki zostaną zapisane i zostanie wydrukowana strona testowa. Kontynuować?", (byte)2, "Tak", "Nie");

                if ((Forms.tmgBox.DialogResult == DialogResult.OK) && Zapisz())
                {
                    System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
                    // The test line is encoded as UTF-8 bytes before it is passed to the
                    // asynchronous printer call, with this form as the second argument.
                    byte[] buffer = enc.GetBytes("Test połączenia z drukarką - OK");
                    SubiektGTMobile.AppCode.Printer.PrintAsync(buffer, this);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the prompt, the save or the print call is shown with its
                // message instead of escaping the handler.
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, (byte)1, "Ok", null);
            }
        }

        private void btTest_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The test uses the temporary path and the current parameter text rather than
                // Settings, so unsaved choices can be tried. It opens test.pdf or test.txt from
                // PDA.Path.
                if (sender.Equals(btTestPdf))
                    DocFilesManager.Test(tmpPathPdf, btbPDFLiniaKomend.Value, System.IO.Path.Combine(PDA.Path, "test.pdf"));
                else
                    DocFilesManager.Test(tmpPathTxt, btbTekstoweLiniaKomend.Value, System.IO.Path.Combine(PDA.Path, "test.txt"));
            }
            catch (System.Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie udało się otworzyć pliku testowego:\n" + ex.Message, (byte)1, "Ok", null);
            }
        }
        #endregion
        //=====================================================
        #region ------- Czynności sprzątające -------
        //=====================================================
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and the call comes from Dispose()
            // rather than a finalizer. The base class then releases the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //=====================================================
        #endregion
    }
}
