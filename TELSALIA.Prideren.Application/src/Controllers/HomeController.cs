/*
 * Builds the home, about, coming-soon and privacy pages. Each action gets its view model from the
 * kernel, wires the model's commands and passes the model to Page with a view name and a German
 * title. All actions except ComingSoon also log an analytics event. The home list is rebuilt from
 * the main menu's primary entries, both when the page is created and on pull-to-refresh.
 */
using System;
using System.Linq;
using Ninject;
using TELSALIA.Core.Forms.Services;
using TELSALIA.Prideren.Application.Classes;
using TELSALIA.Prideren.Application.ViewModels;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Controllers
{
	public class HomeController : BaseController
	{
		/// <summary>
		/// A headline and the menu's primary entries other than the home page.
		/// </summary>
		protected void fill(HomeIndexViewModel model, MainMenuViewModel mainMenu)
		{
			using (model.Items.BeginUpdate())
			{
				// Clearing first means a refresh replaces the rows instead of appending to them.
				model.Items.Clear();
				model.Items.Add(new ListViewItem { Type = ListViewItemType.Headline, Text = "Willkommen", Style = Xamarin.Forms.Application.Current.Resources["Headline1"] as Style });
				// The home entry is left out, because this list is itself shown on the home page.
				foreach (var item in mainMenu.Items.OfType<PrimaryMenuItem>().Where(m => m.Key != MainMenuViewModel.KeyHome))
				{
					model.Items.Add(new ListViewItem { Type = ListViewItemType.MenuItem, Title = item.Title, Info = item.Info, Icon = item.Icon, Command = item.Command });
				}
			}
		}

		public Page Index(MainMenuViewModel mainMenu)
		{
			Analytics.TrackEvent("Home");
			var model = Kernel.Get<HomeIndexViewModel>();
			// A selected row runs its own command with no parameter; a row without a command does
			// nothing.
			model.ItemSelectedCommand = new Command(item => (item as ListViewItem).Command?.Execute(null));
			// The command expects the ListView as its parameter and ends the list's refresh state
			// after refilling it.
			model.RefreshCommand = new Command(list =>
			{
				fill(model, mainMenu);
				(list as ListView).EndRefresh();
			});
			fill(model, mainMenu);
			return Page(model, "Index", "Hauptseite");
		}

		public Page About()
		{
			Analytics.TrackEvent("About");
			var model = Kernel.Get<AboutViewModel>();
			model.OpenWebCommand = new Command(() => Device.OpenUri(new Uri("https://www.examplesoftware.example")));
			return Page(model, "About", "Über uns");
		}

		public Page ComingSoon()
		{
			return Page(null, "ComingSoon", "Kommt bald");
		}

		public Page Privacy()
		{
			Analytics.TrackEvent("Privacy");
			var model = Kernel.Get<PrivacyViewModel>();
			var service = Kernel.Get<IBaseService>();
			// The HTML comes from a bundled asset, and the service's Url is set as the base
			// address for it.
			model.Html = service.ReadAllTextFromAsset("privacy.html");
			model.BaseUrl = service.Url;
			return Page(model, "Privacy", "Datenschutz");
		}
	}
}
