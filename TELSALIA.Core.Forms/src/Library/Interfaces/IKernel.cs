using System.Collections.Generic;

namespace TELSALIA.Library.Interfaces
{
	/// <summary>
	/// The dependency injection kernel of the app.
	/// </summary>
	public interface IKernel
	{
		T Get<T>();

		/// <summary>
		/// Resolves the binding named name, handing arguments to its constructor by parameter name.
		/// </summary>
		T Get<T>(string name, Dictionary<string, object> arguments);
	}
}
