using System.Windows.Input;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Classes
{
	public enum ListViewItemType
	{
		Separator,
		Label,
		Headline,
		MenuItem,
		News
	}

	/// <summary>
	/// An entry of the home page's list; Command runs when it is tapped.
	/// </summary>
	public class ListViewItem
	{
		public ListViewItemType Type { get; set; }
		public string Text { get; set; }
		public Style Style { get; set; }
		public string Title { get; set; }
		public string Info { get; set; }
		public string Icon { get; set; }
		public ICommand Command { get; set; }
	}
}
