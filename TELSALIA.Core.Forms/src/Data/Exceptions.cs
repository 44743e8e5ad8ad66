using System;

namespace TELSALIA.Data.CMS.Exceptions
{
	/// <summary>
	/// The server could not be reached.
	/// </summary>
	public class NotConnectedException : Exception
	{
	}

	/// <summary>
	/// The server did not accept the token.
	/// </summary>
	public class WrongTokenException : Exception
	{
	}
}
