/*
 * Shows a modal month calendar on a grid of 42 buttons and returns the day the user taps.
 * ShowDialog sets which month is visible and which day is highlighted. SetCalendar fills the grid
 * with the last days of the previous month, the month itself and the first days of the next month.
 * The arrow buttons move the visible month and refill the grid. A day click turns the button's
 * text and colour back into a full date, stores it for the Date property and closes the form with
 * OK, while the title-bar button closes it with Cancel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SGTM
{
    public class Kalendarz : MasterForm
    {
        
        /// <summary>
        /// The constructor maps slots 1 to 42 to b1 to b42, and slot 0 stays null, so a slot number
        /// equals the button's number. The designer places each run of seven slots as one column,
        /// Monday at the top and Sunday at the bottom, so slots 7, 14, 21, 28, 35 and 42 are
        /// Sundays.
        /// </summary>
        Button[] buttons = new Button[43];
        private System.ComponentModel.IContainer components;
        Button b1;
        Button b29;
        Button b22;
        Button b15;
        Button b8;
        Button b9;
        Button b16;
        Button b23;
        Button b30;
        Button b2;
        Button b10;
        Button b17;
        Button b24;
        Button b31;
        Button b3;
        Button b11;
        Button b18;
        Button b25;
        Button b32;
        Button b4;
        Button b12;
        Button b19;
        Button b26;
        Button b33;
        Button b5;
        Button b14;
        Button b21;
        Button b28;
        Button b35;
        Button b7;
        Button b13;
        Button b20;
        Button b27;
        Button b34;
        Button b6;
        private Label label2;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        Label lbM;
        Label lbY;
        Button b42;
        Button b41;
        Button b40;
        Button b39;
        Button b38;
        Button b37;
        Button b36;
        private ColorButton bprev;
        private ColorButton bnext;

        /// <summary>
        /// Releases the container's components only when called from Dispose, then lets the base
        /// form release the rest.
        /// </summary>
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
            this.b1 = new System.Windows.Forms.Button();
            this.b29 = new System.Windows.Forms.Button();
            this.b22 = new System.Windows.Forms.Button();
            this.b15 = new System.Windows.Forms.Button();
            this.b8 = new System.Windows.Forms.Button();
            this.b9 = new System.Windows.Forms.Button();
            this.b16 = new System.Windows.Forms.Button();
            this.b23 = new System.Windows.Forms.Button();
            this.b30 = new System.Windows.Forms.Button();
            this.b2 = new System.Windows.Forms.Button();
            this.b10 = new System.Windows.Forms.Button();
            this.b17 = new System.Windows.Forms.Button();
            this.b24 = new System.Windows.Forms.Button();
            this.b31 = new System.Windows.Forms.Button();
            this.b3 = new System.Windows.Forms.Button();
            this.b11 = new System.Windows.Forms.Button();
            this.b18 = new System.Windows.Forms.Button();
            this.b25 = new System.Windows.Forms.Button();
            this.b32 = new System.Windows.Forms.Button();
            this.b4 = new System.Windows.Forms.Button();
            this.b12 = new System.Windows.Forms.Button();
            this.b19 = new System.Windows.Forms.Button();
            this.b26 = new System.Windows.Forms.Button();
            this.b33 = new System.Windows.Forms.Button();
            this.b5 = new System.Windows.Forms.Button();
            this.b14 = new System.Windows.Forms.Button();
            this.b21 = new System.Windows.Forms.Button();
            this.b28 = new System.Windows.Forms.Button();
            this.b35 = new System.Windows.Forms.Button();
            this.b7 = new System.Windows.Forms.Button();
            this.b13 = new System.Windows.Forms.Button();
            this.b20 = new System.Windows.Forms.Button();
            this.b27 = new System.Windows.Forms.Button();
            this.b34 = new System.Windows.Forms.Button();
            this.b6 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbM = new System.Windows.Forms.Label();
            this.lbY = new System.Windows.Forms.Label();
            this.b42 = new System.Windows.Forms.Button();
            this.b41 = new System.Windows.Forms.Button();
            this.b40 = new System.Windows.Forms.Button();
            this.b39 = new System.Windows.Forms.Button();
            this.b38 = new System.Windows.Forms.Button();
            this.b37 = new System.Windows.Forms.Button();
            this.b36 = new System.Windows.Forms.Button();
            this.bprev = new SGTM.ColorButton();
            this.bnext = new SGTM.ColorButton();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bX_MouseDown);
            // 
            // b1
            // 
            this.b1.BackColor = System.Drawing.Color.White;
            this.b1.Location = new System.Drawing.Point(17, 80);
            this.b1.Name = "b1";
            this.b1.Size = new System.Drawing.Size(38, 35);
            this.b1.TabIndex = 0;
            this.b1.TabStop = false;
            this.b1.Text = "b1";
            this.b1.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b29
            // 
            this.b29.BackColor = System.Drawing.Color.White;
            this.b29.Location = new System.Drawing.Point(165, 80);
            this.b29.Name = "b29";
            this.b29.Size = new System.Drawing.Size(38, 35);
            this.b29.TabIndex = 3;
            this.b29.TabStop = false;
            this.b29.Text = "button2";
            this.b29.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b22
            // 
            this.b22.BackColor = System.Drawing.Color.White;
            this.b22.Location = new System.Drawing.Point(128, 80);
            this.b22.Name = "b22";
            this.b22.Size = new System.Drawing.Size(38, 35);
            this.b22.TabIndex = 4;
            this.b22.TabStop = false;
            this.b22.Text = "button3";
            this.b22.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b15
            // 
            this.b15.BackColor = System.Drawing.Color.White;
            this.b15.Location = new System.Drawing.Point(91, 80);
            this.b15.Name = "b15";
            this.b15.Size = new System.Drawing.Size(38, 35);
            this.b15.TabIndex = 5;
            this.b15.TabStop = false;
            this.b15.Text = "button4";
            this.b15.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b8
            // 
            this.b8.BackColor = System.Drawing.Color.White;
            this.b8.Location = new System.Drawing.Point(54, 80);
            this.b8.Name = "b8";
            this.b8.Size = new System.Drawing.Size(38, 35);
            this.b8.TabIndex = 6;
            this.b8.TabStop = false;
            this.b8.Text = "button5";
            this.b8.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b9
            // 
            this.b9.BackColor = System.Drawing.Color.White;
            this.b9.Location = new System.Drawing.Point(54, 114);
            this.b9.Name = "b9";
            this.b9.Size = new System.Drawing.Size(38, 35);
            this.b9.TabIndex = 11;
            this.b9.TabStop = false;
            this.b9.Text = "button6";
            this.b9.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b16
            // 
            this.b16.BackColor = System.Drawing.Color.White;
            this.b16.Location = new System.Drawing.Point(91, 114);
            this.b16.Name = "b16";
            this.b16.Size = new System.Drawing.Size(38, 35);
            this.b16.TabIndex = 10;
            this.b16.TabStop = false;
            this.b16.Text = "button7";
            this.b16.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b23
            // 
            this.b23.BackColor = System.Drawing.Color.White;
            this.b23.Location = new System.Drawing.Point(128, 114);
            this.b23.Name = "b23";
            this.b23.Size = new System.Drawing.Size(38, 35);
            this.b23.TabIndex = 9;
            this.b23.TabStop = false;
            this.b23.Text = "button8";
            this.b23.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b30
            // 
            this.b30.BackColor = System.Drawing.Color.White;
            this.b30.Location = new System.Drawing.Point(165, 114);
            this.b30.Name = "b30";
            this.b30.Size = new System.Drawing.Size(38, 35);
            this.b30.TabIndex = 8;
            this.b30.TabStop = false;
            this.b30.Text = "button9";
            this.b30.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b2
            // 
            this.b2.BackColor = System.Drawing.Color.White;
            this.b2.Location = new System.Drawing.Point(17, 114);
            this.b2.Name = "b2";
            this.b2.Size = new System.Drawing.Size(38, 35);
            this.b2.TabIndex = 7;
            this.b2.TabStop = false;
            this.b2.Text = "button10";
            this.b2.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b10
            // 
            this.b10.BackColor = System.Drawing.Color.White;
            this.b10.Location = new System.Drawing.Point(54, 148);
            this.b10.Name = "b10";
            this.b10.Size = new System.Drawing.Size(38, 35);
            this.b10.TabIndex = 16;
            this.b10.TabStop = false;
            this.b10.Text = "button11";
            this.b10.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b17
            // 
            this.b17.BackColor = System.Drawing.Color.White;
            this.b17.Location = new System.Drawing.Point(91, 148);
            this.b17.Name = "b17";
            this.b17.Size = new System.Drawing.Size(38, 35);
            this.b17.TabIndex = 15;
            this.b17.TabStop = false;
            this.b17.Text = "button12";
            this.b17.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b24
            // 
            this.b24.BackColor = System.Drawing.Color.White;
            this.b24.Location = new System.Drawing.Point(128, 148);
            this.b24.Name = "b24";
            this.b24.Size = new System.Drawing.Size(38, 35);
            this.b24.TabIndex = 14;
            this.b24.TabStop = false;
            this.b24.Text = "button13";
            this.b24.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b31
            // 
            this.b31.BackColor = System.Drawing.Color.White;
            this.b31.Location = new System.Drawing.Point(165, 148);
            this.b31.Name = "b31";
            this.b31.Size = new System.Drawing.Size(38, 35);
            this.b31.TabIndex = 13;
            this.b31.TabStop = false;
            this.b31.Text = "button14";
            this.b31.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b3
            // 
            this.b3.BackColor = System.Drawing.Color.White;
            this.b3.Location = new System.Drawing.Point(17, 148);
            this.b3.Name = "b3";
            this.b3.Size = new System.Drawing.Size(38, 35);
            this.b3.TabIndex = 12;
            this.b3.TabStop = false;
            this.b3.Text = "button15";
            this.b3.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b11
            // 
            this.b11.BackColor = System.Drawing.Color.White;
            this.b11.Location = new System.Drawing.Point(54, 182);
            this.b11.Name = "b11";
            this.b11.Size = new System.Drawing.Size(38, 35);
            this.b11.TabIndex = 21;
            this.b11.TabStop = false;
            this.b11.Text = "button16";
            this.b11.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b18
            // 
            this.b18.BackColor = System.Drawing.Color.White;
            this.b18.Location = new System.Drawing.Point(91, 182);
            this.b18.Name = "b18";
            this.b18.Size = new System.Drawing.Size(38, 35);
            this.b18.TabIndex = 20;
            this.b18.TabStop = false;
            this.b18.Text = "button17";
            this.b18.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b25
            // 
            this.b25.BackColor = System.Drawing.Color.White;
            this.b25.Location = new System.Drawing.Point(128, 182);
            this.b25.Name = "b25";
            this.b25.Size = new System.Drawing.Size(38, 35);
            this.b25.TabIndex = 19;
            this.b25.TabStop = false;
            this.b25.Text = "button18";
            this.b25.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b32
            // 
            this.b32.BackColor = System.Drawing.Color.White;
            this.b32.Location = new System.Drawing.Point(165, 182);
            this.b32.Name = "b32";
            this.b32.Size = new System.Drawing.Size(38, 35);
            this.b32.TabIndex = 18;
            this.b32.TabStop = false;
            this.b32.Text = "button19";
            this.b32.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b4
            // 
            this.b4.BackColor = System.Drawing.Color.White;
            this.b4.Location = new System.Drawing.Point(17, 182);
            this.b4.Name = "b4";
            this.b4.Size = new System.Drawing.Size(38, 35);
            this.b4.TabIndex = 17;
            this.b4.TabStop = false;
            this.b4.Text = "button20";
            this.b4.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b12
            // 
            this.b12.BackColor = System.Drawing.Color.White;
            this.b12.Location = new System.Drawing.Point(54, 216);
            this.b12.Name = "b12";
            this.b12.Size = new System.Drawing.Size(38, 35);
            this.b12.TabIndex = 26;
            this.b12.TabStop = false;
            this.b12.Text = "button21";
            this.b12.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b19
            // 
            this.b19.BackColor = System.Drawing.Color.White;
            this.b19.Location = new System.Drawing.Point(91, 216);
            this.b19.Name = "b19";
            this.b19.Size = new System.Drawing.Size(38, 35);
            this.b19.TabIndex = 25;
            this.b19.TabStop = false;
            this.b19.Text = "button22";
            this.b19.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b26
            // 
            this.b26.BackColor = System.Drawing.Color.White;
            this.b26.Location = new System.Drawing.Point(128, 216);
            this.b26.Name = "b26";
            this.b26.Size = new System.Drawing.Size(38, 35);
            this.b26.TabIndex = 24;
            this.b26.TabStop = false;
            this.b26.Text = "button23";
            this.b26.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b33
            // 
            this.b33.BackColor = System.Drawing.Color.White;
            this.b33.Location = new System.Drawing.Point(165, 216);
            this.b33.Name = "b33";
            this.b33.Size = new System.Drawing.Size(38, 35);
            this.b33.TabIndex = 23;
            this.b33.TabStop = false;
            this.b33.Text = "button24";
            this.b33.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b5
            // 
            this.b5.BackColor = System.Drawing.Color.White;
            this.b5.Location = new System.Drawing.Point(17, 216);
            this.b5.Name = "b5";
            this.b5.Size = new System.Drawing.Size(38, 35);
            this.b5.TabIndex = 22;
            this.b5.TabStop = false;
            this.b5.Text = "button25";
            this.b5.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b14
            // 
            this.b14.BackColor = System.Drawing.Color.White;
            this.b14.ForeColor = System.Drawing.Color.Red;
            this.b14.Location = new System.Drawing.Point(54, 284);
            this.b14.Name = "b14";
            this.b14.Size = new System.Drawing.Size(38, 35);
            this.b14.TabIndex = 46;
            this.b14.TabStop = false;
            this.b14.Text = "button26";
            this.b14.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b21
            // 
            this.b21.BackColor = System.Drawing.Color.White;
            this.b21.ForeColor = System.Drawing.Color.Red;
            this.b21.Location = new System.Drawing.Point(91, 284);
            this.b21.Name = "b21";
            this.b21.Size = new System.Drawing.Size(38, 35);
            this.b21.TabIndex = 45;
            this.b21.TabStop = false;
            this.b21.Text = "button27";
            this.b21.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b28
            // 
            this.b28.BackColor = System.Drawing.Color.White;
            this.b28.ForeColor = System.Drawing.Color.Red;
            this.b28.Location = new System.Drawing.Point(128, 284);
            this.b28.Name = "b28";
            this.b28.Size = new System.Drawing.Size(38, 35);
            this.b28.TabIndex = 44;
            this.b28.TabStop = false;
            this.b28.Text = "button31";
            this.b28.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b35
            // 
            this.b35.BackColor = System.Drawing.Color.White;
            this.b35.ForeColor = System.Drawing.Color.Red;
            this.b35.Location = new System.Drawing.Point(165, 284);
            this.b35.Name = "b35";
            this.b35.Size = new System.Drawing.Size(38, 35);
            this.b35.TabIndex = 43;
            this.b35.TabStop = false;
            this.b35.Text = "button32";
            this.b35.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b7
            // 
            this.b7.BackColor = System.Drawing.Color.White;
            this.b7.ForeColor = System.Drawing.Color.Red;
            this.b7.Location = new System.Drawing.Point(17, 284);
            this.b7.Name = "b7";
            this.b7.Size = new System.Drawing.Size(38, 35);
            this.b7.TabIndex = 42;
            this.b7.TabStop = false;
            this.b7.Text = "button33";
            this.b7.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b13
            // 
            this.b13.BackColor = System.Drawing.Color.White;
            this.b13.Location = new System.Drawing.Point(54, 250);
            this.b13.Name = "b13";
            this.b13.Size = new System.Drawing.Size(38, 35);
            this.b13.TabIndex = 41;
            this.b13.TabStop = false;
            this.b13.Text = "button34";
            this.b13.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b20
            // 
            this.b20.BackColor = System.Drawing.Color.White;
            this.b20.Location = new System.Drawing.Point(91, 250);
            this.b20.Name = "b20";
            this.b20.Size = new System.Drawing.Size(38, 35);
            this.b20.TabIndex = 40;
            this.b20.TabStop = false;
            this.b20.Text = "button35";
            this.b20.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b27
            // 
            this.b27.BackColor = System.Drawing.Color.White;
            this.b27.Location = new System.Drawing.Point(128, 250);
            this.b27.Name = "b27";
            this.b27.Size = new System.Drawing.Size(38, 35);
            this.b27.TabIndex = 39;
            this.b27.TabStop = false;
            this.b27.Text = "button36";
            this.b27.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b34
            // 
            this.b34.BackColor = System.Drawing.Color.White;
            this.b34.Location = new System.Drawing.Point(165, 250);
            this.b34.Name = "b34";
            this.b34.Size = new System.Drawing.Size(38, 35);
            this.b34.TabIndex = 38;
            this.b34.TabStop = false;
            this.b34.Text = "button37";
            this.b34.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b6
            // 
            this.b6.BackColor = System.Drawing.Color.White;
            this.b6.Location = new System.Drawing.Point(17, 250);
            this.b6.Name = "b6";
            this.b6.Size = new System.Drawing.Size(38, 35);
            this.b6.TabIndex = 37;
            this.b6.TabStop = false;
            this.b6.Text = "button38";
            this.b6.Click += new System.EventHandler(this.btDay_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(-2, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 20);
            this.label2.Text = "P";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(-2, 121);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 20);
            this.label1.Text = "W";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(-2, 155);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 20);
            this.label3.Text = "Ś";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(-2, 189);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 20);
            this.label4.Text = "C";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(-2, 223);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 20);
            this.label5.Text = "P";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(-2, 257);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(20, 20);
            this.label6.Text = "S";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(-2, 291);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(20, 20);
            this.label7.Text = "N";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbM
            // 
            this.lbM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.lbM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbM.Location = new System.Drawing.Point(26, 45);
            this.lbM.Name = "lbM";
            this.lbM.Size = new System.Drawing.Size(79, 20);
            this.lbM.Text = "maj";
            // 
            // lbY
            // 
            this.lbY.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.lbY.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbY.Location = new System.Drawing.Point(26, 62);
            this.lbY.Name = "lbY";
            this.lbY.Size = new System.Drawing.Size(79, 20);
            this.lbY.Text = "2007";
            // 
            // b42
            // 
            this.b42.BackColor = System.Drawing.Color.White;
            this.b42.ForeColor = System.Drawing.Color.Red;
            this.b42.Location = new System.Drawing.Point(202, 284);
            this.b42.Name = "b42";
            this.b42.Size = new System.Drawing.Size(38, 35);
            this.b42.TabIndex = 74;
            this.b42.TabStop = false;
            this.b42.Text = "button32";
            this.b42.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b41
            // 
            this.b41.BackColor = System.Drawing.Color.White;
            this.b41.Location = new System.Drawing.Point(202, 250);
            this.b41.Name = "b41";
            this.b41.Size = new System.Drawing.Size(38, 35);
            this.b41.TabIndex = 73;
            this.b41.TabStop = false;
            this.b41.Text = "button37";
            this.b41.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b40
            // 
            this.b40.BackColor = System.Drawing.Color.White;
            this.b40.Location = new System.Drawing.Point(202, 216);
            this.b40.Name = "b40";
            this.b40.Size = new System.Drawing.Size(38, 35);
            this.b40.TabIndex = 72;
            this.b40.TabStop = false;
            this.b40.Text = "button24";
            this.b40.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b39
            // 
            this.b39.BackColor = System.Drawing.Color.White;
            this.b39.Location = new System.Drawing.Point(202, 182);
            this.b39.Name = "b39";
            this.b39.Size = new System.Drawing.Size(38, 35);
            this.b39.TabIndex = 71;
            this.b39.TabStop = false;
            this.b39.Text = "button19";
            this.b39.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b38
            // 
            this.b38.BackColor = System.Drawing.Color.White;
            this.b38.Location = new System.Drawing.Point(202, 148);
            this.b38.Name = "b38";
            this.b38.Size = new System.Drawing.Size(38, 35);
            this.b38.TabIndex = 70;
            this.b38.TabStop = false;
            this.b38.Text = "button14";
            this.b38.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b37
            // 
            this.b37.BackColor = System.Drawing.Color.White;
            this.b37.Location = new System.Drawing.Point(202, 114);
            this.b37.Name = "b37";
            this.b37.Size = new System.Drawing.Size(38, 35);
            this.b37.TabIndex = 69;
            this.b37.TabStop = false;
            this.b37.Text = "button9";
            this.b37.Click += new System.EventHandler(this.btDay_Click);
            // 
            // b36
            // 
            this.b36.BackColor = System.Drawing.Color.White;
            this.b36.Location = new System.Drawing.Point(202, 80);
            this.b36.Name = "b36";
            this.b36.Size = new System.Drawing.Size(38, 35);
            this.b36.TabIndex = 68;
            this.b36.TabStop = false;
            this.b36.Text = "button2";
            this.b36.Click += new System.EventHandler(this.btDay_Click);
            // 
            // bprev
            // 
            this.bprev.BackColor = System.Drawing.Color.White;
            this.bprev.ButtonText = "<";
            this.bprev.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.bprev.ForeColor = System.Drawing.SystemColors.Highlight;
            this.bprev.Location = new System.Drawing.Point(120, 40);
            this.bprev.Name = "bprev";
            this.bprev.NotPressed = ((uint)(18u));
            this.bprev.Pressed = ((uint)(19u));
            this.bprev.Size = new System.Drawing.Size(60, 40);
            this.bprev.TabIndex = 85;
            this.bprev.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bprev_MouseDown);
            // 
            // bnext
            // 
            this.bnext.BackColor = System.Drawing.Color.White;
            this.bnext.ButtonText = ">";
            this.bnext.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.bnext.ForeColor = System.Drawing.SystemColors.Highlight;
            this.bnext.Location = new System.Drawing.Point(180, 40);
            this.bnext.Name = "bnext";
            this.bnext.NotPressed = ((uint)(18u));
            this.bnext.Pressed = ((uint)(19u));
            this.bnext.Size = new System.Drawing.Size(60, 40);
            this.bnext.TabIndex = 86;
            this.bnext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bnext_MouseDown);
            // 
            // Kalendarz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.bnext);
            this.Controls.Add(this.bprev);
            this.Controls.Add(this.b42);
            this.Controls.Add(this.b41);
            this.Controls.Add(this.b40);
            this.Controls.Add(this.b39);
            this.Controls.Add(this.b38);
            this.Controls.Add(this.b37);
            this.Controls.Add(this.b36);
            this.Controls.Add(this.b14);
            this.Controls.Add(this.b21);
            this.Controls.Add(this.b28);
            this.Controls.Add(this.b35);
            this.Controls.Add(this.b7);
            this.Controls.Add(this.b13);
            this.Controls.Add(this.b20);
            this.Controls.Add(this.b27);
            this.Controls.Add(this.b34);
            this.Controls.Add(this.b6);
            this.Controls.Add(this.b12);
            this.Controls.Add(this.b19);
            this.Controls.Add(this.b26);
            this.Controls.Add(this.b33);
            this.Controls.Add(this.b5);
            this.Controls.Add(this.b11);
            this.Controls.Add(this.b18);
            this.Controls.Add(this.b25);
            this.Controls.Add(this.b32);
            this.Controls.Add(this.b4);
            this.Controls.Add(this.b10);
            this.Controls.Add(this.b17);
            this.Controls.Add(this.b24);
            this.Controls.Add(this.b31);
            this.Controls.Add(this.b3);
            this.Controls.Add(this.b9);
            this.Controls.Add(this.b16);
            this.Controls.Add(this.b23);
            this.Controls.Add(this.b30);
            this.Controls.Add(this.b2);
            this.Controls.Add(this.b8);
            this.Controls.Add(this.b15);
            this.Controls.Add(this.b22);
            this.Controls.Add(this.b29);
            this.Controls.Add(this.b1);
            this.Controls.Add(this.lbM);
            this.Controls.Add(this.lbY);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Kalendarz";
            this.Text = "Kalendarz";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.lbY, 0);
            this.Controls.SetChildIndex(this.lbM, 0);
            this.Controls.SetChildIndex(this.b1, 0);
            this.Controls.SetChildIndex(this.b29, 0);
            this.Controls.SetChildIndex(this.b22, 0);
            this.Controls.SetChildIndex(this.b15, 0);
            this.Controls.SetChildIndex(this.b8, 0);
            this.Controls.SetChildIndex(this.b2, 0);
            this.Controls.SetChildIndex(this.b30, 0);
            this.Controls.SetChildIndex(this.b23, 0);
            this.Controls.SetChildIndex(this.b16, 0);
            this.Controls.SetChildIndex(this.b9, 0);
            this.Controls.SetChildIndex(this.b3, 0);
            this.Controls.SetChildIndex(this.b31, 0);
            this.Controls.SetChildIndex(this.b24, 0);
            this.Controls.SetChildIndex(this.b17, 0);
            this.Controls.SetChildIndex(this.b10, 0);
            this.Controls.SetChildIndex(this.b4, 0);
            this.Controls.SetChildIndex(this.b32, 0);
            this.Controls.SetChildIndex(this.b25, 0);
            this.Controls.SetChildIndex(this.b18, 0);
            this.Controls.SetChildIndex(this.b11, 0);
            this.Controls.SetChildIndex(this.b5, 0);
            this.Controls.SetChildIndex(this.b33, 0);
            this.Controls.SetChildIndex(this.b26, 0);
            this.Controls.SetChildIndex(this.b19, 0);
            this.Controls.SetChildIndex(this.b12, 0);
            this.Controls.SetChildIndex(this.b6, 0);
            this.Controls.SetChildIndex(this.b34, 0);
            this.Controls.SetChildIndex(this.b27, 0);
            this.Controls.SetChildIndex(this.b20, 0);
            this.Controls.SetChildIndex(this.b13, 0);
            this.Controls.SetChildIndex(this.b7, 0);
            this.Controls.SetChildIndex(this.b35, 0);
            this.Controls.SetChildIndex(this.b28, 0);
            this.Controls.SetChildIndex(this.b21, 0);
            this.Controls.SetChildIndex(this.b14, 0);
            this.Controls.SetChildIndex(this.b36, 0);
            this.Controls.SetChildIndex(this.b37, 0);
            this.Controls.SetChildIndex(this.b38, 0);
            this.Controls.SetChildIndex(this.b39, 0);
            this.Controls.SetChildIndex(this.b40, 0);
            this.Controls.SetChildIndex(this.b41, 0);
            this.Controls.SetChildIndex(this.b42, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.bprev, 0);
            this.Controls.SetChildIndex(this.bnext, 0);
            this.ResumeLayout(false);

        }

        #endregion

        DateTime today;
        /// <summary>
        /// Holds the date to highlight in orange, or DateTime.MinValue when no date was given.
        /// </summary>
        DateTime selected;
        /// <summary>
        /// Only its year and month are read, and they pick the month that the grid shows.
        /// </summary>
        DateTime visibleDate;
        DateTime choosenDate;

        /// <summary>
        /// Stays at its default value until a day is clicked. After Cancel it still holds any date
        /// chosen on an earlier showing.
        /// </summary>
        public DateTime Date { get { return choosenDate; } }

        public Kalendarz()
        {
            InitializeComponent();

            buttons[1] = b1;
            buttons[2] = b2;
            buttons[3] = b3;
            buttons[4] = b4;
            buttons[5] = b5;
            buttons[6] = b6;
            buttons[7] = b7;
            buttons[8] = b8;
            buttons[9] = b9;
            buttons[10] = b10;
            buttons[11] = b11;
            buttons[12] = b12;
            buttons[13] = b13;
            buttons[14] = b14;
            buttons[15] = b15;
            buttons[16] = b16;
            buttons[17] = b17;
            buttons[18] = b18;
            buttons[19] = b19;
            buttons[20] = b20;
            buttons[21] = b21;
            buttons[22] = b22;
            buttons[23] = b23;
            buttons[24] = b24;
            buttons[25] = b25;
            buttons[26] = b26;
            buttons[27] = b27;
            buttons[28] = b28;
            buttons[29] = b29;
            buttons[30] = b30;
            buttons[31] = b31;
            buttons[32] = b32;
            buttons[33] = b33;
            buttons[34] = b34;
            buttons[35] = b35;
            buttons[36] = b36;
            buttons[37] = b37;
            buttons[38] = b38;
            buttons[39] = b39;
            buttons[40] = b40;
            buttons[41] = b41;
            buttons[42] = b42;

            SetTitle("Kalendarz");
        }

        string GetMonthName(int month)
        {
            switch (month)
            {
                case 1: return "Styczeń";
                case 2: return "Luty";
                case 3: return "Marzec";
                case 4: return "Kwiecień";
                case 5: return "Maj";
                case 6: return "Czerwiec";
                case 7: return "Lipiec";
                case 8: return "Sierpień";
                case 9: return "Wrzesień";
                case 10: return "Październik";
                case 11: return "Listopad";
                case 12: return "Grudzień";
                // Reached only for a value outside 1 to 12, which visibleDate.Month never is.
                default: throw new ArgumentException("Numer miesiąca powinien byc liczbą całkowitą z zakresu od 1 do 12");
            }
        }

        private void SetCalendar()
        {
            lbM.Text = GetMonthName(visibleDate.Month);
            lbY.Text = visibleDate.Year + "";

            DayOfWeek firstday = (new DateTime(visibleDate.Year, visibleDate.Month, 1)).DayOfWeek;
            int offset = 1;

            #region Offset
            // Maps the weekday of the 1st to a Monday-based slot. A month that begins on a
            // Wednesday gets offset 3, so day d lands in slot offset + d - 1.
            switch (firstday)
            {
                case DayOfWeek.Monday: offset = 1; break;
                case DayOfWeek.Tuesday: offset = 2; break;
                case DayOfWeek.Wednesday: offset = 3; break;
                case DayOfWeek.Thursday: offset = 4; break;
                case DayOfWeek.Friday: offset = 5; break;
                case DayOfWeek.Saturday: offset = 6; break;
                case DayOfWeek.Sunday: offset = 7; break;
            }
            #endregion

            // Dni poprzedniego miesiąca
            #region Previous monthdays
            int lastBeforMonth = visibleDate.Month > 1 ? DateTime.DaysInMonth(visibleDate.Year, visibleDate.Month - 1) : 31;
            int daysInMonth = DateTime.DaysInMonth(visibleDate.Year, visibleDate.Month);

            // Walks backward from the slot before the 1st, so slot offset-1 gets the previous
            // month's last day. For example, offset 3 after a 30-day month puts 30 in slot 2 and
            // 29 in slot 1. For January the previous month is December, hence the fixed 31.
            for (int i = offset - 1; i > 0; i--)
            {
                buttons[i].Text = (lastBeforMonth--) + "";
                buttons[i].ForeColor = Color.LightGray;
                buttons[i].BackColor = Color.White;
            }
            #endregion

            // Dni bieżącego miesiąca
            #region Current monthdays
            int counter = offset;
            for (int i = 1; i <= daysInMonth; i++)
            {
                buttons[counter].Text = i + "";
                buttons[counter].ForeColor = Color.Black;
                buttons[counter].BackColor = Color.White;
                counter++;
            }
            #endregion

            // Dni następnego miesiąca
            #region Next monthdays
            int last = offset + daysInMonth;
            int c2 = 1;
            // Fills each remaining slot up to 42 with 1, 2 and so on. At most 14 days appear here,
            // as when a 28-day month that starts on a Monday leaves slots 29 to 42. Every slot is
            // repainted on each call, so the designer's colours and texts never show.
            while (last < buttons.Length)
            {
                buttons[last].Text = c2 + "";
                buttons[last].ForeColor = Color.LightGray;
                buttons[last].BackColor = Color.White;

                last++;
                c2++;
            }
            #endregion

            // Data bieżąca
            today = DateTime.Today;
            #region Today
            // Today's date gets a blue background only while its own month is shown.
            if (today.Month == visibleDate.Month && today.Year == visibleDate.Year)
            {
                buttons[offset + today.Day - 1].BackColor = Color.Blue;
            }
            #endregion

            // Wybrana data
            #region Selected
            if (selected != DateTime.MinValue && visibleDate.Month == selected.Month && visibleDate.Year == selected.Year)
            {
                // This runs after the blue for today, so a selected day that is also today shows
                // orange.
                buttons[offset + selected.Day - 1].BackColor = Color.Orange;
            }
            #endregion

            // Niedziele
            #region Holidays
            if (buttons[7].ForeColor == Color.Black) buttons[7].ForeColor = Color.Red;
            // Sunday slots turn red only when they hold a day of the shown month, and days from
            // the neighbouring months stay gray. btDay_Click relies on black or red meaning the
            // shown month.
            if (buttons[14].ForeColor == Color.Black) buttons[14].ForeColor = Color.Red;
            if (buttons[21].ForeColor == Color.Black) buttons[21].ForeColor = Color.Red;
            if (buttons[28].ForeColor == Color.Black) buttons[28].ForeColor = Color.Red;
            if (buttons[35].ForeColor == Color.Black) buttons[35].ForeColor = Color.Red;
            if (buttons[42].ForeColor == Color.Black) buttons[42].ForeColor = Color.Red;
            #endregion
        }

        /// <summary>
        /// Hides Form.ShowDialog instead of overriding it, so the grid is prepared only when the
        /// call goes through a Kalendarz reference. Opens on the month of date with that day
        /// highlighted.
        /// </summary>
        public new DialogResult ShowDialog(DateTime date)
        {
            selected = date;
            visibleDate = date;

            SetCalendar();
            btPowrot.Focus();
            return base.ShowDialog();
        }

        /// <summary>
        /// Opens on the current month with no day highlighted.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            selected = DateTime.MinValue;
            visibleDate = DateTime.Today;

            SetCalendar();
            btPowrot.Focus();
            return base.ShowDialog();
        }

        private void btDay_Click(object sender, EventArgs e)
        {
            btPowrot.Focus();
            Button clicked = (Button)sender;
            // The text is the day number that SetCalendar wrote, because both ShowDialog methods
            // fill the grid before showing it.
            int day = int.Parse(clicked.Text);

            if (clicked.ForeColor == Color.Black || clicked.ForeColor == Color.Red)
            {
                choosenDate = new DateTime(visibleDate.Year, visibleDate.Month, day);
            }
            else if (day > 15)
            {
                // Gray days are told apart by size. Previous-month days shown are at least 23, the
                // lowest of six trailing days after a 28-day February. Next-month days are at most
                // 14. So 15 separates them, and the year rolls back or forward at January and
                // December.
                if (visibleDate.Month > 1)
                    choosenDate = new DateTime(visibleDate.Year, visibleDate.Month - 1, day);
                else
                    choosenDate = new DateTime(visibleDate.Year - 1, 12, day);
            }
            else
            {
                if (visibleDate.Month < 12)
                    choosenDate = new DateTime(visibleDate.Year, visibleDate.Month + 1, day);
                else
                    choosenDate = new DateTime(visibleDate.Year + 1, 1, day);
            }


            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }

        private void bnext_MouseDown(object sender, MouseEventArgs e)
        {
            btPowrot.Focus();
            // AddMonths clamps the day, so 31 January becomes 28 or 29 February. This is harmless
            // because SetCalendar reads only the year and month.
            visibleDate = visibleDate.AddMonths(1);
            SetCalendar();
        }

        private void bprev_MouseDown(object sender, MouseEventArgs e)
        {
            btPowrot.Focus();
            visibleDate = visibleDate.AddMonths(-1);
            // Redraws the grid for the earlier month. The selected day stays orange if it falls in
            // that month.
            SetCalendar();
        }

        private void bX_MouseDown(object sender, MouseEventArgs e)
        {
            // Closes the dialog with Cancel and leaves choosenDate as it was.
            DialogResult = DialogResult.Cancel;
        }
    }
}
