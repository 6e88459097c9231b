/*
 * A full-screen picker form that shows one column of a DataTable in a Grid and hands back the
 * first-column text of the row the user picks. Each ShowDialog overload rebuilds the grid, loads
 * the rows and then blocks until the grid's Select event sets OK or the back button sets Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace SGTM
{
	public class GridComboBox : MasterForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		private string title;
		/// <summary>
		/// Set only when a row is selected, so after Cancel it still holds the earlier pick, or
		/// null.
		/// </summary>
		string value;
		private Grid grid1;
		public string Value {get {return value;}}

		public GridComboBox()
		{
			InitializeComponent();
		}

		public DialogResult ShowDialog(string title, DataTable data, bool sort)
		{
			this.title = title;
			this.SetTitle(title);
			// Columns are cleared first so a reused form doesn't gain another column on each call.
			grid1.removeColumns();
			grid1.AddColumn(title, Width, StringAlignment.Near);
			grid1.SetRows(data, sort? 0: -1);
			return base.ShowDialog();
		}
		public DialogResult ShowDialog(string title, DataTable data)
		{
			// Defaults to an empty subtitle and sorting on.
			return ShowDialog(title, "", data, true);
		}

		public DialogResult ShowDialog(string title, string podTytul, DataTable data, bool sort)
		{
			this.title = title;
			this.SetTitle(title, podTytul);
			grid1.removeColumns();
			grid1.AddColumn(title, Width, StringAlignment.Near);
			grid1.SetRows(data, sort? 0: -1);
			return base.ShowDialog();
		}
		public DialogResult ShowDialog(string title, string podTytul, DataTable data)
		{
			return ShowDialog(title, podTytul, data, true);
		}


		private void grid1_Select(object sender, Grid.SelectEventArgs e)
		{
			// The cast throws if the first column holds a non-string value such as DBNull.
			value = (string) e.Row[0];
			// Assigning DialogResult closes the modal form and ends ShowDialog.
			DialogResult = DialogResult.OK;
		}

		private void btPowrot_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grid1 = new SGTM.Grid();
			this.SuspendLayout();
			// 
			// btPowrot
			// 
			this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
			// 
			// grid1
			// 
			this.grid1.Alpha = 2;
			this.grid1.Combobox = false;
			this.grid1.EmptyText = "";
			this.grid1.HeaderHeight = 0;
			this.grid1.Location = new System.Drawing.Point(0, 40);
			this.grid1.Name = "grid1";
			this.grid1.RowHeight = 40;
			this.grid1.Size = new System.Drawing.Size(240, 280);
			this.grid1.TabIndex = 91;
			this.grid1.Typ = SGTM.GridType.Common;
			this.grid1.UnderlineSelected = true;
			this.grid1.Visible1Fun = -1;
			this.grid1.Visible2Fun = -1;
			this.grid1.VisibleColumn = 1;
			this.grid1.Select += new SGTM.Grid.SelectDelegate(this.grid1_Select);
			// 
			// GridComboBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Snow;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.grid1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "GridComboBox";
			this.Text = "GridComboBox";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Controls.SetChildIndex(this.grid1, 0);
			this.Controls.SetChildIndex(this.panelTytul, 0);
			this.Controls.SetChildIndex(this.btPowrot, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
