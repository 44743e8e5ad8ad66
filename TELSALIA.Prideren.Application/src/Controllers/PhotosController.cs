/*
 * Shows the slides of the gallery keyed "main", sorted by their Index. Index builds the view model
 * and makes the slider command open a coming-soon page. Loading is deferred until the page
 * appears.
 */
using System.Linq;
using System.Threading.Tasks;
using TELSALIA.Prideren.Application.ViewModels;
using TELSALIA.Data.Prideren.Models;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Controllers
{
	/*
	 * Actions
	 */
	public class PhotosController : BaseController
	{
		#region Index

		protected async Task load(PhotosIndexViewModel model)
		{
			using (model.BeginUpdate())
			{
				// Nested update scopes on the model and its Slides collection batch the additions
				// into one update.
				using (model.Slides.BeginUpdate())
				{
					var gallery = await UnitOfWork.Galleries.Get("main");

					model.Slides.AddRange(gallery.Slides
						.OrderBy(m => m.Index));
				}
			}
		}

		#endregion

		/*
		 * Requests Pages
		 */
		#region Index

		public Page Index()
		{
			Analytics.TrackEvent("Home");

			var model = Kernel.Get<PhotosIndexViewModel>();
			// Commands

			model.SliderCommand = new Command(async item =>
			{
				await Navigation.NavigateTo<HomeController>(m =>
				{
					return m.ComingSoon();
				}, true);
			});

			// Update
			model.PrepareUpdate();
			// Load
			TryIfAppears(() => load(model));
			// Page
			return Page(model, "Index", "Fotos");
		}

		#endregion
	}
}
