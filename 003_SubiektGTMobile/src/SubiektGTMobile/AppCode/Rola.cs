/*
 * Keeps the role name constants and one static current role shared by the whole process, and
 * classifies role strings as accepted or blocked.
 */
using System;

namespace SGTM.AppCode
{
    public class Rola
    {
        public const string AKWIZYTOR = "akwizytor";
        public const string MENEGER = "meneger";
        public const string ZABLOKOWANY = "zablokowany";

        private static string currentRole;
        public static string CurrentRole
        {
            get { return currentRole; }
            set { currentRole = value; }
        }

        /// <summary>
        /// Exact, case-sensitive match against the two constants; a null role throws because Equals
        /// is called on it.
        /// </summary>
        public static bool IsProperRole(string role)
        {
            if (role.Equals(AKWIZYTOR) || role.Equals(MENEGER)) return true;
            else return false;
        }

        public static bool IsBlocked(string role)
        {
            return role.Equals(ZABLOKOWANY);
        }
    }
}
