/*
 * An on-screen keyboard form that edits text, an integer or a decimal number in the buffer
 * wartosc. Each ShowDialog method sets the mode in typ, the limits, the starting buffer and which
 * panel is visible, then calls Pokaz to show the form modally. On-screen keys go through
 * klawisz_MouseDown and physical keys through Keyboard_KeyPress, and both feed Wpisz, Cofnij or
 * Zatwierdz. Only Zatwierdz turns the buffer into result and resultDecimal and closes the form
 * with OK. Cancel leaves the values set when the dialog opened.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using SGTM.AppCode;

namespace SGTM
{
    /// <summary>
    /// Klawiatura ekranowa: wprowadzanie tekstu, liczby całkowitej albo liczby dziesiętnej.
    /// Przyjmuje też znaki z klawiatury fizycznej (Enter - OK, Esc - anuluj, Backspace - usuń znak).
    /// </summary>
    public class Keyboard : MasterForm
    {
        /// <summary> Wprowadzona wartość (po anulowaniu - wartość początkowa). </summary>
        public string result = "";
        /// <summary> Wprowadzona liczba (ShowDialogInt, ShowDialogDecimal). </summary>
        public decimal resultDecimal;

        private const char COFNIJ = '\b';
        /// <summary>
        /// Caps the characters before the comma in decimal mode. Integer mode uses maxLength
        /// instead.
        /// </summary>
        private const int MAX_CYFR = 15;

        /// <summary>
        /// Each layout must have four rows of exactly ten characters, because key i shows and types
        /// uklad[i / 10][i % 10]. A '\b' in a row makes that key the backspace key.
        /// </summary>
        private static readonly string[] literyMale = { "1234567890", "qwertyuiop", "asdfghjkl\b", "zxcvbnm,.@" };
        private static readonly string[] polskieMale = { "1234567890", "ąćęłńóśźż-", "asdfghjkl\b", "zxcvbnm,.@" };
        private static readonly string[] znaki = { "1234567890", "-/:;()&@\"'", "_+=*#%!?$\b", ".,<>[]{}~\\" };
        /// <summary>
        /// Three columns by four rows, indexed like klawiszeCyfr with i / 3 and i % 3. Index 9 is
        /// the ',' key, which the numeric dialogs enable or disable.
        /// </summary>
        private static readonly string[] cyfry = { "789", "456", "123", ",0\b" };

        private ResultType typ;
        private int maxLength;
        private int miejscaPoPrzecinku;
        private bool masked;
        /// <summary>
        /// While true, the next accepted digit or comma clears the buffer, so typing replaces the
        /// starting number instead of appending to it.
        /// </summary>
        private bool pierwszyZnak;
        private StringBuilder wartosc = new StringBuilder();

        private bool duze;
        private bool polskie;
        private bool symbole;
        /// <summary>
        /// The current layout, used both to label the keys and to map a pressed key to its
        /// character. It must be refreshed by UstawLitery whenever duze, polskie or symbole change.
        /// </summary>
        private string[] uklad;

        private BitmapTextBox btbWartosc;
        private Panel panelLitery;
        private Panel panelCyfry;
        private ColorButton[] klawiszeLiter;
        private ColorButton[] klawiszeCyfr;
        private ColorButton btDuze;
        private ColorButton btPolskie;
        private ColorButton btZnaki;
        private ColorButton btSpacja;
        private ColorButton btOK;
        private ColorButton btWyczysc;
        private ColorButton btOKCyfry;

        public Keyboard()
        {
            InitializeComponent();
            // Labels the keys before any dialog is shown. All flags are still false here, so the
            // lowercase Latin layout is used.
            UstawLitery();
            SetTitle("Klawiatura");
        }

        #region ShowDialog
        public DialogResult ShowDialogString(string title, string init, int maxLen, KeyboardType type, bool masked)
        {
            this.typ = ResultType.mString;
            this.maxLength = maxLen;
            this.masked = masked;
            this.result = init == null ? "" : init;
            this.resultDecimal = 0;
            wartosc.Length = 0;
            // A longer starting text is cut to maxLen in the buffer only. result keeps the full
            // text until OK.
            wartosc.Append(result.Length > maxLen ? result.Substring(0, maxLen) : result);
            pierwszyZnak = false;

            duze = (type == KeyboardType.BIG_LETTERS || type == KeyboardType.POLISH_LETTERS_B);
            polskie = (type == KeyboardType.POLISH_LETTERS_B || type == KeyboardType.POLISH_LETTERS_S);
            // KeyboardType.NUMBERS opens the symbol layout, whose first row holds the digits.
            symbole = (type == KeyboardType.NUMBERS);
            UstawLitery();
            panelLitery.Visible = true;
            panelCyfry.Visible = false;
            return Pokaz(title, "Tekst (najwyżej " + maxLen + " znaków):");
        }

        public DialogResult ShowDialogInt(string title, string init, int maxLen)
        {
            this.typ = ResultType.mInt;
            this.maxLength = maxLen;
            this.masked = false;
            decimal d = ParsujLiczbe(init);
            // The fraction is dropped, so "12.7" starts as 12.
            this.resultDecimal = decimal.Truncate(d);
            this.result = resultDecimal.ToString(CultureInfo.InvariantCulture);
            wartosc.Length = 0;
            // If the number is longer than maxLen, the buffer starts empty. result still holds the
            // number, so Cancel returns it.
            if (result.Length <= maxLen)
                wartosc.Append(result);
            pierwszyZnak = true;
            // There is no comma in integer mode, and Wpisz also rejects every non-digit here.
            klawiszeCyfr[9].Enabled = false;
            panelLitery.Visible = false;
            panelCyfry.Visible = true;
            return Pokaz(title, "Liczba całkowita (najwyżej " + maxLen + " cyfr):");
        }

        public DialogResult ShowDialogDecimal(string title, string init, int decimals)
        {
            this.typ = ResultType.mDecimal;
            this.miejscaPoPrzecinku = decimals;
            this.masked = false;
            // For example, "3.14159" with decimals 2 gives 3.14. The buffer uses a "0.##" format
            // and drops trailing zeros, so 3.10 shows as 3.1. Wpisz looks for ',' in the buffer,
            // so Globals.ci must format with a comma.
            this.resultDecimal = Math.Round(ParsujLiczbe(init), decimals);
            this.result = resultDecimal.ToString("F" + decimals, Globals.ci);
            wartosc.Length = 0;
            wartosc.Append(resultDecimal.ToString("0." + new string('#', decimals), Globals.ci));
            pierwszyZnak = true;
            klawiszeCyfr[9].Enabled = decimals > 0;
            panelLitery.Visible = false;
            panelCyfry.Visible = true;
            return Pokaz(title, "Liczba (" + decimals + " miejsca po przecinku):");
        }

        private DialogResult Pokaz(string title, string opis)
        {
            SetTitle(title);
            btbWartosc.FieldName = opis;
            PokazWartosc();
            // Without this reset, a DialogResult left from an earlier use of this form would close
            // it again as soon as it opens.
            this.DialogResult = DialogResult.None;
            return base.ShowDialog();
        }

        /// <summary>
        /// Keeps digits and '-' and turns '.' and ',' into ','; everything else is dropped, so "1
        /// 234.5 zł" becomes "1234,5". A null string, or a string that then fails to parse (for
        /// example "--5"), gives 0.
        /// </summary>
        private static decimal ParsujLiczbe(string s)
        {
            if (s == null)
                return 0;
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (char.IsDigit(c) || c == '-')
                    sb.Append(c);
                else if (c == ',' || c == '.')
                    sb.Append(',');
            }
            decimal d;
            if (decimal.TryParse(sb.ToString(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Globals.ci, out d))
                return d;
            return 0;
        }
        #endregion

        #region Wprowadzanie
        private void Wpisz(char c)
        {
            switch (typ)
            {
                case ResultType.mString:
                    if (wartosc.Length >= maxLength)
                        return;
                    wartosc.Append(c);
                    break;

                case ResultType.mInt:
                    if (!char.IsDigit(c))
                        return;
                    if (pierwszyZnak)
                        wartosc.Length = 0;
                    // A lone leading zero is replaced: "0" and then '7' gives "7", not "07".
                    if (wartosc.ToString() == "0")
                        wartosc.Length = 0;
                    if (wartosc.Length >= maxLength)
                        return;
                    wartosc.Append(c);
                    break;

                case ResultType.mDecimal:
                    if (c == '.')
                        c = ',';
                    if (!char.IsDigit(c) && c != ',')
                        return;
                    if (pierwszyZnak)
                        wartosc.Length = 0;
                    int przecinek = wartosc.ToString().IndexOf(',');
                    if (c == ',')
                    {
                        // At most one comma is allowed, and none when there are no decimal places.
                        // A comma typed on an empty buffer gives "0,".
                        if (przecinek >= 0 || miejscaPoPrzecinku == 0)
                            return;
                        if (wartosc.Length == 0)
                            wartosc.Append('0');
                        wartosc.Append(',');
                    }
                    else if (przecinek >= 0)
                    {
                        // This caps the digits after the comma. With 2 places, "3,14" has length 4
                        // and the comma at index 1, so 4 - 1 - 1 = 2 and further digits are
                        // ignored.
                        if (wartosc.Length - przecinek - 1 >= miejscaPoPrzecinku)
                            return;
                        wartosc.Append(c);
                    }
                    else
                    {
                        if (wartosc.ToString() == "0")
                            wartosc.Length = 0;
                        // Counts every character before the comma, including a '-' kept from a
                        // negative starting value.
                        if (wartosc.Length >= MAX_CYFR)
                            return;
                        wartosc.Append(c);
                    }
                    break;
            }
            // Rejected characters return earlier, so in a numeric mode a rejected key does not
            // clear the starting value.
            pierwszyZnak = false;
            PokazWartosc();
        }

        private void Cofnij()
        {
            pierwszyZnak = false;
            if (wartosc.Length > 0)
                wartosc.Length--;
            PokazWartosc();
        }

        private void Zatwierdz()
        {
            switch (typ)
            {
                case ResultType.mString:
                    result = wartosc.ToString();
                    resultDecimal = 0;
                    break;
                case ResultType.mInt:
                    // A "-" can only come from a negative starting value shortened with backspace,
                    // because typing never adds '-'. It counts as 0.
                    resultDecimal = wartosc.Length == 0 || wartosc.ToString() == "-" ? 0 : decimal.Parse(wartosc.ToString(), CultureInfo.InvariantCulture);
                    result = resultDecimal.ToString(CultureInfo.InvariantCulture);
                    break;
                case ResultType.mDecimal:
                    // A trailing comma, as in "5,", is dropped before parsing, so the value is 5.
                    string s = wartosc.ToString().TrimEnd(',');
                    resultDecimal = s.Length == 0 || s == "-" ? 0 : decimal.Parse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Globals.ci);
                    result = resultDecimal.ToString("F" + miejscaPoPrzecinku, Globals.ci);
                    break;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void PokazWartosc()
        {
            // Only the display is masked. wartosc and result keep the real text.
            btbWartosc.Value = masked ? new string('*', wartosc.Length) : wartosc.ToString();
        }

        private void UstawLitery()
        {
            uklad = symbole ? znaki : (polskie ? polskieMale : literyMale);
            for (int r = 0; r < 4; r++)
                for (int k = 0; k < 10; k++)
                {
                    char c = uklad[r][k];
                    klawiszeLiter[r * 10 + k].ButtonText = c == COFNIJ ? "←" : (duze ? char.ToUpper(c) : c).ToString();
                }
            btDuze.ButtonText = duze ? "abc" : "ABC";
            btPolskie.ButtonText = duze ? "ĄĘ" : "ąę";
            btZnaki.ButtonText = symbole ? "abc" : "#+=";
        }

        private void klawisz_MouseDown(object sender, MouseEventArgs e)
        {
            // The sender is found by its position in the key arrays, using the same indexing that
            // UstawLitery uses for the labels.
            int i = Array.IndexOf(klawiszeLiter, sender);
            if (i >= 0)
            {
                char c = uklad[i / 10][i % 10];
                if (c == COFNIJ)
                    Cofnij();
                else
                    Wpisz(duze ? char.ToUpper(c) : c);
                return;
            }
            i = Array.IndexOf(klawiszeCyfr, sender);
            if (i >= 0)
            {
                char c = cyfry[i / 3][i % 3];
                if (c == COFNIJ)
                    Cofnij();
                else
                    Wpisz(c);
                return;
            }
            if (sender == btSpacja)
                Wpisz(' ');
            else if (sender == btDuze)
            {
                duze = !duze;
                UstawLitery();
            }
            else if (sender == btPolskie)
            {
                polskie = !polskie;
                // Switching the Polish letters also leaves symbol mode, so the letter layout shows
                // at once.
                symbole = false;
                UstawLitery();
            }
            else if (sender == btZnaki)
            {
                symbole = !symbole;
                UstawLitery();
            }
            else if (sender == btWyczysc)
            {
                wartosc.Length = 0;
                pierwszyZnak = false;
                PokazWartosc();
            }
            else if (sender == btOK || sender == btOKCyfry)
                Zatwierdz();
        }

        private void btPowrot_MouseDown(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void Keyboard_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key is consumed here; this form sets KeyPreview, so it sees the keys first.
            // The value 27 is Esc, and control characters not matched below are ignored.
            e.Handled = true;
            if (e.KeyChar == '\r')
                Zatwierdz();
            else if (e.KeyChar == (char)27)
                this.DialogResult = DialogResult.Cancel;
            else if (e.KeyChar == COFNIJ)
                Cofnij();
            else if (!char.IsControl(e.KeyChar))
                Wpisz(e.KeyChar);
        }
        #endregion

        #region INIT
        /// <summary>
        /// Every key uses klawisz_MouseDown, which tells the keys apart by the sender. The height
        /// of 47 matches the row pitch, and the function row at y 188 sits below four rows (4 × 47
        /// = 188).
        /// </summary>
        private ColorButton NowyKlawisz(string text, int x, int y, int w, uint notPressed, uint pressed)
        {
            ColorButton b = new ColorButton();
            b.BackColor = Color.White;
            b.ButtonText = text;
            b.ButtonTextSecondLine = "";
            b.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            b.Location = new Point(x, y);
            b.NotPressed = notPressed;
            b.Pressed = pressed;
            b.Size = new Size(w, 47);
            b.MouseDown += new MouseEventHandler(this.klawisz_MouseDown);
            return b;
        }

        private void InitializeComponent()
        {
            this.btbWartosc = new BitmapTextBox();
            this.panelLitery = new Panel();
            this.panelCyfry = new Panel();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btPowrot_MouseDown);
            // 
            // btbWartosc
            // 
            this.btbWartosc.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbWartosc.FieldName = "";
            this.btbWartosc.InitValue = "";
            this.btbWartosc.Location = new System.Drawing.Point(0, 42);
            this.btbWartosc.Name = "btbWartosc";
            this.btbWartosc.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbWartosc.NotPressed = ((uint)(14u));
            this.btbWartosc.Pressed = ((uint)(15u));
            this.btbWartosc.Scrollable = false;
            this.btbWartosc.Size = new System.Drawing.Size(240, 40);
            this.btbWartosc.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbWartosc.TwoRows = true;
            this.btbWartosc.Value = "";
            this.btbWartosc.ValueFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // panelLitery: 4 rzędy po 10 klawiszy, rząd klawiszy funkcyjnych
            // 
            this.panelLitery.Location = new System.Drawing.Point(0, 85);
            this.panelLitery.Size = new System.Drawing.Size(240, 235);
            this.klawiszeLiter = new ColorButton[40];
            for (int i = 0; i < 40; i++)
            {
                klawiszeLiter[i] = NowyKlawisz("", (i % 10) * 24, (i / 10) * 47, 24, 22u, 23u);
                this.panelLitery.Controls.Add(klawiszeLiter[i]);
            }
            this.btDuze = NowyKlawisz("ABC", 0, 188, 42, 10u, 11u);
            this.btPolskie = NowyKlawisz("ąę", 42, 188, 42, 10u, 11u);
            this.btZnaki = NowyKlawisz("#+=", 84, 188, 42, 10u, 11u);
            this.btSpacja = NowyKlawisz("spacja", 126, 188, 72, 24u, 25u);
            this.btOK = NowyKlawisz("OK", 198, 188, 42, 10u, 11u);
            this.panelLitery.Controls.Add(this.btDuze);
            this.panelLitery.Controls.Add(this.btPolskie);
            this.panelLitery.Controls.Add(this.btZnaki);
            this.panelLitery.Controls.Add(this.btSpacja);
            this.panelLitery.Controls.Add(this.btOK);
            // 
            // panelCyfry: klawiatura numeryczna
            // 
            this.panelCyfry.Location = new System.Drawing.Point(0, 85);
            this.panelCyfry.Size = new System.Drawing.Size(240, 235);
            this.panelCyfry.Visible = false;
            this.klawiszeCyfr = new ColorButton[12];
            for (int i = 0; i < 12; i++)
            {
                char c = cyfry[i / 3][i % 3];
                klawiszeCyfr[i] = NowyKlawisz(c == COFNIJ ? "←" : c.ToString(), (i % 3) * 80, (i / 3) * 47, 80, 24u, 25u);
                klawiszeCyfr[i].Font = new Font("Tahoma", 12F, FontStyle.Bold);
                this.panelCyfry.Controls.Add(klawiszeCyfr[i]);
            }
            this.btWyczysc = NowyKlawisz("C", 0, 188, 80, 24u, 25u);
            this.btOKCyfry = NowyKlawisz("OK", 80, 188, 160, 24u, 25u);
            this.panelCyfry.Controls.Add(this.btWyczysc);
            this.panelCyfry.Controls.Add(this.btOKCyfry);
            // 
            // Keyboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.btbWartosc);
            this.Controls.Add(this.panelLitery);
            this.Controls.Add(this.panelCyfry);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Keyboard";
            this.Text = "Keyboard";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keyboard_KeyPress);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.btbWartosc, 0);
            this.Controls.SetChildIndex(this.panelLitery, 0);
            this.Controls.SetChildIndex(this.panelCyfry, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
