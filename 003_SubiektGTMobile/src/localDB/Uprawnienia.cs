namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// Uprawnienia sprawdzane przez UprawnieniaLocal (numeracja jak w sl_Uprawnienia)
    /// </summary>
    public enum Uprawnienia
    {
        /// <summary>
        /// These values are compared with stored upr_Id values, so they must not change.
        /// </summary>
        DodawaniePodgladanieKontrahenta = 1302,
        EdytowaniePodgladanieKontrahenta = 1303
    };
}
