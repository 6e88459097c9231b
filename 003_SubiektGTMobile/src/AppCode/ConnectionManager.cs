using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace SGTM.AppCode
{
    /// <summary>
    /// Wrapper around the PocketPC ConnectionManager class.
    /// </summary>
    public class ConnectionManager
    {
        /// <summary>
        /// Handle for ConnectionManager that is passed to ReleaseConnection
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// CONNMGR_CONNECTIONINFO struct for the current ConnectionManager
        /// </summary>
        CONNMGR_CONNECTIONINFO connectionInfo;

        #region ConnectionManager DLLImports

        [DllImport("cellcore.dll",
            CharSet = CharSet.Unicode, EntryPoint = "ConnMgrEstablishConnection",
            SetLastError = true)]
        private static extern int ConnMgrEstablishConnection(
            ref CONNMGR_CONNECTIONINFO pConnInfo,
            out IntPtr phConnection);

        [DllImport("cellcore.dll",
            CharSet = CharSet.Unicode, EntryPoint = "ConnMgrEstablishConnectionSync",
            SetLastError = true)]
        private static extern int ConnMgrEstablishConnectionSync(
            ref CONNMGR_CONNECTIONINFO pConnInfo,
            out IntPtr phConnection,
            int dwTimeout,
            out ConnectionStatus pdwStatus);

        [DllImport("cellcore.dll",
            CharSet = CharSet.Unicode, EntryPoint = "ConnMgrConnectionStatus",
            SetLastError = true)]
        private static extern int ConnMgrConnectionStatus(
            IntPtr hConnection,
            out ConnectionStatus pdwStatus);

        [DllImport("cellcore.dll",
            CharSet = CharSet.Unicode, EntryPoint = "ConnMgrReleaseConnection",
            SetLastError = true)]
        private static extern int ConnMgrReleaseConnection(
            IntPtr hConnection,
            int lCache);

        [DllImport("cellcore.dll",
            CharSet = CharSet.Unicode, EntryPoint = "ConnMgrMapURL",
            SetLastError = true)]
        private static extern int ConnMgrMapURL(
            string pwszURL,
            out Guid pguid,
            ref int pdwIndex);
        #endregion

        #region Defines/Structures/Enums

        /// <summary>
        /// Flags for CONNMGR_CONNECTIONINFO
        /// </summary>
        [Flags()]
        internal enum CONNMGR_FLAG
        {
            /// <summary>
            /// Values are single bits so they can be OR-ed together in dwFlags.
            /// </summary>
            PROXY_HTTP = 0x00000001,
            PROXY_WAP = 0x00000002,
            PROXY_SOCKS4 = 0x00000004,
            PROXY_SOCKS5 = 0x00000008,

            // Can the application survive suspend/resume cycles?
            SUSPEND_AWARE = 0x00000010,

            // Does the application need guaranteed connections, for example, for receiving SMS?
            REGISTERED_HOME = 0x00000020,

            // Does the application want to receive connection error messages from the Connection Manager?
            NO_ERROR_MSGS = 0x00000040,
        }

        /// <summary>
        /// Parameters for CONNMGR_CONNECTIONINFO
        /// </summary>
        [Flags()]
        internal enum CONNMGR_PARAM
        {
            /// <summary>
            /// Each bit tells the native side which optional field of CONNMGR_CONNECTIONINFO to
            /// read.
            /// </summary>
            GUIDDESTNET = 0x00000001,
            MAXCOST = 0x00000002,
            MINRCVBW = 0x00000004,
            MAXCONNLATENCY = 0x00000008,
        }

        /// <summary>
        /// ConnectionManager connection structure, used by various functions
        /// in ConnectionManager.
        /// </summary>
        internal struct CONNMGR_CONNECTIONINFO
        {
            /// <summary>
            /// Set to Marshal.SizeOf(this);
            /// </summary>
            public int cbSize;

            /// <summary>
            /// Specifies which parameters will be used to
            /// create the connection. Certain parameters
            /// are required while others are optional.
            /// </summary>
            public CONNMGR_PARAM dwParams;

            /// <summary>
            /// Specifies additional connection information.
            /// Values not defined will be treated as
            /// reserved.
            /// </summary>
            public CONNMGR_FLAG dwFlags;

            /// <summary>
            /// Defines the network priority for the connection
            /// and it can have one of the following values
            /// defined by the ConnectionPriority enumeration.
            /// </summary>
            public ConnectionPriority dwPriority;

            /// <summary>
            /// Defines whether the connection is exclusive (TRUE) or
            /// shareable (FALSE).
            /// </summary>
            public int bExclusive;

            /// <summary>
            /// Whether the connection is disabled (TRUE) or
            /// enabled (FALSE).
            /// </summary>
            public int bDisabled;

            /// <summary>
            /// If the CONNMGR_PARAM_GUIDDESTNET flag
            /// is set, this parameter is the globally
            /// unique identifier (GUID) of a destination
            /// network defined in Destinations.xml.
            /// </summary>
            public Guid guidDestNet;

            /// <summary>
            /// Handle to a window to receive messages
            /// informing the application of changes
            /// to the connection status. Ignored if the
            /// CONNMGR_NOTIFY_CONNECTIONCHANGE value is not
            /// set in the dwNotifications parameter.
            /// </summary>
            public IntPtr hWnd;

            /// <summary>
            /// Message to send to hWnd. Ignored if the
            /// CONNMGR_NOTIFY_CONNECTIONCHANGE value is not
            /// set in the dwNotifications parameter.
            /// </summary>
            public uint uMsg;

            /// <summary>
            /// Parameter that will be passed to the application
            /// associated with the connection. The Connection
            /// Manager will pass this value back to the application
            /// in the lParam of the windows message associated
            /// with the connection message.
            /// </summary>
            public uint lParam;

            /// <summary>
            /// Maximum cost that the application will tolerate
            /// for the connection.
            /// </summary>
            public uint ulMaxCost;

            /// <summary>
            /// The minimum data rate, in bits per second,
            /// required by the caller. This value could
            /// be the rate required for the connection to
            /// transfer data to satisfy the caller.
            /// </summary>
            public uint ulMinRcvBw;

            /// <summary>
            /// Maximum acceptable connection latency for
            /// the connection. The connection latency is
            /// equal to to the round-trip time for a packet
            /// to be sent and a response received.
            /// </summary>
            public uint ulMaxConnLatency;
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the ConnectionManager class.
        /// </summary>
        public ConnectionManager()
        {
            //initialize all connectioninfo values and generate 
            //connection information for any wap configured network
            connectionInfo = new CONNMGR_CONNECTIONINFO();
            // cbSize must hold the managed size of the struct, so it is set only after the struct
            // exists. The native call reads the rest of the fields by this size, so adding or
            // reordering fields changes the layout it sees.
            connectionInfo.cbSize = Marshal.SizeOf(connectionInfo);
            // NO_ERROR_MSGS is the only flag; no proxy flag is set.
            connectionInfo.dwFlags = CONNMGR_FLAG.NO_ERROR_MSGS;
            // Only GUIDDESTNET is set, so guidDestNet is used and ulMaxCost, ulMinRcvBw and
            // ulMaxConnLatency are left out of the request even though the struct carries them.
            connectionInfo.dwParams = CONNMGR_PARAM.GUIDDESTNET;
            connectionInfo.dwPriority = ConnectionPriority.HighPriorityBackground;
        }

        /// <summary>
        /// Makes a asynchronous connection to a specified GUID.
        /// </summary>
        /// <param name="destination">Global Unique Identifier of the connection you want to make.</param>
        public void EstablishConnection(Guid destination)
        {
            //If there is an open connection, release it
            ReleaseConnection();

            // connectionInfo is reused between calls, so only the destination changes. Priority,
            // flags and params stay as the constructor set them.
            connectionInfo.guidDestNet = destination;

            // Returns without waiting for the link. The caller watches progress through
            // ConnectionStatus, which reads the handle stored here.
            ConnMgrEstablishConnection(ref connectionInfo, out handle);
        }

        ///<summary>
        ///Make a synchronous connection to a specified GUID
        ///</summary>
        ///
        public ConnectionStatus EstablishConnectionSync(Guid destination, TimeSpan timeout)
        {
            //If there is an open connection, release it
            ReleaseConnection();

            // The previous handle has already been released above, so the out parameter below can
            // overwrite it without losing an open connection.
            connectionInfo.guidDestNet = destination;

            ConnectionStatus status;

            // Convert.ToInt32 rounds the millisecond count, so 30 s becomes 30000. A timeout above
            // int.MaxValue milliseconds, about 24.8 days, throws OverflowException before any
            // native call.
            ConnMgrEstablishConnectionSync(ref connectionInfo, out handle,
                Convert.ToInt32(timeout.TotalMilliseconds), out status);

            // The status comes from the native call and is returned whether or not the connection
            // came up within the timeout.
            return status;
        }

        ///<summary>
        ///Status of the ConnectionManager
        ///
        ///<OutputType>
        ///<name>ConnectionStatus</name>
        ///An enumeration of ConnectionStatus type
        ///</OutputType>
        ///</summary>
        ///
        public ConnectionStatus ConnectionStatus
        {
            get
            {
                // Unknown is what callers see whenever no handle is held, including before the
                // first connect and after a release.
                ConnectionStatus status = ConnectionStatus.Unknown;

                //only retrieve status if we have a connection
                if (handle != IntPtr.Zero)
                    ConnMgrConnectionStatus(handle, out status);

                return status;
            }
        }

        /// <summary>
        /// Releases a ConnectionManager connection
        /// </summary>
        public void ReleaseConnection()
        {
            //only release the connection if we have an active one
            if (handle != IntPtr.Zero)
            {
                // Passing 0 as lCache asks that the connection not be kept cached after release.
                ConnMgrReleaseConnection(handle, 0);
                // Zeroing the handle makes a second release a no-op and makes ConnectionStatus
                // report Unknown.
                handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Retrieves a network destination GUID based on a defined URL
        /// </summary>
        /// <param name="url">URL to check for known GUID</param>
        /// <returns></returns>
        public static Guid[] MapUrl(Uri url)
        {
            //holds array of found GUIDs
            System.Collections.ArrayList guids = new System.Collections.ArrayList();

            //a new GUID for returned value
            Guid g;

            //index number of current destination network
            int index = 0;

            //response code from ConnMgrMapUrl
            int ret = 0;

            //find first match
            while (ret == 0)
            {
                // The same index variable is passed back on every call. The loop ends only on the
                // first nonzero return, and only results returned with 0 are collected.
                ret = ConnMgrMapURL(url.ToString(), out g, ref index);

                //if we found a match, then add it to our GUID collection
                if (ret == 0)
                    guids.Add(g);
            }

            //return collection to caller
            return (Guid[])guids.ToArray(typeof(Guid));
        }
    }
}
