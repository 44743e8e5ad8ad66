/*
 * Xamarin.Forms page whose content is declared in compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace TELSALIA.Core.Forms.Views.Error
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Exception : Xamarin.Forms.ContentPage
	{
		public Exception()
		{
			// Builds the page's XAML-declared elements.
			InitializeComponent();
		}
	}
}
