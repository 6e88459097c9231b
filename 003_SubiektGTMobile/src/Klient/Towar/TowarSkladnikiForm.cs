/*
 * Loads the rows from TwAPI.ViewKompletDetails for one id into a grid and shows them in a modal
 * form. Selecting a row fetches that row's item with TwAPI.ViewTowarDetails and opens a details
 * form owned by this one, and the back button closes the form with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static SGTM.AppCode.DataProvider;
using SGTM;
using SGTM.AppCode;

namespace SubiektGTMobile
{
    public class TowarSkladnikiForm : SGTM.MasterForm
    {
        private System.ComponentModel.IContainer components;
        private SGTM.Grid gridSkladniki;

        public TowarSkladnikiForm()
        {
            InitializeComponent();
            SetTitle("Towar", "Składniki kompletu");
        }

        /// <summary>
        /// Hides the base ShowDialog. The grid is filled while a progress box is shown. If the load
        /// fails, an error box replaces the progress box, but the form still opens with whatever
        /// rows the grid already holds.
        /// </summary>
        public new DialogResult ShowDialog(int id)
        {
            Forms.tmgBox.ShowMessageBox(this, "Trwa pobieranie danych...", false, null);
            try
            {
                gridSkladniki.SetRows(TwAPI.ViewKompletDetails(id), 0);
                Forms.tmgBox.HideMessageBox();
            }
            catch (Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
            }
            return base.ShowDialog();
        }

        private void gridSkladniki_Select(object sender, SGTM.Grid.SelectEventArgs e)
        {
            try
            {
                // Column 3 of the selected row supplies the item id. A value that is not a boxed
                // int throws, and the catch below reports it.
                Obiekty.Towar t = TwAPI.ViewTowarDetails((int)e.Row[3]);
                SGTM.TowaryDetails td = Forms.GetTowaryDetailsForm2();
                td.Owner = this;
                td.ShowDialog(t, true);
            }
            catch (Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
            }
        }

        private void btPowrot_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gridSkladniki = new SGTM.Grid();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.btPowrot.Click += new EventHandler(this.btPowrot_Click);
            // 
            // gridSkladniki
            // 
            this.gridSkladniki.Alpha = 1;
            this.gridSkladniki.Combobox = false;
            this.gridSkladniki.EmptyText = "";
            this.gridSkladniki.HeaderHeight = 0;
            this.gridSkladniki.Location = new Point(0, 40);
            this.gridSkladniki.Name = "gridSkladniki";
            this.gridSkladniki.RowHeight = 40;
            this.gridSkladniki.Size = new Size(240, 280);
            this.gridSkladniki.TabIndex = 136;
            this.gridSkladniki.Typ = SGTM.GridType.Skladniki;
            this.gridSkladniki.UnderlineSelected = true;
            this.gridSkladniki.Visible1Fun = -1;
            this.gridSkladniki.Visible2Fun = -1;
            this.gridSkladniki.VisibleColumn = 1;
            this.gridSkladniki.Select += new SGTM.Grid.SelectDelegate(this.gridSkladniki_Select);
            // 
            // TowarSkladnikiForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 320);
            this.Controls.Add(this.gridSkladniki);
            this.Location = new Point(0, 0);
            this.Name = "TowarSkladnikiForm";
            this.Text = "SkladnikiForm";
            this.WindowState = FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.gridSkladniki, 0);
            this.ResumeLayout(false);
        }
    }
}
