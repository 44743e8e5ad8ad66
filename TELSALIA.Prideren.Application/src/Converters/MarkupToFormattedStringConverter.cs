/*
 * One-way converters for server text. One strips the tags from markup. One puts a list of texts
 * one per line. One tells whether a feature list holds the feature named by the parameter.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Converters
{
	/// <summary>
	/// Markup to text: its tags are left out.
	/// </summary>
	public class MarkupToFormattedStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var formatted = new FormattedString();
			// Every run from < to the next > is removed, while entities such as &amp; stay as
			// written. Example: <b>Hi</b> there gives Hi there. A null value gives an empty span.
			formatted.Spans.Add(new Span { Text = Regex.Replace(System.Convert.ToString(value) ?? "", "<[^>]*>", "") });
			return formatted;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// An article's texts, one a line.
	/// </summary>
	public class ArticleTextsToFormattedStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var formatted = new FormattedString();
			// Each item is turned into text by concatenation and followed by a newline, so the
			// last line also ends with one. A null value gives no spans.
			foreach (var text in (value as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>()) formatted.Spans.Add(new Span { Text = text + Environment.NewLine });
			return formatted;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Visible when the features hold the one named by the parameter.
	/// </summary>
	public class FeaturesToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Items and the parameter are compared as strings, so an enum value matches its name.
			// Example: features Print and Buy with the parameter Print give true. A null list
			// gives false.
			return (value as IEnumerable)?.Cast<object>().Any(m => Equals(System.Convert.ToString(m), System.Convert.ToString(parameter))) ?? false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
