/*
 * Checks the PdfiumViewer error texts, the example program's report on a failed load, the NameOf
 * helper and the caption translations.
 */
using PdfiumViewer;
using PdfiumViewerExample;
using Xunit;

namespace Tests
{
    public class PdfiumViewerTests
    {
        [Fact]
        public void ErrorCodeGivesTheTableText()
        {
            Assert.Equal("Password required or incorrect password.", new FpdfErrorException(FpdfError.InvalidPassword).Message);
            // Code 7 has no text of its own, so the message falls back to the code number.
            Assert.Equal("Unknown error (error code: 7)", new FpdfErrorException((FpdfError)7).Message);
        }

        [Fact]
        public void FailingLoadGivesTheEngineError()
        {
            Assert.Equal("File not found or could not be opened.", Program.Open("no such file.pdf"));
            // The parameterless exception, created after the failed load above, carries that
            // load's error.
            Assert.Equal(FpdfError.FileNotFoundOrCannotBeOpened, new FpdfErrorException().FpdfError);
            Assert.Equal("File not in PDF format or corrupted.", Program.Open("PdfiumViewer.dll.config"));
        }

        [Fact]
        public void NameOfGivesTheMemberName()
        {
            Assert.Equal("Language", NameOf.nameof(() => Txt.Language));
            // A lambda whose body is not a member access throws InvalidCastException.
            Assert.Throws<System.InvalidCastException>(() => NameOf.nameof(() => 1 + 2));
        }

        [Fact]
        public void CaptionsFollowTheLanguage()
        {
            Assert.Equal("Vytisknout", Txt.Get(Msg.ButtonPrint));
            Txt.Language = Lang.Slovak;
            Assert.Equal("Ďalšia stránka", Txt.Get(Msg.ButtonPageDown));
            Txt.Language = Lang.English;
            Assert.Equal("Zoom Out", Txt.Get(Msg.ButtonZoomOut));
            // Language is static state read by other tests, so Czech is put back; the first
            // assertion shows Czech is expected at the start.
            Txt.Language = Lang.Czech;
        }
    }
}
