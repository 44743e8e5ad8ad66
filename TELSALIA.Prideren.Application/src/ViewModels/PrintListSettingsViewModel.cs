using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// ViewModel for printlist settings
	/// </summary>
	public class PrintListSettingsViewModel : BaseViewModel<SearchFilter> {
		public PrintListSettingsViewModel() {
			// Both print options start enabled. They are set through the properties, so later
			// changes follow the same notifying path as user toggles.
			this.CombineFormats = true;
			this.TryDINA4 = true;
		}

		private bool combineFormats;

		/// <summary>
		/// Get or Set Combineformats
		/// </summary>
		public bool CombineFormats {
			get { return this.combineFormats; }
			set { this.SetProperty(ref this.combineFormats, value); }
		}
		private bool tryDINA4;

		/// <summary>
		/// get or set Tryindinaa4
		/// </summary>
		public bool TryDINA4 {
			get { return this.tryDINA4; }
			set { this.SetProperty(ref this.tryDINA4, value); }
		}
		
		/// <summary>
		/// Command for Printing
		/// </summary>
		public ICommand PrintCommand { get; set; }
	}
}
