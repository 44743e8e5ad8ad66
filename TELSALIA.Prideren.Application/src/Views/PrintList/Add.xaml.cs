/*
 * Content page built from compiled XAML that clears a list view's selection whenever it changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SELTARIX.Locale;

namespace TELSALIA.Prideren.Application.Views.PrintList
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Add : ContentPage
	{

		public Add ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Resetting SelectedItem to null leaves no row selected after each selection.
        /// </summary>
        void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }
    }
}
