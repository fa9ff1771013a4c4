// Small replacement for OpenPop.NET's InvalidLoginException, written for this suite with only the
// members Bramero.Messenger.Lib uses.
using System;

namespace OpenPop.Pop3.Exceptions
{
    /// <summary>
    /// Thrown by Pop3Client.Authenticate when the server does not accept the user's credentials.
    /// </summary>
    public class InvalidLoginException : Exception
    {
        public InvalidLoginException(Exception innerException)
            : base("Server did not accept user credentials: " + innerException.Message, innerException)
        {
        }
    }
}
