using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// ViewModel for ABOUT page
	/// </summary>
	public class AboutViewModel : BaseViewModel<AboutViewModel> {
		/// <summary>
		/// Command for Open Web
		/// </summary>
		public ICommand OpenWebCommand { get; set; }
		/// <summary>
		/// Command for opening Stage Pages
		/// </summary>
		public ICommand StageCommand { get; set; }
	}
}
