using System.Globalization;

namespace SELTARIX.Locale
{
	/// <summary>
	/// The app's texts. The German text is the source; with no translation held, a text stays as it is.
	/// </summary>
	public static class Texts
	{
		public static string _(string text)
		{
			return text;
		}

		/// <summary>
		/// Formats the text in the current culture.
		/// </summary>
		public static string Format(string format, params object[] args)
		{
			return string.Format(CultureInfo.CurrentCulture, _(format), args);
		}
	}
}
