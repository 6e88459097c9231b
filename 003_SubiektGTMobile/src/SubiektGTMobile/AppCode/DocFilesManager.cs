/*
 * Saves, lists, opens and deletes print files of documents. Saved prints go to
 * Settings.Wydruki_path, and prints that are only opened go to the temporary directory. Files are
 * found by their .txt or .pdf extension. Opening goes through the application and parameters set
 * for the file's type, or through the system association when none is set. Test writes a sample
 * TXT or a minimal hand-built PDF when the test file does not exist yet, then opens it the same
 * way.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using Obiekty;
using SGTM.AppCode;

namespace SubiektGTMobile.AppCode
{
    /// <summary>
    /// Pliki wydruków dokumentów (TXT, PDF) zapisywane w katalogu Settings.Wydruki_path.
    /// </summary>
    public static class DocFilesManager
    {
        /// <summary>
        /// Zapisuje wydruk do pliku. Gdy zapisz == false, plik trafia do katalogu tymczasowego
        /// (tylko do otwarcia), w przeciwnym razie do katalogu wydruków.
        /// </summary>
        /// <returns>Ścieżka zapisanego pliku</returns>
        public static string SaveFile(Wydruk wydruk, bool zapisz)
        {
            // With zapisz false, the file lands in the temporary directory only so it can be
            // opened.
            string katalog = zapisz ? Settings.Wydruki_path : Path.GetTempPath();
            if (!Directory.Exists(katalog))
                Directory.CreateDirectory(katalog);

            string path = Path.Combine(katalog, wydruk.GetNazwaPliku());
            // FileMode.Create overwrites an existing print with the same name. The finally block
            // closes the file even when the write throws.
            FileStream fs = new FileStream(path, FileMode.Create);
            try
            {
                fs.Write(wydruk.Data, 0, wydruk.Data.Length);
            }
            finally
            {
                fs.Close();
            }
            return path;
        }

        /// <summary>
        /// Ścieżka zapisanego wydruku dokumentu o podanym numerze albo null, gdy go nie ma.
        /// </summary>
        public static string GetFilePath(string numerDokumentu)
        {
            // '/' in a document number would act as a path separator, so "FS 12/05" becomes "FS
            // 12_05". TXT is checked first, so it wins when both files exist.
            string nazwa = numerDokumentu.Replace('/', '_');
            string path = Path.Combine(Settings.Wydruki_path, nazwa + ".txt");
            if (File.Exists(path))
                return path;
            path = Path.Combine(Settings.Wydruki_path, nazwa + ".pdf");
            if (File.Exists(path))
                return path;
            return null;
        }

        public static string GetFileCreationTime(string path)
        {
            // Day without a leading zero, two-digit month, 24-hour time.
            return File.GetCreationTime(path).ToString("d-MM-yyyy H:mm");
        }

        /// <summary>
        /// Lista zapisanych wydruków: nazwa pliku, data utworzenia, typ (TXT/PDF).
        /// </summary>
        public static DataTable GetWydruki(bool pdf, bool txt)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Nazwa", typeof(string));
            table.Columns.Add("Utworzony", typeof(DateTime));
            table.Columns.Add("Typ", typeof(string));

            // A missing directory gives an empty table that still has its three columns.
            if (!Directory.Exists(Settings.Wydruki_path))
                return table;

            foreach (string path in Directory.GetFiles(Settings.Wydruki_path))
            {
                // The extension is taken without the dot and upper-cased, so "a.pdf" and "a.PDF"
                // both match; files of other types are left out.
                string typ = Path.GetExtension(path).TrimStart('.').ToUpper();
                if ((typ == "PDF" && pdf) || (typ == "TXT" && txt))
                    table.Rows.Add(Path.GetFileName(path), File.GetCreationTime(path), typ);
            }
            return table;
        }

        public static void DeleteFile(string nazwaPliku)
        {
            // The name is relative to the prints directory, as given in the Nazwa column of
            // GetWydruki.
            File.Delete(Path.Combine(Settings.Wydruki_path, nazwaPliku));
        }

        public static void DeleteAll()
        {
            if (!Directory.Exists(Settings.Wydruki_path))
                return;
            foreach (string path in Directory.GetFiles(Settings.Wydruki_path))
            {
                // Here the extension keeps its dot, unlike in GetWydruki. Only TXT and PDF files
                // are deleted; other files stay.
                string typ = Path.GetExtension(path).ToUpper();
                if (typ == ".TXT" || typ == ".PDF")
                    File.Delete(path);
            }
        }

        /// <summary>
        /// Otwiera plik w aplikacji ustawionej dla jego typu (Ustawienia wydruków);
        /// bez ustawionej aplikacji - w aplikacji skojarzonej przez system.
        /// </summary>
        public static void OpenFileInExternalApplication(string path)
        {
            // Every extension other than .PDF uses the TXT settings.
            if (Path.GetExtension(path).ToUpper() == ".PDF")
                Uruchom(Settings.Wydruki_aplikacjaPDF, Settings.Wydruki_paramPDF, path);
            else
                Uruchom(Settings.Wydruki_aplikacjaTXT, Settings.Wydruki_paramTXT, path);
        }

        /// <summary>
        /// Otwiera plik testowy w podanej aplikacji z podanymi parametrami; plik jest tworzony, gdy go nie ma.
        /// </summary>
        public static void Test(string aplikacja, string parametry, string plikTestowy)
        {
            // An existing test file is opened as it is, without being rewritten.
            if (!File.Exists(plikTestowy))
            {
                byte[] dane;
                if (Path.GetExtension(plikTestowy).ToUpper() == ".PDF")
                    dane = Encoding.ASCII.GetBytes(TestowyPdf());
                else
                    dane = Encoding.UTF8.GetBytes("mobilny Subiekt - plik testowy wydruku");
                FileStream fs = new FileStream(plikTestowy, FileMode.Create);
                try
                {
                    fs.Write(dane, 0, dane.Length);
                }
                finally
                {
                    fs.Close();
                }
            }
            Uruchom(aplikacja, parametry, plikTestowy);
        }

        private static void Uruchom(string aplikacja, string parametry, string path)
        {
            if (aplikacja == null || aplikacja.Length == 0)
            {
                Process.Start(path, null);
                return;
            }
            // "(plik)" stands for the quoted file path. Parameters "-v (plik)" with path
            // \Temp\a.pdf give -v "\Temp\a.pdf", and empty parameters pass only the quoted path.
            string args = (parametry == null || parametry.Length == 0) ? "(plik)" : parametry;
            Process.Start(aplikacja, args.Replace("(plik)", "\"" + path + "\""));
        }

        private static string TestowyPdf()
        {
            // Objects are numbered by position from 1, so references such as "2 0 R" depend on
            // this order. /Length 60 equals the characters of the content line, so changing the
            // text needs a new length.
            string[] obiekty = new string[] {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 300 100] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length 60 >>\nstream\nBT /F1 12 Tf 20 50 Td (mobilny Subiekt - plik testowy) Tj ET\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            StringBuilder sb = new StringBuilder("%PDF-1.4\n");
            int[] offsety = new int[obiekty.Length];
            for (int i = 0; i < obiekty.Length; i++)
            {
                // The output is ASCII, so each character counts as one byte. The offset is taken
                // before the "n 0 obj" header, as xref requires.
                offsety[i] = sb.Length;
                sb.Append(i + 1).Append(" 0 obj\n").Append(obiekty[i]).Append("\nendobj\n");
            }
            int xref = sb.Length;
            // The xref table has the free entry 0 plus one entry per object, six in all. Each line
            // is exactly 20 bytes, including the space before "\n".
            sb.Append("xref\n0 ").Append(obiekty.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsety)
                sb.Append(o.ToString("0000000000")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(obiekty.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return sb.ToString();
        }
    }
}
