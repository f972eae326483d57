/*
 * Plain settings holder for a watermark's text, font size and alpha, with no checks on any value.
 */
namespace PdfiumViewer
{
    public class PdfWatermark
    {
        public string content { get; set; }
        public int FontSize { get; set; }
        public int Alpha { get; set; }
    }
}
