using System;
using System.Collections.Generic;
using System.Linq;

namespace TELSALIA.Library
{
	public static class Strings
	{
		public static string ListStringCombine<T>(IEnumerable<T> items, Func<T, string> text, string separator)
		{
			return string.Join(separator, items.Select(text));
		}

		/// <summary>
		/// Cuts the text to length characters and appends suffix; a shorter text stays as it is.
		/// </summary>
		public static string Truncate(string text, int length, string suffix)
		{
			if (text == null || text.Length <= length) return text;
			return text.Substring(0, length) + suffix;
		}
	}
}
