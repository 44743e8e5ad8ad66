/*
 * Builds the side menu. Each entry's command builds a navigation page through a controller action
 * and sets it as MasterDetailPage's detail, then closes the menu. MasterDetailPage must be set
 * before any entry is used.
 */
using Ninject;
using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Prideren.Application.ViewModels;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Controllers
{
	public class MainMenuController : BaseController
	{
		/// <summary>
		/// The page whose detail the menu's entries set.
		/// </summary>
		public MasterDetailPage MasterDetailPage { get; set; }

		void show(Page page)
		{
			MasterDetailPage.Detail = page;
			MasterDetailPage.IsPresented = false;
		}

		public Page Index(ISettingsService settings)
		{
			var model = Kernel.Get<MainMenuViewModel>();
			model.Authenticated = settings.LoggedIn;
			model.HomeCommand = new Command(() => show(GetNavigationPage<HomeController>(m => m.Index(model))));
			model.MarketingCommand = new Command(() => show(GetNavigationPage<MarketingController>(m => m.Index(0))));
			model.AboutCommand = new Command(() => show(GetNavigationPage<HomeController>(m => m.About())));
			model.PrivacyCommand = new Command(() => show(GetNavigationPage<HomeController>(m => m.Privacy())));
			// Clears the token both in the settings and in UnitOfWork, then shows the login page
			// in the detail and marks the menu as signed out.
			model.LogoutCommand = new Command(() =>
			{
				Analytics.TrackEvent("Logout");
				settings.Token = string.Empty;
				UnitOfWork.Token = string.Empty;
				show(GetNavigationPage<AccountController>(m => m.Login(MasterDetailPage, model)));
				model.Authenticated = false;
			});
			return Page(model, "Index", "Menü");
		}
	}
}
