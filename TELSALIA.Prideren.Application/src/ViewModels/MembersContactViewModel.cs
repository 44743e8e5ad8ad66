using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library.Classes;
using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// ViewModel for contacting members
	/// </summary>
	public class MembersContactViewModel : BaseEntityViewModel<MembersContactViewModel, Member> {
		/// <summary>
		/// Command for Sending contact request 
		/// </summary>
		public ICommand SendCommand { get; set; }

		/// <summary>
		/// Subject, EMail and Message start null rather than empty. Code reading them before user
		/// input must allow for null.
		/// </summary>
		private string subject;

		/// <summary>
		/// Get or Set the subject
		/// </summary>
		public string Subject {
			get { return subject; }
			set { SetProperty(ref subject, value); }
		}
		private string email;

		/// <summary>
		/// Get or Set the eMail
		/// </summary>
		public string EMail {
			get { return email; }
			set { SetProperty(ref email, value); }
		}
		private string message;
		/// <summary>
		/// Get or Set the Message
		/// </summary>
		public string Message {
			get { return message; }
			set { SetProperty(ref message, value); }
		}
	}
}
