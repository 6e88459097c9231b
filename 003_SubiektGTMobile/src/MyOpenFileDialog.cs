/*
 * Full-screen picker that browses the device file system from the root and returns a chosen .exe
 * path through File. currentDir is a stack of folder paths, and its last entry is the folder on
 * show. Fill rebuilds the grid from that entry as a '..' row, then sorted subfolders, then sorted
 * .exe files, and it shortens the folder label to fit. grid_Select pops the stack, pushes onto it,
 * or closes the dialog with OK. ShowDialog(string) runs Fill before the form is shown.
 */
using System;
using SGTM;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using SubiektGTMobile.AppCode;
using System.Drawing;

namespace SubiektGTMobile
{
	public class MyOpenFileDialog : MasterForm
	{
		private System.ComponentModel.IContainer components;
		private Grid grid;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Data.DataTable items;

		string file;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code



		private void InitializeComponent()
		{
			this.grid = new SGTM.Grid();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// btPowrot
			//
			this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btPowrot_MouseDown);
			//
			// grid
			//
			this.grid.Alpha = (System.Byte)2;
			this.grid.Combobox = false;
			this.grid.EmptyText = "Brak wydruków";
			this.grid.HeaderHeight = 0;
			this.grid.Location = new System.Drawing.Point(0, 80);
			this.grid.Name = "grid";
			this.grid.RowHeight = 40;
			this.grid.Size = new System.Drawing.Size(240, 240);
			this.grid.TabIndex = 152;
			this.grid.Typ = SGTM.GridType.Common;
			this.grid.UnderlineSelected = true;
			this.grid.Visible1Fun = 0;
			this.grid.Visible2Fun = 0;
			this.grid.VisibleColumn = 1;
			this.grid.Select += new SGTM.Grid.SelectDelegate(this.grid_Select);
			//
			// label1
			//
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(208)), ((System.Byte)(212)));
			this.label1.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(6, 60);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(230, 20);
			this.label1.Text = "12345678901234567890123456789";
			//
			// label2
			//
			this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(208)), ((System.Byte)(212)));
			this.label2.Location = new System.Drawing.Point(6, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "Bieżący folder:";

			//
			// MyOpenFileDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grid);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "MyOpenFileDialog";
			this.Text = "MyOpenFileDialog";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Controls.SetChildIndex(this.panelTytul, 0);
			this.Controls.SetChildIndex(this.btPowrot, 0);
			this.Controls.SetChildIndex(this.grid, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.ResumeLayout(false);

		}
		#endregion


		public string File
		{
			get { return file; }
		}


		private ArrayList currentDir = new ArrayList();
		public MyOpenFileDialog()
		{
			InitializeComponent();

			// The root separator sits at the bottom of the stack. Fill adds the '..' row only when
			// more than one entry exists, so the root is not popped through the grid.
			currentDir.Add(Path.DirectorySeparatorChar.ToString());

			grid.AddColumn("", Width, StringAlignment.Near);
			grid.Visible1Fun = -1;
			grid.Visible2Fun = -1;

			items = new DataTable();
			items.Columns.Add("");
		}

		public System.Windows.Forms.DialogResult ShowDialog(string tytul)
		{
			Fill();
			SetTitle(tytul);
			return base.ShowDialog();
		}
		private void Fill()
		{
			string[] dirs = Directory.GetDirectories(currentDir[currentDir.Count - 1].ToString());
			Array.Sort(dirs);
			string[] files = Directory.GetFiles(currentDir[currentDir.Count - 1].ToString(), "*.exe");
			Array.Sort(files);

			items.Clear();
			if (currentDir.Count > 1)
				items.Rows.Add(new object[] { ".." });
			for (int i = 0; i < dirs.Length; i++)
				items.Rows.Add(new object[] { Path.GetFileName(dirs[i]) });
			for (int i = 0; i < files.Length; i++)
				items.Rows.Add(new object[] { Path.GetFileName(files[i]) });

			grid.SetRows(items, -1);

			Graphics g = this.CreateGraphics();
			string lab_txt = (string)currentDir[currentDir.Count - 1];
			SizeF size = g.MeasureString(lab_txt, label1.Font);
			// A path that is too wide loses three characters from the front per pass until the
			// rest plus '...' fits. For example, '\Program Files\App' ends up as '...' followed by
			// its tail.
			if (size.Width > label1.Width)
			{
				SizeF w3d = g.MeasureString("...", label1.Font);
				float w = w3d.Width;
				do
				{
					lab_txt = lab_txt.Substring(3);
					size = g.MeasureString(lab_txt, label1.Font);
				} while (size.Width + w > label1.Width);
				lab_txt = "..." + lab_txt;
			}
			label1.Text = lab_txt;
			g.Dispose();
		}

		private void grid_Select(object sender, Grid.SelectEventArgs e)
		{
			if (e.Row[0].ToString() == ".." && currentDir.Count > 0)
			{
				currentDir.RemoveAt(currentDir.Count - 1);
				Fill();
				return;
			}
			// The selected name is joined to the current folder. A result that is not an .exe is
			// treated as a folder and pushed, so each stack entry holds a full path.
			if (currentDir.Count == 1)
				file = Path.Combine(currentDir[0].ToString(), e.Row[0].ToString());
			else
				file = Path.Combine(currentDir[currentDir.Count - 1].ToString(), e.Row[0].ToString());
			// The match ignores case. Setting DialogResult ends the modal dialog with file already
			// set.
			if (file.ToUpper().EndsWith(".EXE"))
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				return;
			}
			currentDir.Add(file);
			Fill();
		}

		private void btDoGory_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (currentDir.Count > 1)
			{
				currentDir.RemoveAt(currentDir.Count - 1);
				Fill();
			}
		}
		private void btPowrot_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
	}
}
