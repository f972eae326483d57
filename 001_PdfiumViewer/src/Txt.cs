/*
 * Supplies localized captions for the viewer's buttons. The static constructor builds one caption
 * table per language, keyed by message id. Get looks up the caption for the current Language.
 * Language starts as Czech and may be changed at any time; the next Get call uses the new value.
 */
using System.Collections.Generic;

namespace PdfiumViewer
{
    internal class Txt
    {
        /// <summary>
        /// The outer key is the language and the inner key is the message id; each of the three
        /// tables holds all five Msg entries.
        /// </summary>
        private static Dictionary<Lang, Dictionary<Msg, string>> _messages;

        public static Lang Language { get; set; }

        static Txt()
        {
            Language = Lang.Czech;

            var messagesCzech = new Dictionary<Msg, string>();
            var messagesSlovak = new Dictionary<Msg, string>();
            var messagesEnglish = new Dictionary<Msg, string>();

            // The tables are registered before they are filled, which works because they are held
            // by reference.
            _messages = new Dictionary<Lang, Dictionary<Msg, string>>();
            _messages.Add(Lang.Czech, messagesCzech);
            _messages.Add(Lang.Slovak, messagesSlovak);
            _messages.Add(Lang.English, messagesEnglish);


            messagesCzech.Add(Msg.ButtonPrint, "Vytisknout");
            messagesSlovak.Add(Msg.ButtonPrint, "Vytlačiť");
            messagesEnglish.Add(Msg.ButtonPrint, "Print");

            messagesCzech.Add(Msg.ButtonZoomIn, "Zvětšit");
            messagesSlovak.Add(Msg.ButtonZoomIn, "Zväčšiť");
            messagesEnglish.Add(Msg.ButtonZoomIn, "Zoom In");

            messagesCzech.Add(Msg.ButtonZoomOut, "Zmenšit");
            messagesSlovak.Add(Msg.ButtonZoomOut, "Zmenšiť");
            messagesEnglish.Add(Msg.ButtonZoomOut, "Zoom Out");

            messagesCzech.Add(Msg.ButtonPageUp, "Předchozí stránka");
            messagesSlovak.Add(Msg.ButtonPageUp, "Predchádzajúca stránka");
            messagesEnglish.Add(Msg.ButtonPageUp, "Page Up");

            messagesCzech.Add(Msg.ButtonPageDown, "Další stránka");
            messagesSlovak.Add(Msg.ButtonPageDown, "Ďalšia stránka");
            messagesEnglish.Add(Msg.ButtonPageDown, "Page Down");
        }

        public static string Get(Msg message)
        {
            // Both lookups use the indexer, so a Lang value with no table, such as an out-of-range
            // integer cast, throws KeyNotFoundException.
            return _messages[Language][message];
        }
    }

    public enum Lang
    {
        Czech,
        Slovak,
        English,
    }

    internal enum Msg
    {
        ButtonPrint,
        ButtonZoomIn,
        ButtonZoomOut,
        ButtonPageUp,
        ButtonPageDown
    }
}
