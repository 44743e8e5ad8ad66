namespace TELSALIA.Library.Interfaces
{
	/// <summary>
	/// An app with a signed in user, who can log out.
	/// </summary>
	public interface IConnectedApp
	{
		void Logout();
	}
}
