using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Library.Classes;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// ViewModel for facett page
	/// </summary>
	public class PlantsFacettViewModel : BaseViewModel<PlantsFacettViewModel> {
		private Facett facett;

		/// <summary>
		/// Get or Set Facett
		/// </summary>
		public Facett Facett {
			// Setting either property notifies only when the reference changes. Edits inside the
			// object do not notify through this view model.
			get { return facett; }
			set { SetProperty(ref facett, value); }
		}

		private SearchFilter filter;

		/// <summary>
		/// Get or Set Search Filter
		/// </summary>
		public SearchFilter Filter {
			get { return filter; }
			set { SetProperty(ref filter, value); }
		}
	}
}
