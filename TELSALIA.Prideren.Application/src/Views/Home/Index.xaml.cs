/*
 * Code-behind for a Xamarin.Forms page that hands its list view's events to commands on the
 * HomeIndexViewModel in its binding context, running each command only when it is set.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TELSALIA.Prideren.Application.ViewModels;
using TELSALIA.Prideren.Application.Classes;

namespace TELSALIA.Prideren.Application.Views.Home
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class Index : ContentPage
  {
    public Index()
    {
      InitializeComponent();
    }

    void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      // Clearing SelectedItem below fires this handler again with a null item, which this check
      // ignores; clearing also lets the same row be chosen again.
      if (e.SelectedItem == null)
      {
        return; // don't do anything if we just de-selected the row
      }
      else
      {
        if ((BindingContext as HomeIndexViewModel).ItemSelectedCommand != null)
        {
          (BindingContext as HomeIndexViewModel).ItemSelectedCommand.Execute(e.SelectedItem);
        }

        (sender as ListView).SelectedItem = null; // de-select the row
      }
    }

    void listView_Refreshing(object sender, EventArgs e)
    {
      // Pull-to-refresh passes the list view control itself to RefreshCommand, not a data item.
      if ((BindingContext as HomeIndexViewModel).RefreshCommand != null)
      {
        (BindingContext as HomeIndexViewModel).RefreshCommand.Execute(listView);
      }
    }
  }
}
