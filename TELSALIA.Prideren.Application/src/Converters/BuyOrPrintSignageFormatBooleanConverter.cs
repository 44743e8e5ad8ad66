/*
 * A one-way converter from a signage format entry to its Checked flag; a null value or any other
 * type gives false.
 */
using System;
using System.Globalization;
using TELSALIA.Data.Prideren.Models;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Converters
{
	/// <summary>
	/// Whether a format of a signage is checked.
	/// </summary>
	public class BuyOrPrintSignageFormatBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (value as BuyOrPrintSignageFormat)?.Checked ?? false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
