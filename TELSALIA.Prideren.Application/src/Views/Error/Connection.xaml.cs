/*
 * A Xamarin.Forms page whose content comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Prideren.Application.Views.Error
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Connection : ContentPage
    {
        public Connection ()
        {
            // Builds the XAML layout; named elements stay null before this call.
            InitializeComponent ();
        }
    }
}
