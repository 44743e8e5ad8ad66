using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for search
	/// </summary>
	public class PlantsSearchViewModel :IndexViewModel<TELSALIA.Data.Prideren.Models.Item> {
		private SearchFilter filter;

		/// <summary>
		/// Get or Set Filter
		/// </summary>
		public SearchFilter Filter {
			// Title reads through Filter, so Filter must be set before Title is read. Replacing
			// Filter does not re-notify Title.
			get { return filter; }
			set { SetProperty(ref filter, value); }
		}

		/// <summary>
		/// Gets title of searchfilter
		/// </summary>
		public string Title { get { return Filter.Title; } }

		/// <summary>
		/// Starts null and is only changed by callers assigning a suggestion.
		/// </summary>
		private string doYouMean;

		/// <summary>
		/// Get or Set Did you mean according to search results
		/// </summary>
		public string DoYouMean {
			get { return doYouMean; }
			set { SetProperty(ref doYouMean, value); }
		}
	}
}
