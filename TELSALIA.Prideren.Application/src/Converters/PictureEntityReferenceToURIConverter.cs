using System;
using System.Globalization;
using Ninject;
using TELSALIA.Data.Prideren.Interfaces;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library.Interfaces;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Converters
{
	/// <summary>
	/// A picture reference to its address on the server; the parameter, such as 600x400, is the size.
	/// </summary>
	public class PictureEntityReferenceToURIConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is EntityReference picture)) return null;
			var endpoint = (Xamarin.Forms.Application.Current as IApp).Kernel.Get<IUnitOfWork>().Endpoint;
			var size = parameter == null ? "" : "?size=" + parameter;
			return ImageSource.FromUri(new Uri(new Uri(endpoint), "pictures/" + picture.ID + size));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
