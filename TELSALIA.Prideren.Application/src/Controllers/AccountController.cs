/*
 * Builds the login page and runs the sign-in flow behind it. Login resolves a login view model and
 * the settings service from the Ninject kernel, wires the about, register, password-reset and
 * login commands, and returns the page. The login command checks that both fields are non-empty,
 * then runs the protected login helper through TryOrAbort; that helper asks the unit of work's
 * account repository for a token and records any returned error on the model state. On success the
 * context is invalidated, the token is stored in settings and the unit of work, the detail page
 * becomes home, and the menu is marked authenticated.
 */
using System;
using System.Linq;
using SELTARIX.Locale;
using TELSALIA.Prideren.Application.ViewModels;
using Xamarin.Forms;
using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Data.Prideren.Interfaces;
using TELSALIA.Prideren.Application.Controllers;
using TELSALIA.Core.Forms.Controllers;
using System.Threading.Tasks;
using Ninject;

namespace TELSALIA.Prideren.Application.Controllers
{
    public class AccountController : BaseController
    {
        /// <summary>
        /// Either fills model.Token or adds an error under Username, never both; the caller tells
        /// the two apart by reading ModelState.Valid afterwards.
        /// </summary>
        protected async Task login(AccountLoginViewModel model)
        {
            using (model.BeginUpdate())
            using (model.ModelState.BeginUpdate())
            {
                var accountInfo = await this.UnitOfWork.Account.Login(model.Username, model.Password, 100);
                // A non-empty Error means failure, so Token is copied only when Error is null or
                // empty.
                if (!string.IsNullOrEmpty(accountInfo.Error))
                {
                    model.ModelState.AddError(m => m.Username, accountInfo.Error);
                }
                else
                {
                    model.Token = accountInfo.Token;
                }
            }
        }

        public Page Login(MasterDetailPage masterDetailPage, MainMenuViewModel mainMenuViewModel)
        {
            Analytics.TrackEvent("Login");

            var model = Kernel.Get<AccountLoginViewModel>();
            var settings = Kernel.Get<ISettingsService>();

            model.AboutCommand = new Command(() =>
            {
                this.Navigation.NavigateTo<HomeController>(m => m.About());
            });

            model.RegisterCommand = new Command(() =>
            {
                this.Navigation.NavigateTo<BrowserController>(m => m.Index("https://portal.example/de-DE/Register", Texts._("Registrierung")));
            });

            model.ChangePasswordCommand = new Command(() =>
            {
                this.Navigation.NavigateTo<BrowserController>(m => m.Index("https://portal.example/de-DE/Account/PasswordForgotten", Texts._("Passwort vergessen")));
            });

            model.LoginCommand = new Command(async () =>
            {
                // Both checks sit in one update block, so an empty username and an empty password
                // are both recorded before validity is read.
                using (model.ModelState.BeginUpdate())
                {
                    if (string.IsNullOrEmpty(model.Username))
                    {
                        model.ModelState.AddError(m => m.Username, "Bitte geben Sie einen Benutzernamen ein!");
                    }
                    if (string.IsNullOrEmpty(model.Password))
                    {
                        model.ModelState.AddError(m => m.Password, "Bitte geben Sie ein Passwort ein!");
                    }
                }
                if (model.ModelState.Valid)
                {
                    // The rest of this branch runs only when TryOrAbort reports success.
                    if (await this.TryOrAbort(() => login(model)))
                    {
                        if (!model.ModelState.Valid)
                        {
                            // Only the first error message is shown, such as the server error
                            // placed on Username.
                            await this.DisplayAlert("Fehler", model.ModelState.Errors.Select(m => m.Value).First(), "OK");
                        }
                        else
                        {
                            // Order matters here: the context is invalidated, then the token goes
                            // to settings and the unit of work, then the home page replaces the
                            // detail.
                            Kernel.Get<IContext>().InvalidateAll();

                            settings.Token = model.Token;
                            this.UnitOfWork.Token = settings.Token;
                            masterDetailPage.Detail = BaseController.GetNavigationPage<HomeController>(m => m.Index(mainMenuViewModel));
                            // Authenticated is set only after the detail page has been replaced.
                            mainMenuViewModel.Authenticated = true;
                        }
                    }
                }
                else
                {
                    // Only one validation message is shown, even when both fields are empty.
                    await this.DisplayAlert("Anmelden", model.ModelState.Errors.Select(m => m.Value).First(), "OK");
                }
            });
            return base.Page(model, "Login", "Anmeldung");
        }
    }
}
