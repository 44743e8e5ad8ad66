using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Library.Classes;
using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for Signages
	/// </summary>
	public class SignagesIndexViewModel : BaseViewModel<HomeIndexViewModel>, IScanListener {
		private string search;

		public string Search {
			get { return search; }
			set { SetProperty(ref search, value); }
		}

		/// <summary>
		/// Items are typed as object, so selection and display code must check or cast each item.
		/// Created once in the constructor, since the setter raises no notification.
		/// </summary>
		public PaginatedCollection<object> Entities { get; set; }

		public SignagesIndexViewModel() {
			Entities = new PaginatedCollection<object>();
		}

		/// <summary>
		/// Command for Item Selected
		/// </summary>
		public ICommand ItemSelectedCommand { get; set; }
		/// <summary>
		/// Command for Scanning
		/// </summary>
		public ICommand ScanCommand { get; set; }
		/// <summary>
		/// Command for Scanned
		/// </summary>
		public ICommand ScannedCommand { get; set; }
		/// <summary>
		/// Command for going to Printlist
		/// </summary>
		public ICommand PrintListCommand { get; set; }
	}
}
