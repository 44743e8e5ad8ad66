/*
 * Defines a Xamarin.Forms content page built from its build-time-compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Prideren.Application.Views.Home
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ComingSoon : ContentPage
	{
		public ComingSoon ()
		{
			// Loads the XAML-declared elements, which do not exist before this call.
			InitializeComponent ();
		}
	}
}
