/*
 * Turns a PDFium error code into an exception. The message comes from a fixed lookup table, and
 * codes not in the table get a fallback text showing the number. The parameterless constructor
 * reads the native library's last error, so it should be created right after the failing native
 * call.
 */
using System;
using System.Collections.Generic;

namespace PdfiumViewer {
    public class FpdfErrorException : Exception {
        public static readonly Dictionary<FpdfError, string> ErrorMessages = new Dictionary<FpdfError, string>() {
            { FpdfError.Success, "Operation successfully completed." },
            { FpdfError.UnknownError, "Unknown error." },
            { FpdfError.FileNotFoundOrCannotBeOpened, "File not found or could not be opened." },
            { FpdfError.NotPdfOrCorrupted, "File not in PDF format or corrupted." },
            { FpdfError.InvalidPassword, "Password required or incorrect password." },
            { FpdfError.UnsupportedSecurityScheme, "Unsupported security scheme found in PDF file." },
            { FpdfError.PageNotFoundOrContentError, "Page not found or content error." }
        };

        public FpdfError FpdfError { get; protected set; }

        /// <summary>
        /// ContainsKey guards the indexer, which would otherwise throw KeyNotFoundException; for
        /// example (FpdfError)9 yields "Unknown error (error code: 9)".
        /// </summary>
        public FpdfErrorException(FpdfError error) : base(
            ErrorMessages.ContainsKey(error)
            ? ErrorMessages[error]
            : "Unknown error (error code: " + (int)error + ")") {
            FpdfError = error;
        }

        public FpdfErrorException() : this(NativeMethods.FPDF_GetLastError()) {
        }
    }

    /// <summary>
    /// The numeric values are the ones the fallback message prints through the int cast.
    /// </summary>
    public enum FpdfError {
        Success = 0,
        UnknownError = 1,
        FileNotFoundOrCannotBeOpened = 2,
        NotPdfOrCorrupted = 3,
        InvalidPassword = 4,
        UnsupportedSecurityScheme = 5,
        PageNotFoundOrContentError = 6
    }
}
