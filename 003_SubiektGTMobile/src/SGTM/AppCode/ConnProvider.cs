/*
 * Keeps the device's network and server session state: a background monitor polls the system
 * connection count once a second, and when a network appears it starts a worker thread that
 * connects to the server, checks the server version and logs in with the stored password. Results
 * go out through the static connectivityChanged and networkStatusChanged events, so every
 * subscriber sees state changes from every instance. While a session is CONNECTED, the monitor
 * pings the server at a configured interval and reconnects when a ping throws. The monitor always
 * calls Disconnect before TryConnect, since TryConnect starts a new worker without stopping a
 * running one and Disconnect aborts only the latest worker.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Status;
using serwer.test;
using static SGTM.AppCode.DataProvider;

namespace SGTM.AppCode
{
    public class ConnProvider
    {
        /// <summary>
        /// Reads the system count of active connections; a value above zero is treated as network
        /// available.
        /// </summary>
        private SystemState systemState = new SystemState(SystemProperty.ConnectionsCount);
        private DateTime lastPing = DateTime.Now;
        /// <summary>
        /// Handler lists are static, so handlers added through any instance receive notifications
        /// raised by every instance.
        /// </summary>
        private static ConnectivityChanged connectivityHandlers;
        private static NetworkStatusChanged networkStatusHandlers;

        /// <summary>
        /// Used only by the monitor thread to detect a change between two polls.
        /// </summary>
        bool lastStatus;
        bool newStatus;
        bool connected;
        public static event ConnectivityChanged connectivityChanged
        {
            add
            {
                connectivityHandlers += value;
            }
            remove
            {
                connectivityHandlers -= value;
            }
        }
        public static event NetworkStatusChanged networkStatusChanged
        {
            add
            {
                networkStatusHandlers += value;
            }
            remove
            {
                networkStatusHandlers -= value;
            }
        }

        /// <summary>
        /// Written by both the monitor thread and the connecting worker; it stays DISCONNECTED
        /// until the first state change.
        /// </summary>
        private ConnectionState isConnected = ConnectionState.DISCONNECTED;
        public ConnectionState IsConnected
        {
            get { return isConnected; }
        }

        public Boolean HasNetwork
        {
            get { return connected; }
        }

        /// <summary>
        /// Stores the state before raising the event, so a handler that reads IsConnected sees the
        /// new value; within this class only BAD_PASSWORD calls pass a message.
        /// </summary>
        public void SetConnState(ConnectionState state, String message)
        {
            isConnected = state;
            if (connectivityHandlers != null)
                connectivityHandlers(state, message);
        }

        private void SetNetworkStatus(Boolean conected)
        {
            connected = conected;
            if (networkStatusHandlers != null)
                networkStatusHandlers(conected);
        }

        /// <summary>
        /// Asks the connection manager for an internet connection if none is up, then starts the
        /// monitor; sgtConn is assigned before the thread starts because the monitor's Disconnect
        /// calls close it.
        /// </summary>
        public ConnProvider(SubiektGTConnection sGTConn) 
        {
            ConnectionManager manager = new ConnectionManager();
            if (manager.ConnectionStatus != ConnectionStatus.Connected)
            {
                manager.EstablishConnection(Destination.Internet);
            }
            sgtConn = sGTConn;
            Thread netStatusThread = new Thread(CheckStatus_WM5);
            // Background, so the monitor's endless loop does not keep the process alive.
            netStatusThread.IsBackground = true;
            netStatusThread.Name = "ConnectionMonitor";
            netStatusThread.Start();
        }

        private void CheckStatus_WM5()
        { 
            // Starts from no network, so the first poll that sees a connection counts as a change
            // and triggers a connect.
            SetNetworkStatus(false);
            lastStatus = false;
            while (true)
            {
                newStatus = (int)systemState.CurrentValue > 0;
                if (newStatus != lastStatus)
                {
                    // Network came up: any half-open session is dropped before a fresh connecting
                    // worker starts.
                    if (newStatus == true)
                    {
                        SetNetworkStatus(true);
                        Disconnect();
                        TryConnect();
                    }
                    else if (lastStatus == true)
                    {
                        SetNetworkStatus(false);
                        Disconnect();
                    }
                    lastStatus = newStatus;
                }
                // Pings only while the session is CONNECTED, at most once per Globals.deltaPing
                // seconds; for example, with a value of 30 a ping happens about every 30 s, plus
                // up to one poll second.
                if (newStatus == true && isConnected == ConnectionState.CONNECTED)
                {
                    if ((lastPing.AddSeconds(Globals.deltaPing)) < DateTime.Now)
                    {
                        try
                        {
                            // A result of 1 ends the session as USER_INACTIVE and breaks out of
                            // the loop, so network changes are no longer watched after that.
                            if (sgtConn.Ping() == 1)
                            {
                                Disconnect();
                                SetConnState(ConnectionState.USER_INACTIVE, null);
                                break;
                            }
                            else lastPing = DateTime.Now;
                        }
                        catch (Exception exc)
                        {
                            // A failed ping leaves lastPing unchanged, so once the new worker
                            // reaches CONNECTED the next poll pings again at once.
                            Disconnect();
                            TryConnect();
                        }
                    }
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Makes a single synchronous attempt on the calling thread and returns the raw connect
        /// result: true even when the version check ends in BAD_VERSION, and false when the version
        /// query throws, which leaves the state at CONNECTING.
        /// </summary>
        public Boolean TryConnectOnce(String ip, Int32 port)
        {
            Disconnect();
            SetConnState(ConnectionState.CONNECTING, null);
            Boolean connected = sgtConn.Connect(ip, port);
            if (connected)
            {
                try
                {
                    APPVersion version = sgtConn.WersjaSerwera();
                    // Either the server refusing connections or Globals rejecting its product
                    // version blocks the session.
                    if (version.ServerAllowConnection == false || Globals.AllowConnection(version.ProductVersion) == false)
                    {
                        SetConnState(ConnectionState.BAD_VERSION, null);
                    }
                    else
                    {
                        SetConnState(ConnectionState.CONNECTED, null);
                    
                    }
                }
                catch { return false; }
            }
            else
            {
                SetConnState(ConnectionState.DISCONNECTED, null);
            }
            return connected;
        }

        private Thread connectingThread;
        private SubiektGTConnection sgtConn;

        /// <summary>
        /// Worker body started by TryConnect: it retries once a second while user data exists and
        /// the account is not blocked, and returns after the first connect that reaches a final
        /// state.
        /// </summary>
        public void ConnectingThread()
        {
            // A blocked account reports BAD_PASSWORD at once, and the loop below does not run
            // because its condition is already false.
            if (TempData.Blocked)
            {
                SetConnState(ConnectionState.BAD_PASSWORD, null);
            }

            while (UserInfo.HasData() && TempData.Blocked == false)
            {
                SetConnState(ConnectionState.CONNECTING, null);
                Boolean connected = sgtConn.Connect(UserInfo.IP, UserInfo.Port);
                if (connected)
                {
                    try
                    {
                        APPVersion version = sgtConn.WersjaSerwera();
                        if (version.ServerAllowConnection == false || Globals.AllowConnection(version.ProductVersion) == false)
                        {
                            SetConnState(ConnectionState.BAD_VERSION, null);
                            return;
                        }
                        // When login is not allowed, the session is marked CONNECTED right after
                        // the version check, without sending the password.
                        if (TempData.CanLogIn == false)
                        {
                            SetConnState(ConnectionState.CONNECTED, null);
                            return;
                        }
                        String loguj = sgtConn.Loguj(TempData.Password);
                        if (Rola.IsProperRole(loguj))
                        {
                            // A stored database GUID must match the server's; an empty stored GUID
                            // accepts any database.
                            if (UserInfo.DataBaseGUID.Length > 0 && !UserInfo.DataBaseGUID.Equals(sgtConn.dataBaseGUID))
                                SetConnState(ConnectionState.BAD_PODMIOT, null);
                            else
                            {
                                // Pending local changes are sent and dictionaries refreshed before
                                // CONNECTED is announced.
                                SyncAPI.SendAllChangesToServerAndUpdateSlowniki();
                                SetConnState(ConnectionState.CONNECTED, null);
                            }
                        }
                        else
                        {
                            // Blocked stays set, so this worker and later ones stop retrying with
                            // the rejected password.
                            TempData.Blocked = true;
                            sgtConn.closeConnection();
                            SetConnState(ConnectionState.BAD_PASSWORD,
                                "Niepoprawne hasło logowania. Proszę wprowadzić nowe hasło (w Konfiguracji)");
                        }
                        return;
                    }
                    catch (ServerException e)
                    {
                        // Only a ServerException whose message is "Loguj" counts as a login
                        // failure; other server errors fall through to the one-second retry.
                        if (e.Message.Equals("Loguj"))
                        {
                            TempData.Blocked = true;
                            sgtConn.closeConnection();
                            String s = null;
                            try
                            {
                                // The text is looked up in the error list by the server error id;
                                // any failure in the lookup or cast falls back to a generic
                                // message.
                                s = (String)Common.Errors.ErrorList[e.SerwerError.ErrorId];
                            }
                            catch { s = "Błąd logowania";}
                            SetConnState(ConnectionState.BAD_PASSWORD, s);
                            return;
                        }
                    }
                    catch (Exception exc) { }
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Starts a new background worker without stopping an existing one, and does nothing when
        /// no user data is stored.
        /// </summary>
        public void TryConnect()
        {
            if (UserInfo.HasData())
            {
                connectingThread = new Thread(ConnectingThread);
                connectingThread.IsBackground = true;
                connectingThread.Start();
            }
        }

        /// <summary>
        /// Aborts and joins the worker first, so it cannot keep using the connection while it is
        /// being closed, then closes the connection and reports DISCONNECTED even if no session was
        /// open.
        /// </summary>
        public void Disconnect()
        {
            
            if (connectingThread != null)
            {
                connectingThread.Abort();
                connectingThread.Join();
                connectingThread = null;
            }
            sgtConn.closeConnection();
            SetConnState(ConnectionState.DISCONNECTED, null);
        }
    }
}
