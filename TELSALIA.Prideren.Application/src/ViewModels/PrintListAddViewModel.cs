using TELSALIA.Prideren.Application.Classes;
using TELSALIA.Data.Prideren.Models;
using System.Collections.ObjectModel;
using System.Windows.Input;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels
{
	/// <summary>
	/// Viewmodel for adding to printlist
	/// </summary>
	public class PrintListAddViewModel : DetailViewModel<BuyOrPrintSignage>
	{
		public PrintListAddViewModel()
		{
			this.Inputs = new ObservableCollection<InputField>();
			// Defaults to one copy. This is a plain auto-property that raises no change
			// notification, so set it before the view binds to it.
			this.Quantity = 1;
		}

		public int Quantity { get; set; }
		public ObservableCollection<InputField> Inputs { get; set; }

		/// <summary>
		/// Command for Add to Printlist
		/// </summary>
		public ICommand AddToPrintListCommand { get; set; }
	}
}
