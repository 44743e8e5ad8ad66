/*
 * Code-behind for a Xamarin.Forms page whose layout is declared in XAML.
 */
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
