/*
 * Keeps connection and session settings in static fields and persists them to ServerSet.dat under
 * PDA.Path in a fixed binary order. Load reads that file and falls back to defaults when it is
 * missing or unreadable. Load then always calls Save, so the file is rewritten in the full
 * nine-field layout. HasData and GUIDCorrect test the values afterwards.
 */
using System;

namespace SGTM.AppCode
{
    public static class UserInfo
    {
        #region private atributes
        private static string role;
        private static string ip;
        private static int port;
        private static string databaseGUID = "";
        private static int magID;
        private static bool emailOK = false;
        private static string wersja = "";
        private static bool beta;
        private static bool slownikiIparametryOK = false;
        #endregion

        #region public atributes
        public static int MagID
        {
            set { magID = value; }
            get { return magID; }
        }
        public static bool Beta
        {
            set { beta = value; }
            get { return beta; }
        }
        public static string WersjaProgramu
        {
            set { wersja = value; }
            get { return wersja; }
        }
        public static string DataBaseGUID
        {
            set { databaseGUID = value; }
            get { return databaseGUID; }
        }
        public static int Port
        {
            set { port = value; }
            get { return port; }
        }
        public static string IP
        {
            set { ip = value; }
            get { return ip; }
        }
        public static bool EmailOK
        {
            set { emailOK = value; }
            get { return emailOK; }
        }
        public static bool SlownikiIParametryOK
        {
            set { slownikiIparametryOK = value; }
            get { return slownikiIparametryOK; }
        }
        public static string Role
        {
            set { role = value; }
            get { return role; }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Writes the fields in exactly the order Load reads them, so any change here needs the
        /// matching change in Load. FileMode.Create truncates an existing file.
        /// </summary>
        public static void Save()
        {
            System.IO.BinaryWriter br = new System.IO.BinaryWriter(new System.IO.FileStream(System.IO.Path.Combine(PDA.Path, "ServerSet.dat"), System.IO.FileMode.Create));
            br.Write(ip);
            br.Write(port);
            br.Write(role);
            br.Write(slownikiIparametryOK);
            br.Write(databaseGUID);
            br.Write(magID);
            br.Write(emailOK);
            br.Write(wersja);
            br.Write(beta);
            br.Close();
        }

        public static void Load()
        {
            if (System.IO.File.Exists(System.IO.Path.Combine(PDA.Path, "ServerSet.dat")))
            {
                System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.FileStream(System.IO.Path.Combine(PDA.Path, "ServerSet.dat"), System.IO.FileMode.Open));
                try
                {
                    ip = br.ReadString();
                    port = br.ReadInt32();
                    role = br.ReadString();
                    slownikiIparametryOK = br.ReadBoolean();
                    databaseGUID = br.ReadString();
                    magID = br.ReadInt32();
                    // The last three fields have their own try so that a file holding only the
                    // first six keeps those values. Only emailOK, wersja and beta then get
                    // defaults, with wersja set to "1.00.00".
                    try
                    {
                        emailOK = br.ReadBoolean();
                        wersja = br.ReadString();
                        beta = br.ReadBoolean();
                    }
                    catch (Exception)
                    {
                        emailOK = false;
                        wersja = "1.00.00";
                        beta = false;
                    }
                }
                catch (Exception)
                {
                    ip = "";
                    port = 0;
                    role = "";
                    slownikiIparametryOK = false;
                    databaseGUID = "";
                    magID = 0;
                    emailOK = false;
                    wersja = "1.00.00";
                    beta = false;
                }
                finally
                {
                    br.Close();
                }
            }
            else
            {
                ip = "";
                port = 0;
                role = "";
                slownikiIparametryOK = false;
                databaseGUID = "";
                emailOK = false;
                wersja = Globals.WersjaKlienta;
                beta = Globals.Beta;
            }
            // Reached on every path, so ServerSet.dat is created or rewritten with the values just
            // set.
            Save();
        }

        public static bool HasData()
        {
            // True only for a non-empty ip and a port from 1 to 64999. For example, port 0 or port
            // 65000 gives false.
            return (ip != null && ip.Length > 0 && port > 0 && port < 65000);
        }

        public static bool GUIDCorrect(string newGUID)
        {
            // An empty stored GUID accepts any newGUID. Otherwise string.Equals requires an exact,
            // case-sensitive match, and a null newGUID gives false.
            return (databaseGUID.Length == 0) || databaseGUID.Equals(newGUID);
        }
        #endregion
    }
}
