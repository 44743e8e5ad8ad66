/*
 * Code-behind for a XAML view compiled at build time.
 */
using SELTARIX.Locale;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Core.Forms.Views.Error
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WrongToken
	{
		public WrongToken()
		{
			// Builds the controls declared in XAML, so run it before using them.
			InitializeComponent();
		}
	}
}
