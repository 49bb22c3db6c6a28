using System;

namespace TelreRo.Common.Csv {
    /// <summary>
    /// Action taken when a field is missing from the CSV.
    /// </summary>
    public enum MissingFieldAction {
        /// <summary>
        /// Report a parse error.
        /// </summary>
        ParseError = 0,
        /// <summary>
        /// Store empty string in the missing field.
        /// </summary>
        ReplaceByEmpty = 1,
        /// <summary>
        /// Store null in the missing field.
        /// </summary>
        ReplaceByNull = 2,
    }

    /// <summary>
    /// Action taken when the CSV data cannot be parsed.
    /// </summary>
    public enum ParseErrorAction {
        /// <summary>
        /// Raise a ParseError event.
        /// </summary>
        RaiseEvent = 0,
        /// <summary>
        /// Build records from the next line.
        /// </summary>
        AdvanceToNextLine = 1,
        /// <summary>
        /// Error while parsing a CSV file. This exception is thrown immediately.
        /// </summary>
        ThrowException = 2,
    }
}
