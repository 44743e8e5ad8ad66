/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML.
 */
namespace TELSALIA.Prideren.Application.Views.Marketing
{
    public partial class Details : Xamarin.Forms.ContentPage
    {
        public Details()
        {
            // Builds the XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
