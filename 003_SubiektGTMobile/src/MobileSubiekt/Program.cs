using System;
using System.Windows.Forms;
using SubiektGTMobile;
using SGTM.AppCode;


namespace SGTM
{
    static class Program
    {
        #region Main( )
        /// <summary> The main entry point for the application. </summary>
        [MTAThread]
        static void Main()
        {

            // Blocks until the main menu form closes, then the application exits.
            Application.Run(Forms.GetMainMenuForm());
        }
        #endregion
    }
}
