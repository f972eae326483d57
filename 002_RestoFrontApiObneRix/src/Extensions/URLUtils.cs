/*
 * Returns the pdfData string of a JSON object text, or null when that field is absent; on any
 * parse or conversion error it logs the message and returns an empty string.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Resto.Front.Api.ObneRix.Extensions
{
    internal static class URLUtils
    {
        internal static string GetData(this string data)
        {
            try
            {
                return (string)JObject.Parse(data)["pdfData"];
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error($"GetURL :: ERROR {ex.Message}");
                return string.Empty;
            }
        } 
    }
}
