/*
 * Menu entry data, where Key is what MainMenuViewModel matches on to find an entry's command. The
 * two empty subclasses only tell primary entries from secondary ones.
 */
using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	public abstract class MenuItem {
		public string Title { get; set; }
		public string Key { get; set; }
		public string Info { get; set; }
		public string Icon { get; set; }
		public ICommand Command { get; set; }
	}

	public class PrimaryMenuItem : MenuItem {
	}

	public class SecondaryMenuItem : MenuItem {
	}
}
