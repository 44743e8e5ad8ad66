using System;

namespace TELSALIA.Library.Classes
{
	/// <summary>
	/// Calls end once, when disposed.
	/// </summary>
	class Update : IDisposable
	{
		Action end;

		public Update(Action end)
		{
			this.end = end;
		}

		public void Dispose()
		{
			end?.Invoke();
			end = null;
		}
	}
}
