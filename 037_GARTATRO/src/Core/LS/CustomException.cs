using System;

namespace LS.Exceptions
{
    /// <summary>
    /// An error whose message is meant for the user (a refused input): the pages show its message
    /// and, unlike other exceptions, do not log it.
    /// </summary>
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
