/*
 * Sends a print job to a printer on a background thread through PrintCE. The job comes either as
 * bytes or as a file read fully into memory, and is decoded as UTF-8 text. The text is split into
 * pages on form-feed characters, and each non-empty page is drawn in Courier New. The static
 * fields are shared between the caller and the single worker thread, so there is only one job at a
 * time and starting a new one aborts the old. Completion, failure and StopPrinting all report
 * through PrintingFinished: true on success, false otherwise.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using PrintCENET;
using SGTM.AppCode;

namespace SubiektGTMobile.AppCode
{
    public class Printer
    {
        /// <summary>
        /// The success and error cases raise this on the printing thread. StopPrinting raises it
        /// with false on the caller's thread.
        /// </summary>
        public static event PrintingFinished PrintingFinished;
        private static void FirePrintingFinished(bool ok) { if (PrintingFinished != null) PrintingFinished(ok); }
        /// <summary>
        /// Set by PrintAsync and read by StopPrinting. It is not cleared when a job ends normally.
        /// </summary>
        private static Thread printingThread;
        private static byte[] data;
        private static SGTM.MasterForm form;
        public static void PrintAsync(byte[] data, SGTM.MasterForm form)
        {
            // Aborts the running job before its data and form are overwritten. The aborted
            // thread's ThreadAbortException handler ends the document without raising
            // PrintingFinished.
            if (printingThread != null)
                printingThread.Abort();
            Printer.data = data;
            Printer.form = form;

            printingThread = new Thread(new ThreadStart(printThreadFunction));
            printingThread.Start();
        }
        /// <summary>
        /// The file is closed in the finally block even if reading fails. The exception then
        /// reaches the caller and no thread is started.
        /// </summary>
        public static void PrintAsync(String filePath, SGTM.MasterForm form)
        {
            FileStream input = null;
            byte[] data=null;
            try
            {
                input = File.OpenRead(filePath);
                data = new byte[input.Length];
                input.Read(data, 0, System.Convert.ToInt32(input.Length));
            }
            finally
            {
                if (input != null)
                    input.Close();
            }
            if (data != null)
                PrintAsync(data, form);
        }
        /// <summary>
        /// Does nothing when no job has been started. Otherwise the "stopping" message is hidden
        /// and false is reported even if Abort throws.
        /// </summary>
        public static void StopPrinting(SGTM.MasterForm form)
        {
            if (printingThread != null)
            {
                try
                {
                    SGTM.Forms.tmgBox.ShowMessageBox(form, "Trwa przerywanie drukowania...", false, null);
                    printingThread.Abort();
                    printingThread = null;
                }
                finally
                {
                    SGTM.Forms.tmgBox.HideMessageBox();
                    FirePrintingFinished(false);
                }
            }
        }
        /// <summary>
        /// Worker body. It reads the static data and form captured by PrintAsync.
        /// </summary>
        private static void printThreadFunction()
        {
            PrintCENET.PrintCE PC = null;
            try
            {
                PC = new PrintCENET.PrintCE();
                SGTM.Forms.tmgBox.ShowMessageBox(form, "Trwa przesyłanie danych do drukarki...", true, "Przerwij");
                PC.SilentMode = true;
                
                PC.Init("XXXX-XXXX-XXXX-XXXX");
                PC.MeasureUnit = MeasureUnit.kInches;
             
                PrintInfo pi = new PrintInfo();
                pi.bottom_margin = 0;
                pi.color_mode = 0;
                pi.draft_mode = false;
                pi.end_page = -1;
                pi.left_margin = 0;
                pi.paper = 0;
                // The printer port and printer name come from the application settings.
                pi.port = SGTM.AppCode.Settings.Wydruki_portDrukarki;
                pi.portrait = true;
                pi.printer = SGTM.AppCode.Settings.Wydruki_drukarka;
                pi.right_margin = 0;
                pi.start_page = 0;
                pi.top_margin = 1200;

                // Failure is turned into an exception so the general catch below shows the message
                // to the user.
                if (!PC.SilentPrintSetup(IntPtr.Zero, pi))
                {
                    PC.UnInit();
                    throw new Exception("Nie udało się zainicjować drukarki. Sprawdź ustawienia wydruków");
                }

                PC.FontName = "Courier New";
                PC.FontBold  = false;
                PC.FontSize = SGTM.AppCode.Settings.Wydruki_czcionka;
                UTF8Encoding UTF8Encod = new UTF8Encoding();
                string s_data = UTF8Encod.GetString(data, 0, data.Length);

                // For example, "A\fB\f" gives ["A","B",""]. The empty piece is subtracted from
                // ilestron, so the progress shows 2 pages and only 2 pages are started.
                string[] strony = s_data.Split('\f');
                PC.StartDoc();
                int ilestron = strony.Length;
                for(int i=0; i<strony.Length; i++)
                {
                    if(strony[i].Length==0)
                      ilestron--;
                }
                int nrstrony = 1;
                for (int i = 0; i < strony.Length; i++)
                {
                    if(strony[i].Length>0)
                    {
                        // nrstrony is post-incremented, so the first message reads "Strona 1 z 2".
                        SGTM.Forms.tmgBox.ShowMessageBox(form, "Trwa przesyłanie danych do drukarki...\n\nStrona " + nrstrony++ + " z " + ilestron, true, "Przerwij");
                        PC.StartPage();
                        // The whole page text is drawn at the origin; line layout is left to
                        // PrintCE.
                        PC.DrawText(strony[i], 0, 0);
                    }
                } 

                PC.EndDoc();
                SGTM.Forms.tmgBox.HideMessageBox();
                FirePrintingFinished(true);
                if (PC != null)
                    PC.UnInit();

            }
            catch (ThreadAbortException)
            {
                if (PC != null)
                {
                    PC.EndDoc();
                    PC.UnInit();
                }
            }
            catch (Exception E)
            {
                if (PC != null)
                {
                    PC.EndDoc();
                    PC.UnInit();
                }
                SGTM.Forms.tmgBox.ShowDialogMessageBox((Form)form, "Wystąpił błąd: \n" + E.Message, 1, "Ok", null);
                FirePrintingFinished(false);
            }
        }
    }
}
