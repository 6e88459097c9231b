namespace SGTM.AppCode
{
    /// <summary>
    /// Status of a PocketPC Connection Manager connection (its CONNMGR_STATUS_* codes)
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// The status is unknown.
        /// </summary>
        Unknown = 0x00,

        /// <summary>
        /// The connection is up.
        /// </summary>
        Connected = 0x10,
    }
}
