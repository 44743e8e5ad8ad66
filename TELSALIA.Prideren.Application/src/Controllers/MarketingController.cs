/*
 * Builds the marketing pages for browsing folders and signages and for showing one signage's
 * details. Index and Details each take a view model from Kernel, attach commands to it, and call
 * PrepareUpdate. They then defer the matching load method until the page appears and return the
 * page. Index's load installs a paging callback: with search text it finds signages across all
 * folders; otherwise it lists the folder's subfolders followed by its signages. Details' load
 * fetches the signage, its optional template and its format, and builds a combined label from
 * them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Core.Forms.Interfaces;
using TELSALIA.Prideren.Application.ViewModels;
using TELSALIA.Data.Prideren.Interfaces;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library.Classes;
using Xamarin.Forms;
using TELSALIA.Core.Forms.Classes;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace TELSALIA.Prideren.Application.Controllers
{
	public class MarketingController : BaseController
	{

		#region Index

		protected async Task load(SignagesIndexViewModel model, long folderId)
		{
			using (model.BeginUpdate())
			{
				var foldersRepository = UnitOfWork.Folders;
				var signagesRepository = UnitOfWork.Signages;

				// A folderId of 0 or less fetches no folder, so the view title is left unchanged.
				var folder = folderId > 0
					? await foldersRepository.Get(folderId)
					: null;

				// The list calls this for every page with the current search text; the repository
				// result is wrapped in Try.
				model.Entities.LoadItems = async (search, pageIndex, pageSize) => await Try(async () =>
				{
					var result = new Paginated<object>(pageIndex, pageSize);

					if (!string.IsNullOrEmpty(search))
					{
						var signages = await signagesRepository.FindAll(
							search, pageIndex, pageSize, "createdon desc");

						result.Items.AddRange(signages.Items);
						result.TotalCount = signages.TotalCount;
						result.TotalPages = signages.TotalPages;
					}
					else
					{
						// Folders are added only on page 0, so they appear once, at the top,
						// sorted by name. TotalCount and TotalPages come from signages alone, so
						// page 0 can hold more than pageSize items: three folders plus 20 signages
						// gives 23.
						if (pageIndex == 0)
						{
							var folders = await foldersRepository.FindAll(folderId, search, 0, 999, "name");

							result.Items.AddRange(folders.Items);
						}

						var signages = await signagesRepository.FindAll(
							folderId, search, pageIndex, pageSize, "createdon desc");

						result.Items.AddRange(signages.Items);
						result.TotalCount = signages.TotalCount;
						result.TotalPages = signages.TotalPages;
					}

					return result;
				});

				// Invalidating the "api/folders" key on the context lets a later load fetch folder
				// data again instead of reusing it.
				model.Entities.InvalidateItems = (pageIndex, pageSize) =>
				{
					var context = Kernel.Get<IContext>();
					context.Invalidate("api/folders");
				};

				if (folder != null)
					View.Title = folder.Name;

				// - Get
				await model.Entities.Load();
			}
		}

		#endregion

		#region Details

		protected async Task load(SignagesDetailViewModel model, long id)
		{
			using (model.BeginUpdate())
			{
				// - Get
				model.Entity = await Try(() => UnitOfWork.Signages.Get(id));
				// A signage without a template gives a null Template without any repository call.
				// The label is then the format name alone, so "T, F" becomes just "F".
				model.Template = await Try(() => model.Entity.Template == null
					? Task.FromResult<Template>(null) : UnitOfWork.Templates.Get(model.Entity.Template.ID));
				model.Format = await Try(() => UnitOfWork.Formats.Get(model.Entity.Format.ID));
				model.TemplateAndFormat = model.Template != null
					? string.Format("{0}, {1}", model.Template.Name, model.Format.Name)
					: model.Format.Name;

				View.Title = model.Entity.Name;
			}
		}

		#endregion

		/*
		 * Requests Pages
		 */
		#region Index

		public Page Index(long folderId)
		{
			Analytics.TrackEvent("Home");

			MessagingCenter.Subscribe<MarketingController, long>(this, "details", async (sender, signageId) =>
			{
			});

			var model = Kernel.Get<SignagesIndexViewModel>();
			// Commands

			model.ItemSelectedCommand = new Command(async item =>
			{
				// A folder opens a nested Index for that folder and a signage opens its Details.
				// Any other item type throws.
				if (item is Folder.Summary)
				{
					await Navigation.NavigateTo<MarketingController>(m =>
						m.Index((item as Folder.Summary).FolderID), true);
				}
				else if (item is Signage.Summary)
				{
					await Navigation.NavigateTo<MarketingController>(m =>
						m.Details((item as Signage.Summary).SignageID), true);
				}
				else
					throw new NotSupportedException(item.GetType().Name);
			});

			model.PrintListCommand = new Command(async () =>
			{
				await Navigation.NavigateTo<PrintListController>(m =>
				{
					return m.Index();
				}, true);
			});

			// The stack is first popped back to the root Index, and the rest runs on the main
			// thread.
			model.ScannedCommand = new Command(item =>
			{
				navigation.PopAsyncTo<MarketingController>(m => 
					m.Index(0), false);

				Device.BeginInvokeOnMainThread(async () =>
				{
					if (Convert.ToString(item).StartsWith("signage://"))
					{
						var uri = new Uri(Convert.ToString(item));
						await Navigation.NavigateTo<MarketingController>(m => m.Details(Convert.ToInt64(uri.Host)), false);
					}
					else
					{
						model.Search = Convert.ToString(item);
						await model.Entities.Reload();

						if (model.Entities.Count == 1)
						{
							await Navigation.NavigateTo<MarketingController>(m =>
								m.Details((model.Entities.First() as Signage.Summary).SignageID), false);
						}
					}
				}
			   );
			});

			model.ScanCommand = new Command(async item =>
			{
				await Navigation.NavigateTo<ScanController>(m =>
				{
					// The model itself is passed to the scan page along with the prompt text.
					return m.Index(model, "Barcode einscannen");
				}, true);
			});

			// Update
			model.PrepareUpdate();
			// Load
			TryIfAppears(() => load(model, folderId));
			// Page
			return Page(model, "Index", "Marketing");
		}

		#endregion

		#region Details

		public Page Details(long id)
		{
			Analytics.TrackEvent("Signages.Details", new System.Collections.Generic.Dictionary<string, string>()
			{
				{
					"id", id.ToString()
				}
			});

			var model = Kernel.Get<SignagesDetailViewModel>();
			// These commands read model.Entity when they run, so they depend on load having set
			// it.
			model.AddToPrintListCommand = new Command(async item =>
			{
				await navigation.NavigateTo<PrintListController>(m =>
				{
					return m.Add(model.Entity.SignageID);
				}, true);
			});

			model.PrintCommand = new Command(async item =>
			{
				await navigation.NavigateTo<PrintListController>(m =>
				{
					return m.Print(model.Entity.SignageID);
				}, true);
			});

			// The media plugin is initialized on every tap. A missing camera or unsupported photo
			// capture shows an alert and stops, and a null file from a cancelled capture ends
			// silently.
			model.TakePictureCommand = new Command(async item => 
			{ 
				await CrossMedia.Current.Initialize();

				if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported) {
					await DisplayAlert ("No Camera", ":( No camera available.", "OK");
					return;
				}

				var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions {
					Directory = "Sample",
					Name = "test.jpg"
				});

				if (file == null)
					return;

				await DisplayAlert ("File Location", file.Path, "OK");
			});

			// Update
			model.PrepareUpdate();
			// Load
			IfAppears(() => load(model, id));
			// Page
			return Page(model, "Details", "Marketing");
		}

		#endregion
	}
}
