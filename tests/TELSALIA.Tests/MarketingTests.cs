/*
 * User-interface tests that drive the app through AppOnPhone against the shared Server. Tap and Do
 * act on the screen, and their second argument is text the test waits for afterwards; a leading
 * "!!" marks a dialog, which "1" answers. The tests cover the Marketing list with paging, search
 * and refresh, scanning, signage details with the camera, the print list, printing with progress,
 * and the gallery.
 */
using System.IO;
using System.Linq;
using Plugin.Media;
using TELSALIA.Core.Forms.Controllers;
using Xunit;

namespace TELSALIA.Tests
{
	public class MarketingTests : IClassFixture<Server>
	{
		readonly Server server;

		public MarketingTests(Server server)
		{
			this.server = server;
		}

		/// <summary>
		/// Every marketing test starts here: the menu, then Marketing, waiting until the Pflanzen
		/// folder is shown.
		/// </summary>
		AppOnPhone marketing()
		{
			var app = new AppOnPhone(server);
			app.Do("menu");
			app.Tap("Marketing", "Pflanzen");
			return app;
		}

		[Fact]
		public void MarketingListsFoldersThenSignagesAndPagesSearchesRefreshes()
		{
			using (var app = marketing())
			{
				// Rows are the lines that start with "  [": folders come first, then signages.
				var lines = app.Screen.Split('\n').Where(m => m.StartsWith("  [")).ToList();
				Assert.Contains("Aktionen", lines[0]);
				Assert.Contains("Pflanzen", lines[1]);
				Assert.Contains("Öffnungszeiten", lines[2]);
				Assert.Equal(12, lines.Count);
				// "more 1" loads a further page holding "Bitte hier zahlen", and "refresh 1"
				// returns to the first page without it.
				app.Do("more 1", "Bitte hier zahlen");
				app.Do("refresh 1");
				Assert.DoesNotContain("Bitte hier zahlen", app.Screen);
				app.Tap("search:", "Rose Gloria Dei", "rose");
				// A search hides the folders and lists only matching signages; an empty search
				// restores the full list.
				Assert.DoesNotContain("Pflanzen", app.Screen);
				app.Tap("search:", "Gutscheine", "e");
				app.Do("more 1", "Bitte hier zahlen");
				app.Tap("search:", null, "");
				app.Tap("Pflanzen", "Kräuter");
				Assert.Equal("Pflanzen", app.Title);
				Assert.Contains("Pflanzen des Monats", app.Screen);
			}
		}

		[Fact]
		public void ScanOpensTheSignage()
		{
			using (var app = marketing())
			{
				app.Tap("scan30x30", null);
				app.Do("scan signage://13", "Edelrose, gelb");
				Assert.Equal("Rose Gloria Dei", app.Title);
				app.Do("back");
				app.Tap("scan30x30", null);
				app.Do("scan Basilikum", "Genoveser");
				Assert.Equal("Basilikum", app.Title);
			}
		}

		[Fact]
		public void DetailsShowTheSignageAndTakeAPicture()
		{
			using (var app = marketing())
			{
				app.Tap("Frühlingsfest", "Aktion im April");
				Assert.Contains("\nA5\n", app.Screen);
				app.Do("back");
				app.Tap("Öffnungszeiten", "Plakat, A4");
				Assert.Contains("pictures/1002?size=600x400", app.Screen);
				// The camera saves under a temporary folder, so the dialog shows the expected file
				// path.
				CrossMedia.Current.Folder = Path.Combine(Path.GetTempPath(), "telsalia-tests", "pictures");
				app.Tap("camera30x30", "!! File Location: " + Path.Combine(CrossMedia.Current.Folder, "Sample", "test.jpg"));
				app.Do("1");
				// CrossMedia.Current is shared by every test, so availability is restored after
				// the "No Camera" case.
				CrossMedia.Current.IsCameraAvailable = false;
				app.Tap("camera30x30", "!! No Camera");
				CrossMedia.Current.IsCameraAvailable = true;
			}
		}

		[Fact]
		public void AddToThePrintListThenListDeleteAndClear()
		{
			using (var app = marketing())
			{
				app.Tap("Öffnungszeiten", "Mo bis Sa");
				app.Tap("printlist30x30", "A4 zu Druckliste hinzufügen");
				// Adding is refused with no format checked and, further on, with a quantity of 0;
				// an entry is tapped by the value it currently shows.
				app.Tap("toolbar: Hinzufügen", "!! Meldung: Es muss mindestens ein Format");
				app.Do("1");
				app.Tap("entry: 1", null, "0");
				app.Tap("toolbar: Hinzufügen", "!! Meldung: Es muss mindestens ein Stück");
				app.Do("1");
				app.Tap("entry: 0", null, "2");
				app.Tap("switch: off");
				app.Tap("toolbar: Hinzufügen", "Pflanzen");
				Assert.Equal("Marketing", app.Title);
				app.Tap("printer30x30", "2 Stück");
				Assert.Contains("Öffnungszeiten | A4", app.Screen);
				app.Tap("Öffnungszeiten |", "Mo bis Sa");
				app.Do("back", "2 Stück");
				var token = app.UnitOfWork.Token;
				// The token is changed on the phone's own thread, so the delete fails with an
				// error until the saved token is restored.
				app.Phone.Run(() => app.UnitOfWork.Token = "abgelaufen");
				app.Tap("trash30x30", "!! Bestätigung");
				app.Do("1", "Bei der Aktion ist ein Fehler aufgetreten");
				app.Tap("Abbrechen", "2 Stück");
				app.Phone.Run(() => app.UnitOfWork.Token = token);
				app.Do("hold 4 1");
				// Holding the row deletes it, and the loop runs until its row is gone.
				app.Phone.Loop.Until(() => !app.Screen.Contains("2 Stück"));
				// Clearing a list that is already empty only shows an Information dialog.
				app.Tap("trash30x30", "!! Information");
				app.Do("1");
			}
		}

		[Fact]
		public void PrintTheListAndOneSignageWithProgress()
		{
			using (var app = marketing())
			{
				string printed() => new System.Net.Http.HttpClient().GetStringAsync(app.Phone.Services.OpenedUris.Last()).Result;
				var offLoop = 0;
				// Counts property changes of every new view's model that arrive off the phone's
				// loop thread, so that the final check proves progress updates reach the user
				// interface only on that loop.
				ViewCreatedHandler progress = (s, e) => (e.Model as System.ComponentModel.INotifyPropertyChanged).PropertyChanged += (m, a) => offLoop += System.Threading.Thread.CurrentThread == app.Phone.Loop.Thread ? 0 : 1;
				BaseController.ViewCreated += progress;
				app.Tap("Willkommen", "Eingangsschild");
				app.Tap("printer30x30", "A4 drucken");
				app.Tap("switch: off");
				app.Tap("toolbar: Drucken", "Pflanzen");
				Assert.Contains("/results/", app.Phone.Services.OpenedUris.Last().ToString());
				Assert.Contains("1 x Willkommen (A4)", printed());

				app.Tap("Willkommen", "Eingangsschild");
				app.Tap("printlist30x30", "A4 zu Druckliste hinzufügen");
				app.Tap("switch: off");
				app.Tap("toolbar: Hinzufügen", "Pflanzen");
				app.Tap("printer30x30", "1 Stück");
				app.Tap("printer30x30", "Gleiche Formate");
				app.Tap("toolbar: Drucken", "Pflanzen");
				Assert.Contains("DIN A4: ja", printed());
				// ViewCreated is static, so the handler must be removed before other tests run.
				BaseController.ViewCreated -= progress;
				Assert.Equal(0, offLoop);
			}
		}

		[Fact]
		public void PhotosShowTheGallery()
		{
			using (var app = new AppOnPhone(server))
			{
				// The gallery is opened by navigating straight to the photos controller on the
				// phone's thread.
				app.Phone.Run(() => ((TELSALIA.Core.Forms.Controllers.BaseController)app.Phone.Visible.Resources["controllerinstance"]).Navigation.NavigateTo<TELSALIA.Prideren.Application.Controllers.PhotosController>(m => m.Index()));
				app.Wait("pictures/103");
				var screen = app.Screen;
				// Slides appear in gallery order, with 101 before 102.
				Assert.True(screen.IndexOf("pictures/101") < screen.IndexOf("pictures/102"));
				app.Tap("pictures/101", "Kommt bald!");
			}
		}
	}
}
