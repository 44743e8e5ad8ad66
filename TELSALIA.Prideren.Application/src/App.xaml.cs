using System;
using TELSALIA.Core.Forms.Classes;
using TELSALIA.Core.Forms.Controllers;
using TELSALIA.Core.Forms.Modules;
using TELSALIA.Library.Interfaces;
using Ninject;
using Xamarin.Forms;
using TELSALIA.Prideren.Application.Modules;
using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Data.Prideren.Interfaces;
using Microsoft.Azure.Mobile.Analytics;
using Microsoft.Azure.Mobile.Crashes;
using Microsoft.Azure.Mobile;
using TELSALIA.Prideren.Application.Controllers;
using TELSALIA.Prideren.Application.ViewModels;
using TELSALIA.Library;
using Ninject.Modules;
using Ninject.Parameters;
using System.Collections.Generic;
using System.Linq;

namespace TELSALIA.Prideren.Application
{
    /// <summary>
    /// Xamarin's Application class.
    /// </summary>
    public partial class App : Xamarin.Forms.Application, IApp
    {
        /// <summary>
        /// IoC kernel.
        /// </summary>
        public TELSALIA.Library.Interfaces.IKernel Kernel { get; set; }

        /// <summary>
        /// Dpi along the X (landscape) axis.
        /// </summary>
        public int DpiX { get; set; }

        /// <summary>
        /// Dpi along the Y (portrait) axis.
        /// </summary>
        public int DpiY { get; set; }

        /// <summary>
        /// Xamarin application constructor.
        /// </summary>
        /// <param name="dpix">Dpi along the X (landscape) axis.</param>
        /// <param name="dpiy">Dpi along the Y (portrait) axis.</param>
        /// <param name="platformModules">Platform specific Ninject modules.</param>
        public App(int dpix, int dpiy, params NinjectModule[] platformModules)
        {
            InitializeComponent();
            DpiX = dpix;
            DpiY = dpiy;
            // Maps a controller and view name to a type, e.g. "Account" and "Login" give
            // TELSALIA.Prideren.Application.Views.Account.Login. Type.GetType with a name that is not
            // assembly-qualified searches only the calling assembly and mscorlib, and returns null
            // when nothing matches.
            ViewEngine.Resolvers.Add((string controller, string view) => { return Type.GetType(string.Format("TELSALIA.Prideren.Application.Views.{0}.{1}", controller, view)); });

            TELSALIA.Library.App.Current = this;
            StandardKernel standardKernel = new StandardKernel(
                    new CoreModule(),
                    new CMSModule());
            Kernel = new NinjectKernel(standardKernel);

            MainMenuController mainMenuController = null;
            ISettingsService settings = Kernel.Get<ISettingsService>();
            // The stored token is copied before any page is built, so controllers created below
            // already carry it.
            Kernel.Get<IUnitOfWork>().Token = settings.Token;
            MasterDetailPage rootPage = new MasterDetailPage();
            // The master page is built first because both detail choices take the menu's view
            // model from the controller returned here.
            rootPage.Master = BaseController.GetPage<MainMenuController>(m => m.Index(settings), out mainMenuController);
            // If the menu view's binding context is not a MainMenuViewModel, the detail controller
            // receives null.
            rootPage.Detail = settings.LoggedIn ? BaseController.GetNavigationPage<HomeController>(c => c.Index(mainMenuController.View.BindingContext as MainMenuViewModel)) : BaseController.GetNavigationPage<AccountController>(m => m.Login(rootPage, mainMenuController.View.BindingContext as MainMenuViewModel));            
            mainMenuController.MasterDetailPage = rootPage;
            
            // Platform modules load only after the settings, unit of work and pages above are
            // resolved, so those resolutions see only the CoreModule and CMSModule bindings.
            standardKernel.Load(platformModules);
            MainPage = rootPage;            
        }

        /// <summary>
        /// Starts Mobile Center.
        /// </summary>
        protected override void OnStart()
        {
            if (!String.IsNullOrEmpty("<android-app-secret>") && !String.IsNullOrEmpty("<ios-app-secret>"))
            {
                MobileCenter.Start(String.Format("android={0};ios={1}", "<android-app-secret>", "<ios-app-secret>"),
                typeof(Analytics), typeof(Crashes));
            }            
        }

        /// <summary>
        /// Not used.
        /// </summary>
        protected override void OnSleep()
        {
        }

        /// <summary>
        /// Not used.
        /// </summary>
        protected override void OnResume()
        {
        }

        /// <summary>
        /// As Ninject kernel is a platform independent library and it doesn't know pretty much anything
        /// about the platform it needs to work on, application must wrap up it inside.
        /// </summary>
        public class NinjectKernel : TELSALIA.Library.Interfaces.IKernel
        {
            /// <summary>
            /// Ninject native kernel.
            /// </summary>
            protected Ninject.IKernel kernel;

            /// <summary>
            /// Ninject kernel wrapping constructor, the only way to initialize the kernel
            /// object.
            /// </summary>
            /// <param name="kernel">Ninject kernel.</param>
            public NinjectKernel(Ninject.IKernel kernel)
            {
                this.kernel = kernel;
            }

            /// <summary>
            /// Returns an instance of an object implementing T interface.
            /// </summary>
            /// <typeparam name="T">Wanted interface.</typeparam>
            /// <returns>An instance of an object implementing the interface.</returns>
            public T Get<T>()
            {
                // Ninject throws an ActivationException when T cannot be resolved.
                return kernel.Get<T>();
            }

            /// <summary>
            /// Returns the instance of the binding named name, handing arguments to its
            /// constructor by parameter name.
            /// </summary>
            public T Get<T>(string name, Dictionary<string, object> arguments)
            {
                return kernel.Get<T>(name, arguments.Select(m => new ConstructorArgument(m.Key, m.Value)).ToArray());
            }
        }
    }
}
