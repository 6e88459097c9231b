using System;
using SubiektGTMobile;
using SubiektGTMobile.AppCode;
using SubiektGTMobile.localDB;
using System.Globalization;


namespace SGTM.AppCode
{
    public static class Globals
    {
        /// <summary>
        /// Zmienna przechowująca CultureInfo
        /// </summary>
        public static CultureInfo ci = new CultureInfo("pl-PL");
        public static CultureInfo ci_print = new CultureInfo("pl-PL");

        /// <summary>
        /// Wersja klienta do porównywania z wersją na serwerze
        /// </summary>
        public static string ver;

        /// <summary>
        /// Numer wersji klienta (majorVersion, minorVersion, build)
        /// </summary>
        public static string WersjaKlienta = "1.3.1";

        /// <summary>
        /// Opóźnienie przed wykonaniem kolejnego pingu, nie należy ustawiać ponizej 100
        /// </summary>
        public static int deltaPing = 100;
        /// <summary>
        /// Kod błędu do wysłania na serwer w SubiektGTConnection
        /// </summary>
        public static int ErrorId;
        /// <summary>
        /// Liczba stron do wczytania w jednej porcji
        /// </summary>
        public static int liczbaStronWPorcji = 5;



        public static string emailPattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
        /// <summary>
        /// Wersja BETA
        /// </summary>
        public static bool Beta = false;

        /// <summary>
        /// Accepts a server version of 1.3 or newer: "1.2.9" gives false, while "1.3" and "2.0"
        /// give true. A missing minor part counts as 0, so "1" is rejected. Null throws, and an
        /// empty or non-numeric part throws FormatException.
        /// </summary>
        public static bool AllowConnection(string serverVer)
        {
            string[] tSplit = serverVer.Split('.');
            int majVer, minVer;
            majVer = Int32.Parse(tSplit[0]);
            minVer = (tSplit.Length > 1) ? Int32.Parse(tSplit[1]) : 0;
            if (tSplit.Length > 2) int.Parse(tSplit[2]);

            if (majVer > 1) return true;
            if (majVer < 1) return false;
            if (minVer > 3) return true;
            if (minVer < 3) return false;
            return true;//build
        }

        static Globals()
        {
            // Only the print culture drops digit grouping, so 1234,5 prints as one block while ci
            // keeps the pl-PL grouping.
            ci_print.NumberFormat.NumberGroupSeparator = "";
            System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            // Only the revision comes from the assembly. The rest of the text is fixed.
            ver = "1.3 SP 1 build: " + a.GetName().Version.Revision + " WM";
        }
    }
}
