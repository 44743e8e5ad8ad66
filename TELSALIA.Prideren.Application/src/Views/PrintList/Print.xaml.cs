/*
 * Code-behind for a XAML page whose list view drops each selection as soon as it is made.
 */
using TELSALIA.Prideren.Application.Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Prideren.Application.Views.PrintList
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Print : ContentPage
	{
		public Print()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clearing the selection leaves no row highlighted, so tapping the same row again raises
		/// ItemSelected again.
		/// </summary>
		void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			(sender as ListView).SelectedItem = null;
		}
	}
}
