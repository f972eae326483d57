/*
 * Declares the pdfium function that returns the engine's last error code.
 */
using System.Runtime.InteropServices;

namespace PdfiumViewer
{
    internal static class NativeMethods
    {
        [DllImport("pdfium")]
        public static extern FpdfError FPDF_GetLastError();
    }
}
