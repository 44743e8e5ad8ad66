/*
 * Localization contract offering text lookup (optionally by id), translation, string formatting
 * and the active CultureInfo.
 */
using System.Globalization;

namespace TELSALIA.Core.Forms.Interfaces
{
    public interface ILocaleManager
    {
        string _(string text);
        string _(string id, string text);
        string Translate(string text);
        string Format(string format, params object[] args);
        CultureInfo Culture { get; }
    }
}
