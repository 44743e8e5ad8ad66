/*
 * A one-way converter that gives true for any non-null value, so it can bind straight to
 * IsVisible.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Converters
{
	/// <summary>
	/// Visible when the value is not null.
	/// </summary>
	public class NotNullToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The result is a bool, not a Visibility value. Zero, false and empty strings are not
			// null, so they all give true.
			return value != null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
