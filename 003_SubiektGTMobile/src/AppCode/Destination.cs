using System;

namespace SGTM.AppCode
{
    /// <summary>
    /// Defines the supported static network destinations for the PocketPC Connection Manager
    /// </summary>
    public static class Destination
    {
        /// <summary>
        /// The Internet network, which corresponds to the desktop Internet option.
        /// </summary>
        public static readonly Guid Internet = new Guid("{436EF144-B4FB-4863-A041-8F905A62C572}");

        /// <summary>
        /// The work network, which corresponds to the desktop Work option
        /// </summary>
        public static readonly Guid Corporate = new Guid("{A1182988-0D73-439e-87AD-2A5B369F808B}");

        /// <summary>
        /// The Wireless Application Protocol (WAP) network, which corresponds to the desktop WAP option
        /// </summary>
        public static readonly Guid Wap = new Guid("{7022E968-5A97-4051-BC1C-C578E2FBA5D9}");

        /// <summary>
        /// the Secure WAP network, which corresponds to the desktop Secure WAP option
        /// </summary>
        public static readonly Guid SecureWap = new Guid("{F28D1F74-72BE-4394-A4A7-4E296219390C}");
    }
}
