using System;
using System.Globalization;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Converters
{
	/// <summary>
	/// true gives false and false gives true, both ways.
	/// </summary>
	public class ReverseBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !(value is bool b && b);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert(value, targetType, parameter, culture);
		}
	}
}
