/*
 * Holds the ProgressHub of a print-list progress page, and its constructor does no setup.
 */
using TELSALIA.Library.Classes;
using TELSALIA.Data.Prideren.Models;

namespace TELSALIA.Prideren.Application.ViewModels
{
	/// <summary>
	/// ViewModel for printlist progress
	/// </summary>
	public class PrintListProgressViewModel : BaseViewModel<SearchFilter>
	{
		public PrintListProgressViewModel() { }

		public ProgressHub Hub { get; set; }
	}
}
