using TELSALIA.Library.Classes;
using TELSALIA.Core.Forms.ViewModels;
using System.Windows.Input;
using TELSALIA.Data.Prideren.Models;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Shared base for list pages. It adds only the command fired on item selection.
	/// </summary>
	public class IndexViewModel<T> : BaseSummaryViewModel<T> where T : class {
		/// <summary>
		/// Command fired by selecting an item
		/// </summary>
		public ICommand SelectedCommand { get; set; }
	}
}
