/*
 * Enumerates two cursor modes, Pan and TextSelection, with underlying values zero and one.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace PdfiumViewer
{
    public enum PdfViewerCursorMode
    {
        Pan,
        TextSelection
    }
}
