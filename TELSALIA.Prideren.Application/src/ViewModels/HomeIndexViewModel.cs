/*
 * Home page view model holding ListViewItem entries and three commands, all assigned from outside
 * this class.
 */
using TELSALIA.Prideren.Application.Classes;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Core.Forms.Services;
using TELSALIA.Core.Forms.ViewModels;
using System.Windows.Input;
using TELSALIA.Library;
using TELSALIA.Library.Classes;

namespace TELSALIA.Prideren.Application.ViewModels {
	public class HomeIndexViewModel : BaseViewModel<HomeIndexViewModel> {
		public ObservableCollection<ListViewItem> Items { get; set; }
		
		public HomeIndexViewModel() {
			// Created empty so bindings never see a null collection before items are added.
			Items = new ObservableCollection<ListViewItem>();
		}
		
		public ICommand AboutCommand { get; set; }
		public ICommand RefreshCommand { get; set; }
		public ICommand ItemSelectedCommand { get; set; }
	}
}
