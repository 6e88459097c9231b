/*
 * Base form for the app's screens. It draws a title panel with two text rows and a coloured light
 * that shows network and server connection state. It also provides helpers that open a shared
 * on-screen keyboard to fill text boxes. ConnProvider events can arrive off the UI thread, so they
 * are marshaled through the two delegate fields to setOnlineOffline and setNetStat. Those methods
 * store the new state and repaint the panel only when something changed. Activation or a
 * visibility change re-reads the current state, and tapping the title shows the status message
 * with battery information.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;
using Microsoft.WindowsMobile.Status;

namespace SGTM
{
    public class MasterForm : Form
    {
        /// <summary>
        /// Signature used with Control.Invoke to run setOnlineOffline on the UI thread.
        /// </summary>
        public delegate void SetOnlineOfflineDelegate(ConnectionState state, String message);
        public SetOnlineOfflineDelegate onOffDelegate;
        /// <summary>
        /// Signature used with Control.Invoke to run setNetStat on the UI thread.
        /// </summary>
        public delegate void SetNetStatDelegate(Boolean connected);
        public SetNetStatDelegate netStatDel;


        /// <summary>
        /// Starts false, so the panel shows the red no-network light until a status arrives or
        /// activation reads one.
        /// </summary>
        private bool netConnected = false;
        /// <summary>
        /// Last non-null message from the connection provider; the panel shows it only for
        /// BAD_PASSWORD.
        /// </summary>
        private String connProvMessage;
        

        protected static SolidBrush sb2 = new SolidBrush(Color.FromArgb(201, 208, 212));

        private static SolidBrush sb = new SolidBrush(Color.White);


        private ConnectionState gtConnState = ConnectionState.DISCONNECTED;
        /// <summary>
        /// Rebuilt on every panel paint from the connection state; the title tap handler appends
        /// battery text before showing it.
        /// </summary>
        private String stateMessage = "Brak sieci";

        private String titleFirstRow = "";
        private String titleSecondRow = "";
        


        /// <summary>
        /// Off-screen buffer, created and disposed within each panel paint.
        /// </summary>
        Bitmap bufor;
        Bitmap headerBitmap;
        Bitmap greenBitmap, redBitmap, yellowBitmap;
        Rectangle headerRect;
        Rectangle lightRect;
        Rectangle lightSizeRect;
        Graphics gr;
        Font fontBold;
        /// <summary>
        /// Rectangles are recomputed in panelTytul_Paint while this is false.
        /// </summary>
        bool wasPainted = false;
 

      #region INIT
      
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;


      protected System.Windows.Forms.Panel panelTytul;


      protected ColorButton btPowrot;
      /// <summary>
      /// Invisible button that receives focus, so no text box keeps focus while the keyboard dialog
      /// is open.
      /// </summary>
      private Button btHidden;
   



 
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }


      /// <summary>
      /// Lays out a 240x320 form with a 44x40 back button at the left and a 196x40 title panel to
      /// its right, wired to paint and tap handlers.
      /// </summary>
      private void InitializeComponent()
      {
         this.panelTytul = new System.Windows.Forms.Panel();
         this.btHidden = new System.Windows.Forms.Button();
         this.btPowrot = new ColorButton();
         this.panelTytul.SuspendLayout();
         this.SuspendLayout();
     
         this.panelTytul.BackColor = System.Drawing.Color.Snow;
         this.panelTytul.Controls.Add(this.btHidden);
         this.panelTytul.Location = new System.Drawing.Point(44, 0);
         this.panelTytul.Name = "panelTytul";
         this.panelTytul.Size = new System.Drawing.Size(196, 40);
         this.panelTytul.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTytul_Paint);
         this.panelTytul.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTytul_MouseDown);

         this.btHidden.Location = new System.Drawing.Point(151, 17);
         this.btHidden.Name = "btHidden";
         this.btHidden.Size = new System.Drawing.Size(21, 20);
         this.btHidden.TabIndex = 121;
         this.btHidden.Text = "button1";
         this.btHidden.Visible = false;

         this.btPowrot.BackColor = System.Drawing.Color.White;
         this.btPowrot.ButtonText = "";
         this.btPowrot.Location = new System.Drawing.Point(0, 0);
         this.btPowrot.Name = "btPowrot";
         this.btPowrot.NotPressed = ((uint)(17u));
         this.btPowrot.Pressed = ((uint)(16u));
         this.btPowrot.Size = new System.Drawing.Size(44, 40);
         this.btPowrot.TabIndex = 119;

         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.ClientSize = new System.Drawing.Size(240, 320);
         this.ControlBox = false;
         this.Controls.Add(this.btPowrot);
         this.Controls.Add(this.panelTytul);
         this.Location = new System.Drawing.Point(0, 0);
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.MinimizeBox = false;
         this.Name = "MasterForm";
         this.Text = "MasterForm";
         this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
         this.panelTytul.ResumeLayout(false);
         this.ResumeLayout(false);

      }
 
      #endregion
 

      private void ConnProvider_networkStatusChanged(bool connected)
      {
          // Invoke is used only once a window handle exists; otherwise the setter runs directly on
          // the calling thread.
          if (this.InvokeRequired && this.IsHandleCreated)
              this.Invoke(netStatDel, new object[] { connected});
          else
              this.setNetStat(connected);
      }

      private void MasterForm_connectivityChanged(ConnectionState state, String message)
      {
          if (this.InvokeRequired && this.IsHandleCreated)
              this.Invoke(onOffDelegate, new object[] { state, message});
          else
              this.setOnlineOffline(state, message);
      }


      /// <summary>
      /// Pulls the current state instead of waiting for an event; the null message keeps the stored
      /// provider message. Any exception while reading the provider is ignored.
      /// </summary>
      private void MasterForm_Activated(object sender, EventArgs e)
      {
          try
          {
              ConnectionState state = DataProvider.ConnProvider.IsConnected;
              netConnected = DataProvider.ConnProvider.HasNetwork;
              if (this.InvokeRequired)
                  this.Invoke(new SetOnlineOfflineDelegate(this.setOnlineOffline),
                                                             new object[] { state, null });
              else
                  setOnlineOffline(state, null);
          }
          catch { }

      }


      /// <summary>
      /// A change counts if the state differs or the message differs from the stored one. Example:
      /// stored "x" and incoming null gives a repaint, because "x".Equals(null) is false, yet the
      /// stored "x" is kept.
      /// </summary>
      private void setOnlineOffline(ConnectionState state, String message)
      {
          if (state != gtConnState || 
              ((connProvMessage != null && !connProvMessage.Equals(message)) || (connProvMessage == null && message != null)))
          {
              this.gtConnState = state;
              if (message != null)
                  this.connProvMessage = message;
              // Invalidate followed by Update repaints the panel synchronously instead of waiting
              // for the message queue.
              this.panelTytul.Invalidate();
              this.panelTytul.Update();
          }
      }

      private void setNetStat(bool connected)
      {
          // Repaints only on an actual change, so repeated identical notifications cost nothing.
          if (connected != netConnected)
          {
              this.netConnected = connected;
              this.panelTytul.Invalidate();
              this.panelTytul.Update();
          }
      }





      protected override void OnPaintBackground(PaintEventArgs e)
      {
          // Fills the whole form with the grey brush in place of the default background.
          e.Graphics.FillRectangle(sb2, 0, 0, this.Width, this.Height);
      }

      public void SetTitle(String firstRow, String secondRow)
      {
          this.titleFirstRow = firstRow;
          this.titleSecondRow = secondRow;
          this.panelTytul.Invalidate();
          this.panelTytul.Update();
      }

      /// <summary>
      /// A null second row is not drawn by panelTytul_Paint.
      /// </summary>
      public void SetTitle(String firstRow)
      {
          this.SetTitle(firstRow, null);
      }




      

       private void panelTytul_Paint(object sender, PaintEventArgs e)
       {
           // Design sizes are multiplied by the device scale; with a factor of 2 this gives a
           // 392x80 panel and a light at x 312.
           int width = (int)(196 * PDA.ScaleFactor);
           int height = (int)(40 * PDA.ScaleFactor);
           int x_light = (int)(156 * PDA.ScaleFactor);

           if (!wasPainted)
           {
               headerRect = new Rectangle(0, 0, width, height);
               // The light is a square as wide as the panel is high; lightSizeRect selects the
               // same-sized top-left square of the light bitmap.
               lightRect = new Rectangle(x_light, 0, height, height);
               lightSizeRect = new Rectangle(0, 0, height, height);
           }
           
           // Drawing goes to a fresh bitmap that is copied to the screen at the end, which avoids
           // flicker.
           bufor = new Bitmap(width, height);
           gr = Graphics.FromImage(bufor);

           
           
           // If any bitmap failed to load in the constructor, only an empty buffer is drawn.
           if (headerBitmap != null && redBitmap != null && greenBitmap != null && yellowBitmap != null)
           {
               gr.DrawImage(headerBitmap, headerRect, headerRect, GraphicsUnit.Pixel);

               // A missing network overrides the server state and shows red. With a network, only
               // CONNECTED shows green; the other listed states show yellow.
               if (netConnected)
               {
                   switch (gtConnState)
                   {
                       case ConnectionState.DISCONNECTED:
                           stateMessage = "Brak połączenia z serwerem mobilnego Subiekta";
                           gr.DrawImage(yellowBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
                           break;
                       case ConnectionState.CONNECTING:
                           stateMessage = "Brak połączenia z serwerem mobilnego Subiekta";
                           gr.DrawImage(yellowBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
                           break;
                       case ConnectionState.CONNECTED:
                           stateMessage = "Jest połączenie z serwerem mobilnego Subiekta";
                           gr.DrawImage(greenBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
                           break;
                       case ConnectionState.BAD_PASSWORD:
                           // The provider's own message is shown for this state, which is why
                           // setOnlineOffline stores it.
                           stateMessage = connProvMessage;
                           gr.DrawImage(yellowBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
                           break;
                       case ConnectionState.BAD_VERSION:
                           stateMessage = "Zła wersja klienta. Brak możliwości połączenia z serwerem.";
                           gr.DrawImage(yellowBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
                           break;
                       case ConnectionState.BAD_PODMIOT:
                           stateMessage = "Połączono się z innym podmiotem niż ostatnim razem. Należy ponownie uruchomić aplikację.";
                           gr.DrawImage(yellowBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
                           break;
                       case ConnectionState.USER_INACTIVE:
                           stateMessage = "Prawo do sprzedaży mobilnej zostało odebrane zalogowanemu użytkownikowi.";
                           gr.DrawImage(yellowBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
                           break;
                   }
               }
               else
               {
                   stateMessage = "Brak sieci";
                   gr.DrawImage(redBitmap, lightRect, lightSizeRect, GraphicsUnit.Pixel);
               }

               // The two title rows are drawn at scaled y offsets 5 and 20.
               int x_text = (int)(10 * PDA.ScaleFactor);
               gr.DrawString(titleFirstRow, fontBold, sb, x_text, (int)(5 * PDA.ScaleFactor));
               if (titleSecondRow != null)
                   gr.DrawString(titleSecondRow, this.Font, sb, x_text, (int)(20 * PDA.ScaleFactor));
           }

           
           // The buffer is copied to the panel, then both the buffer and its Graphics are disposed
           // for this paint.
           Graphics gg = e.Graphics;
           gg.DrawImage(bufor, 0, 0);
           gg = null;
           bufor.Dispose();
           bufor = null;
           gr.Dispose();
           gr = null;
       }


        
      public MasterForm()
      {
          //
          // Required for Windows Form Designer support
          //
          InitializeComponent();

          // These fields are what the event handlers pass to Invoke.
          this.onOffDelegate = this.setOnlineOffline;
          this.netStatDel = this.setNetStat;

          this.Activated += this.MasterForm_Activated;
          this.VisibleChanged += this.MasterForm_Activated; // bez menedżera okien (Xvfb) Mono nie zgłasza Activated

          // Static events outlive this form, so the handlers keep the form reachable while
          // subscribed.
          ConnProvider.connectivityChanged += this.MasterForm_connectivityChanged;
          ConnProvider.networkStatusChanged += this.ConnProvider_networkStatusChanged;
         
          try
          {
              // Indexes into the shared bitmap table; a failure leaves the fields null, which
              // makes panelTytul_Paint skip drawing.
              this.headerBitmap = BitmapProvider.bitmaps[33];
              this.redBitmap = BitmapProvider.bitmaps[35];
              this.yellowBitmap = BitmapProvider.bitmaps[36];
              this.greenBitmap = BitmapProvider.bitmaps[34];
          }
          catch
          {
          }

          // Bold variant of the form font, used for the first title row.
          fontBold = new Font(this.Font.Name, this.Font.Size, System.Drawing.FontStyle.Bold);
     
      }
 

      /// <summary>
      /// Empty hook that derived forms can override.
      /// </summary>
      public virtual void MessageBoxButtonClicked()
      {
          
      }

      public void GetFocus()
      {
          this.btHidden.Focus();
      }



      /// <summary>
      /// Detaches this form from the static connectivity event.
      /// </summary>
      public void Dispose()
      {

          ConnProvider.connectivityChanged -= this.MasterForm_connectivityChanged;
      }



      /// <summary>
      /// Moves focus away, then opens the shared keyboard dialog owned by this form in the mode
      /// chosen by typWyniku. Returns true and writes the result into the text box only on OK;
      /// cancel leaves the text unchanged and any other type returns false.
      /// </summary>
      protected bool SetTextBox(TextBox tb, String name, int maxLength, ResultType typWyniku)
      {
          this.btHidden.Focus();
          Keyboard kb = Forms.keyboardForm;
          kb.Owner = this;
          switch (typWyniku)
          {
              case ResultType.mDecimal:
                  kb.ShowDialogDecimal(name, tb.Text, 2);
                  if (kb.DialogResult == System.Windows.Forms.DialogResult.OK)
                  {
                      tb.Text = kb.result;
                      return true;
                  }
                  break;
              case ResultType.mInt:
                  kb.ShowDialogInt(name, tb.Text, maxLength);
                  if (kb.DialogResult == System.Windows.Forms.DialogResult.OK)
                  {
                      tb.Text = kb.result;
                      return true;
                  }
                  break;
              case ResultType.mString:
                  kb.ShowDialogString(name, tb.Text, maxLength, KeyboardType.LETTERS, false);
                  if (kb.DialogResult == System.Windows.Forms.DialogResult.OK)
                  {
                      tb.Text = kb.result;
                      return true;
                  }
                  break;
          }
          return false;
      }

        

      /// <summary>
      /// Opens the keyboard in password mode with a 40-character limit. The box receives one
      /// asterisk per character, so "abc" gives "***". The raw result is returned whatever the
      /// dialog result.
      /// </summary>
      protected String SetBitmapPasswordTbox(BitmapTextBox tb, String initVal, String name)
      {
          Keyboard kb = Forms.keyboardForm;
          kb.Owner = this;
          kb.ShowDialogString(name, initVal, 40, KeyboardType.LETTERS, true); 
          tb.Value = new String('*', kb.result.Length);
          return kb.result;
      }

      /// <summary>
      /// Same flow as SetTextBox but reads and writes BitmapTextBox.Value and does not move focus
      /// first.
      /// </summary>
      protected bool SetBitmapTextBox(BitmapTextBox tb, String name, int maxLength, ResultType typWyniku)
      {
          Keyboard kb = Forms.keyboardForm;
          kb.Owner = this;
          switch (typWyniku)
          {
              case ResultType.mDecimal:
                  kb.ShowDialogDecimal(name, tb.Value, 2);
                  if (kb.DialogResult == System.Windows.Forms.DialogResult.OK)
                  {
                      tb.Value = kb.result;
                      return true;
                  }
                  break;
              case ResultType.mInt:
                  kb.ShowDialogInt(name, tb.Value, maxLength);
                  if (kb.DialogResult == System.Windows.Forms.DialogResult.OK)
                  {
                      tb.Value = kb.result;
                      return true;
                  }
                  break;
              case ResultType.mString:
                  kb.ShowDialogString(name, tb.Value, maxLength, KeyboardType.LETTERS, false);
                  if (kb.DialogResult == System.Windows.Forms.DialogResult.OK)
                  {
                      tb.Value = kb.result;
                      return true;
                  }
                  break;
          }
          return false;
      }
        






      /// <summary>
      /// Releases the data provider, the shared bitmaps and the grid statics, and hides the message
      /// box before Application.Exit ends the message loop.
      /// </summary>
      public void CloseApplication()
      {
          DataProvider.Close();
          BitmapProvider.DisposeStatic();
          Grid.DisposeStatic();
          Forms.tmgBox.HideMessageBox();

          Application.Exit();
      }

      private void panelTytul_MouseDown(object sender, MouseEventArgs e)
      {
          // Byte values 254 and above give the unknown text and 253 the no-battery text.
          // Otherwise, a set high bit means charging; if it is clear, the low 7 bits are the
          // percent, so 75 shows 75%.
          byte batteryLifePercent = PDA.BateryLifePercent;
          String percent;
          if (batteryLifePercent >= 254)
              percent = "\n\nStan baterii: ???\n";
          else if (batteryLifePercent == 253)
              percent = "\n\nBrak baterii\n";
          else if ((batteryLifePercent & 128) == 128)
              percent = "\n\nStan baterii: ładowanie\n";
          else
              percent = "\n\nStan baterii: " + (batteryLifePercent & 127) + "%\n";


          stateMessage += percent;

          // Shows the status message built by the last paint, plus the battery line, in the shared
          // message box owned by this form.
          Forms.tmgBox.ShowDialogMessageBox(this, stateMessage, 1u, "Ok", null);

      }
    }
}
