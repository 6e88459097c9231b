/*
 * Gathers device facts once in the static constructor and exposes them as static properties: an ID
 * built from the platform unique-ID call plus a suffix read from idPda.txt, an older ID built from
 * kernel device data, the performance-counter frequency and a screen scale factor. Other members
 * query free memory and battery status on each read, place phone calls and write an uninstall flag
 * to the registry. Native calls go through P/Invoke into the Windows Mobile system libraries. An
 * exception in the static constructor surfaces as TypeInitializationException on the first use of
 * any member.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

namespace SGTM.AppCode
{
    public static class PDA
    {
        static String id, old_id, path;
        static Int64 frequency;
        /// <summary>
        /// Defaults to 1 and is recomputed from the screen width during static initialization.
        /// </summary>
        static Single sf = 1;

        [DllImport("coredll.dll")]
        public static extern Int16 QueryPerformanceCounter(ref Int64 x);
        [DllImport("coredll.dll")]
        private static extern Int16 QueryPerformanceFrequency(ref Int64 x);

        [DllImport("coredll.dll")]
        static extern int GetDeviceUniqueID([In, Out] byte[] appdata, int cbApplictionData, int dwDeviceIDVersion, [In, Out] byte[] deviceIDOuput, out uint pcbDeviceIDOutput);

        static PDA()
        {
            // Directory of the running assembly, taken from its code base URI.
            path = System.IO.Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            // Each character becomes one byte, so the 16 characters give 16 bytes of application
            // data.
            String cApplicationData = "testtesttesttest"; //16 bajtow
            byte[] appData = new byte[cApplicationData.Length];
            for (int i = 0; i < cApplicationData.Length; i++)
                appData[i] = (byte)cApplicationData[i];
            int cbApplicationData = appData.Length;
            byte[] DeviceOutput = new byte[20];
            uint OutputBytes = 20;
            // All 20 bytes of the buffer are encoded regardless of OutputBytes, which gives 40
            // lowercase hex characters.
            GetDeviceUniqueID(appData, cbApplicationData, 1, DeviceOutput, out OutputBytes);
            StringBuilder output = new StringBuilder();
            for (int i = 0; i < DeviceOutput.Length; i++)
                output.Append(String.Format("{0:x2}", DeviceOutput[i]));
            // The first line of idPda.txt next to the executable is appended; when the file is
            // missing or unreadable, "0000" is appended instead.
            if (File.Exists(System.IO.Path.Combine(path, "idPda.txt")))
            {
                try
                {
                    output.Append(new System.IO.StreamReader(System.IO.Path.Combine(path, "idPda.txt")).ReadLine());
                }
                catch (Exception e)
                {
                    output.Append("0000");
                }
            }
            else output.Append("0000");
            id = output.ToString();

            # region IDPda
            // The first four bytes of the buffer carry its size for the kernel call; the reply
            // holds offset and length pairs for the PnP id at bytes 4 and 8 and for the serial at
            // bytes 12 and 16.
            byte[] driverInfo = new byte[20];
            int bytesReturned = 0;
            int outSize = 20;
            BitConverter.GetBytes(outSize).CopyTo(driverInfo, 0);
            bool boolMore = false;
            int pnpIdOffset = 0;
            int pnpIdSize = 0;
            int serialOffset = 0;
            int serialSize = 0;

            // Repeats the query with a larger buffer until both fields end inside it.
            while (!boolMore)
            {
                if (KernelIoControl(0x01010014, IntPtr.Zero, 0, driverInfo, outSize, ref bytesReturned))
                {
                    pnpIdOffset = BitConverter.ToInt32(driverInfo, 4);
                    // pnpIdSize and serialSize hold end positions (offset plus length), not
                    // lengths, so they compare directly with outSize; for example, offset 40 and
                    // length 16 give 56, which exceeds a 20-byte buffer and triggers a resize to
                    // at least 56.
                    pnpIdSize = pnpIdOffset + BitConverter.ToInt32(driverInfo, 8);
                    serialOffset = BitConverter.ToInt32(driverInfo, 12);
                    serialSize = serialOffset + BitConverter.ToInt32(driverInfo, 16);
                    if (pnpIdSize <= outSize && serialSize <= outSize)
                        boolMore = true;
                    else
                    {
                        outSize = (pnpIdSize > serialSize) ? pnpIdSize : serialSize;
                        driverInfo = new byte[outSize];
                        BitConverter.GetBytes(outSize).CopyTo(driverInfo, 0);
                    }
                }
                else
                {
                    // On error 122 the query is retried with the size found in the buffer's first
                    // four bytes; 50 and any other code end initialization with an exception.
                    int ret = Marshal.GetLastWin32Error();
                    switch (ret)
                    {
                        case 50:
                            throw new NotSupportedException("To urzadzenie nie obsluguje metody zwracajacej ID PDA.");
                        case 122:
                            outSize = System.BitConverter.ToInt32(driverInfo, 0);
                            driverInfo = new byte[outSize];
                            BitConverter.GetBytes(outSize).CopyTo(driverInfo, 0);
                            break;
                        default:
                            throw new Exception("Blad przy probie pobrania ID PDA.");
                    }
                }
            }

            //ciag numeryczny

            StringBuilder sb = new StringBuilder();
            // Builds uppercase hex of the PnP id bytes, a dash, then the serial bytes; for
            // example, PnP bytes 0A 1B and serial byte 2C give "0A1B-2C".
            for (int i = pnpIdOffset; i < pnpIdSize; i++)
                sb.Append(string.Format("{0:X2}", driverInfo[i]));
            sb.Append("-");
            for (int i = serialOffset; i < serialSize; i++)
                sb.Append(string.Format("{0:X2}", driverInfo[i]));
            
            old_id = sb.ToString();
            # endregion


            # region QueryPerformance Frequency

            // A zero return from the call fails the whole initialization.
            if (QueryPerformanceFrequency(ref frequency) == 0)
            {
                throw new Exception("Błąd przy pobieraniu częstotliwości urządzenia.");
            }

            # endregion

            # region Style widnows
            
            // The temporary form and graphics object are created and then disposed; the scale
            // factor depends only on the primary screen width relative to 240 pixels, so a width
            // of 480 gives 2.0.
            Form form = new Form();
            Graphics g = form.CreateGraphics();
            sf = Screen.PrimaryScreen.Bounds.Width / 240.0F;
            g.Dispose();
            form.Dispose();
            form = null;
            
            // Allocated once and shared by every BateryLifePercent read.
            batteryStatus = new SYSTEM_POWER_STATUS_EX();
            # endregion
        }

        public static String ID
        {
            get { return id; }
        }

        public static String OldID
        {
            get { return old_id; }
        }

        public static String Path
        {
            get { return path; }
        }

        /// <summary>
        /// Returns available physical memory in megabytes; for example, 33554432 bytes give 32.0.
        /// </summary>
        public static Double Memory
        {
            get
            {
                MEMORYSTATUS ms = new MEMORYSTATUS();

                GlobalMemoryStatus(ref ms);
                return ms.dwAvailPhys / 1048576.0;
            }
        }

        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool KernelIoControl(int dwIoControlCode, IntPtr lpInBuf, int nInBufSize, byte[] lpOutBuf, Int32 nOutBufSize, ref int lpBytesReturned);

        /// <summary>
        /// Field order must match the native structure, because it is marshaled by position.
        /// </summary>
        public struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public uint dwTotalPhys;
            public uint dwAvailPhys;
            public uint dwTotalPageFile;
            public uint dwAvailPageFile;
            public uint dwTotalVirtual;
            public uint dwAvailVirtual;
        }

        [DllImport("CoreDll.dll")]
        public static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

        public static Int64 Frequency
        {
            get { return frequency; }
        }

        public static Single ScaleFactor
        {
            get { return sf; }
        }

        [DllImport("coredll")]
        private static extern uint GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX lpSystemPowerStatus, bool fUpdate);

        /// <summary>
        /// Sequential layout keeps the field order the native call expects; as a class, the single
        /// shared instance is passed by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class SYSTEM_POWER_STATUS_EX
        {
            public byte ACLineStatus;
            public byte BatteryFlag;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public uint BatteryLifeTime;
            public uint BatteryFullLifeTime;
            public byte Reserved2;

            public byte BackupBatteryFlag;
            public byte BackupBatteryLifePercent;
            public byte Reserved3;
            public uint BackupBatteryLifeTime;
            public uint BackupBatteryFullLifeTime;
        };

        private static SYSTEM_POWER_STATUS_EX batteryStatus;
    
        /// <summary>
        /// Packs the result into one byte: 255 when the native call fails, 254 when BatteryFlag is
        /// 255, 253 when bit 128 of BatteryFlag is set, and otherwise the life percent with bit 8
        /// of the flag moved to bit 128. For example, flag 8 with 60 percent gives 188, and flag 0
        /// with 60 percent gives 60.
        /// </summary>
        public static Byte BateryLifePercent
        {
            get
            {
                uint res;
                if ((res = GetSystemPowerStatusEx(batteryStatus, false)) != 0)
                {
                    if (batteryStatus.BatteryFlag == 255)
                        return 254;
                    if (((batteryStatus.BatteryFlag) & 128) != 128 )
                        return (byte) (((((byte)(batteryStatus.BatteryFlag & 8)) << 4) | batteryStatus.BatteryLifePercent));
                    else
                        return 253;
                }
                else
                    return 255;
            }
        }


        #region Phone API
        /// <summary>
        /// MakeCall sets only cbSize, dwFlags and pszDestAddress; the other strings stay null and
        /// are marshaled as null pointers.
        /// </summary>
        internal struct PHONEMAKECALLINFO
        {
            public int cbSize;
            public PMCF dwFlags;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszDestAddress;
            [MarshalAs(UnmanagedType.LPWStr)]
            string pszAppName;
            [MarshalAs(UnmanagedType.LPWStr)]
            string pszCalledParty;
            [MarshalAs(UnmanagedType.LPWStr)]
            string pszComment;
        }

        internal enum PMCF : int
        {
            DEFAULT = 0x00000001,
            PROMPTBEFORECALLING = 0x00000002
        }

        [DllImport("phone.dll", SetLastError = true)]
        internal static extern int PhoneMakeCall(ref PHONEMAKECALLINFO ppmci);

        public static void MakeCall(String number, Boolean prompt)
        {
            PHONEMAKECALLINFO phoneMakeCallInfo = new PHONEMAKECALLINFO();
            // cbSize must be the marshaled size of the structure, not its managed size.
            phoneMakeCallInfo.cbSize = Marshal.SizeOf(phoneMakeCallInfo);
            phoneMakeCallInfo.dwFlags = prompt ? PMCF.PROMPTBEFORECALLING : PMCF.DEFAULT;
            phoneMakeCallInfo.pszDestAddress = number;
            // Any nonzero return becomes a Win32Exception carrying that code.
            int iRetVal = PhoneMakeCall(ref phoneMakeCallInfo);
            if (iRetVal != 0)
                throw new Win32Exception(iRetVal, "Nie udało się nawiązac połączenia.");
        }
        #endregion


        /// <summary>
        /// Stores the flag as a one-byte binary registry value, 1 for true and 0 for false, under
        /// the application's key in HKEY_LOCAL_MACHINE.
        /// </summary>
        public static void UninstallPossible(Boolean possible)
        {
            byte[] value = new byte[1];
            value[0] = Convert.ToByte(possible);
            Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\InsERT\\mobilnySubiekt", "UninstallPossible", value);
        }
    }
}
