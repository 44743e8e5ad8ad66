using Ninject;
using TELSALIA.Data.Prideren.Interfaces;

namespace TELSALIA.Prideren.Application
{
	/// <summary>
	/// The core's controller with the app's data.
	/// </summary>
	public class BaseController : TELSALIA.Core.Forms.Controllers.BaseController
	{
		public IUnitOfWork UnitOfWork { get { return Kernel.Get<IUnitOfWork>(); } }
	}
}
