/*
 * A Xamarin.Forms content page whose layout comes from its paired XAML markup.
 */
using System;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Views.Error
{
    public partial class Exception : ContentPage
    {

        public Exception()
        {
            // Builds the controls declared in XAML, so named elements exist only after this call.
            InitializeComponent();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {

        }

    }
}
