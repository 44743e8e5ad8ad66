using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Library.Classes;
using System.Windows.Input;
using TELSALIA.Data.Prideren.Models;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// ViewModel for members detail
	/// </summary>
	public class MembersDetailViewModel : DetailViewModel<TELSALIA.Data.Prideren.Models.Member> {
		/// <summary>
		/// Command for Stock
		/// </summary>
		public ICommand MyStockCommand { get; set; }
		/// <summary>
		/// Command for Contact
		/// </summary>
		public ICommand ContactCommand { get; set; }
		/// <summary>
		/// Command for route planning
		/// </summary>
		public ICommand RouteCommand { get; set; }
	}
}
