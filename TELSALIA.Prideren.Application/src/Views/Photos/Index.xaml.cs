/*
 * A photo page that passes each tapped slide's binding context to the page model's slider command.
 */
using System;
using TELSALIA.Prideren.Application.ViewModels;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Views.Photos
{
	public partial class Index : ContentPage
	{
		public Index()
		{
			InitializeComponent();
		}

		void slideTapped(object sender, EventArgs e)
		{
			(BindingContext as PhotosIndexViewModel).SliderCommand.Execute((sender as BindableObject).BindingContext);
		}
	}
}
