/*
 * A Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Core.Forms.Views.Error
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Connection : ContentPage
    {
		public Connection () {
			// Loads the XAML-defined layout; named elements are unset until this runs.
			InitializeComponent ();
		}
	}
}
