/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Prideren.Application.Views.Home
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Privacy : ContentPage
	{
		public Privacy()
		{
			// Builds the controls declared in the page's XAML; without it the page stays empty.
			InitializeComponent();
		}
	}
}
