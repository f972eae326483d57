// Stand-in for the invoice service: for each POST of {"data": [rows]} it answers
// {"pdfData": "<base64>"}, a one-page PDF that lists the rows.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace InvoiceService
{
    public static class Program
    {
        public static void Main(string[] args) => Serve(Start(args[0]));

        public static HttpListener Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            return listener;
        }

        public static void Serve(HttpListener listener)
        {
            while (true)
            {
                var context = listener.GetContext();
                string request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    request = reader.ReadToEnd();
                var lines = JObject.Parse(request)["data"].Select(row => $"{row["DishName"]}  {row["DishAmountInt"]} {row["DishMeasureUnit"]}  {row["DishSumInt"]}");
                var reply = Encoding.UTF8.GetBytes(new JObject { ["pdfData"] = Convert.ToBase64String(Pdf(lines)) }.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// A one-page PDF whose text is the given lines, one under another.
        /// </summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = "BT /F1 12 Tf 50 800 Td 16 TL" + string.Concat(lines.Select(x => " (" + x.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '")) + " ET";
            var objects = new[]
            {
                "<</Type/Catalog/Pages 2 0 R>>",
                "<</Type/Pages/Kids[3 0 R]/Count 1>>",
                "<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 4 0 R>>>>/Contents 5 0 R>>",
                "<</Type/Font/Subtype/Type1/BaseFont/Helvetica/Encoding/WinAnsiEncoding>>",
                $"<</Length {text.Length}>>stream\n{text}\nendstream\n"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj{objects[i]}endobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append($"{offset:D10} 00000 n \n");
            pdf.Append($"trailer<</Size {objects.Length + 1}/Root 1 0 R>>\nstartxref\n{xref}\n%%EOF");
            // Latin-1 keeps one byte a character, so the offsets above are byte offsets.
            return Encoding.GetEncoding("ISO-8859-1").GetBytes(pdf.ToString());
        }
    }
}
