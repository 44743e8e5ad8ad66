/*
 * Code-behind for the print list's progress page; the constructor only loads its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Prideren.Application.Views.PrintList
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Progress : ContentPage
	{
		public Progress()
		{
			InitializeComponent();
		}
	}
}
