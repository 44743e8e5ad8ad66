using Ninject;
using Ninject.Modules;
using TELSALIA.Core.Forms.Services;
using TELSALIA.Data.Prideren;
using TELSALIA.Data.Prideren.Interfaces;
using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Prideren.Application.Services;

namespace TELSALIA.Prideren.Application.Modules
{
	/// <summary>
	/// The app's bindings: its settings, analytics and one data context on the endpoint setting.
	/// </summary>
	public class CMSModule : NinjectModule
	{
		public override void Load()
		{
			Bind<ISettingsService>().To<SettingsPluginSettingsService>();
			Bind<IAnalyticsService>().To<MobileCenterAnalyticsService>();
			Bind<Context>().ToSelf().InSingletonScope().WithConstructorArgument("endpoint", c => c.Kernel.Get<ISettingsService>().Endpoint);
			Bind<IContext>().ToMethod(c => c.Kernel.Get<Context>());
			Bind<IUnitOfWork>().To<UnitOfWork>().InSingletonScope();
		}
	}
}
