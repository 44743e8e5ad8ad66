using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TELSALIA.Library.Classes;
using TELSALIA.Core.Forms.Services;
using TELSALIA.Prideren.Application.Services;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for Main Menu
	/// </summary>
	public class MainMenuViewModel : BaseViewModel<MainMenuViewModel> {
		/// <summary>
		/// Key for Home Command
		/// </summary>
		public const string KeyHome = "home";
		/// <summary>
		/// Key for Photo Command
		/// </summary>
		public const string KeyPhotos = "photos";
		/// <summary>
		/// Key for Marketing Command
		/// </summary>
		public const string KeyMarketing = "marketing";
		/// <summary>
		/// Key for Videos Command
		/// </summary>
		public const string KeyVideos = "videos";
		/// <summary>
		/// Key for Shop Command
		/// </summary>
		public const string KeyShop = "shop";
		/// <summary>
		/// Key for About Command
		/// </summary>
		public const string KeyAbout = "about";
		/// <summary>
		/// Key for logout command
		/// </summary>
		public const string KeyLogout = "logout";
		/// <summary>
		/// Key for privacy command
		/// </summary>
		public const string KeyPrivacy = "privacy";

		/// <summary>
		/// Gets restricted commands array
		/// </summary>
		public ObservableCollection<MenuItem> Items { get; set; }

		/// <summary>
		/// Only five keys get entries. Photos, Videos and Shop have none, so their commands read
		/// null and assigning them is ignored.
		/// </summary>
		public MainMenuViewModel() {
			Items = new ObservableCollection<MenuItem>();

			// Items keep this insertion order. Primary entries come before secondary ones.
			Items.Add(new PrimaryMenuItem() { Title = "Hauptseite", Info = "Hauptseite", Icon = "home80x80.png", Key = KeyHome });
			Items.Add(new PrimaryMenuItem() { Title = "Marketing", Info = "Beschilderungen und andere selbst erstellte POS Materialien", Icon = "signages80x80.png", Key = KeyMarketing });
			Items.Add(new SecondaryMenuItem() { Title = "Über uns", Info = "PrileFen Software GmbH", Icon = "gslogoblaetter80x80.png", Key = KeyAbout });
			Items.Add(new SecondaryMenuItem() { Title = "Datenschutz", Icon = "privacy80x80.png", Key = KeyPrivacy });
			Items.Add(new SecondaryMenuItem() { Title = "Abmelden", Info = "Vom System abmelden", Icon = "signout80x80.png", Key = KeyLogout });
		}

		private ICommand getCommand(string key) {
			// Returns null for a key with no entry, including one removed earlier.
			if (!Items.Any(m => m.Key == key)) { return null; }
			return Items.First(m => m.Key == key).Command;
		}
		private void setCommand(string key, ICommand command ) {
			if (!Items.Any(m => m.Key == key)) { return; }
			// Assigning null removes the whole entry. After that the key has no entry, so later
			// sets are ignored and gets return null.
			if (command == null) { Items.Remove(Items.First(m => m.Key == key)); return; }
			// If several items share a key, only the first is read or changed.
			Items.First(m => m.Key == key).Command = command;
		}

		/// <summary>
		/// Get or Set Home-Command
		/// </summary>
		public ICommand HomeCommand { get { return getCommand(KeyHome); } set { setCommand(KeyHome, value);} }
		/// <summary>
		/// Get or Set Marketing-Command
		/// </summary>
		public ICommand MarketingCommand { get { return getCommand(KeyMarketing); } set { setCommand(KeyMarketing, value); } }
		/// <summary>
		/// Get or Set Photos-Command
		/// </summary>
		public ICommand PhotosCommand { get { return getCommand(KeyPhotos); } set { setCommand(KeyPhotos, value); } }
		/// <summary>
		/// Get or Set Videos-Command
		/// </summary>
		public ICommand VideosCommand { get { return getCommand(KeyVideos); } set { setCommand(KeyVideos, value); } }
		/// <summary>
		/// Get or Set Shop-Command
		/// </summary>
		public ICommand ShopCommand { get { return getCommand(KeyShop); } set { setCommand(KeyShop, value); } }
		/// <summary>
		/// Get or Set logout-command
		/// </summary>
		public ICommand LogoutCommand { get { return getCommand(KeyLogout); } set { setCommand(KeyLogout, value); } }
		/// <summary>
		/// Get or Set about-command
		/// </summary>
		public ICommand AboutCommand { get { return getCommand(KeyAbout); } set { setCommand(KeyAbout, value); } }
		/// <summary>
		/// Get or Set privacy-command
		/// </summary>
		public ICommand PrivacyCommand { get { return getCommand(KeyPrivacy); } set { setCommand(KeyPrivacy, value); } }

		private bool authenticated;
		/// <summary>
		/// Setting Authenticated always sets Guest to its inverse. Setting Guest directly does not
		/// touch Authenticated.
		/// </summary>
		public bool Authenticated { get { return authenticated; } set { SetProperty(ref authenticated, value); Guest = !value;  } }
		private bool guest;
		public bool Guest { get { return guest; } set { SetProperty(ref guest, value); } }
	}
}
