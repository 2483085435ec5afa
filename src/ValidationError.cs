namespace KaltgasTool
{
    /// <summary>
    /// A class to check, if the items in the command list are sane.
    /// </summary>
    public class ValidationError
    {
        /// <summary>
        /// All possible errors that are fount try checking the command list.
        /// </summary>
        public enum Error
        {
            /// <summary>
            /// No errors found.
            /// </summary>
            None,

            /// <summary>
            /// SetRelative is not followed by RepeatUntil.
            /// </summary>
            SetRelativeHeaterError,

            /// <summary>
            /// RepeatUntil is at first position or not preceded by SetRelative.
            /// </summary>
            RepeatUntilError
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationError"/> class.
        /// </summary>
        /// <param name="errorNo">Error number found.</param>
        /// <param name="msg">Message to be shown.</param>
        public ValidationError(Error errorNo, string msg)
        {
            // Message is a resource text for display; code should branch on ErrorNo.
            this.ErrorNo = errorNo;
            this.Message = msg;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationError"/> class.
        /// </summary>
        /// <param name="errorNo">Error number found.</param>
        public ValidationError(Error errorNo)
        {
            // Message stays null here. Validate uses this only for Error.None, so test ErrorNo,
            // not Message, for success.
            this.ErrorNo = errorNo;
        }

        /// <summary>
        /// Gets ErrorNo, the error number.
        /// </summary>
        /// <value>Error number.</value>
        public Error ErrorNo { get; }

        /// <summary>
        /// Gets a message resource string containing the cause of the error found.
        /// </summary>
        /// <value>An error text describing what kind of error was found.</value>
        public string Message { get; }
    }
}
