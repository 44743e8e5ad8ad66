// Stand-in for the phone's platform module: the phone's services that the app resolves.
using System;
using System.IO;
using Ninject.Modules;
using TELSALIA.Core.Forms.Services;

namespace TELSALIA.Phone
{
	public class PhoneModule : NinjectModule
	{
		public override void Load()
		{
			Bind<IBaseService>().ToConstant(new BaseService(Path.Combine(AppContext.BaseDirectory, "Assets")));
		}
	}

	/// <summary>
	/// The app's assets, as the phone ships them.
	/// </summary>
	public class BaseService : IBaseService
	{
		readonly string folder;

		public BaseService(string folder)
		{
			this.folder = folder;
		}

		public string Url { get { return new Uri(folder + Path.DirectorySeparatorChar).ToString(); } }

		public string ReadAllTextFromAsset(string filename)
		{
			return File.ReadAllText(Path.Combine(folder, filename));
		}
	}
}
