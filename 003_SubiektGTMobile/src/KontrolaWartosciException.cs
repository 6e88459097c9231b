/*
 * Declares two Exception subclasses that only pass a message to the base class, so callers can
 * tell the two cases apart by type.
 */
using System;

namespace SubiektGTMobile.AppCode
{
    public class KontrolaWartosciOstrzezenieException : Exception
    {
        public KontrolaWartosciOstrzezenieException(string message) : base(message) { }
    }
    public class KontrolaWartosciBlokadaException : Exception
    {
        public KontrolaWartosciBlokadaException(string message) : base(message) { }
    }
}
