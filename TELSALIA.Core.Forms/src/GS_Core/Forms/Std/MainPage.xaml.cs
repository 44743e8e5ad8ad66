/*
 * Code-behind for the start page, a ContentPage whose constructor only loads its XAML-defined
 * layout through InitializeComponent.
 */
using Ninject;
using Xamarin.Forms;

using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Core.Forms.Services;
using TELSALIA.Core.Forms.Interfaces;
using TELSALIA.Core.Forms.Controllers;
using TELSALIA;
using Newtonsoft.Json;
using TELSALIA.Data.CMS;

namespace GS_Core.Forms.Std
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
