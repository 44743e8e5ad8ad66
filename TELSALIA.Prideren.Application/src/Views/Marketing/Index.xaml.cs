/*
 * Page code-behind that forwards a tapped list item to the bound view model's ItemSelectedCommand,
 * then clears the selection so the same row can be tapped again.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Prideren.Application.Views.Marketing
{
	public partial class Index : ContentPage
	{
		public Index ()
		{
			InitializeComponent ();
		}

		void Button_Clicked_1(object sender, EventArgs e)
		{
		}

		void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Setting SelectedItem to null raises this event again with a null item; returning
			// here keeps that second call from running the command.
			if (e.SelectedItem == null)
				return;
			
			(sender as ListView).SelectedItem = null;
			(BindingContext as ViewModels.SignagesIndexViewModel).ItemSelectedCommand.Execute(e.SelectedItem);
		} 
	}
}
