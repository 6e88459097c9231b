using System;
using SGTM;
using SGTM.AppCode;
using menuTest;
using SubiektGTMobile;
using SubiektGTMobile.localDB;

namespace SubiektGTMobile
{
    partial class DokumentyList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ColorButton btPrawy;
        private ColorButton btLewy;
        private Grid grid;
        private menuTest.ContextMenu menuLok;
        private menuTest.ContextMenu menuSer;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btPrawy = new SGTM.ColorButton();
            this.btLewy = new SGTM.ColorButton();
            this.grid = new SGTM.Grid();
            this.menuLok = new menuTest.ContextMenu();
            this.menuSer = new menuTest.ContextMenu();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // btPrawy
            // 
            this.btPrawy.BackColor = System.Drawing.Color.White;
            this.btPrawy.ButtonText = "Rozlicz";
            this.btPrawy.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btPrawy.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btPrawy.Location = new System.Drawing.Point(120, 280);
            this.btPrawy.Name = "btPrawy";
            this.btPrawy.NotPressed = ((uint)(7u));
            this.btPrawy.Pressed = ((uint)(6u));
            this.btPrawy.Size = new System.Drawing.Size(120, 40);
            this.btPrawy.TabIndex = 139;
            this.btPrawy.Click += new System.EventHandler(this.btPrawy_Click);
            // 
            // btLewy
            // 
            this.btLewy.BackColor = System.Drawing.Color.White;
            this.btLewy.ButtonText = "Zobacz";
            this.btLewy.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btLewy.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btLewy.Location = new System.Drawing.Point(0, 280);
            this.btLewy.Name = "btLewy";
            this.btLewy.NotPressed = ((uint)(64u));
            this.btLewy.Pressed = ((uint)(65u));
            this.btLewy.Size = new System.Drawing.Size(120, 40);
            this.btLewy.TabIndex = 138;
            this.btLewy.Click += new System.EventHandler(this.btLewy_Click);
            // 
            // grid
            // 
            this.grid.Alpha = 1;
            this.grid.Combobox = false;
            this.grid.EmptyText = "";
            this.grid.HeaderHeight = 0;
            this.grid.Location = new System.Drawing.Point(0, 40);
            this.grid.Name = "grid";
            this.grid.RowHeight = 40;
            this.grid.Size = new System.Drawing.Size(240, 240);
            this.grid.TabIndex = 137;
            this.grid.Typ = SGTM.GridType.DokumentyList;
            this.grid.UnderlineSelected = true;
            this.grid.Visible1Fun = 0;
            this.grid.Visible2Fun = -1;
            this.grid.VisibleColumn = 1;
            this.grid.Select += new SGTM.Grid.SelectDelegate(this.grid_Select);
            this.grid.ClickArea += new SGTM.Grid.GridAreaClick(this.grid_ClickArea);
            this.grid.visiblePageChanged += new SGTM.Grid.VisiblePageChanged(this.grid_visiblePageChanged);
            this.grid.FunctionEvent += new SGTM.Grid.FunctionDelegate(this.grid_FunctionEvent);
            this.grid.NextOrPrevPartNeeded += new SGTM.Grid.NeedsNextOrPrevPart(this.grid_NextOrPrevPartNeeded);
            // 
            // menuLok
            // 
            this.menuLok.BackColor = System.Drawing.Color.White;
            this.menuLok.Location = new System.Drawing.Point(110, 80);
            this.menuLok.LowerBoundBmp = ((uint)(78u));
            this.menuLok.Name = "menuLok";
            this.menuLok.NotSelectedItemBmp = ((uint)(75u));
            this.menuLok.SelectedItemBmp = ((uint)(76u));
            this.menuLok.SeparatorBmp = ((uint)(77u));
            this.menuLok.Size = new System.Drawing.Size(130, 160);
            this.menuLok.TabIndex = 140;
            this.menuLok.UpperBoundBmp = ((uint)(77u));
            this.menuLok.Visible = false;
            this.menuLok.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.menu_itemSelected);
            // 
            // menuSer
            // 
            this.menuSer.BackColor = System.Drawing.Color.White;
            this.menuSer.Location = new System.Drawing.Point(99, 80);
            this.menuSer.LowerBoundBmp = ((uint)(78u));
            this.menuSer.Name = "menuSer";
            this.menuSer.NotSelectedItemBmp = ((uint)(75u));
            this.menuSer.SelectedItemBmp = ((uint)(76u));
            this.menuSer.SeparatorBmp = ((uint)(77u));
            this.menuSer.Separators = new int[0];
            this.menuSer.Size = new System.Drawing.Size(130, 80);
            this.menuSer.TabIndex = 141;
            this.menuSer.UpperBoundBmp = ((uint)(77u));
            this.menuSer.Visible = false;
            this.menuSer.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.menu_itemSelected);
            // 
            // DokumentyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.menuSer);
            this.Controls.Add(this.menuLok);
            this.Controls.Add(this.btPrawy);
            this.Controls.Add(this.btLewy);
            this.Controls.Add(this.grid);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DokumentyList";
            this.Text = "DokumentyList";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DokumentyList_KeyDown);
            this.Controls.SetChildIndex(this.grid, 0);
            this.Controls.SetChildIndex(this.btLewy, 0);
            this.Controls.SetChildIndex(this.btPrawy, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.menuLok, 0);
            this.Controls.SetChildIndex(this.menuSer, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
