using System;
using System.Globalization;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Converters
{
	/// <summary>
	/// The value's colour, or the parameter's where the value is null.
	/// </summary>
	public class NullToDefaultColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var color = value ?? parameter;
			if (color is string name) return new ColorTypeConverter().ConvertFromInvariantString(name);
			return color ?? Color.Default;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
