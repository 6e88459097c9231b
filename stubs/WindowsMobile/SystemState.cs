// Stand-in for Microsoft.WindowsMobile.Status (SystemState, SystemProperty), the Windows Mobile
// status API, which exists only on the device. ConnProvider watches SystemProperty.ConnectionsCount
// to learn when a network is there; here it counts this machine's network interfaces that are up,
// loopback included, since the office server may run on this same machine.
using System.Net.NetworkInformation;

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        ConnectionsCount
    }

    public class SystemState
    {
        public SystemState(SystemProperty property)
        {
        }

        public object CurrentValue
        {
            get
            {
                int count = 0;
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Linux reports "unknown" for interfaces that don't track their link, loopback among them
                    if (nic.OperationalStatus == OperationalStatus.Up || nic.OperationalStatus == OperationalStatus.Unknown)
                        count++;
                }
                return count;
            }
        }
    }
}
