using TELSALIA.Data.Prideren.Models;
using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for signages
	/// </summary>
	public class SignagesDetailViewModel : DetailViewModel<Signage> {
		private Template template;

		public Template Template {
			get { return template; }
			set { SetProperty(ref template, value); }
		}
		private Format format;

		public Format Format {
			get { return format; }
			set { SetProperty(ref format, value); }
		}

		/// <summary>
		/// This combined text is stored on its own. Changing Template or Format does not update it,
		/// so callers must set all three together.
		/// </summary>
		private string templateAndFormat;

		public string TemplateAndFormat {
			get { return templateAndFormat; }
			set { SetProperty(ref templateAndFormat, value); }
		}

		/// <summary>
		/// Command for Add to Printlist
		/// </summary>
		public ICommand AddToPrintListCommand { get; set; }
		/// <summary>
		/// Command for Taking a picture
		/// </summary>
		public ICommand TakePictureCommand { get; set; }
		/// <summary>
		/// Command for Printing
		/// </summary>
		public ICommand PrintCommand { get; set; }

	}
}
