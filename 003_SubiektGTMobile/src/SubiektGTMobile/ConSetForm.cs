/*
 * Lets the user enter the server address and port, try a connection to them and save them.
 * ShowDialog sets the mode and fills both fields, and every click on the fields and buttons goes
 * to bt_MouseDown. Test and Save both check the input through PobierzParametry first. A test
 * changes the live connection, so Back, and Save when not connecting straight away, call
 * PrzywrocPolaczenie to disconnect and reconnect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SGTM;
using SGTM.AppCode;

namespace SubiektGTMobile
{
    /// <summary>
    /// Parametry połączenia z serwerem mobilnego Subiekta: adres i port.
    /// </summary>
    public class ConSetForm : MasterForm
    {
        /// <summary>
        /// Set on each ShowDialog call; decides whether Save hands the values to DataProvider to
        /// connect or only stores them in UserInfo.
        /// </summary>
        private bool polacz;
        /// <summary>
        /// True once Test has touched the live connection; reset on every ShowDialog, so a plain
        /// save or cancel leaves the connection alone.
        /// </summary>
        private bool testowano;
        private BitmapTextBox btbIP;
        private BitmapTextBox btbPort;
        private ColorButton btTest;
        private ColorButton btZapisz;
        private Label lbInfo;

        public ConSetForm()
        {
            this.InitializeComponent();
            this.SetTitle("Parametry połączenia");
        }

        /// <summary>
        /// Edycja adresu i portu serwera.
        /// </summary>
        /// <param name="polacz">true - po zapisaniu od razu łączy z nowym serwerem (pierwsze uruchomienie);
        /// false - tylko zapisuje parametry (działają po ponownym uruchomieniu programu)</param>
        public DialogResult ShowDialog(string ip, int port, bool polacz)
        {
            this.polacz = polacz;
            this.testowano = false;
            btbIP.Value = ip == null ? "" : ip;
            // A port of 0 or below shows an empty field, which PobierzParametry then refuses until
            // a port is entered.
            btbPort.Value = port > 0 ? port.ToString() : "";
            return base.ShowDialog();
        }

        /// <summary>
        /// On bad input it shows the message itself and returns false, so callers only need to
        /// return.
        /// </summary>
        private bool PobierzParametry(out string ip, out int port)
        {
            ip = btbIP.Value.Trim();
            port = 0;
            if (btbPort.Value.Length > 0)
                port = Int32.Parse(btbPort.Value);
            // Accepts ports 1 to 64999: "65000" or an empty field (port stays 0) gives the message
            // and false.
            if (ip.Length == 0 || port <= 0 || port >= 65000)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Należy podać adres serwera i port (od 1 do 64999).", 1, "Ok", null);
                return false;
            }
            return true;
        }

        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            string ip;
            int port;
            if (sender == btbIP)
            {
                SetBitmapTextBox(btbIP, "Adres serwera", 100, ResultType.mString);
            }
            else if (sender == btbPort)
            {
                SetBitmapTextBox(btbPort, "Port", 5, ResultType.mInt);
            }
            else if (sender == btTest)
            {
                if (!PobierzParametry(out ip, out port))
                    return;
                Forms.tmgBox.ShowMessageBox(this, "Trwa próba połączenia z serwerem...", false, null);
                // Set before the attempt, so even a failed test makes PrzywrocPolaczenie reconnect
                // later.
                testowano = true;
                if (!DataProvider.ConnProvider.TryConnectOnce(ip, port))
                    Forms.tmgBox.ShowDialogMessageBox(this, "Nie udało się połączyć z serwerem " + ip + ":" + port + ".", 1, "Ok", null);
                else if (DataProvider.ConnProvider.IsConnected == ConnectionState.BAD_VERSION)
                    Forms.tmgBox.ShowDialogMessageBox(this, "Połączono z serwerem, ale jego wersja nie jest zgodna z wersją programu.", 1, "Ok", null);
                else
                    Forms.tmgBox.ShowDialogMessageBox(this, "Połączenie z serwerem działa.", 1, "Ok", null);
            }
            else if (sender == btZapisz)
            {
                if (!PobierzParametry(out ip, out port))
                    return;
                if (polacz)
                {
                    DataProvider.SaveConnSettingsAndConnect(ip, port);
                }
                else
                {
                    // Stored before PrzywrocPolaczenie, so any reconnect runs once the new values
                    // are saved.
                    UserInfo.IP = ip;
                    UserInfo.Port = port;
                    UserInfo.Save();
                    PrzywrocPolaczenie();
                }
                this.DialogResult = DialogResult.OK;
            }
            else if (sender == btPowrot)
            {
                PrzywrocPolaczenie();
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Po próbie połączenia wraca do połączenia z zapisanym serwerem.
        /// </summary>
        private void PrzywrocPolaczenie()
        {
            // Without a test the connection was never changed, so nothing is redone.
            if (testowano)
            {
                DataProvider.ConnProvider.Disconnect();
                DataProvider.ConnProvider.TryConnect();
            }
        }

        /// <summary>
        /// Layout only; btPowrot and panelTytul are inherited from MasterForm, and every field and
        /// button is wired to bt_MouseDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.btbIP = new SGTM.BitmapTextBox();
            this.btbPort = new SGTM.BitmapTextBox();
            this.btTest = new SGTM.ColorButton();
            this.btZapisz = new SGTM.ColorButton();
            this.lbInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // lbInfo
            // 
            this.lbInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbInfo.Location = new System.Drawing.Point(14, 48);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(220, 32);
            this.lbInfo.Text = "Adres i port serwera mobilnego Subiekta:";
            // 
            // btbIP
            // 
            this.btbIP.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbIP.FieldName = "Adres serwera:";
            this.btbIP.InitValue = "<kliknij, aby ustawić>";
            this.btbIP.Location = new System.Drawing.Point(0, 84);
            this.btbIP.Name = "btbIP";
            this.btbIP.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbIP.NotPressed = ((uint)(14u));
            this.btbIP.Pressed = ((uint)(15u));
            this.btbIP.Scrollable = false;
            this.btbIP.Size = new System.Drawing.Size(240, 40);
            this.btbIP.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbIP.TabIndex = 1;
            this.btbIP.TwoRows = true;
            this.btbIP.Value = "";
            this.btbIP.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbIP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // btbPort
            // 
            this.btbPort.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPort.FieldName = "Port:";
            this.btbPort.InitValue = "<kliknij, aby ustawić>";
            this.btbPort.Location = new System.Drawing.Point(0, 128);
            this.btbPort.Name = "btbPort";
            this.btbPort.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPort.NotPressed = ((uint)(14u));
            this.btbPort.Pressed = ((uint)(15u));
            this.btbPort.Scrollable = false;
            this.btbPort.Size = new System.Drawing.Size(240, 40);
            this.btbPort.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPort.TabIndex = 2;
            this.btbPort.TwoRows = true;
            this.btbPort.Value = "";
            this.btbPort.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPort.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // btTest
            // 
            this.btTest.BackColor = System.Drawing.Color.White;
            this.btTest.ButtonText = "Sprawdź połączenie";
            this.btTest.ButtonTextSecondLine = "";
            this.btTest.Location = new System.Drawing.Point(0, 214);
            this.btTest.Name = "btTest";
            this.btTest.NotPressed = ((uint)(20u));
            this.btTest.Pressed = ((uint)(21u));
            this.btTest.Size = new System.Drawing.Size(240, 44);
            this.btTest.TabIndex = 3;
            this.btTest.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // btZapisz
            // 
            this.btZapisz.BackColor = System.Drawing.Color.White;
            this.btZapisz.ButtonText = "Zapisz";
            this.btZapisz.ButtonTextSecondLine = "";
            this.btZapisz.Location = new System.Drawing.Point(0, 269);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.NotPressed = ((uint)(20u));
            this.btZapisz.Pressed = ((uint)(21u));
            this.btZapisz.Size = new System.Drawing.Size(240, 44);
            this.btZapisz.TabIndex = 4;
            this.btZapisz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // ConSetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btbIP);
            this.Controls.Add(this.btbPort);
            this.Controls.Add(this.btTest);
            this.Controls.Add(this.btZapisz);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ConSetForm";
            this.Text = "ConSetForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.lbInfo, 0);
            this.Controls.SetChildIndex(this.btbIP, 0);
            this.Controls.SetChildIndex(this.btbPort, 0);
            this.Controls.SetChildIndex(this.btTest, 0);
            this.Controls.SetChildIndex(this.btZapisz, 0);
            this.ResumeLayout(false);
        }
    }
}
