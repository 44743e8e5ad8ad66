/*
 * Code-behind for a page that, when tapped, runs its view model's stage command if one is set.
 */
using TELSALIA.Prideren.Application.ViewModels;
using System;
using Xamarin.Forms;
namespace TELSALIA.Prideren.Application.Views.Home
{
	public partial class About : ContentPage
	{
		public About()
		{
			InitializeComponent();
		}

		private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			// With no command set, the tap does nothing.
			if ((this.BindingContext as AboutViewModel).StageCommand != null)
				(this.BindingContext as AboutViewModel).StageCommand.Execute(null);
		}
	}
}
