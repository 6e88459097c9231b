/*
 * Holds application settings as static fields with defaults and persists them to Settings.dat
 * under PDA.Path. ReadFromFile must read values in exactly the order and types SaveToFile writes
 * them, because the binary file carries no field names. Later groups are read in their own try
 * blocks, so an older, shorter file still loads and leaves newer fields at their defaults. Load
 * calls ReadFromFile only when the file exists. The static constructor fills the per-document view
 * dictionary that both methods index and picks the output folder. Separate methods keep a network
 * printer list in the registry as Path0..PathN-1, Count and SelPath values.
 */
using System.IO; 
using System.Data;
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Obiekty;
using System.Collections.Generic;
using SubiektGTMobile.AppCode;

namespace SGTM.AppCode
{
    public class Settings
    {
        public static int KontrahentFind_cechaSerwer = -100;
        public static bool KontrahentFind_useInstynkt = false;
        public static bool KontrahentFind_useSymbol = true;
        public static bool KontrahentFind_useMiejscowosc = false;
        public static bool KontrahentFind_useUlica = false;
        public static bool KontrahentFind_useNIP = false;
        public static int KontrahentFind_grupa = -1;
        public static int KontrahentFind_cecha = -1;
        public static string KontrahentFind_key = "";
        public static int KontrahentFind_poleSortowane = 0;

        public static bool TowarFind_useInstynkt = false;
        public static bool TowarFind_useOpis = false;
        public static bool TowarFind_useNazwa = true;
        public static int TowarFind_rodzaj = -1;
        public static int TowarFind_grupa = -1;
        public static string TowarFind_key = "";
        /// <summary>
        /// TowarFind_nieZerowe and the two poleSortowane fields are read in ReadFromFile's first
        /// try block, so a file that ends before them leaves them at false and 0.
        /// </summary>
        public static bool TowarFind_nieZerowe = false;
        public static int TowarFind_poleSortowane = 0;

        public static int DokumentFind_khId = -1;
        public static int DokumentFind_dokTyp = -1;
        public static int DokumentFind_dokPodtyp;
        /// <summary>
        /// Starts a hundred years before the day the class is initialised, so an unchanged lower
        /// bound reaches far back; ReadFromFile replaces it with the saved date.
        /// </summary>
        public static DateTime DokumentFind_odData = DateTime.Today.AddYears(-100);
        /// <summary>
        /// Has no initializer, so it starts as DateTime.MinValue; its saved day, month and year (1,
        /// 1, 1) still rebuild to a valid date on reading.
        /// </summary>
        public static DateTime DokumentFind_doData;
        public static bool DokumentFind_okresOd = false;
        public static bool DokumentFind_okresDo = false;
        public static bool DokumentFind_nierozliczone = false;
        public static string DokumentFind_khSymbol = "";
        /// <summary>
        /// Written near the end of Settings.dat and read in the final try block, so a file that
        /// ends before it leaves it at 0.
        /// </summary>
        public static int DokumentFind_sortujWg = 0;

        public static bool MoiKontrahenci_moiAuto = false;
        public static string MoiKontrahenci_nazwa = "";
        public static string MoiKontrahenci_miejscowosc = "";
        public static int MoiKontrahenci_grupa = -1;
        public static int MoiKontrahenci_cecha = -1;

        public static int Historia_Kh = 30;
        public static int Historia_Tw = 30;

        /// <summary>
        /// Keyed by document type. The static constructor adds seven entries (0, RS, ZK, PZ, PA,
        /// PAi, WZ), and SaveToFile and ReadFromFile index each one directly, so removing a key
        /// makes both throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<DokumentEnum, DokWidok> TransakcjaSettings_Widok;
        public static bool TransakcjaSettings_szybkaSprzedaz = false;
        public static int TransakcjaSettings_rabat = -1;
        public static bool TransakcjaSettings_pytajORabat = false;

        /// <summary>
        /// MinValue until a saved timestamp is read. Each is stored as six ints from second to
        /// year, so anything below a second is lost on a save and load.
        /// </summary>
        public static DateTime Synchronizacja_twLastSync = DateTime.MinValue;
        public static DateTime Synchronizacja_vipLastSync = DateTime.MinValue;
        public static DateTime Synchronizacja_khLastSync = DateTime.MinValue;
        public static DateTime Synchronizacja_docLastSync = DateTime.MinValue;

		// Parametry: Synchronizacja - Pobieranie nagłówków dokumentów na poziomie Kontrahentów
		public static bool Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz = false;
		public static int Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode = 0;
		/// <summary>
		/// Unlike the other dates, this one is written and read as year, month, day.
		/// </summary>
		public static DateTime Synchronizacja_PobieranieNaglowkowDokumentow_DataOd = new DateTime(1900, 1, 1);

        /// <summary>
        /// These old_ prefixed values are still written and read back, so removing any of them
        /// would shift every later field in Settings.dat.
        /// </summary>
        public static int old_WarunkiKredytowe_przekroczenieLiczbyKredytowanychDok = 0;
        public static int old_WarunkiKredytowe_przekroczenieMaxWartDlaJednegoDok = 0;
        public static int old_WarunkiKredytowe_przekroczenieMaxWartCalegoKred = 0;
        public static int old_WarunkiKredytowe_przekroczenieMaxSpoznienia = 0;

        public static int KhMainGridNr = 0;
        public static int TwMainGridNr = 0;

        public static bool old_ParametryKontrahentow_pozwolenieNaKredytK = false;
        public static int old_ParametryKontrahentow_maxLiczbaDokKred = 0;
        /// <summary>
        /// Both decimal fields are stored as double and cast back to decimal on reading, so a saved
        /// value round-trips through double precision.
        /// </summary>
        public static decimal old_ParametryKontrahentow_maxWartoscDokKred = 0;
        public static decimal old_ParametryKontrahentow_maxWartKred = 0;

		public static bool Grid_naGorzeNazwa=true;
		public static int Grid_fontSize1 = 10;
		public static int Grid_fontSize2 = 8;
		/// <summary>
		/// The Wydruki values are written as one block after the sorting fields; Wydruki_czcionka
		/// is the exception and is written separately, much later.
		/// </summary>
		public static int Wydruki_portDrukarki = 0;
        public static int Wydruki_drukarka = 0;
        /// <summary>
        /// A byte, so it takes one byte in Settings.dat and is read with ReadByte; changing its
        /// type would misalign every later field.
        /// </summary>
        public static byte Wydruki_formatPlikow = 1;
        public static string Wydruki_aplikacjaTXT = "";
        public static string Wydruki_aplikacjaPDF = "";
        public static string Wydruki_paramTXT = "(plik)";
        public static string Wydruki_paramPDF = "(plik)";
        /// <summary>
        /// Not stored in Settings.dat; the static constructor computes it on each run and ends it
        /// with a directory separator.
        /// </summary>
        public static string Wydruki_path;
        public static bool Wydruki_drukuj = false;
        public static bool Wydruki_zapisz = false;
        public static bool Wydruki_otworz = false;
        public static int Wydruki_sortBy = 0;
        public static bool Wydruki_showPDF = true;
        public static bool Wydruki_showTXT = true;
        public static int Wydruki_czcionka = 7;

        /// <summary>
        /// Three flags per document type, held in TransakcjaSettings_Widok. They are saved in the
        /// order cenaBrutto, ogolemBrutto, wartoscBrutto, which differs from their declaration
        /// order.
        /// </summary>
        public class DokWidok
        {
            public bool cenaBrutto;
            public bool wartoscBrutto;
            public bool ogolemBrutto;
        }

        /// <summary>
        /// Runs before any static member is first used, so the dictionary is populated before Load
        /// or SaveToFile index it.
        /// </summary>
        static Settings()
        {
            TransakcjaSettings_Widok = new Dictionary<DokumentEnum, DokWidok>();
            DokWidok widok = new DokWidok();
            widok.cenaBrutto = false;
            widok.wartoscBrutto = true;
            widok.ogolemBrutto = true;
            // The literal 0 converts implicitly to DokumentEnum, giving an extra entry whose flags
            // are saved first, ahead of the named document types.
            TransakcjaSettings_Widok.Add(0, widok);
            // A new instance for each key, so when ReadFromFile sets one type's flags, the others
            // are left unchanged.
            widok = new DokWidok();
            widok.cenaBrutto = false;
            widok.wartoscBrutto = true;
            widok.ogolemBrutto = true;
            TransakcjaSettings_Widok.Add(DokumentEnum.RS, widok);
            widok = new DokWidok();
            widok.cenaBrutto = false;
            widok.wartoscBrutto = true;
            widok.ogolemBrutto = true;
            TransakcjaSettings_Widok.Add(DokumentEnum.ZK, widok);
            widok = new DokWidok();
            widok.cenaBrutto = false;
            widok.wartoscBrutto = true;
            widok.ogolemBrutto = true;
            TransakcjaSettings_Widok.Add(DokumentEnum.PZ, widok);
            // PA and PAi start with all three flags false, while the other entries start with only
            // cenaBrutto false.
            widok = new DokWidok();
            widok.cenaBrutto = false;
            widok.wartoscBrutto = false;
            widok.ogolemBrutto = false;
            TransakcjaSettings_Widok.Add(DokumentEnum.PA, widok);
            widok = new DokWidok();
            widok.cenaBrutto = false;
            widok.wartoscBrutto = false;
            widok.ogolemBrutto = false;
            TransakcjaSettings_Widok.Add(DokumentEnum.PAi, widok);
            widok = new DokWidok();
            widok.cenaBrutto = false;
            widok.wartoscBrutto = true;
            widok.ogolemBrutto = true;
            TransakcjaSettings_Widok.Add(DokumentEnum.WZ, widok);

            // GetDirectoryName is applied twice to PDA.Path; the second call climbs one more
            // level, and the documents folder is looked for under that result.
            string katalog = Path.GetDirectoryName(PDA.Path);
            katalog = Path.GetDirectoryName(katalog);
            // The localized folder name is checked first, then the English one. The subfolder path
            // is built under whichever exists, but the subfolder itself is not created here.
            if (Directory.Exists(Path.Combine(katalog, "Moje dokumenty")))
            {
                // With the separator appended, a file name can be concatenated directly onto the
                // path.
                Wydruki_path = Path.Combine(katalog, "Moje dokumenty", "mobilny Subiekt") + Path.DirectorySeparatorChar;
                return;
            }
            if (Directory.Exists(Path.Combine(katalog, "My documents")))
            {
                Wydruki_path = Path.Combine(katalog, "My Documents", "mobilny Subiekt") + Path.DirectorySeparatorChar;
                return;
            }
            // Reached when neither folder exists; the path still points at the localized name, so
            // callers get a path even though the folder is absent.
            Wydruki_path = Path.Combine(katalog, "Moje dokumenty", "mobilny Subiekt") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Zwraca adres pobrany z rejestru
        /// </summary>
        /// <returns>Adres IP drukarki</returns>
        public static string GetAdresDrukarkiSieciowejFromRegistry()
        {
            // Returns SelPath from the network printer key. If the key is missing, OpenSubKey
            // returns null and the call on it throws, so the catch creates the key with an empty
            // SelPath and a Count of 0 and returns an empty string.
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\IneSoft\\PrintCE\\NetPrinters");
                // If the key exists but has no SelPath value, GetValue yields null and the cast
                // passes that null through as the result.
                return (string)key.GetValue("SelPath");
            }
            catch
            {
                try
                {
                    key = Registry.CurrentUser.CreateSubKey("Software\\IneSoft\\PrintCE\\NetPrinters");
                    key.SetValue("SelPath", "");
                    key.SetValue("Count", 0);
                    return "";
                }
                catch
                {
                    // Returned when the key cannot be created either, so callers get this marker
                    // string instead of an exception.
                    return "błąd";
                }
            }
            finally
            {
                // Runs after each return above and closes whichever key was assigned last.
                if (key != null) key.Close();
            }
        }

        /// <summary>
        /// Zwraca wszystkie adresy z rejestru
        /// </summary>
        /// <returns>DataTable z adresami IP drukarek</returns>
        public static DataTable GetDrukarkiSiecioweToDeleteFromRegistry()
        {
            // Builds a table with one default-named column and one row per registry value whose
            // name starts with "Path". SelPath and Count do not match that prefix, so only printer
            // addresses are listed, in the order GetValueNames returns them.
            DataTable table = new DataTable();
            table.Columns.Add();
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\IneSoft\\PrintCE\\NetPrinters");
                string[] nazwy = key.GetValueNames();
                for (int i = 0; i < nazwy.Length; i++)
                {
                    if (nazwy[i].StartsWith("Path"))
                    {
                        table.Rows.Add(key.GetValue(nazwy[i]));
                    }
                }
                return table;
            }
            catch
            {
                // Any failure, including a missing key where OpenSubKey returns null, gives null
                // instead of a table, so callers must check for it.
                return null;
            }
            finally
            {
                if (key != null) key.Close();
            }
        }

        public static void DeleteDrukarka(string printerName)
        {
            // Keeps the printer values numbered Path0..Path(Count-1) without gaps by moving the
            // last entry into the slot of the deleted one. Example: with Count 3 and Path0=A,
            // Path1=B, Path2=C, deleting A copies C into Path0, deletes Path2 and sets Count to 2.
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\IneSoft\\PrintCE\\NetPrinters", true);
                // Assumes Count matches the number of Path values. There is no catch, so a missing
                // key or Count value reaches the caller as an exception.
                int count = (int)key.GetValue("Count");
                string lastPath = "Path" + (count - 1);
                // GetValueNames returns an array, so changing values inside the loop does not
                // disturb it. The break stops after the first match, so when several entries hold
                // the same name, only one is removed.
                foreach (string nazwa in key.GetValueNames())
                {
                    if (nazwa.StartsWith("Path") && key.GetValue(nazwa).Equals(printerName))
                    {
                        // When the matching entry is already the last one, nothing needs moving
                        // and only the delete below is needed.
                        if (!nazwa.Equals(lastPath))
                        {
                            key.SetValue(nazwa, key.GetValue(lastPath));
                        }
                        key.DeleteValue(lastPath);
                        key.SetValue("Count", count - 1);
                        // Clears the selection when it pointed at the removed printer, so SelPath
                        // does not keep naming a printer that is no longer listed.
                        if (key.GetValue("SelPath").Equals(printerName))
                            key.SetValue("SelPath", "");
                        break;
                    }
                }
            }
            finally
            {
                if (key != null) key.Close();
            }
        }

        /// <summary>
        /// Zwraca wszystkie adresy z rejestru
        /// </summary>
        /// <returns>DataTable z adresami IP drukarek</returns>
        public static DataTable GetDrukarkiSiecioweFromRegistry()
        {
            // Same listing as GetDrukarkiSiecioweToDeleteFromRegistry, but the first two rows are
            // fixed menu entries, so printer addresses start at row index 2.
            DataTable table = new DataTable();
            table.Columns.Add();
            table.Rows.Add("Nowa...");
            table.Rows.Add("Usuń drukarkę...");
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\IneSoft\\PrintCE\\NetPrinters");
                string[] nazwy = key.GetValueNames();
                for (int i = 0; i < nazwy.Length; i++)
                {
                    if (nazwy[i].StartsWith("Path"))
                    {
                        table.Rows.Add(key.GetValue(nazwy[i]));
                    }
                }
                return table;
            }
            catch
            {
                // On failure the whole table, menu rows included, is replaced by null.
                return null;
            }
            finally
            {
                if (key != null) key.Close();
            }
        }

        /// <summary>
        /// Dodaje nowy adres drukarki do rejestru
        /// </summary>
        /// <param name="path">adres drukarki</param>
        public static void AddDrukarkaSiecioweToRegistry(string path)
        {
            // Counts the existing Path values, writes the new address under the next number, then
            // stores the new total in Count. Example: with Path0 and Path1 present, the address
            // goes to Path2 and Count becomes 3.
            RegistryKey key = null;
            try
            {
                // Opened writable. If the key does not exist, OpenSubKey returns null and the call
                // below throws, since there is no catch.
                key = Registry.CurrentUser.OpenSubKey("Software\\IneSoft\\PrintCE\\NetPrinters", true);
                string[] nazwy = key.GetValueNames();
                int counter = 0;
                // The numbering relies on the names running from Path0 without gaps, which
                // DeleteDrukarka maintains. No duplicate check is made, so adding the same address
                // twice lists it twice.
                for (int i = 0; i < nazwy.Length; i++)
                {
                    if (nazwy[i].StartsWith("Path"))
                    {
                        counter++;
                    }
                }
                // The post-increment writes "Path" plus the old counter and leaves counter one
                // higher, which is the new count stored next.
                key.SetValue("Path" + counter++, path);
                key.SetValue("Count", counter);
            }
            finally
            {
                if (key != null) key.Close();
            }
        }

        /// <summary>
        /// Ustawia wybrany adres drukarki
        /// </summary>
        /// <param name="adres">adres drukarki</param>
        public static void SetAdresDrukarkiSieciowej(string adres)
        {
            // Writes SelPath without checking that the address is among the Path values; a missing
            // key reaches the caller as an exception because there is no catch.
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\IneSoft\\PrintCE\\NetPrinters", true);
                key.SetValue("SelPath", adres);
            }
            finally
            {
                if (key != null) key.Close();
            }
        }

        public static void SaveToFile()
        {
            // FileMode.Create truncates any existing file, so every setting is rewritten each time
            // in one fixed sequence that ReadFromFile mirrors. BinaryWriter stores ints as 4
            // bytes, bools as 1 byte and strings with a length prefix.
            BinaryWriter writer = new BinaryWriter(new FileStream(Path.Combine(PDA.Path, "Settings.dat"), FileMode.Create));
            writer.Write(KontrahentFind_cechaSerwer);
            writer.Write(KontrahentFind_useInstynkt);
            writer.Write(KontrahentFind_useMiejscowosc);
            writer.Write(KontrahentFind_useNIP);
            writer.Write(KontrahentFind_useSymbol);
            writer.Write(KontrahentFind_useUlica);
            writer.Write(KontrahentFind_grupa);
            writer.Write(KontrahentFind_cecha);
            writer.Write(KontrahentFind_key);

            writer.Write(TowarFind_useInstynkt);
            writer.Write(TowarFind_useOpis);
            writer.Write(TowarFind_useNazwa);
            writer.Write(TowarFind_rodzaj);
            writer.Write(TowarFind_grupa);
            writer.Write(TowarFind_key);

            writer.Write(MoiKontrahenci_moiAuto);
            writer.Write(MoiKontrahenci_nazwa);
            writer.Write(MoiKontrahenci_miejscowosc);
            writer.Write(MoiKontrahenci_grupa);
            writer.Write(MoiKontrahenci_cecha);

            writer.Write(Historia_Kh);
            writer.Write(Historia_Tw);

            // Entry 0's flags are written as cenaBrutto, ogolemBrutto, wartoscBrutto, and every
            // other entry further down follows the same order.
            writer.Write(TransakcjaSettings_Widok[0].cenaBrutto);
            writer.Write(TransakcjaSettings_Widok[0].ogolemBrutto);
            writer.Write(TransakcjaSettings_Widok[0].wartoscBrutto);
            writer.Write(TransakcjaSettings_szybkaSprzedaz);
            writer.Write(TransakcjaSettings_rabat);
            writer.Write(TransakcjaSettings_pytajORabat);

            // Dates are split into int parts rather than written as ticks; here the order is day,
            // month, year, and the time of day is dropped.
            writer.Write(DokumentFind_doData.Day);
            writer.Write(DokumentFind_doData.Month);
            writer.Write(DokumentFind_doData.Year);
            writer.Write(DokumentFind_dokTyp);
            writer.Write(DokumentFind_khId);
            writer.Write(DokumentFind_odData.Day);
            writer.Write(DokumentFind_odData.Month);
            writer.Write(DokumentFind_odData.Year);
            writer.Write(DokumentFind_nierozliczone);
            writer.Write(DokumentFind_okresOd);
            writer.Write(DokumentFind_okresDo);
            writer.Write(DokumentFind_khSymbol);

            // Synchronization times are written second first and year last. The document timestamp
            // comes further down, after the printing group, and must stay there to match
            // ReadFromFile.
            writer.Write(Synchronizacja_khLastSync.Second);
            writer.Write(Synchronizacja_khLastSync.Minute);
            writer.Write(Synchronizacja_khLastSync.Hour);
            writer.Write(Synchronizacja_khLastSync.Day);
            writer.Write(Synchronizacja_khLastSync.Month);
            writer.Write(Synchronizacja_khLastSync.Year);
            writer.Write(Synchronizacja_twLastSync.Second);
            writer.Write(Synchronizacja_twLastSync.Minute);
            writer.Write(Synchronizacja_twLastSync.Hour);
            writer.Write(Synchronizacja_twLastSync.Day);
            writer.Write(Synchronizacja_twLastSync.Month);
            writer.Write(Synchronizacja_twLastSync.Year);
            writer.Write(Synchronizacja_vipLastSync.Second);
            writer.Write(Synchronizacja_vipLastSync.Minute);
            writer.Write(Synchronizacja_vipLastSync.Hour);
            writer.Write(Synchronizacja_vipLastSync.Day);
            writer.Write(Synchronizacja_vipLastSync.Month);
            writer.Write(Synchronizacja_vipLastSync.Year);

            writer.Write(KhMainGridNr);
            writer.Write(TwMainGridNr);

            writer.Write(old_WarunkiKredytowe_przekroczenieLiczbyKredytowanychDok);
            writer.Write(old_WarunkiKredytowe_przekroczenieMaxSpoznienia);
            writer.Write(old_WarunkiKredytowe_przekroczenieMaxWartCalegoKred);
            writer.Write(old_WarunkiKredytowe_przekroczenieMaxWartDlaJednegoDok);
            writer.Write(old_ParametryKontrahentow_maxLiczbaDokKred);
            writer.Write((double)old_ParametryKontrahentow_maxWartKred);
            writer.Write((double)old_ParametryKontrahentow_maxWartoscDokKred);
            writer.Write(old_ParametryKontrahentow_pozwolenieNaKredytK);
            // From here on, the values are those ReadFromFile reads inside try blocks, so a file
            // ending before them still loads; new fields belong at the end for the same reason.
            writer.Write(TowarFind_nieZerowe);
            writer.Write(KontrahentFind_poleSortowane);
            writer.Write(TowarFind_poleSortowane);

            writer.Write(Settings.Wydruki_aplikacjaPDF);
            writer.Write(Settings.Wydruki_aplikacjaTXT);
            writer.Write(Settings.Wydruki_drukarka);
            writer.Write(Settings.Wydruki_drukuj);
            writer.Write(Settings.Wydruki_formatPlikow);
            writer.Write(Settings.Wydruki_otworz);
            writer.Write(Settings.Wydruki_paramPDF);
            writer.Write(Settings.Wydruki_paramTXT);
            writer.Write(Settings.Wydruki_portDrukarki);
            writer.Write(Settings.Wydruki_zapisz);
            writer.Write(Settings.Wydruki_sortBy);
            writer.Write(Settings.Wydruki_showPDF);
            writer.Write(Settings.Wydruki_showTXT);

            // The document synchronization time sits here, inside the printing group's try block
            // in ReadFromFile, not beside the other three timestamps.
            writer.Write(Synchronizacja_docLastSync.Second);
            writer.Write(Synchronizacja_docLastSync.Minute);
            writer.Write(Synchronizacja_docLastSync.Hour);
            writer.Write(Synchronizacja_docLastSync.Day);
            writer.Write(Synchronizacja_docLastSync.Month);
            writer.Write(Synchronizacja_docLastSync.Year);

			writer.Write(Grid_fontSize1);
			writer.Write(Grid_fontSize2);
			writer.Write(Grid_naGorzeNazwa);
            writer.Write(DokumentFind_dokPodtyp);

            writer.Write(TransakcjaSettings_Widok[DokumentEnum.RS].cenaBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.RS].ogolemBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.RS].wartoscBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.ZK].cenaBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.ZK].ogolemBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.ZK].wartoscBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PZ].cenaBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PZ].ogolemBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PZ].wartoscBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.WZ].cenaBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.WZ].ogolemBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.WZ].wartoscBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PA].cenaBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PA].ogolemBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PA].wartoscBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PAi].cenaBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PAi].ogolemBrutto);
            writer.Write(TransakcjaSettings_Widok[DokumentEnum.PAi].wartoscBrutto);

            writer.Write(Wydruki_czcionka);
            writer.Write(DokumentFind_sortujWg);

			// The last group written; a file that ends before these values leaves them at their
			// defaults when read.
			writer.Write(Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz);
			writer.Write(Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode);
			writer.Write(Synchronizacja_PobieranieNaglowkowDokumentow_DataOd.Year);
			writer.Write(Synchronizacja_PobieranieNaglowkowDokumentow_DataOd.Month);
            writer.Write(Synchronizacja_PobieranieNaglowkowDokumentow_DataOd.Day);
			

            // Closing the writer also closes the FileStream it wraps, flushing buffered data into
            // the file.
            writer.Close();
        }

        public static void ReadFromFile()
        {
            // Opens Settings.dat and reads fields in SaveToFile's order. Up to pozwolenieNaKredytK
            // the reads are unprotected, so a file shorter than that throws to the caller, with
            // the fields read so far already overwritten.
            BinaryReader reader = new BinaryReader(new FileStream(Path.Combine(PDA.Path, "Settings.dat"), FileMode.Open));
            KontrahentFind_cechaSerwer = reader.ReadInt32();
            KontrahentFind_useInstynkt = reader.ReadBoolean();
            KontrahentFind_useMiejscowosc = reader.ReadBoolean();
            KontrahentFind_useNIP = reader.ReadBoolean();
            KontrahentFind_useSymbol = reader.ReadBoolean();
            KontrahentFind_useUlica = reader.ReadBoolean();
            KontrahentFind_grupa = reader.ReadInt32();
            KontrahentFind_cecha = reader.ReadInt32();
            KontrahentFind_key = reader.ReadString();
            TowarFind_useInstynkt = reader.ReadBoolean();
            TowarFind_useOpis = reader.ReadBoolean();
            TowarFind_useNazwa = reader.ReadBoolean();
            TowarFind_rodzaj = reader.ReadInt32();
            TowarFind_grupa = reader.ReadInt32();
            TowarFind_key = reader.ReadString();

            MoiKontrahenci_moiAuto = reader.ReadBoolean();
            MoiKontrahenci_nazwa = reader.ReadString();
            MoiKontrahenci_miejscowosc = reader.ReadString();
            MoiKontrahenci_grupa = reader.ReadInt32();
            MoiKontrahenci_cecha = reader.ReadInt32();

            Historia_Kh = reader.ReadInt32();
            Historia_Tw = reader.ReadInt32();

            // Writes into the DokWidok objects created by the static constructor, so those entries
            // must already exist.
            TransakcjaSettings_Widok[0].cenaBrutto = reader.ReadBoolean();
            TransakcjaSettings_Widok[0].ogolemBrutto = reader.ReadBoolean();
            TransakcjaSettings_Widok[0].wartoscBrutto = reader.ReadBoolean();
            TransakcjaSettings_szybkaSprzedaz = reader.ReadBoolean();
            TransakcjaSettings_rabat = reader.ReadInt32();
            TransakcjaSettings_pytajORabat = reader.ReadBoolean();

            int day = reader.ReadInt32();
            int month = reader.ReadInt32();
            int year = reader.ReadInt32();
            // The DateTime constructor throws if the stored parts do not form a valid date, which
            // ends the whole read because this part has no catch.
            DokumentFind_doData = new DateTime(year, month, day);
            DokumentFind_dokTyp = reader.ReadInt32();
            DokumentFind_khId = reader.ReadInt32();
            day = reader.ReadInt32();
            month = reader.ReadInt32();
            year = reader.ReadInt32();
            DokumentFind_odData = new DateTime(year, month, day);
            DokumentFind_nierozliczone = reader.ReadBoolean();
            DokumentFind_okresOd = reader.ReadBoolean();
            DokumentFind_okresDo = reader.ReadBoolean();
            DokumentFind_khSymbol = reader.ReadString();
            // Each timestamp is rebuilt from second, minute, hour, day, month and year read in
            // that order; a MinValue timestamp reads back as midnight, January 1 of year 1.
            int second, min, hour;
            second = reader.ReadInt32();
            min = reader.ReadInt32();
            hour = reader.ReadInt32();
            day = reader.ReadInt32();
            month = reader.ReadInt32();
            year = reader.ReadInt32();
            Synchronizacja_khLastSync = new DateTime(year, month, day, hour, min, second);
            second = reader.ReadInt32();
            min = reader.ReadInt32();
            hour = reader.ReadInt32();
            day = reader.ReadInt32();
            month = reader.ReadInt32();
            year = reader.ReadInt32();
            Synchronizacja_twLastSync = new DateTime(year, month, day, hour, min, second);
            second = reader.ReadInt32();
            min = reader.ReadInt32();
            hour = reader.ReadInt32();
            day = reader.ReadInt32();
            month = reader.ReadInt32();
            year = reader.ReadInt32();
            Synchronizacja_vipLastSync = new DateTime(year, month, day, hour, min, second);

            KhMainGridNr = reader.ReadInt32();
            TwMainGridNr = reader.ReadInt32();

            old_WarunkiKredytowe_przekroczenieLiczbyKredytowanychDok = reader.ReadInt32();
            old_WarunkiKredytowe_przekroczenieMaxSpoznienia = reader.ReadInt32();
            old_WarunkiKredytowe_przekroczenieMaxWartCalegoKred = reader.ReadInt32();
            old_WarunkiKredytowe_przekroczenieMaxWartDlaJednegoDok = reader.ReadInt32();
            old_ParametryKontrahentow_maxLiczbaDokKred = reader.ReadInt32();
            // Read as double and cast to decimal; the cast throws OverflowException for values
            // outside decimal's range.
            old_ParametryKontrahentow_maxWartKred = (decimal)reader.ReadDouble();
            old_ParametryKontrahentow_maxWartoscDokKred = (decimal)reader.ReadDouble();
            old_ParametryKontrahentow_pozwolenieNaKredytK = reader.ReadBoolean();

            // Each try block covers a group that an older, shorter file may lack. When the stream
            // ends partway, EndOfStreamException is swallowed; fields read before it keep their
            // new values and the rest keep their defaults.
            try
            {
                TowarFind_nieZerowe = reader.ReadBoolean();
                KontrahentFind_poleSortowane =  reader.ReadInt32();
                TowarFind_poleSortowane =  reader.ReadInt32();
            }
            catch { };

            try
            {
                // Printing options, the document sync time, grid fonts, the document subtype and
                // the per-type view flags are read as one group, so a file ending anywhere inside
                // leaves the unread rest of the group unchanged.
                Settings.Wydruki_aplikacjaPDF = reader.ReadString();
                Settings.Wydruki_aplikacjaTXT = reader.ReadString();
                Settings.Wydruki_drukarka = reader.ReadInt32();
                Settings.Wydruki_drukuj = reader.ReadBoolean();
                // One byte, matching the byte written for Wydruki_formatPlikow.
                Settings.Wydruki_formatPlikow = reader.ReadByte();
                Settings.Wydruki_otworz = reader.ReadBoolean();
                Settings.Wydruki_paramPDF = reader.ReadString();
                Settings.Wydruki_paramTXT = reader.ReadString();
                Settings.Wydruki_portDrukarki = reader.ReadInt32();
                Settings.Wydruki_zapisz = reader.ReadBoolean();
                Settings.Wydruki_sortBy = reader.ReadInt32();
                Settings.Wydruki_showPDF = reader.ReadBoolean();
                Settings.Wydruki_showTXT = reader.ReadBoolean();
                second = reader.ReadInt32();
                min = reader.ReadInt32();
                hour = reader.ReadInt32();
                day = reader.ReadInt32();
                month = reader.ReadInt32();
                year = reader.ReadInt32();
                Settings.Synchronizacja_docLastSync = new DateTime(year, month, day, hour, min, second);
				Grid_fontSize1 = reader.ReadInt32();
				Grid_fontSize2 = reader.ReadInt32();
				Grid_naGorzeNazwa = reader.ReadBoolean();
                DokumentFind_dokPodtyp = reader.ReadInt32();

                Settings.TransakcjaSettings_Widok[DokumentEnum.RS].cenaBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.RS].ogolemBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.RS].wartoscBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.ZK].cenaBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.ZK].ogolemBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.ZK].wartoscBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PZ].cenaBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PZ].ogolemBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PZ].wartoscBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.WZ].cenaBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.WZ].ogolemBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.WZ].wartoscBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PA].cenaBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PA].ogolemBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PA].wartoscBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PAi].cenaBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PAi].ogolemBrutto = reader.ReadBoolean();
                Settings.TransakcjaSettings_Widok[DokumentEnum.PAi].wartoscBrutto = reader.ReadBoolean();
            }
            catch { }
            // After an earlier group fails, the stream is at its end, so this block and the next
            // also fail at once and leave their fields untouched.
            try
            {
                Wydruki_czcionka = reader.ReadInt32();
            }
            catch { }
            try
            {
                DokumentFind_sortujWg = reader.ReadInt32();

				Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz = reader.ReadBoolean();
				Settings.Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode = reader.ReadInt32();
				int Synchronizacja_PobieranieNaglowkowDokumentow_DataOd_Year = reader.ReadInt32();
				int Synchronizacja_PobieranieNaglowkowDokumentow_DataOd_Month = reader.ReadInt32();
				int Synchronizacja_PobieranieNaglowkowDokumentow_DataOd_Day = reader.ReadInt32();
				// Built as year, month, day to mirror how SaveToFile wrote it.
				Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd = new DateTime(Synchronizacja_PobieranieNaglowkowDokumentow_DataOd_Year, Synchronizacja_PobieranieNaglowkowDokumentow_DataOd_Month, Synchronizacja_PobieranieNaglowkowDokumentow_DataOd_Day);
            }
            catch { }
            // Closing the reader also closes the FileStream it wraps.
            reader.Close();
        }

        public static void Load()
        {
            // Without the file nothing is read, and every field keeps its initializer or static
            // constructor value.
            if (System.IO.File.Exists(Path.Combine(PDA.Path, "Settings.dat")))
            {
                try
                {
                    ReadFromFile();
                }
                catch (Exception error)
                {
                    // Any read error is shown to the user and swallowed, so startup continues with
                    // whatever mix of saved and default values was assigned before the failure.
                    System.Windows.Forms.MessageBox.Show(error.Message);
                }
            }
        }
    }
}
