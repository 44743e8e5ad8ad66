/*
 * A one-way binding converter that makes text bold when the bound value is present and normal when
 * it is null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Converters
{
	/// <summary>
	/// Bold when the value is not null.
	/// </summary>
	public class NotNullToBoldFontAttributeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value != null ? FontAttributes.Bold : FontAttributes.None;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only the forward direction works; a binding that writes back through this converter
			// throws.
			throw new NotSupportedException();
		}
	}
}
