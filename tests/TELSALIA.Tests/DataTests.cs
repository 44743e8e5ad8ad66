/*
 * Integration tests that drive the data layer against a running test server: logging in, browsing
 * folders and signages with paging and search, read caching and its invalidation, refusal of an
 * unknown token, the print list basket, print jobs that report over SignalR, and galleries. Each
 * test builds a UnitOfWork over a Context aimed at the server's endpoint, or takes a logged-in one
 * from the fixture. xUnit hands one Server to every test in the class, so print list tests clear
 * the list again before they end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using TELSALIA.Data.CMS.Exceptions;
using TELSALIA.Data.Prideren;
using TELSALIA.Data.Prideren.Models;
using Xunit;

namespace TELSALIA.Tests
{
	public class DataTests : IClassFixture<Server>
	{
		readonly Server server;

		public DataTests(Server server)
		{
			this.server = server;
		}

		[Fact]
		public async Task LoginGivesATokenOrTheServersError()
		{
			var work = new UnitOfWork(new Context(server.Endpoint));
			// A right password yields a non-empty token, while a wrong one comes back without a
			// token and with the server's message in Error instead of throwing.
			Assert.False(string.IsNullOrEmpty((await work.Account.Login("anna", "gruen123", 100)).Token));
			var wrong = await work.Account.Login("anna", "falsch", 100);
			Assert.Null(wrong.Token);
			Assert.Equal("Benutzername oder Passwort ist falsch", wrong.Error);
		}

		[Fact]
		public async Task BrowseFoldersAndSignages()
		{
			var work = server.LoggedIn();
			// FindAll takes the page index, then the page size, then the order, so 999 fetches
			// every folder in one page.
			Assert.Equal(new[] { "Kräuter", "Rosen" }, (await work.Folders.FindAll(1, null, 0, 999, "name")).Items.Select(m => m.Name));
			var first = await work.Signages.FindAll(0, null, 0, 10, "createdon desc");
			// Twelve signages in pages of ten give two pages, and the second page (index 1) holds
			// the remaining two.
			Assert.Equal(12, first.TotalCount);
			Assert.Equal(2, first.TotalPages);
			Assert.Equal(new[] { "Öffnungszeiten", "Frühlingsfest" }, first.Items.Take(2).Select(m => m.Name));
			Assert.Equal(2, (await work.Signages.FindAll(0, null, 1, 10, "createdon desc")).Items.Count);
			Assert.Equal(new[] { "Rose New Dawn", "Rose Gloria Dei" }, (await work.Signages.FindAll("rose", 0, 10, "createdon desc")).Items.Select(m => m.Name));

			Assert.Equal("Rosen", (await work.Folders.Get(3)).Name);
			var signage = await work.Signages.Get(13);
			Assert.Equal("Edelrose, gelb", signage.Name2);
			Assert.Equal("Preisschild", (await work.Templates.Get(signage.Template.ID)).Name);
			Assert.Equal("A6", (await work.Formats.Get(signage.Format.ID)).Name);
			// A signage without a template gives a null Template, not an empty reference.
			Assert.Null((await work.Signages.Get(3)).Template);
		}

		[Fact]
		public async Task ReadsAreCachedUntilInvalidatedAndAnUnreachableServerIsNotConnected()
		{
			// A private server is used because this test stops it, which would break the shared
			// fixture for the other tests.
			using (var own = new Server())
			{
				var context = new Context(own.Endpoint) { Token = own.LoggedIn().Token };
				var work = new UnitOfWork(context);
				// This first read fills the context's cache.
				await work.Folders.Get(1);
				own.Stop();
				// The server is down, so this answer can only come from the cache.
				Assert.Equal("Pflanzen", (await work.Folders.Get(1)).Name);
				// Dropping the cached "api/folders" entries forces the next read onto the network,
				// which now fails with NotConnectedException.
				context.Invalidate("api/folders");
				await Assert.ThrowsAsync<NotConnectedException>(() => work.Folders.Get(1));
				own.Start();
			}
		}

		[Fact]
		public async Task AnUnknownTokenIsRefused()
		{
			var work = new UnitOfWork(new Context(server.Endpoint)) { Token = "unbekannt" };
			// ThrowsAnyAsync accepts any exception type; only the server's message is checked.
			Assert.Equal("Token invalid", (await Assert.ThrowsAnyAsync<Exception>(() => work.Folders.Get(1))).Message);
		}

		[Fact]
		public async Task PrintListAddListDeleteClear()
		{
			var work = server.LoggedIn();
			var signage = await work.Signages.BuyOrPrint(13);
			signage.Quantity = 3;
			signage.Properties[0].Value = "4,99";
			signage.Formats[1].Checked = true;
			await work.Baskets.AddToPrintList(signage);
			await work.Baskets.AddToPrintList(await work.Signages.BuyOrPrint(1));
			var list = await work.Baskets.FindAllPrintList(0, 10);
			Assert.Equal(2, list.TotalCount);
			// Info2 joins the checked format with the edited property value, and QuantityInfo
			// shows the quantity of 3 set above.
			Assert.Equal(("Rose Gloria Dei", "A6 - Preis: 4,99", "3 Stück"), (list.Items[0].Info, list.Items[0].Info2, list.Items[0].QuantityInfo));
			Assert.Equal(13, list.Items[0].Signage.ID);
			await work.Baskets.DeleteFromPrintList(list.Items[0].BasketItemID);
			// A fresh Context has no cached list, so the count comes from the server after the
			// delete.
			var context = new Context(server.Endpoint) { Token = work.Token };
			Assert.Single((await new UnitOfWork(context).Baskets.FindAllPrintList(0, 10)).Items);
			await work.Baskets.PrintListClear();
			Assert.Empty((await new UnitOfWork(new Context(server.Endpoint) { Token = work.Token }).Baskets.FindAllPrintList(0, 10)).Items);
		}

		/// <summary>
		/// Connects to the hub that a print call returned, records every callback as text in
		/// arrival order, invokes the job and waits until Error or Finished arrives or ten seconds
		/// pass. Done alone does not end the wait, because Finished follows it.
		/// </summary>
		async Task<List<string>> run(ProgressHub hub)
		{
			var calls = new List<string>();
			var finished = new TaskCompletionSource<bool>();
			var connection = new HubConnection(server.Endpoint);
			var proxy = connection.CreateHubProxy(hub.Proxy);
			// Handlers are registered before Invoke so that messages sent in answer to the call
			// are recorded.
			proxy.On<string, double>("Progress", (status, percent) => calls.Add("Progress " + status + " " + percent));
			proxy.On<string>("Done", data => calls.Add("Done " + data));
			proxy.On<string>("Error", error => { calls.Add("Error " + error); finished.TrySetResult(true); });
			proxy.On<bool>("Finished", aborted => { calls.Add("Finished " + aborted); finished.TrySetResult(true); });
			await connection.Start();
			await proxy.Invoke(hub.Invoke, hub.Params);
			await Task.WhenAny(finished.Task, Task.Delay(10000));
			connection.Stop();
			return calls;
		}

		/// <summary>
		/// The result document at the address that Done names.
		/// </summary>
		static Task<string> printed(List<string> calls)
		{
			// Single requires exactly one Done call; the regular expression takes the address
			// quoted in its window.location script.
			var address = System.Text.RegularExpressions.Regex.Match(calls.Single(m => m.StartsWith("Done")), "window.location='(.+)'").Groups[1].Value;
			return new HttpClient().GetStringAsync(address);
		}

		[Fact]
		public async Task PrintJobsReportProgressOverSignalR()
		{
			var work = server.LoggedIn();
			var signage = await work.Signages.BuyOrPrint(14);
			signage.Quantity = 2;
			signage.Formats[0].Checked = true;
			// PrintListPrintTemp prints this one signage without adding it to the list.
			var calls = await run(await work.Baskets.PrintListPrintTemp(signage));
			Assert.StartsWith("Progress Drucke Rose New Dawn 0", calls[0]);
			Assert.Equal("Finished False", calls.Last());
			Assert.Contains("2 x Rose New Dawn (A6)", await printed(calls));

			await work.Baskets.AddToPrintList(signage);
			calls = await run(await work.Baskets.PrintListPrint(new PrintSettings(true, false)));
			Assert.Contains("DIN A4: nein", await printed(calls));
			await work.Baskets.PrintListClear();
			// Printing an empty print list reports Error as its first callback.
			Assert.StartsWith("Error", (await run(await work.Baskets.PrintListPrint(new PrintSettings(true, true))))[0]);
		}

		[Fact]
		public async Task TheGalleryHasItsSlides()
		{
			Assert.Equal(3, (await server.LoggedIn().Galleries.Get("main")).Slides.Count);
		}
	}
}
