/*
 * Declares a custom exception type that carries no message or data.
 */
using System;

namespace KaltgasTool
{
    public class ControllerTimeoutException : Exception
    {
        /// <summary>
        /// The only constructor, so instances never carry a message or inner exception.
        /// </summary>
        public ControllerTimeoutException() { }
    }
}
