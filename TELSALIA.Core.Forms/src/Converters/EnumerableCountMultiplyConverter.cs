using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Converters
{
	/// <summary>
	/// The number of items times the parameter, such as a list's height from its row height.
	/// </summary>
	public class EnumerableCountMultiplyConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var count = value is IEnumerable items ? items.Cast<object>().Count() : 0;
			return count * System.Convert.ToDouble(parameter ?? 1, CultureInfo.InvariantCulture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
