/*
 * Carries one push notification: title, message, whether it was shown, and string key/value custom
 * data. Android holds the payload key names for title and message, and CustomFields lists four
 * recognised custom data keys.
 */
using System.Collections.Generic;
using SELTARIX.Locale;

namespace TELSALIA.Core.Forms.Interfaces
{
    public class PushMessage
    {
        public class Android
        {
            public const string TitleKey = "title";
            public const string MessageKey = "message";
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public bool Shown { get; set; }
        public Dictionary<string, string> CustomData { get; set; }

        public static string[] CustomFields = new string[] {
            "articleid",
            "leafletid",
            "newsid",
            "url"
        };

        /// <summary>
        /// Starts with an empty CustomData, so callers can add entries without a null check.
        /// </summary>
        public PushMessage()
        {
            CustomData = new Dictionary<string, string>();
        }

        /// <summary>
        /// A null title falls back to a localized default from Texts, and a null customData becomes
        /// an empty dictionary.
        /// </summary>
        public PushMessage(string title, string message, Dictionary<string, string> customData = null)
        {
            this.Title = title ?? Texts._("Meldung");
            this.Message = message;
            this.CustomData = customData ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Stores customData as given, so a null argument leaves CustomData null. Title and Message
        /// stay null.
        /// </summary>
        public PushMessage(Dictionary<string, string> customData, bool shown = false)
        {
            this.CustomData = customData;
            this.Shown = shown;
        }
    }
}
