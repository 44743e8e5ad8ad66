/*
 * Xamarin.Forms application root. The constructor first loads the XAML-defined component, then
 * sets a new MainPage as the page shown. The start, sleep and resume lifecycle hooks are empty and
 * do nothing.
 */
using Xamarin.Forms;
using Ninject;

using TELSALIA;

using TELSALIA.Core.Forms.Services;
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Core.Forms.Controllers;
using TELSALIA.Core.Forms.Interfaces;

namespace GS_Core.Forms.Std
{
    public partial class App : Application
    {
        public App ()
        {
            InitializeComponent ();
            MainPage = new MainPage();
        }
        protected override void OnStart ()
        {
        }
        protected override void OnSleep ()
        {
            // Handle when your app sleeps
        }
        protected override void OnResume ()
        {
            // Handle when your app resumes
        }
    }
    
}
