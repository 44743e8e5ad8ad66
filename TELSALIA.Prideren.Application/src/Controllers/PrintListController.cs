/*
 * Runs the print-list screens: the queued list, adding a signage to it, printing one signage
 * directly, choosing print settings and following a running print job. Each public page method
 * gets a view model from Kernel, wires its commands and defers loading until the page appears. The
 * protected helpers make the repository calls. Every change to the list calls Invalidate on the
 * data context for "api/baskets/printlist", the key the index list also uses. Both print paths
 * yield a ProgressHub that is handed to Progress, which follows the job over SignalR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Xamarin.Forms;

using TELSALIA.Core.Forms;
using TELSALIA.Core.Forms.Controllers;
using TELSALIA.Core.Forms.Services;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Prideren.Application.Classes;
using TELSALIA.Prideren.Application.ViewModels;
using TELSALIA.Prideren.Application.Views;

using Microsoft.AspNet.SignalR.Client;

namespace TELSALIA.Prideren.Application.Controllers
{
	public class PrintListController : BaseController
	{
		/// <summary>
		/// Wires the paged list to the repository: LoadItems fetches one page through Try and
		/// ignores the search text. InvalidateItems ignores its page arguments and invalidates the
		/// whole print-list key.
		/// </summary>
		protected async Task load(PrintListIndexViewModel model)
		{
			using (model.BeginUpdate(null))
			{	
				var basketsRepository = UnitOfWork.Baskets;
				model.Entities.LoadItems = async (search, pageIndex, pageSize) => await Try(() => basketsRepository.FindAllPrintList(pageIndex, pageSize));
				model.Entities.InvalidateItems = (pageIndex, pageSize) => Kernel.Get<Data.Prideren.Interfaces.IContext>().Invalidate("api/baskets/printlist");
				await model.Entities.Load(null);
			}
		}
		
		/// <summary>
		/// Builds the form in a fixed order: the quantity field, then one text field per signage
		/// property, then one checkbox per format sorted by format name. Each InputValue writes
		/// straight into its target object, so the Add command and addToPrintList read the edits
		/// from model.Quantity, the property Value and the format Checked.
		/// </summary>
		protected async Task load(PrintListAddViewModel model, long signageId)
		{
			using (model.BeginUpdate(null))
			{		
				model.Entity = await Try(() => UnitOfWork.Signages.BuyOrPrint(signageId));

				model.Inputs.Add(new InputField<int, PrintListAddViewModel>("Anzahl", new InputValue<int, PrintListAddViewModel>(model, m => m.Quantity, (m, v) => m.Quantity = v)));

				foreach (var p in model.Entity.Properties)
				{
					model.Inputs.Add(new InputField<string, BuyOrPrintSignageProperty>(p.Displayname, new InputValue<string, BuyOrPrintSignageProperty>(p, m => m.Value, (m, v) => m.Value = v)));
				}

				foreach (var f in model.Entity.Formats.OrderBy(m => m.Format.Name))
				{
					model.Inputs.Add(new InputField<bool, BuyOrPrintSignageFormat>(string.Format("{0} zu Druckliste hinzufügen", f.Format.Name), new InputValue<bool, BuyOrPrintSignageFormat>(f, m => m.Checked, (m, v) => m.Checked = v)));
				}
			}
		}

		/// <summary>
		/// Same form as the add variant, but the format checkboxes read "drucken". The Print
		/// command checks their Checked values.
		/// </summary>
		protected async Task load(PrintListPrintViewModel model, long signageId)
		{
			using (model.BeginUpdate(null))
			{		
				model.Entity = await Try(() => UnitOfWork.Signages.BuyOrPrint(signageId));

				model.Inputs.Add(new InputField<int, PrintListPrintViewModel>("Anzahl", new InputValue<int, PrintListPrintViewModel>(model, m => m.Quantity, (m, v) => m.Quantity = v)));

				foreach (var p in model.Entity.Properties)
				{
					model.Inputs.Add(new InputField<string, BuyOrPrintSignageProperty>(p.Displayname, new InputValue<string, BuyOrPrintSignageProperty>(p, m => m.Value, (m, v) => m.Value = v)));
				}

				foreach (var f in model.Entity.Formats.OrderBy(m => m.Format.Name))
				{
					model.Inputs.Add(new InputField<bool, BuyOrPrintSignageFormat>(string.Format("{0} drucken", f.Format.Name), new InputValue<bool, BuyOrPrintSignageFormat>(f, m => m.Checked, (m, v) => m.Checked = v)));
				}
			}
		}

		protected async Task addToPrintList(PrintListAddViewModel model)
		{
			using (model.BeginUpdate("Hinzufügen.."))
			{
				// The quantity input writes to the view model, not the entity, so it has to be
				// copied over before the entity is sent.
				model.Entity.Quantity = model.Quantity;
				await UnitOfWork.Baskets.AddToPrintList(model.Entity);
				Kernel.Get<Data.Prideren.Interfaces.IContext>().Invalidate("api/baskets/printlist");
			}
		}

		protected async Task removeFromPrintList(PrintListIndexViewModel model, BasketItem item)
		{
			using (model.BeginUpdate("Löschen.."))
			{
				await UnitOfWork.Baskets.DeleteFromPrintList(item.BasketItemID);
				Kernel.Get<Data.Prideren.Interfaces.IContext>().Invalidate("api/baskets/printlist");
				// The item is removed locally after the server delete, so the list updates without
				// a reload.
				model.Entities.Remove(item);
			}
		}

		protected async Task<ProgressHub> print(PrintListSettingsViewModel model)
		{
			// Hiding the back button keeps the user on the page while the job is being started.
			// The server's ProgressHub answer says which hub proxy and method to call.
			NavigationPage.SetHasBackButton(this.View, false);
			model.BeginUpdate("Druck wird gestartet..");
			return await UnitOfWork.Baskets.PrintListPrint(new PrintSettings(model.CombineFormats, model.TryDINA4));
		}

		protected async Task<ProgressHub> print(PrintListPrintViewModel model)
		{
			NavigationPage.SetHasBackButton(this.View, false);
			model.BeginUpdate("Druck wird gestartet..");
			model.Entity.Quantity = model.Quantity;
			return await UnitOfWork.Baskets.PrintListPrintTemp(model.Entity);
		}

		/// <summary>
		/// Hub callbacks run off the UI thread. That is why every model and navigation change below
		/// is marshalled to the main thread.
		/// </summary>
		protected async Task progress(PrintListProgressViewModel model)
		{
			NavigationPage.SetHasBackButton(this.View, false);
			model.BeginUpdate("Drucken..");
			model.Status = "Starte Druck";
			model.ProgressBar = true;

			var progressHubInfo = model.Hub;

			HubConnection hubConnection = new HubConnection(UnitOfWork.Endpoint);
			// A SignalR client creates its proxies before the connection starts, which is why
			// Start is awaited only at the end.
			var proxy = hubConnection.CreateHubProxy(progressHubInfo.Proxy);

			// Hub callbacks run off the UI thread, so EndUpdate, the alert and the progress
			// properties are all set on the main thread. Error and Finished end the run and stop
			// the connection.
			proxy.On<string>("Error", (error) =>
			{
				hubConnection.Stop();
				Device.BeginInvokeOnMainThread(() =>
				{
					model.EndUpdate();
					DisplayAlert("Fehler", error, "OK");
				});
			});

			// The aborted flag is not read. Whether or not the job was aborted, the back button
			// comes back and navigation pops to the marketing index.
			proxy.On<bool>("Finished", (aborted) =>
			{
				hubConnection.Stop();
				Device.BeginInvokeOnMainThread(() =>
				{
					NavigationPage.SetHasBackButton(this.View, true);
					Navigation.PopAsyncTo<MarketingController>(m => m.Index(0), false);
				});
			});

			proxy.On<string>("Done", (data) =>
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					// The payload is scanned for script-style redirects: data of the form
					// window.location='X' opens X. The greedy group runs to the last quote on the
					// line.
					var locationRegex = new Regex("window.location='(.+)'");
					if (locationRegex.IsMatch(data))
					{
						Device.OpenUri(new Uri(locationRegex.Match(data).Groups[1].Value));
					}

					// This pattern is checked independently of the one above, so a payload that
					// matches both opens two URIs.
					var openRegex = new Regex(@"window.open\('(.+)'\);");
					if (openRegex.IsMatch(data))
					{
						Device.OpenUri(new Uri(openRegex.Match(data).Groups[1].Value));
					}
				});
			});

			proxy.On<string, double>("Progress", (status, percent) =>
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					model.ProgressBar = true;
					model.Status = status;
					// Percent arrives on a 0–100 scale and the progress bar takes 0–1, so 45 becomes
					// 0.45.
					model.Progress = percent / 100;
				});
			});

			// Handlers are registered before Start so no message is missed. Invoke then calls the
			// hub method named in the hub info with its parameters, which starts the reporting.
			await hubConnection.Start();
			await proxy.Invoke(progressHubInfo.Invoke, progressHubInfo.Params);
		}

		public Page Add(long id)
		{
			Analytics.TrackEvent("PrintList.Add", new Dictionary<string, string> { { "id", id.ToString() } });
			var model = Kernel.Get<PrintListAddViewModel>();
			model.AddToPrintListCommand = new Command(async (item) =>
			{
				// Quantity has to be at least 1 and at least one format has to be checked before
				// anything is sent. The checks run in that order, so only the first failing one is
				// shown.
				if (model.Quantity < 1)
				{
					await DisplayAlert("Meldung", "Es muss mindestens ein Stück ausgewählt werden!", "OK");
				}
				else if (!model.Entity.Formats.Any(m => m.Checked))
				{
					await DisplayAlert("Meldung", "Es muss mindestens ein Format ausgewählt werden!", "OK");
				}
				else if (await TryOrAbort(() => addToPrintList(model)))
				{
					await Navigation.PopAsyncTo<MarketingController>(m => m.Index(0), false);
				}
			});
			// PrepareUpdate runs before the deferred load is scheduled with IfAppears.
			model.PrepareUpdate();

			IfAppears(() => load(model, id));

			return Page(model, "Add", "Zur Druckliste hinzufügen", null);
		}

		public Page Print(long id)
		{
			Analytics.TrackEvent("PrintList.Print", new Dictionary<string, string> { { "id", id.ToString() } });
			var model = Kernel.Get<PrintListPrintViewModel>();
			model.PrintCommand = new Command(async (item) =>
			{
				if (model.Quantity < 1)
				{
					await DisplayAlert("Meldung", "Es muss mindestens ein Stück ausgewählt werden!", "OK");
				}
				else if (!model.Entity.Formats.Any(m => m.Checked))
				{
					await DisplayAlert("Meldung", "Es muss mindestens ein Format ausgewählt werden!", "OK");
				}
				else if (await TryOrAbort(() => print(model)) is ProgressHub progressHub)
				{
					await Navigation.NavigateTo<PrintListController>(m => m.Progress(progressHub), true);
				}
			});
			model.PrepareUpdate();

			IfAppears(() => load(model, id));

			return Page(model, "Print", "Drucken", null);
		}

		public Page Index()
		{
			Analytics.TrackEvent("PrintList.Index");
			var model = Kernel.Get<PrintListIndexViewModel>();
			// Tapping a row opens the marketing details for the basket item's signage ID.
			model.ItemSelectedCommand = new Command(async (item) => await Navigation.NavigateTo<MarketingController>(m => m.Details((item as BasketItem).Signage.ID), true));
			model.PrintCommand = new Command(async (item) =>
			{
				// An empty list shows a notice instead of opening the settings page.
				if (model.Entities.Count == 0)
				{
					await DisplayAlert("Information", "Es befinden sich keine Dokument in der Druckliste", "OK");
				}
				else
				{
					await Navigation.NavigateTo<PrintListController>(m => m.Settings(), true);
				}
			});
			model.ClearCommand = new Command(async (item) =>
			{
				if (model.Entities.Count == 0)
				{
					await DisplayAlert("Information", "Es befinden sich keine Dokument in der Druckliste", "OK");
				}
				else if (!await DisplayAlert("Bestätigung", "Druckliste wirklich leeren?", "Ja", "Nein"))
				{
					return;
				}
				else
				{
					// Clearing runs on the server first, then invalidates the key, then empties
					// the local collection, all inside one busy state.
					await TryOrAbort(async () =>
					{
						using (model.BeginUpdate("Leeren"))
						{
							await UnitOfWork.Baskets.PrintListClear();
							Kernel.Get<Data.Prideren.Interfaces.IContext>().Invalidate("api/baskets/printlist");
							model.Entities.Clear();
						}
					});
				}
			});
			// A failed delete is handled by TryOrAbort, and the item is then kept, because Remove
			// comes after the server call.
			model.DeleteItemCommand = new Command(async (item) => await TryOrAbort(() => removeFromPrintList(model, item as BasketItem)));
			model.PrepareUpdate();

			// Unlike Add and Print, the index load goes through TryIfAppears.
			TryIfAppears(() => load(model));

			return Page(model, "Index", "Druckliste", null);
		}

		public Page Settings()
		{
			// This page logs the event name "PrintList.Print", the same name the Print page uses.
			Analytics.TrackEvent("PrintList.Print");
			var model = Kernel.Get<PrintListSettingsViewModel>();
			model.PrintCommand = new Command(async (item) =>
			{
				// CombineFormats and TryDINA4 come from the settings model as the user left them.
				// No load step fills them.
				if (await TryOrAbort(() => print(model)) is ProgressHub progressHub)
				{
					await Navigation.NavigateTo<PrintListController>(m => m.Progress(progressHub), true);
				}
			});

			return Page(model, "Settings", "Einstellungen", null);
		}

		public Page Progress(ProgressHub hub)
		{
			var model = Kernel.Get<PrintListProgressViewModel>();
			// Hub is set before progress is scheduled, because progress reads model.Hub to
			// connect.
			model.Hub = hub;

			TryIfAppears(() => progress(model));
			model.PrepareUpdate();

			return Page(model, "Progress", "Fortschritt", null);
		}
	}
}
