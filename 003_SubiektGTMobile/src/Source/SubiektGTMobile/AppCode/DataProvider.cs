/*
 * Holds the shared server connection, local database and API objects as static state, and drives
 * startup, login and shutdown. Start must run first: it creates the server connection, loads
 * settings and user info, and builds the ConnProvider the other methods use. Loguj either logs in
 * on the server, checks the company database, then opens, converts and synchronises the local
 * database, or, without a connection, opens the local database alone. Opening the local database
 * runs StartAPIs, which fills the API properties. Close saves settings, records whether
 * uninstalling is allowed and closes the local database.
 */
using System;
using System.Windows.Forms;

namespace SGTM.AppCode
{
    public class LoginException: Exception
    {
        public LoginException()
            : base()
        {
        }
    }

    /// <summary>
    /// Raised by offline handlers such as WydrukAPI.RunOffline when a function has no local source.
    /// </summary>
    public class NotAvaibleOfflineException : Exception
    {
        public NotAvaibleOfflineException()
            : base()
        {
        }

        public NotAvaibleOfflineException(string message)
            : base(message)
        {
        }
    }

    public class DataProvider
    {
        /// <summary>
        /// Single server connection, created in Start and shared by ConnProvider and every API
        /// object built in StartAPIs.
        /// </summary>
        private static SubiektGTConnection subiektGTConnection;
        /// <summary>
        /// Stays null until a password opens the local database; ChangePassword uses this to decide
        /// whether it must open it first.
        /// </summary>
        private static SubiektGTMobile.localDB.DataBase db;
        private static ConnProvider connProvider;


        /// <summary>
        /// Rebuilt together in StartAPIs each time the local database is opened or re-keyed, so
        /// these properties are null before the first successful local login.
        /// </summary>
        private static SubiektGTMobile.AppCode.KontrahentAPI khAPI;
        private static SubiektGTMobile.AppCode.TowarAPI twAPI;
        private static SubiektGTMobile.AppCode.DokumentAPI dokAPI;
        private static SubiektGTMobile.AppCode.WydrukAPI wydrAPI;
        private static SynchronizationAPI syncAPI;

        public static SubiektGTMobile.AppCode.KontrahentAPI KhAPI
        {
            get { return khAPI; }
        }

        public static SubiektGTMobile.AppCode.TowarAPI TwAPI
        {
            get { return twAPI; }
        }

        public static SubiektGTMobile.AppCode.DokumentAPI DokAPI
        {
            get { return dokAPI; }
        }

        public static SubiektGTMobile.AppCode.WydrukAPI WydrAPI
        {
            get { return wydrAPI; }
        }

        public static SynchronizationAPI SyncAPI
        {
            get { return syncAPI; }
        }

        public static ConnProvider ConnProvider
        {
            get { return connProvider; }
        }

        /** Inicjalizuje połączenie z serwerem i tworzy obiekt connProvider*/
        public static void Start()
        {
            // The connection must exist before ConnProvider wraps it, and UserInfo is loaded
            // before ConnProvider is built.
            subiektGTConnection = new SubiektGTConnection();
            Settings.Load();
            Grid.SetWyglad(Settings.Grid_fontSize1, Settings.Grid_fontSize2, Settings.Grid_naGorzeNazwa);

            UserInfo.Load();
            connProvider = new ConnProvider(subiektGTConnection);
        }

        /** Zamyka połaczenie z serwerem*/
        public static void Close()
        {
            Settings.SaveToFile();

            // Skipped when the local tables were never set up; otherwise PDA is told whether every
            // document has been synchronised.
            if (SubiektGTMobile.localDB.LocalDatabase.Kontrahenci != null && SubiektGTMobile.localDB.LocalDatabase.Dokumenty != null)
            {
                PDA.UninstallPossible(DokAPI.AllSynchronized());
            }

            if (db != null)
            {
                db.CloseDatabase();
            }
        }

        /// <summary>
        /// Connects to the saved address and rejects servers that refuse the connection or whose
        /// version this client does not allow, marking BAD_VERSION. It then logs in and keeps the
        /// connection only for a proper role. Any failure returns false, except a ServerException
        /// with the message "Loguj", which reaches the caller.
        /// </summary>
        public static bool SprawdzHasloIZaloguj(string haslo)
        {
            try
            {
                if (subiektGTConnection.Connect(UserInfo.IP, UserInfo.Port))
                {
                    serwer.test.APPVersion apv = subiektGTConnection.WersjaSerwera();
                    if (!apv.ServerAllowConnection || !Globals.AllowConnection(apv.ProductVersion))
                    {
                        connProvider.SetConnState(ConnectionState.BAD_VERSION, null);
                        return false;
                    }

                    string rola = subiektGTConnection.Loguj(haslo);

                    if (Rola.IsProperRole(rola))
                    {
                        connProvider.SetConnState(ConnectionState.CONNECTED, null);
                        return true;
                    }
                    else
                    {
                        subiektGTConnection.closeConnection();
                        return false;
                    }
                }
                else
                    return false;
            }
            catch (ServerException e)
            {
                if (e.Message.Equals("Loguj"))
                    throw;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The address is saved before the reconnect, so later starts use it as well.
        /// </summary>
        public static void SaveConnSettingsAndConnect(string ip, int port)
        {
            UserInfo.IP = ip;
            UserInfo.Port = port;
            UserInfo.Save();
            connProvider.Disconnect();
            connProvider.TryConnect();
        }

        /// <summary>
        /// Re-keys the local database from oldPass to newPass. With no database open, oldPass opens
        /// it first, and a wrong old password returns false. On success the APIs are rebuilt around
        /// the re-keyed database. Only the already-open branch stores newPass in TempData.Password;
        /// Loguj stores it afterwards through ZapiszDane.
        /// </summary>
        public static bool ChangePassword(string oldPass, string newPass)
        {
            bool success;
            if (db == null)
            {
                if (OpenLocalDB(oldPass))
                {
                    success = db.zmienHaslo(newPass);
                    if (success)
                    {
                        StartAPIs();
                    }
                    return success;
                }
                else
                    return false;
            } 
            success = db.zmienHaslo(newPass);
            if (success)
            {
                TempData.Password = newPass;
                StartAPIs();
            }
            return success;
        }

        /// <summary>
        /// Status codes: 0 logged in, -1 offline work declined after a version mismatch, 1 wrong
        /// password or role or failed password change, 3 offline before any online login saved
        /// dictionaries and parameters, 4 refused to clear data of another company database, 5
        /// local data conversion failed.
        /// </summary>
        public static int Loguj(string haslo, Form parent)
        {
            // If the user accepts, the state stays BAD_VERSION rather than CONNECTED, so execution
            // falls through to the offline branch below.
            if (connProvider.IsConnected == ConnectionState.BAD_VERSION)
            {
                DialogResult r = SGTM.Forms.tmgBox.ShowDialogMessageBox(parent, "Wersje klienta i serwera nie są zgodne. Czy chcesz pracować w off-line?", 2, "Tak", "Nie");
                if (r != DialogResult.OK)
                {
                    return -1;
                }
                else
                    SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa logowanie...", false, null);
            }

            // When not yet connected, it waits about three seconds and checks the state again; if
            // it is still not CONNECTED, login goes offline.
            if (connProvider.IsConnected != ConnectionState.CONNECTED)
                System.Threading.Thread.Sleep(2998);
            if (connProvider.IsConnected == ConnectionState.CONNECTED)
            {
                try
                {
                    string rola = subiektGTConnection.Loguj(haslo);
                    if (Rola.IsProperRole(rola))
                    {
                        // Runs before the local database is opened, because a different company
                        // database leads to the local file being deleted.
                        if (!SprawdzZgodnoscPodmiotu(parent))
                        {
                            connProvider.Disconnect();
                            connProvider.TryConnect();
                            return 4;
                        }

                        // The local database is opened with the same password as the server login;
                        // success also rebuilds all API objects.
                        if (LoginToLocalDB(haslo))
                        {
                            try
                            {
                                Konwertuj(parent);
                            }
                            catch (Exception e4)
                            {
                                SGTM.Forms.tmgBox.ShowDialogMessageBox(parent, e4.Message, 1, "Ok", null);
                                connProvider.Disconnect();
                                connProvider.TryConnect();
                                return 5;
                            }
 
                            // Pending local changes go to the server and dictionaries refresh only
                            // after conversion, so synchronisation works on the converted local
                            // database.
                            SyncAPI.SendAllChangesToServerAndUpdateSlowniki();
                            // Writes the settings file only when the server value differs.
                            if (Settings.KontrahentFind_cechaSerwer != subiektGTConnection.cechaKh)
                            {
                                Settings.KontrahentFind_cechaSerwer = subiektGTConnection.cechaKh;
                                Settings.SaveToFile();
                            }
                            // Saving the login data sets SlownikiIParametryOK, which later offline
                            // logins require.
                            ZapiszDane(haslo, rola);

                            return 0;
                        }
                        else
                        {
                            // The server password did not open the local database, so the user is
                            // asked for the previous password and the database is re-keyed to the
                            // current one.
                            SGTM.Forms.tmgBox.ShowDialogMessageBox(parent, "Niepoprawne hasło do lokalnej bazy danych\nNależy podać stare hasło", 1, "Ok", null);
                            Keyboard keyboard = Forms.keyboardForm;
                            keyboard.Owner = parent;
                            keyboard.ShowDialogString("Stare hasło", "", 40, KeyboardType.SMALL_LETTERS, true);
                            if (keyboard.DialogResult == DialogResult.OK)
                            {
                                string oldPass = keyboard.result;
                                SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa próba zmiany hasła", false, null);
                                // On success the database is open under the new password with the
                                // APIs rebuilt, so the same conversion, sync and save steps follow
                                // as above.
                                if (ChangePassword(oldPass, haslo))
                                {
                                    SGTM.Forms.tmgBox.ShowMessageBox(parent, "Hasło zostało zmienione, trwa logowanie...", false, null);
                                    try
                                    {
                                        Konwertuj(parent);
                                    }
                                    catch (Exception e5)
                                    {
                                        SGTM.Forms.tmgBox.ShowDialogMessageBox(parent, e5.Message, 1, "Ok", null);
                                        connProvider.Disconnect();
                                        connProvider.TryConnect();
                                        return 5;
                                    }
                                   
                                    SyncAPI.SendAllChangesToServerAndUpdateSlowniki();
                                    if (Settings.KontrahentFind_cechaSerwer != subiektGTConnection.cechaKh)
                                    {
                                        Settings.KontrahentFind_cechaSerwer = subiektGTConnection.cechaKh;
                                        Settings.SaveToFile();
                                    }
                                    ZapiszDane(haslo, rola);

                                    return 0;
                                }
                                else
                                {
                                    connProvider.Disconnect();
                                    connProvider.TryConnect();
                                    return 1;
                                }
                            }
                            else
                            {
                                connProvider.Disconnect();
                                connProvider.TryConnect();
                                return 1;
                            }
                        }
                    }
                    else
                        return 1;
                }
                catch (ServerException)
                {
                    // Server and local database errors propagate without a reconnect; any other
                    // error resets the connection before being rethrown.
                    throw;
                }
                catch (System.Data.SqlServerCe.SqlCeException)
                {
                    throw;
                }
                catch (Exception)
                {
                    connProvider.Disconnect();
                    connProvider.TryConnect();
                    throw;
                }
            }
            else
            {
                try
                {
                    // No sync and no saving of login data happen offline; only the session values
                    // in TempData are set.
                    if (UserInfo.SlownikiIParametryOK)
                    {
                        if (LoginToLocalDB(haslo))
                        {
                            try
                            {
                                Konwertuj(parent);
                            }
                            catch (Exception e4)
                            {
                                SGTM.Forms.tmgBox.ShowDialogMessageBox(parent, e4.Message, 1, "Ok", null);
                                return 5;
                            }

                            TempData.Password = haslo;
                            TempData.CanLogIn = true;
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return 3;
                    }
                }
                catch (System.Data.SqlServerCe.SqlCeException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// A wrong password surfaces as SqlCeException and is reported as false; db then keeps its
        /// previous value, because the assignment never runs.
        /// </summary>
        private static bool OpenLocalDB(string password)
        {
            try
            {
                db = new SubiektGTMobile.localDB.DataBase(System.IO.Path.Combine(PDA.Path, "SubiektGT.sdf"), password);
                return true;
            }
            catch (System.Data.SqlServerCe.SqlCeException)
            {
                return false;
            }
        }

        /// <summary>
        /// LocalDatabase.init must come first because API constructors, such as WydrukAPI's, read
        /// LocalDatabase.Dokumenty and LocalDatabase.DataBase.
        /// </summary>
        private static void StartAPIs()
        {
            SubiektGTMobile.localDB.LocalDatabase.init(db);
            khAPI = new SubiektGTMobile.AppCode.KontrahentAPI(subiektGTConnection, connProvider);
            twAPI = new SubiektGTMobile.AppCode.TowarAPI(subiektGTConnection, connProvider);
            dokAPI = new SubiektGTMobile.AppCode.DokumentAPI(subiektGTConnection, connProvider);
            wydrAPI = new SubiektGTMobile.AppCode.WydrukAPI(subiektGTConnection, connProvider);
            syncAPI = new SynchronizationAPI(subiektGTConnection, connProvider);
        }

        private static bool LoginToLocalDB(string password)
        {
           
            if (OpenLocalDB(password))
            {
                StartAPIs();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Converts the local database from the stored program version to the client version. The
        /// new version is saved only if the conversion does not throw, so a failed conversion runs
        /// again at the next login.
        /// </summary>
        private static void Konwertuj(Form parent)
        {
            SubiektGTMobile.AppCode.Konwersja.Konwertuj(UserInfo.WersjaProgramu, Globals.WersjaKlienta, db, parent);
            UserInfo.WersjaProgramu = Globals.WersjaKlienta;
            UserInfo.Save();
        }

        /// <summary>
        /// Returns true when no GUID is stored yet or it matches the server's. Otherwise the user
        /// confirms a wipe: grid selections are reset, the local database file is deleted, and the
        /// new GUID and current client version are saved, so the next Konwertuj starts from the
        /// current version. False means the user refused.
        /// </summary>
        private static bool SprawdzZgodnoscPodmiotu(Form parent)
        {
            if (UserInfo.DataBaseGUID.Length > 0 && !UserInfo.DataBaseGUID.Equals(subiektGTConnection.dataBaseGUID))
            {
                SGTM.Forms.tmgBox.ShowDialogMessageBox(parent, "Połączyłeś się z innym podmiotem niż ostatnio. Kontynuacja logowania spowoduje wyczyszczenie danych mobilnego Subiekta zapisanych na PDA.\nKontynuować?", 2, "Tak", "Nie");
                if (SGTM.Forms.tmgBox.DialogResult == DialogResult.OK)
                {
                    SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa usuwanie danych...", false, null);
                    Settings.KhMainGridNr = 0;
                    Settings.TwMainGridNr = 0;
                    Settings.SaveToFile();

                    SubiektGTMobile.localDB.DataBase.deleteDatabase(System.IO.Path.Combine(PDA.Path, "SubiektGT.sdf"));
                    UserInfo.DataBaseGUID = subiektGTConnection.dataBaseGUID;
                    UserInfo.WersjaProgramu = Globals.WersjaKlienta;
                    UserInfo.Save();
                    SGTM.Forms.tmgBox.ShowMessageBox(parent, "Usunięto. Trwa logowanie...", false, null);
                    
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Values reported by the server are persisted in UserInfo; the password and login flags go
        /// only into TempData for the session.
        /// </summary>
        private static void ZapiszDane(string haslo, string rola)
        {
            UserInfo.DataBaseGUID = subiektGTConnection.dataBaseGUID;
            UserInfo.Role = rola;
            UserInfo.MagID = subiektGTConnection.idMag;
            UserInfo.EmailOK = subiektGTConnection.emailOK;
            UserInfo.SlownikiIParametryOK = true;
            TempData.Password = haslo;
            TempData.Blocked = false;
            TempData.CanLogIn = true;
            UserInfo.Save();
        }

    }

}
