/*
 * Exception type whose fixed message says PrintCE.dll version 2.5 or higher is required; it
 * carries no other state.
 */
namespace PrintCENET
{
    using System;

    public class PrintCE_VersionLib_Exception : Exception
    {
        public override string Message
        {
            get
            {
                return "You need PrintCE.dll version 2.5 or higher";
            }
        }

        public PrintCE_VersionLib_Exception()
        {
        }
    }
}
