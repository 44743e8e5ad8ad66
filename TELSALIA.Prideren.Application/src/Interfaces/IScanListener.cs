using System.Windows.Input;

namespace TELSALIA.Prideren.Application.Interfaces
{
	/// <summary>
	/// Takes the text that the scanner read.
	/// </summary>
	public interface IScanListener
	{
		ICommand ScannedCommand { get; }
	}
}
