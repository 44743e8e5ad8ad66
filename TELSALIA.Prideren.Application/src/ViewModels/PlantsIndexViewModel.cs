using TELSALIA.Library.Classes;
using System.Windows.Input;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for Plants Overview
	/// </summary>
	public class PlantsIndexViewModel : BaseViewModel<PlantsIndexViewModel> {
		/// <summary>
		/// Get or Set Searchfilter
		/// </summary>
		public SearchFilter Filter { get; set; }

		public PlantsIndexViewModel() {
			// SearchCommand stays null until assigned from outside. Filter is not created here and
			// also starts null.
			this.SearchCommand = null;
		}

		/// <summary>
		/// Command for searching
		/// </summary>
		public ICommand SearchCommand { get; set; }
		/// <summary>
		/// Command for Facett Page
		/// </summary>
		public ICommand FacettCommand { get; set; }
	}
}
