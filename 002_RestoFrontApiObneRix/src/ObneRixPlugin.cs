using Newtonsoft.Json;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.ObneRix.Extensions;
using Resto.Front.Api.ObneRix.Helpers;
using Resto.Front.Api.ObneRix.Resourses;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace Resto.Front.Api.ObneRix
{
    /// <summary>
    /// Adds the invoice button to the closed-order screen: the order's rows go to the invoice
    /// service, and the PDF it sends back is saved as "&lt;order number&gt;.pdf".
    /// </summary>
    public sealed class ObneRixPlugin : IFrontPlugin
    {
        private readonly IDisposable button;

        public ObneRixPlugin()
        {
            button = PluginContext.Buttons.AddClosedOrderButton(Resource.InvoiceButton, SaveInvoice);
        }

        private void SaveInvoice(IOrder order, ICashRegisterInfo cashRegisterInfo)
        {
            var settings = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location).AppSettings.Settings;
            // Serialized while enumerating: every row is the same Datum.
            var request = JsonConvert.SerializeObject(new { data = OrderItemsHelper.GetOrderItems(order, cashRegisterInfo) });
            string reply;
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                reply = client.UploadString(settings["InvoiceServiceUrl"].Value, request);
            }

            var pdfData = reply.GetData();
            if (string.IsNullOrEmpty(pdfData))
            {
                PluginContext.Log.Error($"SaveInvoice :: order {order.Number}: no pdfData in the reply");
                return;
            }

            var folder = Directory.CreateDirectory(settings["PdfFolder"].Value).FullName;
            File.WriteAllBytes(Path.Combine(folder, $"{order.Number}.pdf"), Convert.FromBase64String(pdfData));
        }

        public void Dispose()
        {
            button.Dispose();
        }
    }
}
