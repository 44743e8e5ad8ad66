/*
 * End-to-end tests of the app running on the simulated phone against the Server fixture. They
 * cover the start page chosen by the stored token, the login checks and links, the menu, the home
 * page, the about and privacy pages, and the error pages. xUnit builds one Server for the class
 * through IClassFixture and passes it to the constructor, so all these tests share it.
 * ErrorsShowTheAppsErrorPages starts its own Server, so stopping it doesn't disturb the shared
 * one. Each test wraps its AppOnPhone in using so the app is disposed when the test ends.
 */
using System.Linq;
using Microsoft.Azure.Mobile;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

namespace TELSALIA.Tests
{
	public class AppTests : IClassFixture<Server>
	{
		readonly Server server;

		public AppTests(Server server)
		{
			this.server = server;
		}

		[Fact]
		public void StartShowsLoginOrHomeByTheStoredToken()
		{
			// With loggedIn false, the app opens on the login page and its menu lacks Marketing.
			// With the default, the same start goes straight to Hauptseite.
			using (var app = new AppOnPhone(server, loggedIn: false))
			{
				Assert.Equal("Anmeldung", app.Title);
				app.Do("menu");
				Assert.DoesNotContain("Marketing", app.Screen);
			}
			using (var app = new AppOnPhone(server))
			{
				Assert.Equal("Hauptseite", app.Title);
			}
		}

		[Fact]
		public void LoginChecksTheFieldsAndThePassword()
		{
			using (var app = new AppOnPhone(server, loggedIn: false))
			{
				app.Tap("button: Anmelden", "!! Anmelden: Bitte geben Sie einen Benutzernamen ein!");
				// Answers the alert with its first option, as Do picks options by number, so the
				// form can be used again.
				app.Do("1");
				app.Tap("(Benutzername)", null, "anna");
				app.Tap("(Passwort)", null, "falsch");
				// This text is the Error message the server's login answers with when the user or
				// password doesn't match.
				app.Tap("button: Anmelden", "!! Fehler: Benutzername oder Passwort ist falsch");
				app.Do("1");
				// The password field now shows its masked text, so it is found by "****" and
				// overwritten with the password the fixture accepts.
				app.Tap("****", null, "gruen123");
				app.Tap("button: Anmelden", "Willkommen");
				Assert.Equal("Hauptseite", app.Title);
				Assert.NotEqual("", CrossSettings.Current.GetValueOrDefault("Token", ""));
				app.Do("menu", "Abmelden");
				Assert.Contains(Microsoft.Azure.Mobile.Analytics.Analytics.Events.Select(m => m.Key), m => m == "Login");
				Assert.Contains(typeof(Microsoft.Azure.Mobile.Analytics.Analytics), MobileCenter.Services);
			}
		}

		[Fact]
		public void LoginLinksOpenTheirPages()
		{
			using (var app = new AppOnPhone(server, loggedIn: false))
			{
				app.Tap("Registrieren", "web: https://portal.example/de-DE/Register");
				Assert.Equal("Registrierung", app.Title);
				app.Do("back");
				app.Tap("Passwort vergessen", "web: https://portal.example/de-DE/Account/PasswordForgotten");
				app.Do("back");
				app.Tap("Über uns", "Mehr erfahren");
			}
		}

		[Fact]
		public void MenuShowsEachPageAndLogsOut()
		{
			using (var app = new AppOnPhone(server))
			{
				foreach (var (entry, title) in new[] { ("Marketing", "Marketing"), ("Über uns", "Über uns"), ("Datenschutz", "Datenschutz"), ("Hauptseite", "Hauptseite") })
				{
					app.Do("menu");
					app.Tap(entry);
					Assert.Equal(title, app.Title);
				}
				app.Do("menu");
				app.Tap("Abmelden", "(Benutzername)");
				app.Do("menu");
				Assert.DoesNotContain("Marketing", app.Screen);
				// After logging out, a restart lands on the login page, so the logout removed the
				// stored token.
				app.Restart();
				Assert.Equal("Anmeldung", app.Title);
			}
		}

		[Fact]
		public void HomeListsTheMenusEntries()
		{
			using (var app = new AppOnPhone(server))
			{
				app.Do("refresh 1");
				// The refresh has to have finished before the home entries are tapped.
				Assert.DoesNotContain("(refreshing)", app.Screen);
				app.Tap("Marketing | Beschilderungen", "Pflanzen");
				Assert.Equal("Marketing", app.Title);
			}
		}

		[Fact]
		public void AboutAndPrivacyShowTheirContent()
		{
			using (var app = new AppOnPhone(server))
			{
				app.Do("menu");
				app.Tap("Über uns", "Mehr erfahren");
				app.Tap("Mehr erfahren");
				Assert.Equal("https://www.examplesoftware.example/", app.Phone.Services.OpenedUris.Last().ToString());
				app.Do("menu");
				app.Tap("Datenschutz", "Datenschutzerklärung Diese App speichert");
			}
		}

		[Fact]
		public void ErrorsShowTheAppsErrorPages()
		{
			using (var own = new Server())
			using (var app = new AppOnPhone(own, loggedIn: false))
			{
				app.Tap("(Benutzername)", null, "anna");
				app.Tap("(Passwort)", null, "gruen123");
				// With its own server stopped, the login fails with the Connection error page.
				// Abbrechen returns to the login page with the fields kept, and after a restart
				// Erneut versuchen repeats the same login.
				own.Stop();
				app.Tap("button: Anmelden", "Sind Sie offline?");
				Assert.IsType<TELSALIA.Prideren.Application.Views.Error.Connection>(app.Phone.Visible);
				app.Tap("Abbrechen", "anna");
				Assert.Contains("****", app.Screen);
				app.Tap("button: Anmelden", "Sind Sie offline?");
				own.Start();
				app.Tap("Erneut versuchen", "Willkommen");

				app.Do("menu");
				app.Tap("Marketing", "Pflanzen");
				// A token the server never issued makes its middleware answer 401 "Token invalid".
				// This shows the general Exception page, not the Connection page.
				app.Phone.Run(() => app.UnitOfWork.Token = "abgelaufen");
				app.Tap("Pflanzen", "Bei der Aktion ist ein Fehler aufgetreten");
				Assert.IsType<TELSALIA.Prideren.Application.Views.Error.Exception>(app.Phone.Visible);
				app.Tap("Abbrechen", "Marketing");

			}
		}
	}
}
