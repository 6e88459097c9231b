/*
 * Exception type whose message always reports that PrintCE.dll could not be found; it carries no
 * other data.
 */
namespace PrintCENET
{
    using System;

    public class PrintCE_LoadLib_Exception : Exception
    {
        public override string Message
        {
            get
            {
                return "PrintCE.dll not found";
            }
        }

        public PrintCE_LoadLib_Exception()
        {
        }
    }
}
