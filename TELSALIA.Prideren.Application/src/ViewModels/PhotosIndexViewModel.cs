/*
 * Photo gallery view model exposing a slide collection and a slider command, both filled from
 * outside.
 */
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library.Classes;
using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for photos
	/// </summary>
	public class PhotosIndexViewModel : BaseViewModel<HomeIndexViewModel> {
		public ObservableCollection<GallerySlide> Slides { get; set; }

		public PhotosIndexViewModel() {
			// Starts empty so the gallery can bind at once and slides can be added later.
			Slides = new ObservableCollection<GallerySlide>();
		}

		/// <summary>
		/// Command for Slider
		/// </summary>
		public ICommand SliderCommand { get; set; }
	}
}
