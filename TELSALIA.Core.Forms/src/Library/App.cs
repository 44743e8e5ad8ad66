using TELSALIA.Library.Interfaces;

namespace TELSALIA.Library
{
	/// <summary>
	/// Holds the running app.
	/// </summary>
	public static class App
	{
		public static IApp Current { get; set; }
	}
}
