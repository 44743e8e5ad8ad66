/*
 * A one-way binding converter that gives true for any enumerable holding at least one item, for
 * use as a visibility flag.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Converters
{
	/// <summary>
	/// Visible when the list has items.
	/// </summary>
	public class EnumerableCountToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any stops at the first item. A null or non-enumerable value gives false, and a
			// non-empty string counts, since it enumerates its characters.
			return value is IEnumerable items && items.Cast<object>().Any();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
