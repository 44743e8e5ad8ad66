/*
 * Code-behind for a list page that hands row taps and context-menu clicks to the bound view
 * model's commands.
 */
using System;
using Xamarin.Forms;
using TELSALIA.Prideren.Application.ViewModels;

namespace TELSALIA.Prideren.Application.Views.PrintList
{
	public partial class Index : ContentPage
	{
		public Index()
		{
			InitializeComponent();
		}

		void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection below raises this event again with null, which returns here;
			// clearing it also lets the same row be tapped again.
			if (e.SelectedItem == null)
				return;
			(sender as ListView).SelectedItem = null;

			(BindingContext as PrintListIndexViewModel).ItemSelectedCommand.Execute(e.SelectedItem);
		}

		/// <summary>
		/// The clicked menu item's CommandParameter identifies the row to delete.
		/// </summary>
		void MenuItem_Clicked(object sender, EventArgs e)
		{
			(BindingContext as PrintListIndexViewModel).DeleteItemCommand.Execute ((sender as Xamarin.Forms.MenuItem).CommandParameter);
		}
	}
}
