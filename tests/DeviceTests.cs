/*
 * Runs the program's device-facing code for real. It checks that files and settings are found from
 * PDA.Path, that MakeCall appends to a phone log, that ConnProvider reports the network, and that
 * printing reports a licence refusal. That refusal arrives through the message box and the
 * PrintingFinished event. The printer test starts MasterForm on its own thread and swaps the
 * message-box delegate for one print only, restoring it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SGTM;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;
using Xunit;

// What the program meets on the device: paths beside the program, the art, the phone, the network, the printer.
public class DeviceTests
{
    [Fact]
    public void Startup_LoadsTheArtAndSettingsBesideTheProgram()
    {
        Assert.True(File.Exists(Path.Combine(PDA.Path, "SubiektGTMobile.exe")));

        BitmapProvider.Initialize();
        Assert.Equal((int)(219 * PDA.ScaleFactor), BitmapProvider.bitmaps[74].Width);

        // The documents folder is two directory levels above PDA.Path.
        string documents = Path.GetDirectoryName(Path.GetDirectoryName(PDA.Path));
        Assert.StartsWith(documents + Path.DirectorySeparatorChar, Settings.Wydruki_path);
        Assert.EndsWith("mobilny Subiekt" + Path.DirectorySeparatorChar, Settings.Wydruki_path);
    }

    [Fact]
    public void MakeCall_WritesTheNumberToThePhoneLogBesideTheProgram()
    {
        // Six digits taken from the clock tick make the number unlikely to match a line left in
        // the log by an earlier run.
        string number = "+48 601 " + (DateTime.Now.Ticks % 1000000).ToString("000000");

        PDA.MakeCall(number, false);

        Assert.EndsWith(" " + number, File.ReadAllLines(Path.Combine(PDA.Path, "phone.log")).Last());
    }

    [Fact]
    public void ConnectionWatch_ReportsTheNetwork()
    {
        ConnProvider provider = new ConnProvider(new SubiektGTConnection());

        DateTime until = DateTime.Now.AddSeconds(10);
        // Polls every 50 ms for up to 10 s, because the network may not be reported yet right
        // after construction.
        while (!provider.HasNetwork && DateTime.Now < until)
            Thread.Sleep(50);

        Assert.True(provider.HasNetwork);
    }

    [Fact]
    public void Printer_ReportsThePrintCELicenceRefusal()
    {
        // the form runs on its own message loop, as in the program, and stays open for the other tests
        MasterForm form = null;
        ManualResetEvent shownEvent = new ManualResetEvent(false);
        Thread ui = new Thread(() =>
        {
            form = new MasterForm();
            form.Shown += (sender, e) => shownEvent.Set();
            Application.Run(form);
        });
        // A background thread does not keep the test process alive while the form's message loop
        // runs.
        ui.IsBackground = true;
        ui.Start();
        Assert.True(shownEvent.WaitOne(10000));

        TransparentMsgBox box = Forms.tmgBox; // the program creates its message box with its first screens
        TransparentMsgBox.MessageDlgDelegate shown = TransparentMsgBox.dlgMsgDel;
        string reported = null;
        bool? finished = null;
        ManualResetEvent finishedEvent = new ManualResetEvent(false);
        // Captures the message and answers OK, so no dialog waits for a user.
        TransparentMsgBox.dlgMsgDel = (parent, message, buttons, b1, b2, sa) => { reported = message; return DialogResult.OK; };
        PrintingFinished onFinished = ok => { finished = ok; finishedEvent.Set(); };
        Printer.PrintingFinished += onFinished;
        try
        {
            // Two pages split by a form feed. The outcome arrives through PrintingFinished, so the
            // test waits on the event.
            Printer.PrintAsync(Encoding.UTF8.GetBytes("Strona 1\fStrona 2"), form);

            Assert.True(finishedEvent.WaitOne(20000));
        }
        finally
        {
            Printer.PrintingFinished -= onFinished;
            TransparentMsgBox.dlgMsgDel = shown;
        }

        // False means the printer reported a failed print rather than a finished one.
        Assert.False(finished);
        Assert.StartsWith("Wystąpił błąd", reported);
        Assert.Contains("licence", reported);
    }
}
