using System;
using System.Globalization;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Converters
{
	/// <summary>
	/// The model state's error message for the property named by the parameter.
	/// </summary>
	public class ModelStateErrorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value?.GetType().GetProperty("Item", new[] { typeof(string) })?.GetValue(value, new[] { parameter });
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
