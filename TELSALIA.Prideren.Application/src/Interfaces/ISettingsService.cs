namespace TELSALIA.Prideren.Application.Interfaces
{
	/// <summary>
	/// The app's stored settings.
	/// </summary>
	public interface ISettingsService
	{
		string UserName { get; set; }
		string Token { get; set; }
		string Endpoint { get; }
		bool LoggedIn { get; }
	}
}
