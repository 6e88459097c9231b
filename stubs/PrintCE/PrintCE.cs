// Stand-in for the PrintCE printer driver library (PrintCENET.PrintCE, PrintInfo), a licensed
// Windows CE library that can't be had here; the project holds its enums and exceptions.
// Init(key) is its licence check and this stand-in refuses every key, so printing through
// PrintCE ends there (Printer reports the error); without a licence nothing else prints either.
using System;

namespace PrintCENET
{
    public class PrintInfo
    {
        public int printer;
        public int port;
        public int paper;
        public bool portrait;
        public int color_mode;
        public bool draft_mode;
        public int start_page;
        public int end_page;
        public int left_margin;
        public int top_margin;
        public int right_margin;
        public int bottom_margin;
    }

    public class PrintCE
    {
        public bool SilentMode { get; set; }
        public MeasureUnit MeasureUnit { get; set; }
        public string FontName { get; set; }
        public bool FontBold { get; set; }
        public int FontSize { get; set; }

        public void Init(string key)
        {
            throw new UnauthorizedAccessException("PrintCE: licence key refused");
        }

        public void UnInit()
        {
        }

        // Never initialized (no key is accepted), so no printer can be set up and nothing is drawn.
        public bool SilentPrintSetup(IntPtr parent, PrintInfo info)
        {
            return false;
        }

        public void StartDoc()
        {
            throw NotInitialized();
        }

        public void StartPage()
        {
            throw NotInitialized();
        }

        public void DrawText(string text, double x, double y)
        {
            throw NotInitialized();
        }

        public void EndDoc()
        {
        }

        private static Exception NotInitialized()
        {
            return new InvalidOperationException("PrintCE is not initialized");
        }
    }
}
