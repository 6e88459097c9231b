/*
 * Exception carrying a message and, optionally, the server's Error, which stays null when the
 * message-only constructor is used.
 */
using System;

namespace SGTM.AppCode
{
    public class ServerException : Exception
    {
        private serwer.test.Error error;

        public serwer.test.Error SerwerError { get { return error; } }

        public ServerException(String message, serwer.test.Error error) : base(message) { this.error = error; }

        public ServerException(String message): base(message){}
    }
}
