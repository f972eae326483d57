using System;
using System.Runtime.InteropServices;
using PdfiumViewer;

namespace PdfiumViewerExample
{
    /// <summary>
    /// Opens each PDF named on the command line and prints the engine's error for those that fail.
    /// </summary>
    internal static class Program
    {
        [DllImport("pdfium")]
        private static extern void FPDF_InitLibrary();

        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadDocument(string path, string password);

        static Program()
        {
            FPDF_InitLibrary();
        }

        private static void Main(string[] args)
        {
            foreach (var path in args)
                Console.WriteLine(path + ": " + Open(path));
        }

        internal static string Open(string path)
        {
            if (FPDF_LoadDocument(path, null) == IntPtr.Zero)
                return new FpdfErrorException().Message;
            return "opened";
        }
    }
}
