/*
 * Holds the password and the Blocked and CanLogIn flags as static values that every caller in the
 * process shares. They live only in memory and are never saved or validated here.
 */
namespace SGTM.AppCode
{
    public static class TempData
    {
        #region private atributes
        private static string password;
        private static bool blocked;
        private static bool canLogIn;
        #endregion

        #region public atributes
        public static bool CanLogIn
        {
            set { canLogIn = value; }
            get { return canLogIn; }
        }
        public static bool Blocked
        {
            set { blocked = value; }
            get { return blocked; }
        }
        public static string Password 
        {
            set { password = value; }
            get { return password; }
        }
        #endregion
    }
}
