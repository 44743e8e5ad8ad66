/*
 * Ninject module that registers a view-type resolver and binds navigation. INavigationService is
 * bound to NavigationService under the name "INavigation".
 */
using TELSALIA.Core.Forms.Classes;
using TELSALIA.Core.Forms.Services;
using Ninject.Modules;
using System;

namespace TELSALIA.Core.Forms.Modules
{
    public class CoreModule : NinjectModule
    {
        public override void Load()
        {
            // For controller "Home" and view "Main", this looks up
            // TELSALIA.Core.Forms.Views.Home.Main. An unmatched name makes Type.GetType return
            // null.
            ViewEngine.Resolvers.Add((controller, view) => Type.GetType(String.Format("TELSALIA.Core.Forms.Views.{0}.{1}", controller, view)));
            Bind<INavigationService>().To<NavigationService>().Named("INavigation");
        }
    }
}
