/*
 * Print dialog state for a BuyOrPrintSignage, made up of a quantity, the input fields to fill and
 * the print command that is set from outside.
 */
using TELSALIA.Prideren.Application.Classes;
using TELSALIA.Data.Prideren.Models;
using System.Collections.ObjectModel;
using System.Windows.Input;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels
{
	/// <summary>
	/// Viewmodel for printing
	/// </summary>
	public class PrintListPrintViewModel : DetailViewModel<BuyOrPrintSignage>
	{
		public PrintListPrintViewModel()
		{
			// Quantity defaults to 1 and Inputs to empty, and neither setter raises change
			// notification, so changes made after binding go unannounced.
			this.Inputs = new ObservableCollection<InputField>();
			this.Quantity = 1;
		}

		public int Quantity { get; set; }
		public ObservableCollection<InputField> Inputs { get; set; }

		/// <summary>
		/// Command for Printing
		/// </summary>
		public ICommand PrintCommand { get; set; }
	}
}
