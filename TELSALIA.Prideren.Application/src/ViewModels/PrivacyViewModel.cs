/*
 * Holds privacy policy content as HTML text plus a base URL, and setting either one raises change
 * notification through SetProperty so bound views pick it up.
 */
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Library.Classes;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// ViewModel for privacy policy
	/// </summary>
	public class PrivacyViewModel : BaseViewModel<PrivacyViewModel> {
		public PrivacyViewModel() {
		}

		private string baseUrl;

		public string BaseUrl {
			get { return this.baseUrl; }
			set { this.SetProperty(ref this.baseUrl, value); }
		}
		private string html;

		public string Html {
			get { return this.html; }
			set { this.SetProperty(ref this.html, value); }
		}		
	}
}
