using System.Windows.Input;
using TELSALIA.Library.Classes;
using TELSALIA.Data.Prideren.Models;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for printlist
	/// </summary>
	public class PrintListIndexViewModel : BaseViewModel<PrintListIndexViewModel> {
		public PrintListIndexViewModel() {
			// The collection is created once here. Its setter raises no notification, so replacing
			// it later leaves bound views on the old instance.
			this.Entities = new PaginatedCollection<BasketItem>();
		}

		private string search;

		public string Search {
			get { return search; }
			set { SetProperty(ref search, value); }
		}

		public PaginatedCollection<BasketItem> Entities { get; set; }
		
		/// <summary>
		/// Command for Clearing
		/// </summary>
		public ICommand ClearCommand { get; set; }
		/// <summary>
		/// Command for Printing
		/// </summary>
		public ICommand PrintCommand { get; set; }
		/// <summary>
		/// COmmand for deleting an item
		/// </summary>
		public ICommand DeleteItemCommand { get; set; }
		/// <summary>
		/// Command for Selecting an Item
		/// </summary>
		public ICommand ItemSelectedCommand { get; set; }
	}
}
