/*
 * Dialog for editing the document search filters: document type, customer, unpaid-only flag, issue
 * date range and sort order. ShowDialog(string) copies the saved filter values from Settings into
 * private fields and onto the controls. Gestures on the text boxes change those fields: a click
 * opens a picker, and a left swipe clears the value. Pressing OK writes only the changed fields
 * back to Settings and returns OK when something changed, otherwise Cancel. When a customer symbol
 * is passed in, the customer field is locked.
 */
using System;
using System.Windows.Forms;
using SGTM.AppCode;
using Obiekty;
using static SubiektGTMobile.GesturePlugin;

namespace SubiektGTMobile
{
    public partial class DokumentWidok : SGTM.MasterForm
    {
        public DokumentWidok()
        {
            InitializeComponent();

            SetTitle("Dokumenty", "Parametry wyszukiwania");
        }

        /// <summary>
        /// Mirrors the checkbox state; the click handler keeps it in sync, and OK compares it with
        /// Settings.
        /// </summary>
        private bool nierozliczone;
        /// <summary>
        /// Declared with new, so it hides the base ShowDialog; a call made through a base-class
        /// reference would skip this loading step.
        /// </summary>
        public new DialogResult ShowDialog(string khSymbol)
        {
            nierozliczone = Settings.DokumentFind_nierozliczone;
            cbNierozliczone.Checked = nierozliczone;

            // An Undefined type leaves the field blank, so it shows its InitValue prompt.
            dokEnum = Dokument.GetDokEnum(Settings.DokumentFind_dokTyp, Settings.DokumentFind_dokPodtyp);
            btbTypDok.Value = (dokEnum == DokumentEnum.Undefined ? null : Dokument.TypDokumentuToString(dokEnum));

            khId = Settings.DokumentFind_khId;

            // A null symbol means the user may choose any customer. A khId of -1 means no customer
            // filter, so the saved symbol is shown only otherwise.
            if (khSymbol == null)
            {
                canChangeKh = true;

                if (khId != -1)
                {
                    btbKh.Value = Settings.DokumentFind_khSymbol;
                }
                else
                {
                    btbKh.Value = null;
                }
            }
            else
            {
                // Only the displayed symbol comes from the argument; khId keeps the value read
                // from Settings above.
                canChangeKh = false;

                this.khSymbol = khSymbol;
                btbKh.Value = khSymbol;
            }
            // Forces an immediate repaint so the new value is visible before the dialog opens.
            btbKh.Invalidate();
            btbKh.Update();

            dataOd = Settings.DokumentFind_odData;
            dataOdBool = Settings.DokumentFind_okresOd;
            // Dates are displayed as d-MM-yyyy (day without a leading zero, two-digit month).
            // TbClick relies on this format when it splits the text back on '-'.
            if(dataOdBool)
            {
                btbDataOd.Value = dataOd.ToString("d-MM-yyyy");
            }
            else
            {
                btbDataOd.Value = null;
            }

            dataDo = Settings.DokumentFind_doData;
            dataDoBool = Settings.DokumentFind_okresDo;
            if (dataDoBool)
            {
                btbDataDo.Value = dataDo.ToString("d-MM-yyyy");
            }
            else
            {
                btbDataDo.Value = null;
            }

            rbSort.CurrentItemId = Settings.DokumentFind_sortujWg;

            return base.ShowDialog();
        }
        
        /// <summary>
        /// Wired to the checkbox Click event, so it runs on every tap.
        /// </summary>
        private void cbNieRozl_CheckStateChanged(object sender, EventArgs e)
        {
            nierozliczone = cbNierozliczone.Checked;
        }

        #region Pola do zmiany

        #region textboxcleared

        /// <summary>
        /// Raised when a box is cleared by its own control. It resets the matching field to its
        /// "unset" state, so OK stores no filter for it.
        /// </summary>
        void TextBoxCleared(object sender)
        {
            if (sender == btbTypDok)
                dokEnum = DokumentEnum.Undefined;
            else if (sender == btbKh)
                khId = -1;
            else if (sender == btbDataOd)
                dataOdBool = false;
            else if (sender == btbDataDo)
                dataDoBool = false;
        }
        #endregion

        #region left click

        /// <summary>
        /// A click opens the picker that matches the box. Fields and text change only when the
        /// picker returns OK.
        /// </summary>
        private void TbClick(SGTM.BitmapTextBox sender)
        {
            if (sender == btbTypDok)
            {
                RodzajDokForm rdf = SGTM.Forms.rodzajDok;
                rdf.Owner = this;
                rdf.ShowDialog();

                if (rdf.DialogResult == DialogResult.OK)
                {
                    dokEnum = rdf.DokEnum;
                    btbTypDok.Value = Dokument.TypDokumentuToString(rdf.DokEnum);
                }
            }
            else if (sender == btbKh)
            {
                SGTM.KontrahenciMain km = SGTM.Forms.GetKontrahenciMainForm();
                km.Owner = this;
                // A loading message is shown before the customer list opens.
                SGTM.Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
                km.ShowDialog(true, null);

                if (km.DialogResult == DialogResult.OK)
                {
                    // The customer name is stored as khSymbol, so OK saves the name, and the next
                    // ShowDialog displays it.
                    btbKh.Value = km.Kontrahent.Nazwa;
                    khId = km.Kontrahent.id;
                    khSymbol = km.Kontrahent.Nazwa;
                }
            }
            else if (sender == btbDataOd)
            {
                DateTime curDate;
                // Parses the displayed d-MM-yyyy text: splitting on '-' gives [day, month, year],
                // which is passed in reverse order to the DateTime constructor. When no date is
                // set, the calendar starts at today.
                if(dataOdBool)
                {
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("-");
                    string[] sdata = r.Split(btbDataOd.Value);
                    curDate = new DateTime(int.Parse(sdata[2]), int.Parse(sdata[1]), int.Parse(sdata[0]));
                }
                else
                    curDate = DateTime.Today;

                SGTM.Kalendarz k = SGTM.Forms.kalendarz;
                k.Owner = this;
                k.ShowDialog(curDate);

                if (k.DialogResult == DialogResult.OK)
                {
                    dataOdBool = true;
                    dataOd = k.Date;

                    string s = k.Date.ToString("d-MM-yyyy");
                    
                    btbDataOd.Value = s;
                }
            }
            else if (sender == btbDataDo)
            {
                DateTime curDate;
                // Same parsing as for the start date, applied to the end-date box.
                if (dataDoBool)
                {
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("-");
                    string[] sdata = r.Split(btbDataDo.Value);
                    curDate = new DateTime(int.Parse(sdata[2]), int.Parse(sdata[1]), int.Parse(sdata[0]));
                }
                else
                    curDate = DateTime.Today;

                SGTM.Kalendarz k = SGTM.Forms.kalendarz;
                k.Owner = this;
                k.ShowDialog(curDate);

                if (k.DialogResult == DialogResult.OK)
                {
                    dataDoBool = true;
                    dataDo = k.Date;

                    string s = k.Date.ToString("d-MM-yyyy");
                    btbDataDo.Value = s;
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// A khId of -1 means no customer. dataOd and dataDo keep their values even when their Bool
        /// flags are false; the flags decide whether each bound applies.
        /// </summary>
        private int khId;
        private string khSymbol;
        private DokumentEnum dokEnum;
        private DateTime dataOd;
        private DateTime dataDo;
        private bool dataOdBool, dataDoBool;

        /// <summary>
        /// False when the dialog was opened inside a customer's context.
        /// </summary>
        private bool canChangeKh;
        
        /// <summary>
        /// Compares each field with Settings and writes back only those that differ. same stays
        /// true only when no field changed, and the dialog then returns Cancel so the caller can
        /// tell nothing changed. The handler runs on MouseDown, so the result is set when the
        /// button is pressed.
        /// </summary>
        private void btOK_MouseDown(object sender, MouseEventArgs e)
        {
            #region fill
            bool same = true;
            if (Settings.DokumentFind_okresOd != dataOdBool || Settings.DokumentFind_odData != dataOd)
            {
                same = false;
                Settings.DokumentFind_okresOd = dataOdBool;
                Settings.DokumentFind_odData = dataOd;
            }
            if (Settings.DokumentFind_okresDo != dataDoBool || Settings.DokumentFind_doData != dataDo)
            {
                same = false;
                Settings.DokumentFind_okresDo = dataDoBool;
                Settings.DokumentFind_doData = dataDo;
            }
            // The type is compared as an enum rebuilt from the stored type and subtype pair, and
            // it is saved back as that pair.
            if (dokEnum != Dokument.GetDokEnum(Settings.DokumentFind_dokTyp, Settings.DokumentFind_dokPodtyp))
            {
                same = false;
                Settings.DokumentFind_dokTyp = Dokument.GetTyp(dokEnum);
                Settings.DokumentFind_dokPodtyp = Dokument.GetPodtyp(dokEnum);
            }
            // khSymbol is saved only when khId changed.
            if (Settings.DokumentFind_khId != khId)
            {
                same = false;
                Settings.DokumentFind_khId = khId;
                Settings.DokumentFind_khSymbol = khSymbol;
            }
            if (Settings.DokumentFind_nierozliczone != nierozliczone)
            {
                same = false;
                Settings.DokumentFind_nierozliczone = nierozliczone;
            }
            if (Settings.DokumentFind_sortujWg != rbSort.CurrentItemId)
            {
                same = false;
                Settings.DokumentFind_sortujWg = rbSort.CurrentItemId;
            }

            #endregion

            DialogResult = (same ? DialogResult.Cancel : DialogResult.OK);
        }

        /// <summary>
        /// Back always returns Cancel and leaves Settings untouched.
        /// </summary>
        private void btPowrot_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #region dodatkowe funkcje

        /// <summary>
        /// A left swipe clears the field. The customer is cleared only when its box is enabled.
        /// Dates reset to MinValue or MaxValue with their flag set to false, so the box shows
        /// blank.
        /// </summary>
        private void TbLeft(SGTM.BitmapTextBox sender)
        {
            if (sender == btbKh)
            {
                if (btbKh.Enabled)
                {
                    khId = -1;
                    khSymbol = "";
                    btbKh.Value = null;
                }
            }
            else if (sender == btbTypDok)
            {
                dokEnum = DokumentEnum.Undefined;
                btbTypDok.Value = null;
            }
            else if (sender == btbDataOd)
            {
                dataOd = DateTime.MinValue;
                dataOdBool = false;
                if (dataOdBool)
                    btbDataOd.Value = dataOd.ToString("d-MM-yyyy");
                else
                    btbDataOd.Value = null;
            }
            else if (sender == btbDataDo)
            {
                dataDo = DateTime.MaxValue;
                dataDoBool = false;
                if (dataDoBool)
                    btbDataDo.Value = dataDo.ToString("d-MM-yyyy");
                else
                    btbDataDo.Value = null;
            }
        }

        #endregion

        /// <summary>
        /// In customer context, any gesture on the customer box only shows a message. Gestures
        /// other than a click or a left swipe are ignored.
        /// </summary>
        void btb_GestureEvent(object sender, GestureEnum eGesture)
        {
            if (sender == btbKh && !canChangeKh)
            {
                SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Nie można zmienić kontrahenta będąc w jego kontekście", 1, "Ok", null);
                return;
            }

            if (eGesture == GestureEnum.gestClick)
                TbClick((SGTM.BitmapTextBox)sender);
            else if (eGesture == GestureEnum.gestLeft)
                TbLeft((SGTM.BitmapTextBox)sender);
        }
    }
}
