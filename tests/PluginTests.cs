/*
 * Checks the plug-in from end to end, and how it reads the service's reply. The button test starts
 * the invoice service at the configured URL, runs the front with order.txt, and then looks for the
 * saved PDF.
 */
using Resto.Front.Api;
using Resto.Front.Api.ObneRix;
using Resto.Front.Api.ObneRix.Extensions;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        private sealed class ListLog : ILog
        {
            public List<string> Errors { get; } = new List<string>();

            public void Error(string message) => Errors.Add(message);
        }

        [Fact]
        public void ReplyGivesPdfData()
        {
            var log = new ListLog();
            PluginContext.Log = log;
            Assert.Equal("JVBERi0=", "{\"pdfData\": \"JVBERi0=\"}".GetData());
            // A JSON reply without pdfData gives null and logs nothing, while a reply that is not
            // JSON gives an empty string and one logged error.
            Assert.Null("{\"error\": \"busy\"}".GetData());
            Assert.Empty(log.Errors);
            Assert.Equal("", "<html>Bad Gateway</html>".GetData());
            Assert.Single(log.Errors);
        }

        [Fact]
        public void ClosedOrderButtonSavesTheInvoicePdf()
        {
            var url = ConfigurationManager.OpenExeConfiguration(typeof(ObneRixPlugin).Assembly.Location).AppSettings.Settings["InvoiceServiceUrl"].Value;
            var listener = InvoiceService.Program.Start(url);
            // Serve never returns, so it runs on a background thread, which does not keep the test
            // process alive.
            new Thread(() => InvoiceService.Program.Serve(listener)) { IsBackground = true }.Start();
            // Deleted first, so that a file left by an earlier run cannot satisfy the assertions.
            File.Delete("pdf/42.pdf");

            Assert.Equal(0, Front.Program.Main(new[] { "order.txt" }));
            var pdf = File.ReadAllText("pdf/42.pdf");
            Assert.StartsWith("%PDF", pdf);
            // The service writes each row as name, amount, unit and sum, with two spaces around
            // the amount and unit, inside a PDF text string.
            Assert.Contains("(Napkins  3 u  5)", pdf);
        }
    }
}
